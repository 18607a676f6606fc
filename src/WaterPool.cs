using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of water holding its fish: the parts in the water and the fish attacking them.
/// </summary>
public class WaterPool : BaseWeapon
{
    [SerializeField]
    private float m_fishAttackDelay = 0.5f;

    private List<GameObject> m_arrRogdollPartOnWater = new List<GameObject>();
    /// <summary>
    /// Shared by the pool's fish: each fish on a part adds the part once.
    /// </summary>
    private List<GameObject> m_blackList = new List<GameObject>();
    private int m_fishOnRagdoll = 0;
    private List<Fish> m_fish;

    public List<GameObject> arrRogdollPartOnWater
    {
        get { return m_arrRogdollPartOnWater; }
    }

    public List<GameObject> blackList
    {
        get { return m_blackList; }
    }

    public float fishAttackDelay
    {
        get { return m_fishAttackDelay; }
    }

    public int fishOnRagdoll
    {
        get { return m_fishOnRagdoll; }
        set { m_fishOnRagdoll = value; }
    }

    /// <summary>
    /// The pool does not shoot: its fish attack. Each fish gets its index and records its sorting
    /// orders, in list order, so Reset can restore them.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        m_needFollowRagdollParts = false;
        m_fish = new List<Fish>(GetComponentsInChildren<Fish>());
        for (int i = 0; i < m_fish.Count; i++)
        {
            m_fish[i].index = i;
            m_fish[i].SetRenderOffset(string.Empty, 0, true);
        }
    }

    public override void PlayMode()
    {
        base.PlayMode();
        m_fish.ForEach(x => x.PlayMode());
    }

    /// <summary>
    /// Back to building: every fish swims in the pool again and none is on the ragdoll.
    /// </summary>
    public override void BuildingMode()
    {
        base.BuildingMode();
        m_fish.ForEach(x => x.Reset());
        m_fishOnRagdoll = 0;
    }

    /// <summary>
    /// A fish's bite: the pool's damage to the part.
    /// </summary>
    public void AttackRagdoll(RagdollPart part, float distance)
    {
        m_ragdoll.DealDamage(part.GetPartType(), m_damage, GetWeaponType(), Vector2.zero, false, gameObject);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && !m_arrRogdollPartOnWater.Contains(collision.gameObject))
        {
            m_arrRogdollPartOnWater.Add(collision.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        m_arrRogdollPartOnWater.Remove(collision.gameObject);
    }
}
