/*
 * Drives one goblin that flies at the ragdoll, latches onto a body part it touches, damages it
 * through an animation event and then vanishes in a puff. Behaviour lives in a swappable
 * GoblinBaseState object: Update runs the current state first, then the shared timers for
 * disappearing, jumping, wall checks, fire, freeze and the upside-down achievement. Collisions
 * fill m_target and raise m_needAttack, and the timers raise m_needJump; states read these flags
 * through the public properties and call ChangeState to move on. Start must run before any state
 * or timer touches the animator, effects or audio, since it looks up all of them by child name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Goblin : MonoBehaviour
{
    [SerializeField]
    private float m_timeToDisappear = 1f;
    [SerializeField]
    [Space(20)]
    private List<SpriteRenderer> m_spriteToTop = new List<SpriteRenderer>();
    [SerializeField]
    private List<SpriteRenderer> m_spriteToBot = new List<SpriteRenderer>();
    [SerializeField]
    [Space(10)]
    private GameObject m_disappearPref;
    [SerializeField]
    private AudioClip m_puff;

    [SerializeField]
    private float m_speedOnFloor = 1f;
    [SerializeField]
    private float m_maxSpeed = 1f;
    [SerializeField]
    private float m_timeToJump = 2f;

    [SerializeField]
    private Vector2 m_jumpVector = Vector2.zero;
    [SerializeField]
    private float m_jumpForce = 100f;

    /// <summary>
    /// Counts up only while in ATTACK; reset to 0 when the goblin is removed.
    /// </summary>
    private float m_currentTimeToDisappear = 0f;
    private float m_currentTimeToJump = 0f;
    /// <summary>
    /// When false, UpdateDissappear returns at once, so an attached goblin stays on its part with
    /// no time limit.
    /// </summary>
    public bool canDisappear { get { return m_canDisappear; } set { m_canDisappear = value; } }
    public float currentTimeToDisappear { get { return m_currentTimeToDisappear; } set { m_currentTimeToDisappear = value; } }

    private Rigidbody2D m_rigBody;
    private Collider2D m_collider;

    private Animator m_animator;

    private bool m_isHitWalls = false;
    private bool m_onFloor = false;
    private RagdollPart m_target = null;
    /// <summary>
    /// Supplies the damage and weapon type used in AttackTarget, so SetCannon has to be called
    /// before the first attack.
    /// </summary>
    private GoblinCannon m_parentCannon;

    private bool m_needJump = false;
    private bool m_needAttack = false;

    private GoblinBaseState m_state;
    private Vector2 m_direction = Vector2.right;

    private bool m_isJump = false;

    /// <summary>
    /// Set by CheckCollisionWithWall on a block hit; UdpateCollisionWithWall clears it after
    /// m_timeToCheckWalls seconds.
    /// </summary>
    private bool m_timeoutCheckWalls = false;
    private float m_currentTimeToCheckWalls = 0f;
    private float m_timeToCheckWalls = 1f;
    private bool m_canDisappear = true;

    private GameObject m_disappearPS;

    //FIRE
    private bool m_onFire = false;
    private float m_currFireTime = 0f;
    private const float m_fireTime = 3f;

    //ICE
    private bool m_inFreez = false;
    private float m_currFreezTime = 0f;
    private const float m_freezTime = 5f;
    private ParticleSystem m_iceSpark;
    private ParticleSystem m_fire1;
    private ParticleSystem m_fire2;
    private SpriteRenderer m_iceSprite;

    private Transform m_trail1, m_trail2;

    private AudioSource m_audioSource;
    private AudioSource m_audioSourceAttack;
    private Vector3 m_audioSourceLocalPos;

    /// <summary>
    /// Makes the laugh chance roll once per goblin rather than once per attack hit.
    /// </summary>
    private bool hehePlayed = false;

    /// <summary>
    /// True while this goblin counts toward Achievement185, so every Progress(1) is matched by one
    /// Progress(-1), here or in OnDestroy.
    /// </summary>
    private bool m_inAch = false;
    /// <summary>
    /// Filled by SwapTrailsBegin and read by SwapTrailsEnd, so Begin must run before End.
    /// </summary>
    private Transform oldTrail;
    private Transform newTrail;

    void Start()
    {
        m_rigBody = GetComponent<Rigidbody2D>();
        m_collider = GetComponent<Collider2D>();
        // The animator sits on a child, and freeze and attack change its speed.
        m_animator = transform.Find("goblin_animation").GetComponent<Animator>();
        // Rotation is frozen because the states aim the goblin by setting transform.right
        // themselves.
        m_rigBody.constraints = RigidbodyConstraints2D.FreezeRotation;

        ChangeState(GoblinState.FLY_TO_ATTACK);

        gameObject.name = "goblin";

        // Effect objects are switched on and then stopped through StopFreez and StopBurn, so each
        // goblin starts with its particles stopped, the ice sprite at alpha 0 and the animator at
        // speed 1; StopFreez needs m_animator, which is why the lookup above comes first.
        m_iceSprite = transform.Find("ice").GetComponent<SpriteRenderer>();
        m_iceSpark = transform.Find("ice").Find("ice_sparks").GetComponent<ParticleSystem>();
        m_fire1 = transform.Find("fire").GetComponent<ParticleSystem>();
        m_fire2 = transform.Find("fire_2").GetComponent<ParticleSystem>();
        m_fire1.gameObject.SetActive(true);
        m_fire2.gameObject.SetActive(true);
        m_iceSprite.gameObject.SetActive(true);
        StopFreez();
        StopBurn();

        m_trail1 = transform.Find("trail1");
        m_trail2 = transform.Find("trail2");

        // The audio source is saved with its local offset and then unparented, so sounds keep
        // playing after the goblin is destroyed; FixedUpdate moves it back to that offset each
        // physics step.
        m_audioSource = transform.Find("audioSource").GetComponent<AudioSource>();
        m_audioSourceLocalPos = m_audioSource.transform.localPosition;
        m_audioSource.transform.parent = null;
        m_audioSourceAttack = transform.Find("audioSource_attack").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (m_state != null)
        {
            // The state runs before the timers, so flags raised by the timers in this frame are
            // seen by the state in the next frame.
            m_state.Update(this);
        }

        UpdateDissappear();
        UpdateJump();
        UdpateCollisionWithWall();
        UpdateFire();
        UpdateFreez();

        UpdateAch();
    }

    public void AttackTarget()
    {
        // Damage is dealt only while the part is alive, but blood is spawned on every call,
        // including on a dead part.
        if (!Game.instance.GetRagdoll().GetPartByType(m_target.GetPartType()).isDead) {
            Game.instance.GetRagdoll().DealDamage(m_target.GetPartType(), m_parentCannon.GetDamage(), m_parentCannon.GetWeaponType(), Vector2.zero, false, this.gameObject);
        }
        DecalManager.instance.SpawnAllBlood(m_target.GetPosition(), transform.right, 1f, true, true);

        if (!hehePlayed)
        {
            // Gives a 40% chance of a laugh on the first hit only; hehePlayed is set whether or
            // not it played.
            float rndStart = UnityEngine.Random.Range(0f, 1f);
            if (rndStart < 0.4f)
            {
                PlayHAHA();
            }
            hehePlayed = true;
        }
    }

    public void PlayHAHA()
    {
        SoundManager.PlaySoundWeapon(m_audioSource, WeaponSoundType.GOBLIN_LAUGH, 1, mixWithCurrentIfPlaying: true);
    }

    public void SetCannon(GoblinCannon cannon)
    {
        m_parentCannon = cannon;
    }

    public void SetForce(Vector3 force)
    {
        // Adds force with the default ForceMode2D.Force, so the push depends on the physics step
        // it lands in.
        GetComponent<Rigidbody2D>().AddForce(force);
    }

    public void ChangeState(GoblinState state)
    {
        // A request for the current state is ignored, so Enter does not run twice; Exit on the old
        // state first unsubscribes its gravity handler.
        if (m_state == null || state != m_state.state)
        {
            if (m_state != null)
                m_state.Exit(this);
            switch (state)
            {
                case GoblinState.RUN:
                    m_state = new GoblinRun();
                    break;
                case GoblinState.JUMP:
                    m_state = new GoblinJump();
                    break;
                case GoblinState.FALL_DOWN:
                    m_state = new GoblinFallDown();
                    break;
                case GoblinState.FLY_TO_ATTACK:
                    m_state = new GoblinFlyToAttack();
                    break;
                case GoblinState.ATTACK:
                    m_state = new GoblinAttack();
                    break;
                case GoblinState.CHANGE_ANGLE:
                    m_state = new GoblinChangeAngle();
                    break;
                default:
                    break;
            }
            m_state.Enter(this);
        }
    }

    public float DistanceToFloor()
    {
        // Casts along gravity without a length limit and returns the distance to the matched
        // "walls" hit; 999 is returned when no hit is matched, which keeps checks such as "< 0.3f"
        // false.
        List<RaycastHit2D> hits = new List<RaycastHit2D>(Physics2D.RaycastAll(transform.position, Physics2D.gravity.normalized));
        int index = hits.FindIndex(x => x.transform.tag == "walls");
        if (index > 0)
        {
            return hits[index].distance;
        }
        return 999f;
    }

    public bool IsSawUnderGoblin()
    {
        // A short 0.2 unit ray along gravity; only the two circular-saw weapon types count.
        List<RaycastHit2D> hits = new List<RaycastHit2D>(Physics2D.RaycastAll(transform.position, Physics2D.gravity.normalized, 0.2f));
        for (int i = 0; i < hits.Count; i++)
        {
            BaseWeapon weapon = hits[i].collider.gameObject.GetComponentInParent<BaseWeapon>();
            if (weapon != null)
            {
                if (weapon.GetWeaponType() == (int)WeaponType.CIRCULAR_SAW || weapon.GetWeaponType() == (int)WeaponType.CIRCULAR_SAW_DOUBLE)
                    return true;
            }
        }
        return false;
    }

    public void Burn()
    {
        // Each call restarts the 3 second timer, so repeated burns keep the fire going.
        m_onFire = true;
        m_currFireTime = 0f;
        if(m_fire2.isStopped)
            m_fire2.Play();
        if (m_fire1.isStopped)
            m_fire1.Play();
    }

    private void StopBurn()
    {
        m_onFire = false;
        if (!m_fire2.isStopped)
            m_fire2.Stop();
        if (!m_fire1.isStopped)
            m_fire1.Stop();
    }

    public void Freez()
    {
        if (m_rigBody != null)
        {
            // Velocity is halved on every call, so two freezes in a row leave a quarter of the
            // speed.
            m_rigBody.velocity *= 0.5f;
        }
        m_inFreez = true;
        m_currFreezTime = 0f;
        if(m_iceSpark.isStopped)
            m_iceSpark.Play();
        m_iceSprite.color = new Color(1f, 1f, 1f, 1f);
        // Stopping the animator freezes the pose; while frozen, speedOnFloor is 0, UpdateJump is
        // paused and touching the player does not attack.
        m_animator.speed = 0f;
    }

    private void StopFreez()
    {
        if (!m_iceSpark.isStopped)
            m_iceSpark.Stop();
        m_inFreez = false;
        // Alpha 0 hides the ice sprite without switching its object off, so Freez only has to
        // restore alpha.
        m_iceSprite.color = new Color(1f, 1f, 1f, 0f);
        m_animator.speed = 1f;
    }

    private void UpdateFire()
    {
        if (m_onFire)
        {
            m_currFireTime += Time.deltaTime;
            if(m_currFireTime >= m_fireTime)
            {
                StopBurn();
            }
        }
    }

    private void UpdateFreez()
    {
        if (m_inFreez)
        {
            m_currFreezTime += Time.deltaTime;
            if(m_currFreezTime >= m_freezTime)
            {
                StopFreez();
            }
        }
    }

    /// <summary>
    /// Works in two stages measured from entering ATTACK. With m_timeToDisappear = 1: at 1.0 s the
    /// puff spawns, all child sprites are hidden and the puff sound plays; at 1.4 s the counters
    /// are decremented and both puff and goblin are destroyed.
    /// </summary>
    private void UpdateDissappear()
    {
        if (m_canDisappear == false)
        {
            return;
        }
        // Reads m_state without a null check, so it relies on Start having set a state.
        if (m_state.state == GoblinState.ATTACK)
        {
            m_currentTimeToDisappear += Time.deltaTime;

            // The null check on m_disappearPS keeps the puff from spawning again during the 0.4 s
            // wait.
            if (m_currentTimeToDisappear >= m_timeToDisappear && m_disappearPS == null)
            {
                m_disappearPS = Instantiate(m_disappearPref);
                m_disappearPS.transform.position = transform.position;

                if (Game.state == "fatality")
                    BaseWeapon.SetLayerRecursively(m_disappearPS, "fatality");

                List<SpriteRenderer> renderers = new List<SpriteRenderer>(transform.GetComponentsInChildren<SpriteRenderer>());
                renderers.ForEach(x => x.enabled = false);

                HandyFunctions.PlayOneShotWithRandom(m_audioSource, m_puff, 0.5f);
                // Hands the detached audio source a 2 second lifetime so the puff can finish after
                // the goblin is gone.
                m_audioSource.GetComponent<SelfDestroyAudioSource>().Init(2f);
            }
            if (m_currentTimeToDisappear >= m_timeToDisappear + 0.4f)
            {
                m_currentTimeToDisappear = 0f;
                // Balances the IncGoblins and Achievement165.IncGoblin(1) calls made in HitPlayer
                // on first contact.
                m_target.DecGoblins();
                Achievement165.IncGoblin(-1);
                Destroy(m_disappearPS);
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Objects tagged "Player" are expected to carry a RagdollPart, since its isDead is read
        // here without a null check.
        Debug.Log(" name: " + collision.name);
        if (collision.tag == "walls")
        {
            HitWalls();
        }
        else if (collision.tag == "Player")
        {
            if (collision.gameObject.GetComponent<RagdollPart>().isDead == false)
            {
                if(!inFreez)
                {
                    HitPlayer(collision.gameObject);
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (collision.gameObject.GetComponent<RagdollPart>().isDead == false)
            {
                if (!inFreez)
                {
                    HitPlayer(collision.gameObject);
                }
            }
        }
    }

    private void HitWalls()
    {
        if (m_isHitWalls == false)
        {
            m_isHitWalls = true;
        }
    }

    /// <summary>
    /// Only the first contact picks the target and bumps the counters and flesh sound; later
    /// contacts just raise m_needAttack again, so the goblin keeps its first part.
    /// </summary>
    private void HitPlayer(GameObject obj)
    {
        if (m_target == null)
        {
            m_target = obj.GetComponent<RagdollPart>();
            m_target.IncGoblins();
            Achievement165.IncGoblin(1);
            SoundManager.PlaySoundWeapon(m_audioSourceAttack, WeaponSoundType.GOBLIN_FLESH, 0.4f);
        }
        m_needAttack = true;
    }

    public void SetOnFloor()
    {
        m_onFloor = true;
        transform.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        // The int cast truncates the scale: localScale.x of -1 gives -right, while -0.5 becomes 0
        // and counts as facing right.
        Vector2 dir = transform.right * ((int)transform.localScale.x < 0 ? -1 : 1);
        direction = dir;
        ChangeState(GoblinState.RUN);
    }

    /// <summary>
    /// Maps a side (-1 or 1) to a sprite flip and a move direction for each gravity. For DOWN and
    /// dir = 1, scale.x is -1 and the direction is (-1, 0); for LEFT and dir = 1, scale.x is 1 and
    /// the direction is (0, -1). The scale is reset to ±1 on x and 1 on y and z.
    /// </summary>
    public void ChangeDirection(int dir, GravityDirection gravDir)
    {
        Vector3 scale = Vector3.one;
        Vector2 directionVector = Vector2.zero;
        switch (gravDir)
        {
            case GravityDirection.DOWN:
                scale.x = -dir;
                directionVector.x = -dir;
                break;
            case GravityDirection.UP:
                scale.x = dir;
                directionVector.x = -dir;
                break;
            case GravityDirection.LEFT:
                scale.x = dir;
                directionVector.y = -dir;
                break;
            case GravityDirection.RIGHT:
                scale.x = -dir;
                directionVector.y = -dir;
                break;
        }
        transform.localScale = scale;
        direction = directionVector;
    }

    public void SetAnim(GoblinState state)
    {
        switch (state)
        {
            case GoblinState.RUN:
                m_animator.SetTrigger("run");
                break;
            case GoblinState.JUMP:
                
                m_animator.SetBool("jump", true);
                break;
            case GoblinState.FALL_DOWN:
                m_animator.SetBool("jump", false);
                break;
            case GoblinState.FLY_TO_ATTACK:
                
                break;
            case GoblinState.ATTACK:
                
                break;
            default:
                break;
        }
    }

    public bool CheckCollisionWithWall()
    {
        GravityDirection direction = GravityManager.instance.GetGravityDirection();

        // Fixed play-area bounds in world units; past an edge the goblin is turned back.
        float wallRight = 9f;
        float wallLeft = -9f;
        float wallTop = 3.4f;
        float wallDown = -3.9f;

        float length = 0.4f;

        // With sideways gravity the goblin runs along y, so the top and bottom bounds apply, e.g.
        // y below -3.9 calls ChangeDirection(-1, direction).
        if (Physics2D.gravity.x != 0)
        {
            if (transform.position.y < wallDown)
                ChangeDirection(-1, direction);
            else if (transform.position.y > wallTop)
                ChangeDirection(1, direction);
        }
        else
        {
            if (transform.position.x < wallLeft)
                ChangeDirection(-1, direction);
            else if (transform.position.x > wallRight)
                ChangeDirection(1, direction);
        }

        // Two 0.4 unit rays start 0.3 units above the pivot, right first and then left, and match
        // block objects by their instance names.
        List<RaycastHit2D> hits = new List<RaycastHit2D>(Physics2D.RaycastAll(transform.position + new Vector3(0, 0.3f, 0), Vector2.right, length));
        int index = hits.FindIndex(x => x.transform.name == "block(Clone)" || x.transform.name == "m_block(Clone)");

        Debug.DrawLine(transform.position + new Vector3(0, 0.3f), transform.position + new Vector3(0, 0.3f) + Vector3.right);
        Debug.DrawLine(transform.position + new Vector3(0, 0.3f), transform.position + new Vector3(0, 0.3f) + Vector3.left);
        if (index > 0)
        {
            // A hit on the right turns the goblin with dir 1 and a hit on the left with -1, and
            // either hit starts the one-second wall timeout.
            m_timeoutCheckWalls = true;
            ChangeDirection(1, direction);
            return true;
        }
        else
        {
            hits = new List<RaycastHit2D>(Physics2D.RaycastAll(transform.position + new Vector3(0, 0.3f, 0), Vector2.left, length));
            index = hits.FindIndex(x => x.transform.name == "block(Clone)" || x.transform.name == "m_block(Clone)");
            if (index > 0)
            {
                ChangeDirection(-1, direction);
                m_timeoutCheckWalls = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only counts the timeout down: after m_timeToCheckWalls seconds (1 by default) the flag and
    /// counter are cleared.
    /// </summary>
    private void UdpateCollisionWithWall()
    {
        if (m_timeoutCheckWalls)
        {
            m_currentTimeToCheckWalls += Time.deltaTime;
            if (m_currentTimeToCheckWalls >= m_timeToCheckWalls)
            {
                m_currentTimeToCheckWalls = 0;
                m_timeoutCheckWalls = false;
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Only counts while running and not frozen; with m_timeToJump = 2 it raises m_needJump every 2
    /// s. The count is not reset on leaving RUN, so time already counted carries over.
    /// </summary>
    private void UpdateJump()
    {
        if (m_state.state != GoblinState.RUN || inFreez)
            return;

        m_currentTimeToJump += Time.deltaTime;

        if (m_currentTimeToJump >= m_timeToJump)
        {
            m_currentTimeToJump = 0;
            m_needJump = true;
        }
    }

    public Vector2 direction { get { return m_direction; } set { m_direction = value; } }

    /// <summary>
    /// Returns 0 while frozen, so states that push by this speed stop moving the goblin.
    /// </summary>
    public float speedOnFloor { get { return inFreez ? 0f : m_speedOnFloor; } }
    public float maxSpeed { get { return m_maxSpeed; } }

    public bool needJump { get { return m_needJump; } set { m_needJump = value; } }
    public bool needAttack { get { return m_needAttack; } set { m_needAttack = value; } }

    public Vector2 jumpVector { get { return m_jumpVector; } }
    public float jumpForce { get { return m_jumpForce; } }

    public Animator animator { get { return m_animator; } }
    public Collider2D collider { get { return m_collider; } }

    public RagdollPart target { get { return m_target; } }

    public List<SpriteRenderer> spriteToTop { get { return m_spriteToTop; } }
    public List<SpriteRenderer> spriteToBot { get { return m_spriteToBot; } }

    public bool inFreez { get { return m_inFreez; } }

    void FixedUpdate()
    {
        if (m_audioSource != null)
        {
            // The detached audio source follows the goblin at its saved local offset; the null
            // check is also true for a destroyed object in Unity.
            m_audioSource.transform.position = transform.TransformPoint(m_audioSourceLocalPos);
        }
    }

    private void OnDestroy()
    {
        // A goblin that leaves while upside down no longer counts for Achievement185.
        if (m_inAch)
        {
            Achievement185.Progress(-1);
        }
        if (m_trail1 != null)
        {
            Destroy(m_trail1.gameObject);
        }
        if (m_trail2 != null)
        {
            Destroy(m_trail2.gameObject);
        }
    }

    public bool IsInAttack()
    {
        if (m_state != null)
        {
            return m_state.state == GoblinState.ATTACK;
        }
        return false;
    }

    /// <summary>
    /// Runs only until an attack is requested. It measures the angle between the goblin's local up
    /// and world down: under 5° it counts the goblin as upside down, and over 170° (upright) it
    /// releases the count. Between the two limits nothing changes, so small wobbles do not toggle
    /// the counter.
    /// </summary>
    private void UpdateAch()
    {
        if (!m_needAttack)
        {
            float angle = Mathf.Abs(HandyFunctions.AngleBetweenVector(transform.TransformVector(new Vector3(0f, 1f)), new Vector2(0f, -1f)));
            if (angle < 5f && !m_inAch)
            {
                m_inAch = true;
                Achievement185.Progress(1);
            }
            if (m_inAch && angle > 170)
            {
                m_inAch = false;
                Achievement185.Progress(-1);
            }
        }
    }

    public void SwapTrailsBegin()
    {
        // The trail currently parented to the goblin becomes the old one and is left in the world
        // with the trail it has drawn. The other is reparented at the same local position, cleared
        // and kept inactive until SwapTrailsEnd, so no line is drawn between the two positions.
        if(m_trail1.transform.parent == transform)
        {
            oldTrail = m_trail1;
            newTrail = m_trail2;
        } else
        {
            oldTrail = m_trail2;
            newTrail = m_trail1;
        }

        newTrail.gameObject.SetActive(false);

        newTrail.transform.parent = transform;
        newTrail.transform.localPosition = oldTrail.transform.localPosition;

        TrailRenderer tr = newTrail.GetComponent<TrailRenderer>();
        tr.Clear();

        oldTrail.parent = null;
    }

    public void SwapTrailsEnd()
    {
        newTrail.gameObject.SetActive(true);
    }

    public bool IsInJump()
    {
        // Reads m_state without a null check, so it is only valid after Start.
        return m_state.state == GoblinState.JUMP;
    }
}
