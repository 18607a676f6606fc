using System;
using UnityEngine;

/// <summary>
/// The cannon that fires goblins at the ragdoll.
/// </summary>
public class GoblinCannon
{
    public float GetDamage()
    {
        throw new NotImplementedException("Issue 8");
    }

    public int GetWeaponType()
    {
        throw new NotImplementedException("Issue 8");
    }
}
