using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of water holding its fish: the parts in the water and the fish attacking them.
/// </summary>
public class WaterPool : MonoBehaviour
{
    public List<GameObject> arrRogdollPartOnWater
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public List<GameObject> blackList
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public float fishAttackDelay
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public int fishOnRagdoll
    {
        get { throw new NotImplementedException("Issue 8"); }
        set { throw new NotImplementedException("Issue 8"); }
    }

    public void AttackRagdoll(RagdollPart part, float distance)
    {
        throw new NotImplementedException("Issue 8");
    }
}
