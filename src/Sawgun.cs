/*
 * Fires spinning shuriken at a ragdoll part. Attack records the target and plays the firing
 * animations, and the projectile appears only when AttackEnded reports the animation finished,
 * which also costs one ammo. Each shuriken gets a push toward the target and a random spin, then
 * reports back through DealDamage. There, a wall hit does a third of the damage to the ragdoll and
 * any other hit goes through the base attack. The shuriken list is static, so every Sawgun shares
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sawgun : BaseWeapon
{
    private Animator                m_mainAnim;
    private Animator                m_railsAnim;
    [SerializeField] private GameObject       m_suriken;

    /// <summary>
    /// This list is static, so BuildingMode on any Sawgun destroys the shuriken of all of them.
    /// </summary>
    private static List<GameObject> m_arrSuriken = new List<GameObject>();
    private RagdollPart             m_ragdollToAttack;
    private SimpleProgressor        m_progressor;

    protected override void Start()
    {
        base.Start();

        m_weaponObj = transform.Find("suriken_animation").gameObject;
        m_mainAnim = m_weaponObj.GetComponent<Animator>();
        m_railsAnim = m_weaponObj.transform.Find("suriken_rail").Find("suriken_hot").gameObject.GetComponent<Animator>();
        m_attackEnded = m_weaponObj.GetComponent<AttackEnded>();
        m_progressor = m_weaponObj.transform.Find("progressor").GetComponent<SimpleProgressor>();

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
                    // Level 2 deals 1.3 times the base damage, so a base of 10 becomes 13.
                    m_damage = m_baseDamage * 1.3f;

                    m_gridElement.SetMyPlacementMode(253);
                    break;
                }
        }
        m_grid.SetZonesVisible(true);
    }

    protected override void Attack(RagdollPart _part, float distance)
    {
        m_ragdollToAttack = _part;
        ChangeState(STATE_RELOAD);

        m_mainAnim.SetTrigger("attack");
        m_railsAnim.SetTrigger("attack");

        m_progressor.SetVals(m_ammo, m_maxAmmo);

        WeaponSound.PlayShurikenGunShoot(_audioSource, 1.0f);
    }

    protected override void Update()
    {
        base.Update();

        // In the build state, the end-of-attack signal is ignored and no shuriken spawns.
        if (Game.state == "build") {
            return;
        }

        UpdateEndAttack();
    }

    public override void BuildingMode()
    {
        base.BuildingMode();

        for (int i = 0; i < m_arrSuriken.Count; ++i)
        {
            Destroy(m_arrSuriken[i]);
        }
        m_arrSuriken.Clear();

        m_mainAnim.Play("suriken_still");
        m_railsAnim.Play("suriken_hot_away");

        m_progressor.SetVals(1,1);

        m_attackEnded.Reset();
    }

    private void UpdateEndAttack()
    {
        if (m_attackEnded.IsEnded())
        {
            // Resetting first means one end signal spawns exactly one shuriken.
            m_attackEnded.Reset();
            m_ammo--;
            CreateSuriken();
        }
    }

    private void CreateSuriken()
    {
        GameObject obj = Instantiate(m_suriken);
        obj.GetComponent<Suriken>().Init(m_lvl);
        obj.name = "suriken";
        // The spawn point is 0.8 units along the weapon's local x axis, converted to world space.
        Vector3 pos = m_weaponObj.transform.TransformPoint(new Vector3(0.8f, 0, 0));
        if (m_arrSuriken.Count > 0)
        {
            // Each new shuriken sits 0.001 lower on z than the last one, giving overlapping
            // shuriken distinct depths.
            pos.z = m_arrSuriken[m_arrSuriken.Count - 1].transform.position.z - 0.001f;
        }
        obj.transform.position = pos;
        Vector2 dir = new Vector2(m_ragdollToAttack.GetPosition().x - obj.transform.position.x,
            m_ragdollToAttack.GetPosition().y - obj.transform.position.y);
        // Normalising makes the push 1600 whatever the distance to the target.
        dir.Normalize();
        obj.GetComponent<Suriken>().SetSawgun(this);
        obj.GetComponent<Rigidbody2D>().AddForce(dir * 1600);
        // An integer Range excludes its upper bound, so the spin runs from -2000 to -1001 and is
        // always negative.
        obj.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-2000, -1000);
        m_arrSuriken.Add(obj);
    }

    public void DealDamage(RagdollPart _part, bool _onWall)
    {
        if (_onWall)
        {
            // A wall hit does a third of m_damage, so 13 becomes about 4.33, applied with the up
            // damage aim.
            m_ragdoll.DealDamage(_part.GetPartType(), m_damage / 3, m_gridElement.GetWeaponType(), Ragdoll.UP_DAMAGE_AIM, false, this.gameObject);
        }
        else
        {
            base.Attack(_part, 0);
            ChangeState(STATE_RELOAD);
            m_ammo++;
        }
    }

    private void OnDestroy()
    {
        Dragon.RemoveWeaponOnWall(transform.Find("particleCollider").gameObject);
    }
}
