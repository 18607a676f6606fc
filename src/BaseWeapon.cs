using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The common base of the weapons placed on the grid: level, ammo, states, attack and outline.
/// In play mode a weapon that follows the ragdoll aims at the nearest live part within m_range
/// (none for the weapons whose prefab gives no range) and shoots; after an attack it reloads for
/// m_attackDelay seconds and is on again.
/// </summary>
public class BaseWeapon : MonoBehaviour
{
    public int m_lvl;
    public int m_ammo;
    public int m_maxAmmo = 10;

    protected GameObject m_weaponObj;
    protected AttackEnded m_attackEnded;
    protected GridElement m_gridElement;
    protected PlacementGrid m_grid;
    protected int m_state = STATE_OFF;
    protected float m_damage;
    [SerializeField]
    protected float m_baseDamage = 10f;
    protected Vector3 m_lastAim;
    protected AudioSource _audioSource;
    protected float m_maxAmmoMultipler = 1f;
    protected bool m_needFollowRagdollParts = true;
    protected Ragdoll m_ragdoll;
    protected List<RagdollPart> m_ragdollParts;
    protected string m_progressorLayer = "Weapons";
    protected int m_progressorOrderInLayer;
    protected bool m_isInMouse;
    protected bool m_isDungeon;
    [SerializeField]
    protected float m_attackDelay = 1f;
    [SerializeField]
    protected float m_range = 0f;
    protected GameObject m_objForOutline;

    /// <summary>
    /// Off in building mode; on, reloading after an attack, holding the ragdoll, or hidden once
    /// the ammo has run out.
    /// </summary>
    protected const int STATE_OFF = 0;
    protected const int STATE_RELOAD = 2;
    protected const int STATE_ON = 3;
    protected const int STATE_HOLD = 4;
    protected const int STATE_HIDDEN = 8;

    private int m_startMaxAmmo;
    private float m_reloadTime = 0f;

    public bool isDungeon
    {
        get { return m_isDungeon; }
    }

    /// <summary>
    /// Finds the weapon's grid element, the grid and the ragdoll, then sets up the level the
    /// upgrades give this weapon: its damage and its ammo, the prefab's ammo times the level's
    /// multiplier.
    /// </summary>
    protected virtual void Start()
    {
        m_gridElement = GetComponent<GridElement>();
        m_grid = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>();
        m_ragdoll = GameObject.Find("Ragdoll").GetComponent<Ragdoll>();
        m_ragdollParts = m_ragdoll.allPart;
        _audioSource = GetComponent<AudioSource>();
        m_isDungeon = !m_grid.IsWeapoinIdLab(GetWeaponType());
        Transform outline = transform.Find("outline");
        if (outline != null)
            m_objForOutline = outline.gameObject;

        m_damage = m_baseDamage;
        m_startMaxAmmo = m_maxAmmo;
        UpgradesGUI upgrades = GameMode.IsDungeonMode() ? GUIManager.instance.GetDungeonUpgradesGUI() : GUIManager.instance.GetUpgradesGUI();
        InitLevel(upgrades.GetWeaponLevel(GetWeaponType()));
        m_maxAmmo = (int)(m_startMaxAmmo * m_maxAmmoMultipler);
        m_ammo = m_maxAmmo;
    }

    /// <summary>
    /// The weapons' per-frame work; aiming and reloading run in FixedUpdate.
    /// </summary>
    protected virtual void Update()
    {
    }

    protected virtual void FixedUpdate()
    {
        if (Game.state != "play")
            return;

        // An empty weapon stays hidden after its reload, except one that aims: its next shot finds
        // it empty and hides it.
        if (m_state == STATE_RELOAD)
        {
            m_reloadTime += Time.fixedDeltaTime;
            if (m_reloadTime >= m_attackDelay)
                ChangeState(m_ammo > 0 || m_range > 0 ? STATE_ON : STATE_HIDDEN);
        }

        if (m_state == STATE_ON && m_needFollowRagdollParts)
        {
            float distance;
            RagdollPart part = FindNearestPart(out distance);
            if (part != null)
                Shoot(part, distance);
        }
    }

    /// <summary>
    /// Aims at the part and shoots it, while the weapon is on; a weapon that doesn't follow the
    /// ragdoll is told of its target this way (the tesla's ray).
    /// </summary>
    public void Shoot(RagdollPart part, float distance)
    {
        if (m_state != STATE_ON)
            return;
        m_lastAim = (part.GetPosition() - transform.position).normalized;
        OnShot(part, distance);
    }

    private RagdollPart FindNearestPart(out float distance)
    {
        RagdollPart nearest = null;
        distance = m_range;
        foreach (RagdollPart part in m_ragdollParts)
        {
            float d = Vector3.Distance(part.GetPosition(), transform.position);
            if (!part.isDead && d <= distance)
            {
                nearest = part;
                distance = d;
            }
        }
        return nearest;
    }

    public virtual void InitLevel(int lvl)
    {
        m_lvl = lvl;
    }

    /// <summary>
    /// A round starts: full ammo, and the weapon is on.
    /// </summary>
    public virtual void PlayMode()
    {
        m_ammo = m_maxAmmo;
        ResetForPlayMode();
        ChangeState(STATE_ON);
    }

    /// <summary>
    /// Back to building: the weapon is off with full ammo, and its own round state is reset.
    /// </summary>
    public virtual void BuildingMode()
    {
        ChangeState(STATE_OFF);
        m_ammo = m_maxAmmo;
        ResetForBuildingMode();
    }

    /// <summary>
    /// The round ends in a fatality: the weapon stops attacking.
    /// </summary>
    public virtual void FatalityWaitMode()
    {
        ChangeState(STATE_OFF);
    }

    /// <summary>
    /// Placed on the grid: the placement zones shown while dragging are hidden.
    /// </summary>
    public virtual void Place()
    {
        m_grid.SetZonesVisible(false);
    }

    /// <summary>
    /// Spends one ammo and damages the part, pushed along the last aim.
    /// An empty weapon hides.
    /// </summary>
    protected virtual void Attack(RagdollPart _part, float distance = 0)
    {
        m_ammo--;
        m_ragdoll.DealDamage(_part.GetPartType(), m_damage, GetWeaponType(), m_lastAim, false, gameObject);
        if (m_ammo <= 0)
            HideWeapon();
    }

    /// <summary>
    /// A shot at a part in range attacks it, and the weapon reloads unless the shot emptied it;
    /// with no ammo left the weapon hides instead.
    /// </summary>
    protected virtual void OnShot(RagdollPart _part, float distance)
    {
        if (m_ammo <= 0)
        {
            HideWeapon();
            return;
        }
        Attack(_part, distance);
        if (m_state != STATE_HIDDEN)
            ChangeState(STATE_RELOAD);
    }

    /// <summary>
    /// The weapon's own state for a new round, on top of the ammo and state PlayMode sets.
    /// </summary>
    protected virtual void ResetForPlayMode()
    {
    }

    /// <summary>
    /// The weapon's own state for building, on top of the ammo and state BuildingMode sets.
    /// </summary>
    protected virtual void ResetForBuildingMode()
    {
    }

    protected virtual void HideWeapon()
    {
        ChangeState(STATE_HIDDEN);
    }

    public virtual void SetProgressorColorMoreAmmo()
    {
        SimpleProgressor progressor = GetComponentInChildren<SimpleProgressor>(true);
        if (progressor != null)
            progressor.SetBarColorMoreAmmo();
        CircleProgressor ring = GetComponentInChildren<CircleProgressor>(true);
        if (ring != null)
            ring.SetBarColorMoreAmmo();
    }

    public virtual void SetProgressorColorGreen()
    {
        SimpleProgressor progressor = GetComponentInChildren<SimpleProgressor>(true);
        if (progressor != null)
            progressor.SetGreenBarColor();
        CircleProgressor ring = GetComponentInChildren<CircleProgressor>(true);
        if (ring != null)
            ring.SetGreenBarColor();
    }

    /// <summary>
    /// Draws the ammo bar on another sorting layer, e.g. over everything while the weapon is
    /// dragged.
    /// </summary>
    public virtual void SetProgressorLayer(string _layerName)
    {
        SimpleProgressor progressor = GetComponentInChildren<SimpleProgressor>(true);
        if (progressor == null)
            return;
        foreach (SpriteRenderer sprite in progressor.GetComponentsInChildren<SpriteRenderer>(true))
            sprite.sortingLayerName = _layerName;
    }

    public virtual void ResetProgressorLayer()
    {
        SetProgressorLayer(m_progressorLayer);
    }

    /// <summary>
    /// A selected weapon shows its outline.
    /// </summary>
    public virtual void Selected()
    {
        if (m_objForOutline != null)
            m_objForOutline.SetActive(true);
    }

    public virtual void Deselected()
    {
        if (m_objForOutline != null)
            m_objForOutline.SetActive(false);
    }

    public void ChangeState(int state)
    {
        m_state = state;
        m_reloadTime = 0f;
    }

    public void SetCurrAmmo(int ammo)
    {
        m_ammo = ammo;
    }

    public int GetState()
    {
        return m_state;
    }

    public int GetWeaponType()
    {
        return GetComponent<GridElement>().GetWeaponType();
    }

    public GameObject GetOutlineObject()
    {
        return m_objForOutline;
    }

    /// <summary>
    /// Moves the outline object to the layer the outline camera renders.
    /// </summary>
    public void ConfigOutline()
    {
        SetLayerRecursively(m_objForOutline, "Outline");
    }

    public void ResetOutline()
    {
        SetLayerRecursively(m_objForOutline, LayerMask.LayerToName(gameObject.layer));
    }

    public static void SetLayerRecursively(GameObject obj, string layer)
    {
        obj.layer = LayerMask.NameToLayer(layer);
        for (int i = 0; i < obj.transform.childCount; i++)
            SetLayerRecursively(obj.transform.GetChild(i).gameObject, layer);
    }
}
