/*
 * A wall-mounted stake weapon that impales the player ragdoll in two stages and pins it in place
 * until it is released. First, while the stake is retracted and the ragdoll's main body sits in a
 * sensor, Pierce snaps the body onto the stake's line, stops the body and starts the attack
 * animation. While the stake is moving, StakeFixSensor calls Fixing, which spends ammo, pins the
 * body with a FixedJoint2D after a short delay and advances the blood sprite. DeleteJoints lets
 * the body go and starts a cooldown that Update counts down. The flags m_isStakeMoving,
 * m_isStakeHiden, m_onStake and m_canAttack control the order of these steps, and BuildingMode
 * resets all of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stake : BaseWeapon {

    protected override void Start() {
        base.Start();

        m_needFollowRagdollParts = false;

        // This static counter goes up here and back down in OnDestroy, which never takes it below
        // zero.
        MaskManager.needMask++;
        m_maskManager = GameObject.Find("MaskManager").GetComponent<MaskManager>();

        Transform t = this.transform.Find("stake 1").Find("animation");
        m_animator = t.gameObject.GetComponent<Animator>();
        m_stakeImg = t.Find("stake").gameObject;
        m_joint = t.Find("stake").gameObject.GetComponent<FixedJoint2D>();
        m_attackEnded = t.gameObject.GetComponent<AttackEnded>();
        m_bloodAnimator = t.Find("stake").Find("stake_blood").gameObject.GetComponent<Animator>();
        m_progressor = this.transform.Find("circle_progressor").gameObject.GetComponent<CircleProgressor>();
        // SetProgressorLayer and ResetProgressorLayer both use this sorting order.
        m_progressorOrderInLayer = 52;
        ResetProgressorLayer();
        m_decalManager = Game.instance.decalManager;
        // If Game.instance has no decal manager, the code looks up the scene object named
        // DecalManager instead.
        if (m_decalManager == null) {
            m_decalManager = GameObject.Find("DecalManager").GetComponent<DecalManager>();
        }

        m_bloodSprite = t.Find("stake").Find("stake_blood").GetComponent<SpriteRenderer>();

        // PlayMode shows the stake image, and the first Fixing call shows the blood sprite.
        m_stakeImg.SetActive(false);
        m_bloodSprite.enabled = false;

        // OnDestroy removes the same particle collider from Dragon.
        Dragon.AddWeaponOnWall(this.transform.Find("particleCollider").gameObject);
    }


    public override void InitLevel(int lvl) {
        m_lvl = lvl;
        
        // Only level 2 changes anything here, so level 1 and any other level keep the defaults
        // from the base class.
        switch (m_lvl) {
            case 1:
                break;

            case 2:
                m_maxAmmoMultipler = 1.5f;
                m_gridElement.SetMyPlacementMode(13);
                break;
        }

        m_grid.SetZonesVisible(true, false);
    }

    protected override void Update() {
        base.Update();

        // The stake's animation state is updated before the cooldown in every frame.
        UpdateStakeMoving();
        UpdateAttackDelay();
    }

    /// <summary>
    /// Runs after the delay chosen in Fixing. Placements 1 and 4 move the body only in x to line up
    /// with the stake, and the other placements move it only in y. The joint anchor is taken from
    /// the body's new position in the stake's local space, so the joint holds the body where it now
    /// is.
    /// </summary>
    IEnumerator Fix(float _time) {
        yield return new WaitForSeconds(_time);
        if (m_gridElement.GetMyPlacement() == 1 || m_gridElement.GetMyPlacement() == 4) {
            m_ragdoll.mainBody.rigidbody.position = new Vector2(m_stakeImg.transform.position.x, m_ragdoll.mainBody.rigidbody.position.y);
        }
        else {
            m_ragdoll.mainBody.rigidbody.position = new Vector2(m_ragdoll.mainBody.rigidbody.position.x, m_stakeImg.transform.position.y);
        }
        m_joint.anchor = m_joint.transform.InverseTransformPoint(m_ragdoll.mainBody.rigidbody.position);
        m_joint.connectedBody = m_ragdoll.mainBody.rigidbody;
        m_joint.enabled = true;
        m_onStake = true;

        m_ragdoll.AddHoldingWeapon(this);
    }

    public void Fixing(GameObject _body) {
        // Fixing only goes on for a ragdoll that is not already pinned by a stake or hook, not on
        // a rocket, while ammo remains and no cooldown is running.
        if (m_ragdoll.isOnStake || m_ragdoll.isOnHook) {
            return;
        }

        if (m_ragdoll.isOnRocket)
        {
            return;
        }

        if (m_ammo <= 0) {
            return;
        }

        if (!m_canAttack) {
            return;
        }

        // Pierce must have started the stake moving, and the body must not be pinned yet.
        if (!m_isStakeMoving || m_onStake) {
            return;
        }

        if (m_ragdoll.IsInWater()) {
            Achievement71.Progress();
        }

        if (m_ragdoll.isOnHook)
        {
            Achievement89.Progress();
        }
        
        Attack(_body.GetComponent<RagdollPart>(), 0);
        // The joint is set after 0.02 s, or after 0.005 s when the weapon is less than 2 units
        // from the main body.
        float t = 0.02f;
        if (Vector2.Distance(this.transform.position, m_ragdoll.mainBody.GetPosition()) < 2) {
            
            t = 0.005f;
        }
        StartCoroutine(Fix(t));

        #region 
        SetBlood();
        #endregion
        
        // The stake's local +x axis in world space gives the direction of the blood decals.
        Vector3 dir = this.transform.TransformVector(new Vector3(1, 0, 0));

        m_decalManager.SpawnAllBlood(_body.transform.position, dir, 1.6f, true, true);

        m_ragdoll.isOnStake = true;
        // For 0.5 s the delete sensor cannot release the body, so it is not let go right after
        // being pinned.
        m_jointCanBeDestroy = false;
        StartCoroutine(JoinCanBeDestroy());
        m_ragdoll.AddHoldingWeapon(this);
    }

    IEnumerator JoinCanBeDestroy() {
        yield return new WaitForSeconds(0.5f);
        m_jointCanBeDestroy = true;
    }

    /// <summary>
    /// This is the first stage of an attack. It only runs while the stake is retracted and idle,
    /// and only for the ragdoll's main body.
    /// </summary>
    public void Pierce(GameObject _body) {
        if (!m_ragdoll) {
            return;
        }
        if (m_ragdoll.isOnStake) {
            return;
        }

        if (m_ammo <= 0) {
            return;
        }

        if (!m_canAttack) {
            return;
        }

        if (m_isStakeMoving || m_onStake || !m_isStakeHiden || _body.GetComponent<RagdollPart>() != m_ragdoll.mainBody) {
            return;
        }

        m_maskManager.NeedGenerateMask();

        #region impuls
        Rigidbody2D _rigidbody = _body.GetComponent<Rigidbody2D>();
        // The body is moved onto the same axis as in Fix, so the moving stake meets it.
        if (m_gridElement.GetMyPlacement() == 1 || m_gridElement.GetMyPlacement() == 4) {
            m_ragdoll.mainBody.rigidbody.position = new Vector2(m_stakeImg.transform.position.x, m_ragdoll.mainBody.rigidbody.position.y);
        }
        else {
            m_ragdoll.mainBody.rigidbody.position = new Vector2(m_ragdoll.mainBody.rigidbody.position.x, m_stakeImg.transform.position.y);
        }
        // Every part's velocity is cleared so the lined-up body stays on the stake's line while
        // the animation plays.
        for (int i = 0; i < m_ragdollParts.Count; i++) {
            m_ragdollParts[i].rigidbody.velocity = Vector2.zero;
        }
        #endregion
        m_animator.SetTrigger("attack");
        Achievement90.Progress(this.gameObject);

        // Setting the stake as moving allows Fixing, and clearing the hidden flag blocks another
        // Pierce until UpdateStakeMoving sets the flag again.
        m_isStakeMoving = true;
        m_isStakeHiden = false;

        SoundManager.PlaySoundWeapon(_audioSource, WeaponSoundType.STAKE_ATTACK, 1);
    }

    /// <summary>
    /// Runs a two-step cycle. When AttackEnded reports the end, the stake stops moving and the hide
    /// sound is scheduled. Later, when AttackEnded no longer reports the end, the stake counts as
    /// hidden again and Pierce is allowed.
    /// </summary>
    void UpdateStakeMoving() {
        if (m_isStakeMoving && m_attackEnded.IsEnded()) {
            m_isStakeMoving = false;
            StartCoroutine(PlayHideSound());
        }
        if (!m_isStakeHiden && !m_isStakeMoving && !m_attackEnded.IsEnded()) {
            m_isStakeHiden = true;
        }
    }

    IEnumerator PlayHideSound() {
        yield return new WaitForSeconds(1.05f);
        SoundManager.PlaySoundWeapon(_audioSource, WeaponSoundType.STAKE_HIDE, 1);
    }

    /// <summary>
    /// This starts after DeleteJoints. It adds up frame time until it reaches m_attackDelay, then
    /// resets the timer and allows attacks again.
    /// </summary>
    void UpdateAttackDelay() {
        if (m_needUpdateAttackDelay) {
            m_curreTimeAttackDelay += Time.deltaTime;
            if (m_curreTimeAttackDelay >= m_attackDelay) {
                m_curreTimeAttackDelay = 0;
                m_needUpdateAttackDelay = false;
                m_canAttack = true;
            }
        }
    }

    /// <summary>
    /// Each hit adds (number of sprites / max ammo) to the progress. The sprite index is
    /// ceil(progress) - 1, kept between 0 and the last sprite. For example, with 4 sprites and max
    /// ammo 8, each hit adds 0.5, so hits 1 and 2 show sprite 0, hit 3 shows sprite 1, and hit 8
    /// shows sprite 3. m_bloodList must already be set by PlayMode.
    /// </summary>
    void SetBlood() {
        m_bloodProgress += (float)m_bloodList.Count / (float)m_maxAmmo;
        
        int currBlood = Mathf.CeilToInt(m_bloodProgress) - 1;
        if (currBlood < 0) {
            currBlood = 0;
        }

        if ( currBlood > m_bloodList.Count - 1) {
            currBlood = m_bloodList.Count - 1;
        }

        m_bloodSprite.sprite = m_bloodList[currBlood];
        m_bloodSprite.enabled = true;
    }

    public bool onStake {
        get { return m_onStake; }
    }

    /// <summary>
    /// Does nothing unless a body is pinned. Otherwise it disables the joint, pushes the body up
    /// with (0, 10) and starts the attack cooldown.
    /// </summary>
    public void DeleteJoints() {
        if (!m_onStake) {
            return;
        }
        m_onStake = false;
        m_ragdoll.RemoveHoldingWeapon(this);
        m_joint.enabled = false;
        m_ragdoll.mainBody.SetImpuls(new Vector2(0, 10));
        
        m_needUpdateAttackDelay = true;
        m_canAttack = false;

        m_ragdoll.isOnStake = false;
        m_ragdoll.RemoveHoldingWeapon(this);
    }

    protected override void Attack(RagdollPart _part, float distance) {
        base.Attack(_part, distance);
        // After the base class spends ammo, the ring progressor shows how much ammo is left.
        if (m_progressor) {
            m_progressor.SetVals(m_ammo, m_maxAmmo);
        }
    }

    /// <summary>
    /// Puts the weapon back to its idle, retracted state. It shows full ammo, lets the body go,
    /// plays the stake_hidden state, drops the blood sprites and stops any pending Fix,
    /// JoinCanBeDestroy or PlayHideSound coroutine.
    /// </summary>
    public override void BuildingMode() {
        if (m_progressor) {
            m_progressor.SetVals(m_maxAmmo, m_maxAmmo);
        }
        base.BuildingMode();
        m_onStake = false;
        m_ragdoll.RemoveHoldingWeapon(this);
        m_joint.enabled = false;
        m_stakeImg.SetActive(false);
        m_isStakeMoving = false;
        m_isStakeHiden = true;
        m_animator.Play("stake_hidden");
        if (m_bloodList != null) {
            m_bloodSprite.sprite = null;
            m_bloodList.Clear();
            m_bloodList = null;
            m_bloodProgress = 0;
        }
        StopAllCoroutines();
    }

    public override void PlayMode() {
        base.PlayMode();

        m_stakeImg.SetActive(true);
        // Range with int arguments returns 0 or 1. The chosen sprite set is copied into a new
        // list, so the Clear call in BuildingMode works only on this copy.
        int type = UnityEngine.Random.Range(0, 2);
        m_bloodList = new List<Sprite>(SkinManager.instance.skin.GetStakeSprites(type));
    }

    void OnDestroy() {
        if (MaskManager.needMask > 0) {
            MaskManager.needMask--;
        }
        Dragon.RemoveWeaponOnWall(this.transform.Find("particleCollider").gameObject);
    }

    public bool jointCanBeDestroy {
        get { return m_jointCanBeDestroy; }
    }

    public override void SetProgressorLayer(string _layerName) {
        base.SetProgressorLayer(_layerName);
        this.transform.Find("circle_progressor").GetComponent<CircleProgressor>().SetLayer(_layerName, m_progressorOrderInLayer);
    }

    public override void ResetProgressorLayer() {
        base.ResetProgressorLayer();
        // While m_isInMouse is set, the base class call is the only thing that runs.
        if (m_isInMouse) {
            return;
        }
        m_progressor.SetLayer(m_progressorLayer, m_progressorOrderInLayer);
    }

    private RaycastHit2D[] m_arrRaycast;
    private GameObject m_idle;
    private GameObject m_attack;
    private Rigidbody2D m_attackRigidbody;
    private bool m_isGoBack;
    private bool m_onTop;
    private float m_currTimeOnTop;
    private bool m_onStake;
    private bool m_isStakeMoving;
    private bool m_isPierce;
    private float m_currentPierceTime;
    private GameObject m_bodyToConnect;

    private CircleProgressor m_progressor;
    private GameObject m_stakeImg; 
    private Animator m_animator;
    private Animator m_bloodAnimator;

    private FixedJoint2D m_joint;

    private float m_curreTimeAttackDelay;
    private bool m_needUpdateAttackDelay;

    private DecalManager m_decalManager;

    private bool m_jointCanBeDestroy;

    private List<Sprite> m_bloodList;
    private SpriteRenderer m_bloodSprite;

    private int m_speed = 80;
    private bool m_isIdle = true;
    private float m_timeOnTop = 2;
    private bool m_isStakeHiden = true;
    private MaskManager m_maskManager;
    private float m_pierceDelay = 0.02f;
    private float m_bloodProgress;
    private bool m_canAttack = true;
}

public class StakeFixSensor : MonoBehaviour {

    void Start() {
        // Expects the Stake component three levels up in the hierarchy.
        m_stake = this.transform.parent.parent.parent.gameObject.GetComponent<Stake>();
    }

    void OnTriggerEnter2D(Collider2D _collider) {
        // Only live player parts whose ragdoll is not hanging can trigger the second stage.
        if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead && !_collider.gameObject.GetComponent<RagdollPart>().GetRagdoll().isHanging) {
            m_stake.Fixing(_collider.gameObject);
        }
    }

    private Stake m_stake;
}
