using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dragon's breath weapon: it leaves fire or frost on the walls it hits.
/// </summary>
public class Dragon : BaseWeapon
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

    [SerializeField]
    private GameObject m_particleOnWallPref;
    [SerializeField]
    private float m_particleTimeToOff = 5f;
    [SerializeField]
    private float m_particleDamage = 10f;
    [SerializeField]
    private int m_particleAmmoCount = 3;
    [SerializeField]
    private float m_breathTime = 1f;

    private List<DragonMaterialChanger> m_breath;
    private List<GameObject> m_particlesOnWall = new List<GameObject>();
    private float m_currentBreathTime = 0f;

    /// <summary>
    /// Seconds the fire or frost stays on a wall before it goes.
    /// </summary>
    public float particleTimeToOff
    {
        get { return m_particleTimeToOff; }
    }

    public float particleDamage
    {
        get { return m_particleDamage; }
    }

    /// <summary>
    /// Hits the fire or frost on a wall deals before it goes.
    /// </summary>
    public int particleAmmoCount
    {
        get { return m_particleAmmoCount; }
    }

    private bool isFire
    {
        get { return GetWeaponType() == ATT.DRAGON_FIRE; }
    }

    /// <summary>
    /// The breath's particles start hidden and inactive.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        m_breath = new List<DragonMaterialChanger>(GetComponentsInChildren<DragonMaterialChanger>(true));
        m_breath.ForEach(x => { x.Init(); x.HideNow(); x.gameObject.SetActive(false); });
    }

    protected override void Update()
    {
        base.Update();
        if (m_currentBreathTime > 0f)
        {
            m_currentBreathTime -= Time.deltaTime;
            if (m_currentBreathTime <= 0f)
                m_breath.ForEach(x => x.Hide());
        }
    }

    /// <summary>
    /// A breath: the part takes the dragon's damage, goblins in its way burn or freeze, and the
    /// first wall or weapon's particle collider it reaches is left with fire or frost.
    /// </summary>
    protected override void Attack(RagdollPart _part, float distance = 0)
    {
        base.Attack(_part, distance);
        m_breath.ForEach(x => x.Show());
        m_currentBreathTime = m_breathTime;

        foreach (RaycastHit2D hit in Physics2D.RaycastAll(transform.position, m_lastAim))
        {
            Goblin goblin = hit.collider.GetComponent<Goblin>();
            if (goblin != null)
            {
                if (isFire)
                    goblin.Burn();
                else
                    goblin.Freez();
            }
            if (hit.transform.tag == "walls" || m_weaponsOnWall.Contains(hit.collider.gameObject))
            {
                LeaveParticleOnWall(hit);
                break;
            }
        }
    }

    private void LeaveParticleOnWall(RaycastHit2D hit)
    {
        GameObject obj = Instantiate(m_particleOnWallPref, hit.point, Quaternion.identity);
        obj.transform.right = hit.normal;
        if (isFire)
            obj.GetComponent<FireOnWall>().Init(this);
        else
            obj.GetComponent<FrostOnWall>().Init(this);
        m_particlesOnWall.Add(obj);
    }

    /// <summary>
    /// Back to building: the breath fades out, and so does what it left on the walls.
    /// </summary>
    protected override void ResetForBuildingMode()
    {
        m_currentBreathTime = 0f;
        m_breath.ForEach(x => x.Hide());
        foreach (GameObject obj in m_particlesOnWall)
        {
            if (isFire)
                obj.GetComponent<FireOnWall>().StartFade();
            else
                obj.GetComponent<FrostOnWall>().StartDisappear();
        }
    }

    public void DestroyParticleOnWall(GameObject obj)
    {
        m_particlesOnWall.Remove(obj);
        Destroy(obj);
    }
}
