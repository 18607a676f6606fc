/*
 * A portal weapon fixed to a wall. On PlayMode it takes its facing direction from its grid
 * placement, casts a ray to find the wall behind it, asks WallManager to split that wall and asks
 * MaskManager to build a new mask. The portal's Animator uses the bools "in" and "out". ChangeAnim
 * sets them directly, while TeleportationAnim keeps them on for a timed window whenever
 * TeleportationAnimSensor sees a rigidbody enter. BuildingMode hides the front part and camera and
 * resets the gravity sensor and TeleportManager. Other classes read the portal's direction, anchor
 * position and state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teleport : BaseWeapon {
    /// <summary>
    /// Values for the state property. The field starts at GRAVITATION_IN.
    /// </summary>
    public const int GRAVITATION_FROM = 0;
    public const int GRAVITATION_IN = 1;

    /// <summary>
    /// Animation states for ChangeAnim. ANIM_NORMAL is the starting state.
    /// </summary>
    public const int ANIM_IN = 2;
    public const int ANIM_OUT = 3;
    public const int ANIM_NORMAL = 4;

    protected override void Start() {
        base.Start();
        // SetCurrTeleportAnim must be called before Start, because every lookup here starts from
        // m_teleportAnim.
        m_animator = m_teleportAnim.transform.Find("portal_animation_holder").gameObject.GetComponent<Animator>();
        m_cameraFonFront = m_teleportAnim.transform.Find("Camera").gameObject;
        m_frontPart = m_teleportAnim.transform.Find("frontPart").gameObject;
        m_frontPart.GetComponent<MeshRenderer>().sortingLayerName = "FX";
        m_frontPart.GetComponent<MeshRenderer>().sortingOrder = 149;

        // The starting x scale is stored so the dungeon mirroring in PlayMode sets ± this value
        // instead of flipping the current value again.
        m_frontPartStartXScale = m_frontPart.transform.localScale.x;

        m_teleportManager = GameObject.Find("Managers").GetComponent<TeleportManager>();
        
        GameObject.Find("Canvas").GetComponent<GUIManager>().GetBuildingGUI().DisableTeleportButton();

        MaskManager.needMask++;

        UpdateFXRotation();

        Dragon.AddWeaponOnWall(this.transform.Find("particleCollider").gameObject);

        m_anchor = this.transform.Find("anchor").gameObject;
    }

    
    public override void InitLevel(int lvl) {
        m_lvl = lvl;
        
        switch (m_lvl) {
            case 1:
                break;

            case 2:
                break;
        }

        m_grid.SetZonesVisible(true, false);
    }
    

    protected override void FixedUpdate() {
        base.FixedUpdate();
        // Rotation is compared once per physics step, and UpdateFXRotation runs only when the
        // Euler angles have changed.
        if (m_oldAngles != this.transform.eulerAngles) {
            m_oldAngles = this.transform.eulerAngles;
            UpdateFXRotation();
        }
    }

    public override void BuildingMode() {
        base.BuildingMode();
        ChangeAnim(Teleport.ANIM_NORMAL);
        this.transform.Find("teleportWalls").Find("sensorGravity").GetComponent<TeleportGravitySensor>().Reset();
        m_cameraFonFront.SetActive(false);
        m_frontPart.SetActive(false);
        m_teleportManager.Reset();

        StopAllCoroutines();
    }

    public override void PlayMode() {
        base.PlayMode();

        m_fatalityBlock.SetActive(false);
        this.transform.Find("teleportWalls").Find("sensorGravity").gameObject.GetComponent<TeleportGravitySensor>().PlayMode();
        m_cameraFonFront.SetActive(true);
        m_frontPart.SetActive(true);
        RaycastHit2D _hit = new RaycastHit2D();

        // Placement 1 faces down, 4 up, 2 left and 3 right. Any other value keeps the direction
        // set before.
        int myPlacement = this.gameObject.GetComponent<GridElement>().GetMyPlacement();

        switch (myPlacement) {
            case 1:
                m_direction = Vector2.down;
                break;

            case 4:
                m_direction = Vector2.up;
                break;

            case 2:
                m_direction = Vector2.left;
                break;

            case 3:
                m_direction = Vector2.right;
                break;
        }

        Transform t = transform.Find("teleportWalls").Find("wallForDisco");

        // Only side placements (2 and 3) move wallForDisco to local x -0.17.
        if (myPlacement == 2 || myPlacement == 3) {
            t.localPosition = new Vector3(-0.17f, t.localPosition.y, t.localPosition.z);
        }


        this.gameObject.transform.Find("teleportWalls").Find("sensorGravity").gameObject.GetComponent<TeleportGravitySensor>().Init();
        RaycastHit2D[] raycasts = Physics2D.RaycastAll(this.gameObject.transform.position, m_direction);
        // Each collider both tagged and named "walls" replaces the one before, so the last match
        // in the array is passed to Divide. If nothing matches, the default hit with no collider
        // is passed.
        for (int i = 0; i < raycasts.Length; i++) {
            if (raycasts[i].collider.gameObject.tag == "walls" && raycasts[i].collider.gameObject.name == "walls") {
                _hit = raycasts[i];
            }
        }

        GameObject.Find("walls").gameObject.GetComponent<WallManager>().Divide(myPlacement, this.gameObject.transform.position, 2.1f, (BoxCollider2D)_hit.collider);

        if (isDungeon) {

            // A mirrored portal (negative x scale) puts its front part at x 1.32 with its x scale
            // flipped. Otherwise the front part goes to x -0.8 with its stored scale.
            if (transform.localScale.x < 0) {
                m_frontPart.transform.localPosition = new Vector3(1.32f, -0.095f, -0.2f);
                Vector3 scale = m_frontPart.transform.localScale;
                scale.x = -m_frontPartStartXScale;
                m_frontPart.transform.localScale = scale;
            }
            else {
                m_frontPart.transform.localPosition = new Vector3(-0.8f, -0.095f, -0.2f);
                Vector3 scale = m_frontPart.transform.localScale;
                scale.x = m_frontPartStartXScale;
                m_frontPart.transform.localScale = scale;
            }

        }


        MaskManager mm = GameObject.Find("MaskManager").GetComponent<MaskManager>();
        mm.NeedGenerateMask();
    }

    public override void FatalityWaitMode() {
        base.FatalityWaitMode();
        // The fatality block appears at once if the ragdoll is in the center area, and after 0.2 s
        // otherwise.
        if (Game.instance.IsInCenterArea(Game.instance.GetRagdollPos())) {
            StartCoroutine(ShowFatalityBlock(0));
        }
        else {
            StartCoroutine(ShowFatalityBlock(0.2f));
        }

    }
    IEnumerator ShowFatalityBlock(float offset) {
        yield return new WaitForSeconds(offset);
        m_fatalityBlock.SetActive(true);
    }

    #region Gravitation
    void UpdateGravity() {

    }

    void GravityIN() {
        bool teleport = false;
        Vector3 partPos2;

        for (int i = 0; i < m_ragdollParts.Count; i++) {
            m_partPos = m_ragdollParts[i].rigidbody.position;

            // The 2×3 box has its bottom-left corner at the portal's position, so the box sits
            // above and to the right of it.
            m_gravityBounds.size = new Vector3(2, 3, 0);
            m_gravityBounds.center = new Vector3(this.gameObject.transform.position.x + m_gravityBounds.size.x / 2, this.gameObject.transform.position.y + m_gravityBounds.size.y / 2, 0);
            if (m_gravityBounds.Intersects(m_ragdollParts[i].gameObject.GetComponent<BoxCollider2D>().bounds) && !teleport) {
                teleport = true;
            }
        }
    }

    /// <summary>
    /// Uses a 2×3 box hanging below and to the right of the portal's position. Each part whose
    /// BoxCollider2D touches the box gets an impulse along m_direction with strength 0.015, the
    /// length of m_gravityImpuls. For placement 4 that impulse is (0, 0.015).
    /// </summary>
    void GravityFROM() {
        for (int i = 0; i < m_ragdollParts.Count; i++) {
            m_partPos = m_ragdollParts[i].rigidbody.position;

            m_gravityBounds.size = new Vector3(2, 3, 0);
            m_gravityBounds.center = new Vector3(this.gameObject.transform.position.x + m_gravityBounds.size.x / 2, this.gameObject.transform.position.y - m_gravityBounds.size.y / 2, 0);
            if (m_gravityBounds.Intersects(m_ragdollParts[i].gameObject.GetComponent<BoxCollider2D>().bounds)) {
                m_ragdollParts[i].SetImpuls(m_direction * m_gravityImpuls.magnitude);
            }
        }
    }
    #endregion

    #region Anim
    public void ChangeAnim(int _state) {
        // A repeated request is ignored, so the Animator bools are set only when the state
        // changes.
        if (m_animState == _state) {
            return;
        }

        switch (_state) {
            case Teleport.ANIM_IN:
                m_animator.SetBool("out", false);
                m_animator.SetBool("in", true);
                break;

            case Teleport.ANIM_OUT:
                m_animator.SetBool("out", true);
                m_animator.SetBool("in", false);
                break;

            case Teleport.ANIM_NORMAL:
                m_animator.SetBool("out", false);
                m_animator.SetBool("in", false);
                break;
        }

        m_animState = _state;
    }
    #endregion

    public void SetCurrTeleportAnim(GameObject _anim) {
        m_teleportAnim = _anim;
    }

    public int state {
        get { return m_teleportState; }
        set { m_teleportState = value; }
    }

    public Vector2 direction {
        get { return m_direction; }
    }


    public void SetAsFirst() {
        m_isFirst = true;
    }

    public bool IsFirst() {
        return m_isFirst;
    }

    public void PlaySoundIn() {
        // The dungeon flag is passed on, so WeaponSound picks the sound.
        bool isPlay = WeaponSound.PlayInTeleport(_audioSource, 1, m_isDungeon);
    }

    public void PlaySoundOut() {
        // A non-dungeon portal plays TELEPORT_OUT at 1, and a dungeon portal plays M_PORTAL at
        // 0.5.
        if (!m_isDungeon) {
            SoundManager.PlaySoundWeapon(_audioSource, WeaponSoundType.TELEPORT_OUT, 1);
        }
        else {
            SoundManager.PlaySoundWeapon(_audioSource, WeaponSoundType.M_PORTAL, 0.5f);
        }
    }

    /// <summary>
    /// Undoes the mask counter and the Dragon registration made in Start.
    /// </summary>
    void OnDestroy() {
        if (MaskManager.needMask > 0) {
            MaskManager.needMask--;
        }
        Dragon.RemoveWeaponOnWall(this.transform.Find("particleCollider").gameObject);
    }


    void UpdateFXRotation() {

    }

    public Vector3 GetAnchorPos() {
        return m_anchor.transform.position;
    }

    public Animator animator {
        get { return m_animator; }
    }

    public void SetInTriger() {
        m_animator.SetTrigger("in_t");
    }
    public void SetOutTriger() {
        m_animator.SetTrigger("out_t");
    }

    Vector2 m_direction = new Vector2();
    Vector3 m_oldAngles = new Vector3();
    Vector2 m_partPos = new Vector2();
    Bounds m_gravityBounds = new Bounds();
    /// <summary>
    /// GravityFROM uses only the length of this vector; the direction comes from m_direction.
    /// </summary>
    Vector2 m_gravityImpuls = new Vector2(0, -0.015f);

    private int m_teleportState = GRAVITATION_IN;

    [SerializeField]
    private GameObject m_fatalityBlock;
    private Animator m_animator;
    private GameObject m_teleportAnim;
    private int m_animState = ANIM_NORMAL;

    private GameObject m_cameraFonFront;
    private GameObject m_frontPart;

    private bool m_isFirst;

    private TeleportManager m_teleportManager;

    private float m_frontPartStartXScale;

    private GameObject m_anchor;
}

/// <summary>
/// Keeps the portal's "in" or "out" bool on for a window that grows with each object that enters.
/// Each In or Out call adds 0.2 s, up to 1.5 s, and Update counts the window down and clears both
/// bools when it runs out. For example, three entries in a row give 0.6 s, and ten give the 1.5 s
/// cap.
/// </summary>
public class TeleportationAnim : MonoBehaviour {
    // Use this for initialization
    void Start() {
        m_currTeleport = this.gameObject.GetComponentInParent<Teleport>();
    }

    // Update is called once per frame
    void Update() {
        if (m_currAnimTime > 0) {
            m_currAnimTime -= Time.deltaTime;
            if (m_currAnimTime < 0) {
                m_currAnimTime = 0;
                m_currTeleport.animator.SetBool("in", false);
                m_currTeleport.animator.SetBool("out", false);
            }
        }
    }
    public void In() {
        // A new window starts from zero when the timer is idle or the previous window was of the
        // other type. Otherwise the time is added to the current window.
        if (m_currAnimTime == 0 || m_currType != "in") {
            m_currTeleport.animator.SetBool("in", true);
            m_currTeleport.animator.SetBool("out", false);
            m_currAnimTime = 0;
            m_currType = "in";
        }


        m_currAnimTime += m_animTimeOneObj;
        if (m_currAnimTime >= m_maxAnimTime) {
            m_currAnimTime = m_maxAnimTime;
        }
    }
    public void Out() {
        if (m_currAnimTime == 0 || m_currType != "out") {
            m_currTeleport.animator.SetBool("out", true);
            m_currTeleport.animator.SetBool("in", false);
            m_currAnimTime = 0;
            m_currType = "out";
        }


        m_currAnimTime += m_animTimeOneObj;
        if (m_currAnimTime >= m_maxAnimTime) {
            m_currAnimTime = m_maxAnimTime;
        }
    }

    private Teleport m_currTeleport;
    private float m_currAnimTime = 0;
    private float m_animTimeOneObj = 0.2f;
    private float m_maxAnimTime = 1.5f;
    private string m_currType = string.Empty;
}

public class TeleportationAnimSensor : MonoBehaviour {
    // Use this for initialization
    void Start() {
        m_telAnim = GetComponentInParent<TeleportationAnim>();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// A child object named "in" or "out" passes on entries, but only from colliders that have a
    /// Rigidbody2D on the same object.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        Rigidbody2D r = collision.GetComponent<Rigidbody2D>();
        if (r != null) {
            if (this.gameObject.name == "in") {
                m_telAnim.In();
            }
            else if (this.gameObject.name == "out") {
                m_telAnim.Out();
            }
        }
    }

    private TeleportationAnim m_telAnim;
}
