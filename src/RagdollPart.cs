using System;
using UnityEngine;

/// <summary>
/// One part of the ragdoll: its type, its body and whether it is dead or webbed.
/// </summary>
public class RagdollPart : MonoBehaviour
{
    public enum PartType
    {
        Head = 1,
        Neck = 2,
        Breast = 3,
        GUT_01 = 4,
        GUT_02 = 5,
        GUT_03 = 6,
        GUT_04 = 7,
        Fallen_01 = 8,
        Fallen_02 = 9,
        R_LEG_01 = 10,
        R_LEG_02 = 11,
        R_LEG_03 = 12
    }

    public bool isDead
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public bool connectedToWallByWeb
    {
        get { throw new NotImplementedException("Issue 3"); }
        set { throw new NotImplementedException("Issue 3"); }
    }

    public int lastDamageType
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public bool inWeb
    {
        get { throw new NotImplementedException("Issue 3"); }
        set { throw new NotImplementedException("Issue 3"); }
    }

    public bool inFullWeb
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public Rigidbody2D rigidbody
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public int GetPartType()
    {
        throw new NotImplementedException("Issue 3");
    }

    public Ragdoll GetRagdoll()
    {
        throw new NotImplementedException("Issue 3");
    }

    public Vector2 GetRandomPosOnPart()
    {
        throw new NotImplementedException("Issue 3");
    }

    public Vector3 GetPosition()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void SetImpuls(Vector2 impulse)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void IncGoblins()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void DecGoblins()
    {
        throw new NotImplementedException("Issue 3");
    }
}
