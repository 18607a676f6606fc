/*
 * Runs a shotgun whose damage waits for its firing animation. Attack stores the target part,
 * starts the animation, enters reload and sprays blood decals; UpdateShootAnim then deals the
 * stored damage once AttackEnded reports the animation finished. Each dealt shot updates the ammo
 * bar, spawns a muzzle particle effect and an ejected sleeve, and clears the animator's "attack"
 * flag. Finished effects are destroyed here, and so are sleeves once their Sleeve script reports
 * them dead. The sleeve list is static, so all shotguns share it, its cap and its cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shotgun : BaseWeapon
{
    [SerializeField] [Space(10)]
    private GameObject          m_shoot;
    [SerializeField]
    private GameObject          m_sleevePref;
    /// <summary>
    /// This cap counts the sleeves of all shotguns together; the oldest sleeve is dropped when it
    /// is reached.
    /// </summary>
    private static int          m_maxCountOfSleeves = 50;
    private static List<GameObject> m_arrSleeves = new List<GameObject>();

    private Animator                m_animator;
    private List<ParticleSystem>    m_arrShootAnim = new List<ParticleSystem>();
    private RagdollPart             m_partToDamage;
    protected SimpleProgressor        m_progressor;

    protected override void Start()
    {
        base.Start();

        m_weaponObj = transform.Find("shotgun_animation").gameObject;
        m_animator = m_weaponObj.GetComponent<Animator>();
        m_attackEnded = m_weaponObj.GetComponent<AttackEnded>();
        m_progressor = m_weaponObj.transform.Find("progressor").GetComponent<SimpleProgressor>();

        m_progressor.SetVals(m_maxAmmo, m_maxAmmo);

        Dragon.AddWeaponOnWall(transform.Find("particleCollider").gameObject);
    }

    public override void InitLevel(int lvl)
    {
        m_lvl = lvl;
        switch (m_lvl)
        {
            case 1:
                {
                    break;
                }
            case 2:
                {
                    m_damage = m_baseDamage * 1.3f;

                    m_gridElement.SetMyPlacementMode(253);

                    break;
                }
        }
        m_grid.SetZonesVisible(true);
    }

    protected override void Update()
    {
        base.Update();

        UpdateShootAnim();
        for (int i = 0; i < m_arrSleeves.Count; ++i)
        {
            Sleeve sleeveSc = m_arrSleeves[i].GetComponent<Sleeve>();
            if (sleeveSc.IsDead())
            {
                Destroy(m_arrSleeves[i]);
                // Stepping i back keeps the element that shifts into slot i from being skipped.
                m_arrSleeves.RemoveAt(i--);
            }
        }
    }

    protected override void Attack(RagdollPart _part, float distance)
    {
        m_partToDamage = _part;
        m_animator.SetBool("attack", true);
        ChangeState(STATE_RELOAD);

        Vector3 normal = m_lastAim;

        float angle = LightingSegment.GetAngle(normal);

        normal = LightingSegment.SetAngle(normal, angle);

        // Blood decals appear when Attack starts, before DealDamage applies the damage.
        GameObject.Find("DecalManager").GetComponent<DecalManager>().SpawnMinigunBlood(_part.transform.position, normal);
    }

    private void DealDamage()
    {
        // The damage goes to the part stored by Attack, with distance 0.
        base.Attack(m_partToDamage, 0);
        ChangeState(STATE_RELOAD);
        m_progressor.SetVals(m_ammo, m_maxAmmo);

        CreateSleeves();

        Achievement73.Progress();

        m_animator.SetBool("attack", false);
    }

    protected override void OnShot(RagdollPart _part, float distance)
    {
        base.OnShot(_part, distance);
        // After the base shot, an empty magazine switches the animator to its "empty" trigger.
        if (m_ammo <= 0)
        {
            m_animator.SetTrigger("empty");
        }

        WeaponSound.PlayShootgun(_audioSource, 0.9f);
    }

    public override void BuildingMode()
    {
        base.BuildingMode();

        m_animator.Play("shotgun_still");

        m_progressor.SetVals(m_maxAmmo, m_maxAmmo);

        for (int i = 0; i < m_arrSleeves.Count; ++i)
        {
            // The list is static, so this removes the sleeves of every shotgun, not only this one.
            Destroy(m_arrSleeves[i].gameObject);
        }
        m_arrSleeves.Clear();

        for (int i = 0; i < m_arrShootAnim.Count; ++i)
        {
            Destroy(m_arrShootAnim[i].gameObject);
        }
        m_arrShootAnim.Clear();

        m_attackEnded.Reset();
        m_animator.SetBool("attack", false);
    }

    private void UpdateShootAnim()
    {
        if (m_attackEnded.IsEnded())
        {
            // Resetting first means one end signal yields one effect and one damage step.
            m_attackEnded.Reset();
            CreateShootAnim();
            DealDamage();
        }

        for (int i = 0; i < m_arrShootAnim.Count; ++i)
        {
            if (!m_arrShootAnim[i].isPlaying)
            {
                Destroy(m_arrShootAnim[i].gameObject);
                m_arrShootAnim.RemoveAt(i--);
            }
        }
    }

    private void CreateShootAnim()
    {
        GameObject obj = Instantiate(m_shoot);
        // The muzzle sits at local (1.3, 0.1) on the weapon, converted to world space.
        obj.transform.position = m_weaponObj.transform.TransformPoint(new Vector3(1.3f, 0.1f, 0));
        m_arrShootAnim.Add(obj.GetComponent<ParticleSystem>());
        
        obj.transform.localEulerAngles = m_weaponObj.transform.localEulerAngles + transform.localEulerAngles;
        if (GetComponent<GridElement>().GetMyPlacement() == 3)
        {
            // For placement 3, z becomes 180 minus the weapon's local z, mirroring the effect
            // across the vertical axis; for example, 30 becomes 150.
            obj.transform.localEulerAngles = new Vector3(obj.transform.localEulerAngles.x, obj.transform.localEulerAngles.y, 180.0f - m_weaponObj.transform.localEulerAngles.z);
        }
    }

    private void CreateSleeves()
    {
        GameObject obj = Instantiate(m_sleevePref);
        // The cap check runs before Add, so at 50 the oldest is removed first and the list never
        // exceeds 50.
        if (m_arrSleeves.Count == m_maxCountOfSleeves)
        {
            Destroy(m_arrSleeves[0]);
            m_arrSleeves.RemoveAt(0);
        }
        m_arrSleeves.Add(obj);
        obj.transform.position = m_weaponObj.transform.TransformPoint(new Vector3(0.25f, 0, 0));
        Rigidbody2D rig = obj.GetComponent<Rigidbody2D>();

        Vector3 offset = Vector3.up;
        if (GetComponent<GridElement>().GetMyPlacement() == 3)
        {
            // Up is rotated by the weapon's angle so the sleeve is thrown sideways from the gun;
            // placement 3 uses only the negated weapon angle.
            offset = Quaternion.Euler(0, 0, -m_weaponObj.transform.localEulerAngles.z) * offset;
        }
        else
        {
            offset = Quaternion.Euler(0, 0, m_weaponObj.transform.localEulerAngles.z + transform.localEulerAngles.z) * offset;
        }

        offset.Normalize();
        offset *= 1.0f;
        // The impulse has magnitude 1 along offset, and the integer Range gives a spin from 500 to
        // 999.
        rig.AddForce(offset, ForceMode2D.Impulse);
        rig.angularVelocity = UnityEngine.Random.Range(500, 1000);
    }

    private void OnDestroy()
    {
        Dragon.RemoveWeaponOnWall(transform.Find("particleCollider").gameObject);
    }
}
