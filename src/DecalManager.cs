using System;
using UnityEngine;

/// <summary>
/// Spawns the blood decals where the weapons and creatures hit the ragdoll.
/// </summary>
public class DecalManager : MonoBehaviour
{
    public static DecalManager instance
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public void SpawnAllBlood(Vector3 pos, Vector3 dir, float scale, bool flag1 = false, bool flag2 = false)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void SpawnMinigunBlood(Vector3 pos, Vector3 dir)
    {
        throw new NotImplementedException("Issue 3");
    }
}
