/*
 * A weapon that grabs a live ragdoll part touching its sensor, pins the part with a FixedJoint2D
 * for m_holdTime seconds, then lets go. TrapSensor calls StartAttack, and Update runs UpdateHold
 * before UpdateShowSensor, so the sensor's 0.3 s delay starts counting in the frame the hold ends.
 * The sensor stays hidden from the grab until that delay passes, so no second grab can start
 * during a hold.
 */
using UnityEngine;

public class Trap : BaseWeapon
{
    [SerializeField]
    [Space(20)]
    private float m_holdTime = 1f;
    private float m_timeToShowSensor = 0.3f;
    private GameObject m_sensor;
    private CircleProgressor m_progressor;

    private Animator m_animator;
    private FixedJoint2D m_joint;

    private bool m_isHolding = false;
    private float m_currentHoldTime = 0f;
    private float m_currentTimeToShowSensor = 0f;

    protected override void Start()
    {
        base.Start();

        m_sensor = transform.Find("sensor").gameObject;
        m_animator = transform.Find("art/m_trap_anim").GetComponent<Animator>();
        m_progressor = transform.Find("progressor").GetComponent<CircleProgressor>();
        m_progressor.SetLayer("Weapons1Back", 1);
    }

    protected override void Update()
    {
        base.Update();

        UpdateHold();

        UpdateShowSensor();
    }

    public void StartAttack(RagdollPart part) 
    {
        // Ignored while holding, without ammo, or when the trap is not in STATE_ON.
        if (!m_isHolding && m_ammo > 0)
        {
            if (m_state != STATE_ON) return;
            Attack(part);
            ChangeState(STATE_HOLD);

            m_isHolding = true;
            m_sensor.SetActive(false);

            m_animator.SetTrigger("attack");

            // With no connected body the joint fixes the part to its current point in the world.
            m_joint = part.gameObject.AddComponent<FixedJoint2D>();

            // Shows the ammo left after Attack.
            m_progressor.SetVals(m_ammo, m_maxAmmo);

            SpawnBlood(part);
            SpawnBlood(part);
        }
    }

    public override void PlayMode()
    {
        base.PlayMode();
        ChangeState(STATE_ON);
    }

    public override void BuildingMode()
    {
        base.BuildingMode();
        // Releases any held part and shows the sensor at once, skipping the delay.
        m_currentTimeToShowSensor = 0f;
        m_currentHoldTime = 0f;
        m_isHolding = false;
        Destroy(m_joint);
        m_joint = null;
        m_animator.Play("m_trap_idle");
        m_sensor.SetActive(true);
        m_progressor.SetVals(m_maxAmmo, m_maxAmmo);
    }

    private void SpawnBlood(RagdollPart part)
    {
        DecalManager.instance.SpawnAllBlood(part.GetPosition(), new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)), 1f);
    }

    /// <summary>
    /// After a hold of e.g. 1 s the joint is released; the idle animation returns, and the trap is
    /// on again, only if ammo remains.
    /// </summary>
    private void UpdateHold()
    {
        if (m_isHolding)
        {
            m_currentHoldTime += Time.deltaTime;
            if (m_currentHoldTime >= m_holdTime)
            {
                // The sensor delay is counted from the moment of release.
                m_currentTimeToShowSensor = 0f;
                m_currentHoldTime = 0f;
                m_isHolding = false;
                Destroy(m_joint);
                m_joint = null;
                if (m_ammo > 0)
                {
                    m_animator.SetTrigger("idle");
                    ChangeState(STATE_ON);
                }
            }
        }
    }

    /// <summary>
    /// With the default times the sensor comes back 1.3 s after a grab: 1 s of hold plus 0.3 s of
    /// delay.
    /// </summary>
    private void UpdateShowSensor()
    {
        if (!m_isHolding && !m_sensor.activeSelf)
        {
            m_currentTimeToShowSensor += Time.deltaTime;
            if (m_currentTimeToShowSensor >= m_timeToShowSensor)
            {
                m_currentTimeToShowSensor = 0f;
                m_sensor.SetActive(true);
            }
        }
    }
}
