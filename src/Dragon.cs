using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dragon's breath weapon: it leaves fire or frost on the walls it hits.
/// </summary>
public class Dragon : MonoBehaviour
{
    /// <summary>
    /// The particle colliders of the placed weapons, which the fire and frost also land on.
    /// </summary>
    private static List<GameObject> m_weaponsOnWall = new List<GameObject>();

    public static void AddWeaponOnWall(GameObject obj)
    {
        m_weaponsOnWall.Add(obj);
    }

    public static void RemoveWeaponOnWall(GameObject obj)
    {
        m_weaponsOnWall.Remove(obj);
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
