/*
 * Drives a spider that waits on its web, walks to ragdoll parts the web's sensor reports, bites
 * them and finally fades out. AddPart and the spider's first touch of the ragdoll fill
 * m_partsInWeb. SelectNewPart picks the first live part not yet handled, and FixedUpdate turns and
 * walks toward it each physics step. Once in reach the spider rides the part, and the ATTACK
 * animation calls Attack through SpiderAnim. It moves on when the part dies or is fully webbed,
 * and with no part left it heads back under the web and, if it had reached a target, fades;
 * BuildingMode resets all of this state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spider : MonoBehaviour
{
    public float m_moveSpeed = 1f;
    public float m_rotationSpeed = 100f;
    public float m_damage = 8f;
    /// <summary>
    /// Set by PlayMode from the web level and applied to each bite in Attack.
    /// </summary>
    private float m_damageMul = 1f;

    private Vector2 m_localTargetPos;
    private RagdollPart m_targetPart = null;
    /// <summary>
    /// Candidate targets in insertion order; SelectNewPart scans them front to back.
    /// </summary>
    private List<RagdollPart> m_partsInWeb = new List<RagdollPart>();
    /// <summary>
    /// Parts already handled; SelectNewPart never picks them again until BuildingMode clears the
    /// list.
    /// </summary>
    private List<RagdollPart> m_webedParts = new List<RagdollPart>();
    private Transform m_basePosition;
    /// <summary>
    /// True after the first touch of a live part, so Achievement165 counts this spider up once per
    /// round.
    /// </summary>
    private bool m_onRagdoll;
    private bool m_inBase = true;
    private bool m_inBaseRotation = true;
    /// <summary>
    /// While true, a touched live part may become the spider's parent; cleared on reaching a target
    /// so the spider stays on that part.
    /// </summary>
    private bool m_canChangeParent = true;
    private bool m_targetReached = false;
    private float m_alpha = 1;
    /// <summary>
    /// World velocity in units per second, applied at the end of FixedUpdate.
    /// </summary>
    private Vector3 m_speed = new Vector2();

    private Animator m_anim;

    private const int IDLE = 0;
    private const int RUN = 1;
    private const int ATTACK = 2;

    private bool m_targetWasReached = false;
    /// <summary>
    /// Seconds after first reaching a target before the fade starts.
    /// </summary>
    private const float MAX_ACTIVE_TIME = 7;
    private float m_currActiveTime;
    private Transform m_webTransform;

    private DecalManager m_decalManager;
    private SpiderWeb m_spiderWeb;

    private AudioSource m_runAudioSource;

    // Use this for initialization
    void Start()
    {
        // Kept before any reparenting, since the spider later hangs under ragdoll parts and must
        // return to this transform.
        m_webTransform = transform.parent;
        m_basePosition = transform.parent.transform.Find("baseSpiderPosition");
        m_anim = transform.Find("m_spider_animation").GetComponent<Animator>();
        m_decalManager = GameObject.Find("DecalManager").GetComponent<DecalManager>();
        m_spiderWeb = transform.parent.GetComponent<SpiderWeb>();

        m_runAudioSource = transform.Find("runAudioSource").GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        if (m_targetWasReached)
        {
            m_currActiveTime += Time.fixedDeltaTime;
            if (m_currActiveTime > MAX_ACTIVE_TIME)
            {
                // Alpha drops by one per second, so from 1 it falls below zero after about a
                // second, e.g. 51 steps of 0.02 s.
                m_alpha -= Time.fixedDeltaTime;
                HandyFunctions.SetAlphaRecursevly(gameObject, m_alpha);
                if (m_alpha < 0)
                {
                    // Takes back the count added on the first ragdoll touch; deactivating also
                    // stops further FixedUpdate calls.
                    Achievement165.IncSpider(-1);
                    gameObject.SetActive(false);
                }
            }
        }

        // A dead target is recorded as handled and the next candidate chosen.
        if (m_targetPart != null && m_targetPart.isDead)
        {
            TrySelectNewPart();
        }

        if (m_targetPart != null)
        {
            if (!m_targetReached)
            {
                Vector3 diff = m_targetPart.transform.position - transform.position;
                float distance = diff.magnitude;
                diff = diff.normalized * m_moveSpeed;

                Vector3 yAxis = transform.TransformVector(new Vector3(0, 1, 0));
                float angleY = HandyFunctions.AngleBetweenVector(yAxis, diff);
                // Turns at most m_rotationSpeed per second, e.g. 100 × 0.02 = 2 degrees per step;
                // the sign of the angle picks the direction.
                float currAngle = Mathf.Sign(angleY) * m_rotationSpeed * Time.fixedDeltaTime;

                // The spider only walks when its heading is within 5 of the target direction;
                // otherwise it turns in place.
                if (Mathf.Abs(angleY) < 5)
                {
                    m_speed = diff;
                }
                else
                {
                    m_speed = new Vector2(0, 0);
                }
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + currAngle);

                // Within 0.05 units it stops, takes no new parent and starts the MAX_ACTIVE_TIME
                // clock.
                if (distance < 0.05f)
                {
                    m_targetReached = true;
                    m_speed = new Vector2(0, 0);
                    m_canChangeParent = false;
                    m_targetWasReached = true;
                }
            }

            if (m_targetReached)
            {
                // WebOnWall.Update reads this flag and releases its joint while it is false.
                m_targetPart.inWeb = true;
                m_runAudioSource.Stop();
                // The ATTACK animation's event reaches Attack through SpiderAnim.DoAttack, so
                // bites repeat while this state holds.
                m_anim.SetInteger("state", ATTACK);
                // Leaves a target for the next one only when this part is fully webbed and another
                // live part still is not.
                if (m_targetPart.inFullWeb && AnyPartsNotInWeb())
                {
                    TrySelectNewPart();
                }
            }
        }
        else
        {
            // With no target the spider walks back to baseSpiderPosition the same way, then turns
            // upright.
            if (!m_inBase)
            {
                Vector3 diff = m_basePosition.transform.position - transform.position;
                float distance = diff.magnitude;
                diff = diff.normalized * m_moveSpeed;

                Vector3 yAxis = transform.TransformVector(new Vector3(0, 1, 0));
                float angleY = HandyFunctions.AngleBetweenVector(yAxis, diff);
                float currAngle = Mathf.Sign(angleY) * m_rotationSpeed * Time.deltaTime;

                if (Mathf.Abs(angleY) < 5)
                {
                    m_speed = diff;
                }
                else
                {
                    m_speed = new Vector2(0, 0);
                }
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + currAngle);

                if (distance < 0.05f)
                {
                    m_speed = new Vector2(0, 0);
                    m_inBase = true;
                }
            }

            if (m_inBase && !m_inBaseRotation)
            {
                Vector3 yAxis = transform.TransformVector(new Vector3(0, 1, 0));
                float angleY = HandyFunctions.AngleBetweenVector(yAxis, new Vector2(0, 1));
                float currAngle = Mathf.Sign(angleY) * m_rotationSpeed * Time.deltaTime;

                // When the remaining angle is smaller than one step, e.g. 1.5 against a 2 degree
                // step, it turns by exactly that much and stops, so it does not swing past
                // upright.
                if (Mathf.Abs(angleY) < m_rotationSpeed * Time.deltaTime)
                {
                    currAngle = angleY;
                    m_inBaseRotation = true;
                    m_runAudioSource.Stop();
                    m_anim.SetInteger("state", IDLE);
                }

                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + currAngle);
            }
        }


        // Reports to Achievement139 each step while the spider rides a part whose ragdoll is
        // growing.
        RagdollPart parentPart = transform.parent.GetComponent<RagdollPart>();
        if (parentPart != null)
        {
            Ragdoll ragdoll = parentPart.GetRagdoll();
            if (ragdoll.inScale && ragdoll.targetScale > 1)
            {
                Achievement139.Progress(this);
            }
        }
        // With m_moveSpeed 1 the spider covers one unit per second; inside FixedUpdate
        // Time.deltaTime equals the fixed step.
        transform.position += m_speed * Time.deltaTime;
    }

    /// <summary>
    /// Called by SpiderWebSensor for each live part entering the web; a new target is picked only
    /// if none is set.
    /// </summary>
    public void AddPart(RagdollPart part)
    {
        m_partsInWeb.Add(part);
        SelectNewPart();
    }

    /// <summary>
    /// Dropping the current target lets the spider choose again and take a new parent; until then
    /// FixedUpdate walks it back toward base.
    /// </summary>
    public void RemovePart(RagdollPart part)
    {
        m_partsInWeb.Remove(part);
        if (m_targetPart == part)
        {
            m_targetPart = null;
            m_targetReached = false;
            m_canChangeParent = true;
        }
    }

    /// <summary>
    /// Records the current target as handled and tries another. With none left the spider returns
    /// under the web, runs back, and m_currActiveTime is set to its limit so a spider that had
    /// reached a target starts fading on the next step.
    /// </summary>
    private void TrySelectNewPart()
    {
        m_webedParts.Add(m_targetPart);
        m_targetReached = false;
        m_targetPart = null;
        m_canChangeParent = true;
        bool result = SelectNewPart();
        if (!result)
        {
            transform.parent = m_webTransform;
            m_canChangeParent = false;
            m_anim.SetInteger("state", RUN);
            SoundManager.PlaySoundWeapon(m_runAudioSource, WeaponSoundType.SPIDER_RUN);
            m_currActiveTime = MAX_ACTIVE_TIME;
        }
    }

    /// <summary>
    /// Picks the first part that is neither handled nor dead and starts the run toward it. Returns
    /// false when a target is already set, the list is empty or every part is handled or dead.
    /// </summary>
    public bool SelectNewPart()
    {
        if ((m_targetPart == null) && m_partsInWeb.Count > 0)
        {
            foreach (RagdollPart part in m_partsInWeb)
            {
                if (!m_webedParts.Contains(part) && !part.isDead)
                {
                    m_targetPart = part;
                    m_localTargetPos = m_targetPart.GetRandomPosOnPart();
                    m_inBase = false;
                    m_inBaseRotation = false;
                    m_anim.SetInteger("state", RUN);
                    SoundManager.PlaySoundWeapon(m_runAudioSource, WeaponSoundType.SPIDER_RUN);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True if any live part is not yet fully webbed.
    /// </summary>
    private bool AnyPartsNotInWeb()
    {
        bool result = false;
        foreach (RagdollPart part in m_partsInWeb)
        {
            if (!part.inFullWeb && !part.isDead)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Puts the spider back under its web at baseSpiderPosition, upright, visible and idle, and
    /// forgets all parts.
    /// </summary>
    public void BuildingMode()
    {
        m_targetPart = null;
        transform.parent = m_webTransform;
        transform.localPosition = m_basePosition.transform.localPosition;
        transform.localScale = new Vector3(1, 1, 1);
        transform.eulerAngles = new Vector3();
        m_speed = new Vector2(0, 0);
        m_partsInWeb.Clear();
        m_webedParts.Clear();
        // A spider still on the ragdoll (not faded out) leaves Achievement165's count.
        if (m_onRagdoll && gameObject.activeSelf)
        {
            Achievement165.IncSpider(-1);
        }
        m_onRagdoll = false;
        m_targetWasReached = false;
        m_targetReached = false;
        m_alpha = 1;
        m_currActiveTime = 0;
        HandyFunctions.SetAlphaRecursevly(gameObject, m_alpha);
        gameObject.SetActive(true);
        m_inBase = true;
        m_inBaseRotation = true;
        m_canChangeParent = true;
        m_targetWasReached = false;
        m_anim.SetInteger("state", IDLE);
        m_runAudioSource.Stop();
    }

    public void PlayMode()
    {
        // A level 1 web bites with m_damage as is; any other level doubles it, e.g. 8 becomes 16.
        if (m_spiderWeb.m_lvl == 1)
        {
            m_damageMul = 1;
        }
        else
        {
            m_damageMul = 2f;
        }
    }

    /// <summary>
    /// The spider's own trigger: touching a live player part makes that part its parent, so the
    /// ragdoll carries it along.
    /// </summary>
    void OnTriggerEnter2D(Collider2D _collider)
    {
        if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead)
        {
            if (m_canChangeParent)
            {
                // Once it sits on its target, other parts brushing past do not pull it away.
                if (!(m_targetPart != null && transform.parent == m_targetPart.transform))
                {
                    transform.parent = _collider.gameObject.transform;
                }
            }

            //Achievements
            if (!m_onRagdoll)
            {
                m_onRagdoll = true;
                Achievement165.IncSpider(1);
                Ragdoll ragdoll = Game.instance.GetRagdoll();
                foreach (var part in ragdoll.allPart)
                {
                    if (!m_partsInWeb.Contains(part) && !part.isDead)
                    {
                        m_partsInWeb.Add(part);
                    }
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D _collider)
    {
        if (_collider.gameObject.tag == "Player")
        {
        }
    }

    //ANIM Events
    public void Attack()
    {
        // Bites only with a target; animation events arriving after it was cleared do nothing.
        if (m_targetPart != null)
        {
            // The hit direction is the spider's facing scaled by 60, and the same vector aims the
            // blood spray.
            Vector3 direction = transform.TransformVector(new Vector3(0, 1, 0));
            direction *= 60;
            Game.instance.GetRagdoll().DealDamage(m_targetPart.GetPartType(), m_damage * m_damageMul, (int)WeaponType.POKER, direction, false, gameObject);

            GameObject.Find("DecalManager").GetComponent<DecalManager>().SpawnAllBlood(transform.position, direction, 0.7f);

            SoundManager.PlaySpiderBite();
        }

    }
}
