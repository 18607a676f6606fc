/*
 * Fires acid projectiles in two stages. OnShot only starts the "need_attack" animation, and Update
 * spawns a bullet when the AcidAttackTriger on the "move" child reports it; Update also moves the
 * weapon to reload when AttackEnded fires. Each bullet is pushed along the last aim direction,
 * recorded in m_bullets and costs one ammo, and running out hides the weapon. Switching to
 * building mode destroys every tracked bullet and restores the idle pose and a full bar, while
 * DestroyBullet removes a single bullet and forgets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Poison : BaseWeapon
{
    public GameObject       m_bullet;
    public float            m_bulletDamage = 1.0f;
    public float            m_shotForce;

    private GameObject      m_shotPos;
    private Animator        m_anim;
    private AcidAttackTriger     m_triger;
    private SimpleProgressor m_progressor;

    /// <summary>
    /// Holds every spawned bullet not yet destroyed, so building mode can clear them all;
    /// DestroyBullet keeps it in step when one goes early.
    /// </summary>
    private List<GameObject> m_bullets = new List<GameObject>();

    protected override void Start()
    {
        base.Start();

        // All working parts live under the "move" child; the progress bar is reached again through
        // "move/progressor".
        m_weaponObj = transform.Find("move").gameObject;
        m_anim = m_weaponObj.GetComponent<Animator>();
        m_triger = m_weaponObj.GetComponent<AcidAttackTriger>();
        m_attackEnded = m_weaponObj.GetComponent<AttackEnded>();
        m_shotPos = m_weaponObj.transform.Find("attack_pos").gameObject;
        m_progressor = transform.Find("move").Find("progressor").GetComponent<SimpleProgressor>();

        // Registered here and unregistered in OnDestroy, so both lookups must find the same
        // "particleCollider" child.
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
                    // Level 2 changes the placement mode; level 1 keeps the defaults.
                    m_gridElement.SetMyPlacementMode(253);
                    break;
                }
        }
        m_grid.SetZonesVisible(true);
    }

    protected override void Update()
    {
        // Both checks are skipped while the weapon is hidden.
        if (m_attackEnded.IsEnded() && m_state != STATE_HIDDEN)
        {
            // Resetting before the state change keeps one end signal from sending the weapon to
            // reload again next frame.
            m_attackEnded.Reset();
            ChangeState(STATE_RELOAD);
        }
        // The bullet is spawned here, when the trigger reports, not in OnShot. The bar is
        // refreshed after it, with the ammo left.
        if (m_triger.NeedAttack() && m_state != STATE_HIDDEN)
        {
            CreateBullet();
            m_progressor.SetVals(m_ammo, m_maxAmmo);
            m_triger.Reset();
        }
    }

    private void CreateBullet()
    {
        GameObject obj = Instantiate(m_bullet, m_shotPos.transform.position, new Quaternion());
        // The bullet is told this object as its owner and the weapon's m_damage.
        obj.GetComponent<AcidBullet>().Init(gameObject, m_damage);
        obj.name = "acid";
        Rigidbody2D rig = obj.GetComponent<Rigidbody2D>();
        // The cast keeps only x and y of the aim; for example, aim (0, 1) with m_shotForce 500
        // applies a force of (0, 500) once.
        Vector2 dirForce = (Vector2)m_lastAim;
        dirForce *= m_shotForce;
        rig.AddForce(dirForce);
        m_bullets.Add(obj);
        // One ammo per bullet; the last one hides the gun.
        m_ammo--;
        if (m_ammo <= 0)
        {
            HideWeapon();
        }

        SoundManager.PlaySoundWeapon(_audioSource, WeaponSoundType.POISONGUN_SHOOT);
    }

    protected override void OnShot(RagdollPart _part, float distance)
    {
        m_anim.SetTrigger("need_attack");
    }

    protected override void ResetForBuildingMode()
    {
        // One of one shows a full bar whatever m_maxAmmo is.
        m_progressor.SetVals(1, 1);
        m_anim.Play("idle");
        m_triger.Reset();
        m_attackEnded.Reset();

        for (int i = 0; i < m_bullets.Count; ++i)
        {
            Destroy(m_bullets[i]);
        }
        m_bullets.Clear();
    }

    public void DestroyBullet(GameObject b)
    {
        // Destroy is deferred to the end of the frame, so the reference is still valid for the
        // Remove that follows.
        Destroy(b);
        m_bullets.Remove(b);
    }

    private void OnDestroy()
    {
        Dragon.RemoveWeaponOnWall(transform.Find("particleCollider").gameObject);
    }
}
