using System;
using UnityEngine;

/// <summary>
/// The dragon's breath weapon: it leaves fire or frost on the walls it hits.
/// </summary>
public class Dragon : MonoBehaviour
{
    public static void AddWeaponOnWall(GameObject obj)
    {
        throw new NotImplementedException("Issue 6");
    }

    public static void RemoveWeaponOnWall(GameObject obj)
    {
        throw new NotImplementedException("Issue 6");
    }

    public float particleTimeToOff
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public float particleDamage
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public int particleAmmoCount
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public int GetWeaponType()
    {
        throw new NotImplementedException("Issue 8");
    }

    public void DestroyParticleOnWall(GameObject obj)
    {
        throw new NotImplementedException("Issue 8");
    }
}
