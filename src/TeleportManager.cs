using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs the placed portals and hands bullets from one to the other. Lives on the scene's Managers.
/// </summary>
public class TeleportManager : MonoBehaviour
{
    private List<Teleport> m_teleports = new List<Teleport>();

    public bool IsTeleportExist()
    {
        return m_teleports.Count > 0;
    }

    public void TeleportBullets(GameObject bullet, GameObject portal)
    {
        throw new NotImplementedException("Issue 7");
    }

    public void Reset()
    {
        throw new NotImplementedException("Issue 7");
    }
}
