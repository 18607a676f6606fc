using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ragdoll: its parts, the damage dealt to them and the states the weapons put it in.
/// </summary>
public class Ragdoll : MonoBehaviour
{
    public static Vector2 UP_DAMAGE_AIM = new Vector2(0f, 1f);

    /// <summary>
    /// Switches the object and every object below it.
    /// </summary>
    public static void SetActiveRecursively(GameObject obj, bool state)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            SetActiveRecursively(obj.transform.GetChild(i).gameObject, state);
        }
        obj.SetActive(state);
    }

    /// <summary>
    /// Hanging while any weapon holds the ragdoll.
    /// </summary>
    public bool isHanging
    {
        get { return m_holdingWeapons.Count > 0; }
    }

    public int inWebOnWall { get; set; }
    public int inWebOnRoof { get; set; }
    public bool inScale { get; set; }
    public float targetScale { get; set; } = 1f;
    public bool isOnStake { get; set; }
    public bool isOnHook { get; set; }
    public bool isOnRocket { get; set; }

    /// <summary>
    /// The prefab of the web that pins a webbed part to a wall.
    /// </summary>
    public GameObject webOnWall
    {
        get { return m_webOnWall; }
    }

    public List<RagdollPart> allPart
    {
        get { return m_allPart; }
    }

    public RagdollPart mainBody
    {
        get { return GetPartByType((int)RagdollPart.PartType.Breast); }
    }

    public float totalDamage
    {
        get { return m_totalDamage; }
    }

    /// <summary>
    /// Damage dealt since the round started, by weapon type.
    /// </summary>
    public Dictionary<int, float> damageByWeapon
    {
        get { return m_damageByWeapon; }
    }

    [SerializeField]
    private GameObject m_webOnWall;
    private List<RagdollPart> m_allPart = new List<RagdollPart>();
    private List<BaseWeapon> m_holdingWeapons = new List<BaseWeapon>();
    private Dictionary<int, float> m_damageByWeapon = new Dictionary<int, float>();
    private float m_totalDamage = 0f;
    private int m_blockContacts = 0;

    void Awake()
    {
        m_allPart.AddRange(GetComponentsInChildren<RagdollPart>(true));
    }

    public RagdollPart GetPartByType(int type)
    {
        return m_allPart.Find(x => x.GetPartType() == type);
    }

    /// <summary>
    /// A new round: every part alive and at full health, no damage counted, nothing holding it.
    /// </summary>
    public void ResetForPlayMode()
    {
        m_allPart.ForEach(x => x.ResetHealth());
        m_damageByWeapon.Clear();
        m_totalDamage = 0f;
        m_holdingWeapons.Clear();
        isOnStake = isOnHook = isOnRocket = false;
    }

    /// <summary>
    /// Damages the part of that type, pushes it along aim and reports the hit to the canvas and the
    /// achievements. Losing the head in a round starts the fatality. The
    /// flag is passed by the callers as false and changes nothing.
    /// </summary>
    public void DealDamage(int partType, float damage, int weaponType, Vector2 aim, bool flag, GameObject source)
    {
        RagdollPart part = GetPartByType(partType);
        bool wasDead = part.isDead;
        part.TakeDamage(damage, weaponType);
        if (aim != Vector2.zero)
        {
            part.SetImpuls(aim);
        }

        float sum;
        m_damageByWeapon.TryGetValue(weaponType, out sum);
        m_damageByWeapon[weaponType] = sum + damage;
        m_totalDamage += damage;

        GUIManager.instance.AddDamageStreak(damage, weaponType);
        GUIManager.instance.UpdateDamageStats();

        if (!wasDead && part.isDead && partType == (int)RagdollPart.PartType.Head && Game.state == "play")
        {
            Game.instance.StartFatality();
        }
        Game.instance.OnWeaponAttack(weaponType, source);
    }

    /// <summary>
    /// The shape the fire and frost on walls use; the two extra values are passed as null and 0
    /// and change nothing.
    /// </summary>
    public void DealDamage(int partType, float damage, int weaponType, Vector2 aim, GameObject source, object extra, int extraCount)
    {
        DealDamage(partType, damage, weaponType, aim, false, source);
    }

    public List<GameObject> GetOulineObjects()
    {
        List<GameObject> objects = new List<GameObject>();
        foreach (RagdollPart part in m_allPart)
        {
            Transform outline = part.transform.Find("outline");
            if (outline != null)
            {
                objects.Add(outline.gameObject);
            }
        }
        return objects;
    }

    public void AddHoldingWeapon(BaseWeapon weapon)
    {
        if (!m_holdingWeapons.Contains(weapon))
        {
            m_holdingWeapons.Add(weapon);
        }
    }

    public void RemoveHoldingWeapon(BaseWeapon weapon)
    {
        m_holdingWeapons.Remove(weapon);
    }

    /// <summary>
    /// Whether a part touches the placed block.
    /// </summary>
    public bool CollisionWithBlock()
    {
        return m_blockContacts > 0;
    }

    public void OnBlockContact(int delta)
    {
        m_blockContacts += delta;
    }

    /// <summary>
    /// Whether a part is in the water of a pool.
    /// </summary>
    public bool IsInWater()
    {
        foreach (WaterPool pool in FindObjectsOfType<WaterPool>())
        {
            if (pool.arrRogdollPartOnWater.Count > 0)
            {
                return true;
            }
        }
        return false;
    }
}
