using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cannon that fires goblins at the ragdoll.
/// </summary>
public class GoblinCannon : BaseWeapon
{
    [SerializeField]
    private GameObject m_goblinPref;
    [SerializeField]
    private float m_force = 300f;

    private List<GameObject> m_goblins = new List<GameObject>();

    /// <summary>
    /// A shot fires one goblin from the cannon towards the part (the goblin deals the damage) and
    /// tells the achievements.
    /// </summary>
    protected override void Attack(RagdollPart _part, float distance = 0)
    {
        m_ammo--;
        GameObject obj = Instantiate(m_goblinPref, transform.position, transform.rotation);
        Goblin goblin = obj.GetComponent<Goblin>();
        goblin.SetCannon(this);
        goblin.SetForce(m_lastAim * m_force);
        m_goblins.Add(obj);
        Game.instance.OnWeaponAttack(GetWeaponType(), gameObject);
        if (m_ammo <= 0)
            HideWeapon();
    }

    /// <summary>
    /// Back to building: the goblins still in the room are removed, and those still on the
    /// ragdoll no longer count for Achievement165.
    /// </summary>
    protected override void ResetForBuildingMode()
    {
        foreach (GameObject obj in m_goblins)
        {
            if (obj != null && obj.GetComponent<Goblin>().IsInAttack())
                Achievement165.IncGoblin(-1);
            Destroy(obj);
        }
        m_goblins.Clear();
    }

    public float GetDamage()
    {
        return m_damage;
    }
}
