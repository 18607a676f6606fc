/*
 * Drives a spinning saw that travels a path. Its Rigidbody2D and the SawPhysics collision handler
 * sit on the "physics" child, and SawPhysics reports hits back through DoAttack. Init does the
 * one-time setup whether it is reached from Start or called directly: it links SawPhysics back to
 * this saw, picks dungeon or lab art and places the circular ammo bar on its sorting layer. The
 * sign of m_rotationSpeed is the spin direction; ChangeDirrection flips it and syncs the visuals,
 * and ResetForPlayMode turns it into angular velocity.
 */
using System;
using UnityEngine;
using Spine;
using Spine.Unity;

public class Saw : MovableByPath
{
    [Space(20)]
    private SawPhysics m_physics;
    private Animator m_anim;
    private Animator m_dirrectionArrowAnim;
    private SpriteRenderer m_dirrectionSprite;
    private bool m_inited = false;

    private Transform m_noRotation;

    private bool m_inPathPreview = false;

    private Vector3 m_indicatorInitialPos;

    public bool m_dungeonSaw = false;

    protected override void Start()
    {
        // Start only forwards to Init, whose guard lets other code call Init earlier without the
        // setup running twice.
        Init();
    }

    public void Init()
    {
        if (!m_inited)
        {
            m_inited = true;
            // base.Start sits inside the guard, so it also runs once.
            base.Start();

            m_needFollowRagdollParts = false;
            m_rigidbody = transform.Find("physics").GetComponent<Rigidbody2D>();
            m_initRotation = transform.eulerAngles.z;
            m_physics = transform.Find("physics").GetComponent<SawPhysics>();
            m_physics.SetSaw(this);
            m_anim = transform.Find("physics").Find("art").GetComponent<Animator>();
            m_dirrectionSprite = transform.Find("rotation_direction").GetComponent<SpriteRenderer>();
            m_dirrectionArrowAnim = transform.Find("rotation_direction").GetComponent<Animator>();
            // Saved so ResetForBuildingMode can put the physics child back where it started after
            // play has moved it.
            m_initPos = m_physics.transform.localPosition;

            SetProgressor();

            m_noRotation = transform.Find("physics/no_rotation");

            // Dungeon and lab saws use different base and blade art, and exactly one of each pair
            // is active.
            transform.Find("physics").GetComponent<SawPhysics>().Init(isDungeon);
            transform.Find("physics/no_rotation/saw_base").gameObject.SetActive(!isDungeon);
            transform.Find("physics/no_rotation/saw_base_m").gameObject.SetActive(isDungeon);
            transform.Find("physics/art/blades").gameObject.SetActive(isDungeon);
            transform.Find("physics/art/saw").gameObject.SetActive(!isDungeon);

            if (isDungeon)
            {
                // Must be set before ResetProgressorLayer below reads these fields.
                m_progressorLayer = "WeaponsDungeonFront";
                m_progressorOrderInLayer = 170;
            }

            if (!m_isInMouse)
            {
                ResetProgressorLayer();
            }
            else
            {
                // While the saw is held by the mouse, the bar uses a fixed sorting order instead
                // of its own layer.
                m_progressor.SetSortingOrder(470);
            }

            // Two flips leave the sign of m_rotationSpeed as it was, but each call pushes the
            // current direction to both animators and the outline scale.
            ChangeDirrection();
            ChangeDirrection();

            m_updateAch149 = true;
            InitOutline();
        }
    }

    public void SetProgressor()
    {
        m_progressor = transform.Find("physics/no_rotation/circle_progressor").GetComponent<CircleProgressor>();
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
                    // Level 2 raises the max-ammo multiplier; level 1 keeps the defaults.
                    m_maxAmmoMultipler = 1.5f;

                    break;
                }
        }
        m_grid.SetZonesVisible(true);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // z - 360 - z is always -360, so no_rotation stays at a full turn, upright, however the
        // body spins; for example, z 90 gives 90 - 360 - 90 = -360.
        m_noRotation.eulerAngles = new Vector3(0, 0, m_rigidbody.transform.eulerAngles.z - 360.0f - m_rigidbody.transform.eulerAngles.z);
    }

    public void DoAttack(RagdollPart _part, float distance)
    {
        Achievement25.Start();
        Achievement26.Start();

        Attack(_part, distance);
        m_progressor.SetVals(m_ammo, m_maxAmmo);

        // When a hit leaves zero ammo, the saw stops following its path and the achievement counts
        // that hit.
        if (m_ammo == 0)
        {
            m_movingByGraph = false;
        }

        if (m_ammo == 0)
            Achievement181.Progress();
    }

    protected override void HideWeapon()
    {
        // Rather than hiding, the saw has its hinge anchor zeroed and its body made dynamic, so
        // physics takes it over.
        m_rigidbody.GetComponent<HingeJoint2D>().anchor = Vector2.zero;
        m_rigidbody.isKinematic = false;
    }

    private void InitOutline()
    {
        m_objForOutline.transform.Find("dungeon").gameObject.SetActive(m_isDungeon);
        m_objForOutline.transform.Find("lab").gameObject.SetActive(!m_isDungeon);
    }

    public override void Place()
    {
        base.Place();
        InitOutline();
    }

    protected override void ResetForPlayMode()
    {
        m_dirrectionSprite.enabled = false;
        m_rigidbody.velocity = Vector2.zero;
        m_rigidbody.angularVelocity = 0;
        m_rigidbody.isKinematic = true;

        // Both reset methods restore the z rotation recorded in Init and keep x and y.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, m_initRotation);

        // The spin starts at m_rotationSpeed, so the sign set by ChangeDirrection decides the
        // direction in play.
        m_rigidbody.angularVelocity = m_rotationSpeed;

        // SawPhysics picks its blood sprite set here, which it needs before the first hit.
        m_physics.PlayMode();

        Deselected();
        base.ResetForPlayMode();
    }

    protected override void ResetForBuildingMode()
    {
        m_dirrectionSprite.enabled = true;
        m_rigidbody.velocity = Vector2.zero;
        m_rigidbody.angularVelocity = 0;
        m_rigidbody.isKinematic = true;

        m_progressor.SetVals(m_maxAmmo, m_maxAmmo);

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, m_initRotation);

        m_rigidbody.angularVelocity = 0.0f;

        m_physics.ResetBlood();

        // Undoes the movement of play and restores the initial local position and a zero rotation.
        m_physics.transform.localPosition = m_initPos;
        m_physics.transform.eulerAngles = Vector3.zero;
    }

    public void ChangeDirrection()
    {
        // A negative speed means clockwise, as Clockwise reads it.
        m_rotationSpeed *= -1;

        bool clockwise = Clockwise();

        m_anim.SetBool("clockwise", clockwise);
        m_dirrectionArrowAnim.SetBool("clockwise", clockwise);

        // A counterclockwise saw mirrors its outline on x.
        m_objForOutline.transform.localScale = clockwise ? Vector3.one : new Vector3(-1, 1, 1);
    }

    private bool Clockwise()
    {
        return m_rotationSpeed < 0;
    }

    public override void SetProgressorColorMoreAmmo()
    {
        m_progressor.SetBarColorMoreAmmo();
    }

    public override void SetProgressorColorGreen()
    {
        m_progressor.SetGreenBarColor();
    }

    public void PlayHitSound()
    {
        WeaponSound.PlaySaw(_audioSource, 0.8f);
    }

    public override void SetProgressorLayer(string _layerName)
    {
        // The bar is sorted 300 above the saw's normal order on the given layer; the component is
        // looked up again here rather than read from m_progressor.
        transform.Find("physics/no_rotation/circle_progressor").GetComponent<CircleProgressor>().SetLayer(_layerName, m_progressorOrderInLayer + 300);
    }

    public override void ResetProgressorLayer()
    {
        base.ResetProgressorLayer();

        // While held by the mouse, the bar keeps the order set in Init.
        if (m_isInMouse)
        {
            return;
        }

        m_progressor.SetLayer(m_progressorLayer, m_progressorOrderInLayer);
    }

    public override void Selected()
    {
        Debug.Log("selected");
    }

    public override void Deselected()
    {
        Debug.Log("deselected");

        m_inPathPreview = false;
    }
}
