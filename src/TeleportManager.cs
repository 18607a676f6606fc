using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs the placed portals and hands bullets from one to the other. Lives on the scene's Managers.
/// Portals pair up in the order they are added, a new one taking the place a removed one left;
/// the first of a pair shows its "anim_first" animation object, the second its "anim_second".
/// </summary>
public class TeleportManager : MonoBehaviour
{
    private List<Teleport> m_teleports = new List<Teleport>();

    public bool IsTeleportExist()
    {
        return m_teleports.Exists(x => x != null);
    }

    /// <summary>
    /// Called for a new portal before it starts.
    /// </summary>
    public void AddTeleport(Teleport teleport)
    {
        int slot = m_teleports.IndexOf(null);
        if (slot < 0)
        {
            slot = m_teleports.Count;
            m_teleports.Add(null);
        }
        bool first = slot % 2 == 0;
        if (first)
        {
            teleport.SetAsFirst();
        }
        teleport.transform.Find(first ? "anim_second" : "anim_first").gameObject.SetActive(false);
        teleport.SetCurrTeleportAnim(teleport.transform.Find(first ? "anim_first" : "anim_second").gameObject);
        m_teleports[slot] = teleport;
    }

    public void RemoveTeleport(Teleport teleport)
    {
        m_teleports[m_teleports.IndexOf(teleport)] = null;
    }

    /// <summary>
    /// The bullet leaves the other portal of the pair at its anchor, at its speed, away from the
    /// wall that portal faces. A portal without its pair lets it through.
    /// </summary>
    public void TeleportBullets(GameObject bullet, GameObject portal)
    {
        int pair = m_teleports.IndexOf(portal.GetComponent<Teleport>()) ^ 1;
        if (pair >= m_teleports.Count || m_teleports[pair] == null)
        {
            return;
        }
        Teleport exit = m_teleports[pair];
        Rigidbody2D body = bullet.GetComponent<Rigidbody2D>();
        bullet.transform.position = exit.GetAnchorPos();
        body.velocity = -exit.direction * body.velocity.magnitude;
    }

    /// <summary>
    /// Back to building: the walls the portals split are whole again.
    /// </summary>
    public void Reset()
    {
        GameObject.Find("walls").GetComponent<WallManager>().Restore();
    }
}
