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
    /// A shot fires one goblin from the cannon towards the part; the goblin deals the damage.
    /// </summary>
    protected override void Attack(RagdollPart _part, float distance = 0)
    {
        m_ammo--;
        GameObject obj = Instantiate(m_goblinPref, transform.position, transform.rotation);
        Goblin goblin = obj.GetComponent<Goblin>();
        goblin.SetCannon(this);
        goblin.SetForce(m_lastAim * m_force);
        m_goblins.Add(obj);
        if (m_ammo <= 0)
            HideWeapon();
    }

    /// <summary>
    /// Back to building: the goblins still in the room are removed.
    /// </summary>
    protected override void ResetForBuildingMode()
    {
        m_goblins.ForEach(x => Destroy(x));
        m_goblins.Clear();
    }

    public float GetDamage()
    {
        return m_damage;
    }
}
