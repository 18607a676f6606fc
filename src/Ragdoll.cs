using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ragdoll: its parts, the damage dealt to them and the states the weapons put it in.
/// </summary>
public class Ragdoll : MonoBehaviour
{
    public static Vector2 UP_DAMAGE_AIM;

    public static void SetActiveRecursively(GameObject obj, bool state)
    {
        throw new NotImplementedException("Issue 3");
    }

    public bool isHanging
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public int inWebOnWall
    {
        get { throw new NotImplementedException("Issue 3"); }
        set { throw new NotImplementedException("Issue 3"); }
    }

    public int inWebOnRoof
    {
        get { throw new NotImplementedException("Issue 3"); }
        set { throw new NotImplementedException("Issue 3"); }
    }

    public bool inScale
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public float targetScale
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public List<RagdollPart> allPart
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public RagdollPart mainBody
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public bool isOnStake
    {
        get { throw new NotImplementedException("Issue 3"); }
        set { throw new NotImplementedException("Issue 3"); }
    }

    public bool isOnHook
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public bool isOnRocket
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public bool CollisionWithBlock()
    {
        return false;
    }

    public bool IsInWater()
    {
        throw new NotImplementedException("Issue 3");
    }

    public RagdollPart GetPartByType(int type)
    {
        throw new NotImplementedException("Issue 3");
    }

    public List<GameObject> GetOulineObjects()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void AddHoldingWeapon(BaseWeapon weapon)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void RemoveHoldingWeapon(BaseWeapon weapon)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void DealDamage(int partType, float damage, int weaponType, Vector2 aim, bool flag, GameObject source)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void DealDamage(int partType, float damage, int weaponType, Vector2 aim, GameObject source, object unknown, int num)
    {
        throw new NotImplementedException("Issue 3");
    }
}
