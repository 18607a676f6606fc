/*
 * Keeps a fish swimming inside its parent water pool and lets it latch onto ragdoll parts to drain
 * them. FixedUpdate turns the fish toward a random target, swims straight to it, and every 0.5 s
 * may switch to chasing a part from the pool's list. OnTriggerEnter2D attaches the fish to a
 * touched Player part. Update then spends one ammo per pool-set delay on that part until the part
 * dies, ammo runs out or the fish leaves the pool, and Reset returns it. Fish of one pool share
 * the pool's blacklist, parts list and fishOnRagdoll counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Fish : CachedTransform
{

    /// <summary>
    /// Shots left while attached; each one triggers one AttackRagdoll call on the pool. PlayMode
    /// refills it from m_ammoMax.
    /// </summary>
    [SerializeField]
    private int m_ammo;
    [SerializeField]
    private int m_ammoMax;

    /// <summary>
    /// Fish position in pool coordinates: x runs from 0 to the pool width and y from 0 down to
    /// minus the pool height, measured from m_poolTopLeftPoint.
    /// </summary>
    Vector2 m_localPos = new Vector2();
    Vector2 m_poolTopLeftPoint = new Vector2();
    Vector2 m_poolSize = new Vector2();
    Vector2 m_targetPoint = new Vector2();
    /// <summary>
    /// Half of this, 0.45 units, is the margin kept from every pool edge when clamping and when
    /// picking targets.
    /// </summary>
    float m_offsetWater = 0.9f;
    /// <summary>
    /// Margin used only for the random start position in Start.
    /// </summary>
    float m_offsetIdleWater = 0.3f;
    /// <summary>
    /// Distance moved per FixedUpdate step; AttackRagdoll and Attack raise it to 0.03 and
    /// StopAttack sets it to 0.01.
    /// </summary>
    private float m_speed = 0.005f;

    Vector2 m_direction = new Vector2();

    float m_angle = 0;
    float m_targetAngle = 0;
    /// <summary>
    /// Degrees turned per FixedUpdate step while m_isTurning is set.
    /// </summary>
    float m_angleSpeed = 8f;

    bool m_isTurning = true;
    /// <summary>
    /// +1 turns toward larger angles and -1 toward smaller ones; NextTarget picks the sign along
    /// the shorter arc.
    /// </summary>
    int m_angleDirection = 1;
    /// <summary>
    /// True while chasing a ragdoll part as the swim target; m_attack below is true once the fish
    /// is actually attached to a part.
    /// </summary>
    bool m_attacking = false;
    bool m_attack = false;
    Rigidbody2D m_rigidbody;
    GameObject m_waterPool;
    List<GameObject> m_arrPartOnWater;
    List<GameObject> m_blackList;
    List<SpriteRenderer> m_arrSprites = new List<SpriteRenderer>();

    Animator m_fishAnimator;
    /// <summary>
    /// Seconds between shots while attached; overwritten from the pool in Start.
    /// </summary>
    float m_attackDelay = 0.2f;

    int m_index=0;
    bool m_dead = false;

    /// <summary>
    /// Minimum seconds between two attachments; m_currentAttackOffset counts up in Update and is
    /// zeroed on each attachment.
    /// </summary>
    private float m_attackOffset = 0.1f;
    private float m_currentAttackOffset = 0.0f;



    private const float MOBILE_POS_UPDATE_TIMEOUT = 0.02f;
    private float _posUpdateTimeout = 1.0f;

    Vector3 m_tempFishPos = new Vector3();

    GameObject m_ragdollPart = null;

    /// <summary>
    /// Timer for the chase check: every 0.5 s UpdateAttackRagdoll allows one Attack call.
    /// </summary>
    float m_currentAttakingDaley = 0;
    float m_attakingDaley = 0.5f;
    bool m_canAttack = false;

    private float m_fishAttackDelay = 0f;

    /// <summary>
    /// Sorting orders recorded by SetRenderOffset with _isAdd, in the same order as m_arrSprites;
    /// ResetSortingOrder restores from it by index.
    /// </summary>
    List<int> m_startSortingOrder =new List<int>();
    int m_offset;
    int m_offsetStepInOrder = 1;
    /// <summary>
    /// Collects sprite renderers here so m_arrSprites is filled before any SetRenderOffset or Reset
    /// call.
    /// </summary>
    private void Awake()
    {
        CraeteSpritesArray(gameObject);

    }
    void Start()
    {
        // Relies on this child path and on the parent carrying GridElement and WaterPool
        // components; a missing one throws here.
        m_fishAnimator = transform.Find("fish_holder 1").Find("fish_animation").gameObject.GetComponent<Animator>();

        m_waterPool = transform.parent.gameObject;

        // Pool size is the grid element size divided by 20, giving the bounds used for clamping
        // and for targets.
        m_poolSize.Set((float)(m_waterPool.GetComponent<GridElement>().sizeX / 20), (float)(m_waterPool.GetComponent<GridElement>().sizeY / 20));

        // Random start inside the pool with a 0.3 margin; y is negative because the pool extends
        // downward from its top-left point.
        m_localPos.x = UnityEngine.Random.Range(m_offsetIdleWater, m_poolSize.x - m_offsetIdleWater);
        m_localPos.y = UnityEngine.Random.Range(-m_poolSize.y + m_offsetIdleWater, -m_offsetIdleWater);
        NextTarget();

        // Attack picks chase targets from the parts list, while OnTriggerEnter2D and Reset add to
        // and remove from the blacklist.
        m_arrPartOnWater = m_waterPool.GetComponent<WaterPool>().arrRogdollPartOnWater;

        m_blackList = m_waterPool.GetComponent<WaterPool>().blackList;
        m_attackDelay = m_waterPool.GetComponent<WaterPool>().fishAttackDelay;

        m_rigidbody = gameObject.GetComponent<Rigidbody2D>();

    }

    void Update()
    {
        // A fish that ran out of ammo stays frozen until Reset clears m_dead.
        if (m_dead)
        {
            return;
        }

        m_currentAttackOffset += Time.deltaTime;
        // The pool's top-left point is refreshed only in build state, so in play the fish works
        // against the position last seen while building.
        if (Game.state == "build")
        {
            UpdatePoints();
        }
        else
        {
            UpdateFhishInBody();
        }
    }

    void FixedUpdate()
    {
        // Attached or dead fish skip all steering, since the transform then follows the ragdoll
        // part.
        if (m_attack || m_dead)
        {
            return;
        }

        // Clamps and places the fish before steering; UpdateFishPosition places it again after
        // moving.
        SetPosition();

        UpdateFishPosition();

        UpdateAttackRagdoll();
       
    }

    private void UpdatePoints()
    {
        m_poolTopLeftPoint = (Vector2)m_waterPool.transform.position;  
    }


    void UpdateFishPosition()
    {

        // Turning phase: rotate in place by m_angleSpeed per step until within m_angleSpeed + 1,
        // that is 9 degrees, of the target, then snap to it. While chasing, this phase is skipped
        // and the fish swims straight at the part.
        if (m_isTurning && !m_attacking)
        {
            m_angle += m_angleSpeed * m_angleDirection;

            // Keeps m_angle in 0..360 so it compares with m_targetAngle, which NextTarget puts in
            // the same range. E.g. 358 + 8 = 366 becomes 6, and with a target of 2 the gap is 4,
            // below 9, so turning ends.
            if (m_angle > 360)
            {
                m_angle -= 360;
            }

            if (m_angle < 0)
            {
                m_angle += 360;
            }

            if (Mathf.Abs(m_angle - m_targetAngle) < m_angleSpeed + 1)
            {
                m_isTurning = false;
                m_angle = m_targetAngle;
            }
        }
        else
        {
            // Swimming phase: face the target directly and step m_speed toward it.
            m_direction.x = m_targetPoint.x - m_localPos.x;
            m_direction.y = m_targetPoint.y - m_localPos.y;

            m_angle = Mathf.Atan2(m_direction.y, m_direction.x) * 180 / Mathf.PI;

            float mag = m_direction.magnitude;

            m_direction.Normalize();
            m_direction*=(m_speed);
            m_localPos += m_direction;

            // mag is the distance before this step, so a target within 0.05 triggers a new one; a
            // chase target is kept because NextTarget returns early while m_attacking.
            if (mag <= 0.05)
            {
                NextTarget();
            }


            SetPosition();
        }

        cachedTransform.rotation = Quaternion.AngleAxis(m_angle, Vector3.forward);
    }

    /// <summary>
    /// Picks a random point inside the 0.45 margin and sets up a turn toward it along the shorter
    /// way round.
    /// </summary>
    void NextTarget()
    {
        if (m_attacking)
        {
            return;
        }

        float offset = m_offsetWater * 0.5f;
        m_targetPoint.x = UnityEngine.Random.Range(offset, m_poolSize.x - offset);
        m_targetPoint.y = UnityEngine.Random.Range(-m_poolSize.y + offset, 0 - offset);

        m_isTurning = true;

        m_direction = m_targetPoint - m_localPos;

        m_targetAngle = Mathf.Atan2(m_direction.y, m_direction.x) * 180 / Mathf.PI;

        if (m_targetAngle < 0)
        {
            m_targetAngle = 360 + m_targetAngle;
        }

        if (m_angle < 0)
        {
            m_angle = 360 + m_angle;
        }

        // Difference taken modulo 360: e.g. m_angle 350 and target 10 give -340 + 360 = 20, below
        // 180, so the fish turns toward larger angles through 0.
        float difAngle = m_targetAngle - m_angle;

        if (difAngle < 0)
        {
            difAngle += 360;
        }

        if (difAngle < 180)
        {
            m_angleDirection = 1;
        }
        else
        {
            m_angleDirection = -1;
        }

    }

    /// <summary>
    /// Clamps m_localPos to the pool minus a 0.45 margin on each side, then converts it to world
    /// space by adding the top-left point.
    /// </summary>
    void SetPosition()
    {

        float offset = m_offsetWater * 0.5f;
        if (m_localPos.x > m_poolSize.x - offset)
        {
            m_localPos.x = m_poolSize.x - offset;
        }

        if (m_localPos.x < offset)
        {
            m_localPos.x = offset;
        }

        if (m_localPos.y < -m_poolSize.y + offset)
        {
            m_localPos.y = -m_poolSize.y + offset;
        }

        if (m_localPos.y > 0 - offset)
        {
            m_localPos.y = 0 - offset;
        }

        m_tempFishPos.x = m_poolTopLeftPoint.x + m_localPos.x;
        m_tempFishPos.y = m_poolTopLeftPoint.y + m_localPos.y;

        // Attached fish keep their position relative to the part they hold.
        if (!m_attack)
        {
            cachedTransform.position = m_tempFishPos;
        }

    }


    /// <summary>
    /// Starts chasing _part unless a part is already set; the chase target is refreshed each step
    /// in UpdateAttackRagdoll.
    /// </summary>
    public void AttackRagdoll(GameObject _part)
    {
        if (m_ragdollPart != null)
        {
            return;
        }
        m_ragdollPart = _part;
        m_speed = 0.03f;
        m_attacking =true;
    }

    /// <summary>
    /// Clears the chase and picks a new wander target; NextTarget must come after m_attacking is
    /// false or it returns without doing anything.
    /// </summary>
    public void StopAttack()
    {
        m_ragdollPart = null;
        m_attacking = false;
        m_speed = 0.01f;
        NextTarget();
    }

    private void OnTriggerEnter2D(Collider2D _collider)
    {


        if (Game.state == "build")
        {
            return;
        }

        if (_collider.gameObject.tag == "Player" && _collider.gameObject.GetComponent<RagdollPart>().isDead)
        {
            return;
        }

        // Within 0.1 s of the last attachment no new one happens.
        if (m_currentAttackOffset < m_attackOffset)
        {
            return;
        }

        if (_collider.gameObject.tag == "Player" && _collider.gameObject.name!="body2")
        {
            

            // IndexOf differs from LastIndexOf only when the part is listed at least twice, so
            // each part takes two fish: the first and second attach and add the part once each,
            // and a third is turned away. Reset removes one entry.
            if (m_blackList.IndexOf(_collider.gameObject) >= 0 && m_blackList.LastIndexOf(_collider.gameObject) != m_blackList.IndexOf(_collider.gameObject))
            {
                return;
            }


            // Collider off so no further triggers fire while attached.
            gameObject.GetComponent<Collider2D>().enabled = false;
            m_attack = true;
            cachedTransform.parent = _collider.gameObject.transform;

            // The fish stays on the side of the part it touched and is mirrored to face it: a
            // negative local x puts it at -0.3 or -0.15 with normal scale.
            int offsetSide = 1;
            if (cachedTransform.localPosition.x < 0)
            {
                offsetSide = -1;
                cachedTransform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                cachedTransform.localScale = new Vector3(-1, 1, 1);
            }

            if (_collider.gameObject.name == "body0" || _collider.gameObject.name == "body1")
            {
                
                cachedTransform.localPosition = new Vector3(offsetSide*0.3f, UnityEngine.Random.Range(-0.1f,0.1f), 0);
            }
            else
            {
                cachedTransform.localPosition = new Vector3(offsetSide * 0.15f, UnityEngine.Random.Range(-0.1f, 0.1f), 0);
            }

            // Rigidbody removed so physics no longer pulls the fish away from the part.
            Destroy(gameObject.GetComponent<Rigidbody2D>());

            cachedTransform.localEulerAngles = Vector3.zero;
            m_blackList.Add(_collider.gameObject);
            m_fishAnimator.SetBool("attack", true);

            // Each path in UpdateFhishInBody that detaches or kills the fish decrements this
            // counter once.
            m_waterPool.GetComponent<WaterPool>().fishOnRagdoll++;
            m_currentAttackOffset = 0.0f;
        }
    }

    /// <summary>
    /// Runs only after UpdateAttackRagdoll set m_canAttack, and picks a random part from the pool's
    /// list of parts on water. It does not check m_ragdollPart, so the chase target can change
    /// every 0.5 s.
    /// </summary>
    public void Attack()
    {  
        if (!m_canAttack)
        {
            return;
        }

        m_canAttack = false;
        if (m_arrPartOnWater.Count > 0)
        {
            m_speed = 0.03f;
            m_ragdollPart = m_arrPartOnWater[UnityEngine.Random.Range(0, m_arrPartOnWater.Count)];
            m_attacking = true;
        }
    }

    /// <summary>
    /// Converts the chased part's world position into pool coordinates each step so the swimming
    /// phase heads for it.
    /// </summary>
    private void UpdateAttackRagdoll()
    {
        m_currentAttakingDaley += Time.deltaTime;
        if (m_currentAttakingDaley >= m_attakingDaley)
        {
            m_currentAttakingDaley = 0f;
            m_canAttack = true;
            Attack();
        }
        if (m_attacking)
        {
            Vector2 vect;
            vect = new Vector2();
            vect.Set(m_ragdollPart.transform.position.x - m_poolTopLeftPoint.x, m_ragdollPart.transform.position.y - m_poolTopLeftPoint.y);
            m_targetPoint = vect;
        }
    }

    /// <summary>
    /// Returns an attached or dead fish to the pool at m_localPos, with its drawing, collider and
    /// animation restored.
    /// </summary>
    public void Reset()
    {
        // Must run before SetParent below, while the parent is still the attached part, so one
        // blacklist entry for that part is removed.
        m_blackList.Remove(transform.parent.gameObject);

        m_dead = false;

        m_attacking = false;
        m_attack = false;
        this.transform.SetParent(m_waterPool.transform);
        Ragdoll.SetActiveRecursively(gameObject, true);

        // m_localPos is in pool coordinates and the fish is now a child of the pool, so it is used
        // directly as the local position.
        this.transform.localPosition = (Vector3)m_localPos;
        this.transform.localScale = Vector3.one;
        gameObject.GetComponent<Collider2D>().enabled = true;

        m_fishAnimator.SetBool("attack", false);

        NextTarget();

        // Needs m_startSortingOrder filled by SetRenderOffset with _isAdd; it also undoes the +100
        // from ChangeOrderInLayer.
        ResetSortingOrder();

        m_ragdollPart = null;

    }

    /// <summary>
    /// Runs in play state and acts only while attached.
    /// </summary>
    private void UpdateFhishInBody()
    {
        if (m_attack)
        {
            m_fishAttackDelay += Time.deltaTime;

            // Example: with a delay of 0.2 s and 3 ammo, the fish fires at about 0.2, 0.4 and 0.6
            // s and then dies.
            if (m_fishAttackDelay >= m_attackDelay)
            {
                m_fishAttackDelay = 0f;
                if (m_ammo > 0)
                {
                    m_waterPool.GetComponent<WaterPool>().AttackRagdoll(this.transform.parent.gameObject.GetComponent<RagdollPart>(), 0f);
                    m_ammo--; 

                    // The shot may have killed the part; the fish then detaches at once.
                    if(this.transform.parent.gameObject.GetComponent<RagdollPart>().isDead)
                    {
                        Reset();
                        StopAttack();
                        m_waterPool.GetComponent<WaterPool>().fishOnRagdoll-=1;                        
                        return;
                    }
                }
            }

            // Reached after the last shot, or on the first play-state Update if ammo was already 0
            // on attaching.
            if (m_ammo == 0)
            {
                m_dead = true;
                ChangeOrderInLayer(gameObject);
                m_waterPool.GetComponent<WaterPool>().fishOnRagdoll-=1;
                return;
            }

            // The attached part may carry the fish out of the pool; the current offset from the
            // top-left point is saved so Reset places the fish there, and SetPosition clamps it on
            // the next step.
            if (this.transform.position.x > m_poolTopLeftPoint.x + m_poolSize.x
                || this.transform.position.x < m_poolTopLeftPoint.x)
            {
                m_localPos.x = this.transform.position.x - m_poolTopLeftPoint.x;
                m_localPos.y = this.transform.position.y - m_poolTopLeftPoint.y;
                Reset();
                StopAttack();
                m_waterPool.GetComponent<WaterPool>().fishOnRagdoll--;
                return;
            }
            // Same check for the vertical bounds, with StopAttack and Reset in the other order.
            if ((this.transform.position.y < m_poolTopLeftPoint.y - m_poolSize.y
                || this.transform.position.y > m_poolTopLeftPoint.y))
            {
                m_localPos.x = this.transform.position.x - m_poolTopLeftPoint.x;
                m_localPos.y = this.transform.position.y - m_poolTopLeftPoint.y;
                StopAttack();
                Reset();
                m_waterPool.GetComponent<WaterPool>().fishOnRagdoll-=1;
               
            }


        }
    }

    /// <summary>
    /// Adds 100 to the sorting order of every descendant sprite, depth first, so a dead fish draws
    /// in front of lower orders in its layer.
    /// </summary>
    void ChangeOrderInLayer(GameObject _parent)
    {
        int count = _parent.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = _parent.transform.GetChild(i).gameObject;

            if (obj.GetComponent<SpriteRenderer>() != null)
            {
                SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
                sprite.sortingOrder += 100;
            }
            ChangeOrderInLayer(obj);
        }
    }

    /// <summary>
    /// With _isAdd, shifts every sprite by m_offsetStepInOrder and records the result as its start
    /// order. m_offsetStepInOrder is multiplied by m_index on each call, e.g. from 1 to 3 on the
    /// first call for index 3 and to 9 on the second.
    /// </summary>
    public void SetRenderOffset(string _layer="",int _offset =0,bool _isAdd=false)
    {
        m_offsetStepInOrder *= m_index;
        if (_isAdd)
        {
            for (int i = 0; i < m_arrSprites.Count; i++)
            {
                SpriteRenderer sprite = m_arrSprites[i];
                sprite.sortingOrder += m_offsetStepInOrder;
                m_startSortingOrder.Add(m_arrSprites[i].sortingOrder);
            }
        }
        else
        {
            // Otherwise sets the named parts from _offset: body, fins, fish_ch0 and fish_finn
            // become current + _offset - 5, while fish_ch, eye and pupil become current + _offset.
            // E.g. with _offset 20 and all orders at 3, the body gets 18 and the eye 23.
            Transform fish_anim = transform.Find("fish_holder 1").Find("fish_animation");

            Transform fish_body = fish_anim.Find("fish_body").Find("body");
            int offset = fish_body.gameObject.GetComponent<SpriteRenderer>().sortingOrder;
            fish_body.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset - (5-offset);

            Transform fish_left = fish_anim.Find("fish_ch").Find("fish_ch");
            fish_left.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset + fish_left.gameObject.GetComponent<SpriteRenderer>().sortingOrder;

            Transform fish_ch0 = fish_anim.Find("fish_ch0").Find("fish_ch0");
            fish_ch0.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset - (5 - fish_ch0.gameObject.GetComponent<SpriteRenderer>().sortingOrder);

            Transform fish_fin = fish_anim.Find("fish_fin").Find("fish_fin");
            fish_fin.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset - (5 - fish_fin.gameObject.GetComponent<SpriteRenderer>().sortingOrder);

            Transform fish_fin0 = fish_anim.Find("fish_fin0").Find("fish_fin0");
            fish_fin0.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset - (5 - fish_fin0.gameObject.GetComponent<SpriteRenderer>().sortingOrder);

            Transform fish_fin1 = fish_anim.Find("fish_fin1").Find("fish_fin1");
            fish_fin1.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset - (5 - fish_fin1.gameObject.GetComponent<SpriteRenderer>().sortingOrder);

            Transform fish_eye = fish_anim.Find("fish_eye");
            fish_eye.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset + fish_eye.gameObject.GetComponent<SpriteRenderer>().sortingOrder;

            Transform fish_pupil = fish_anim.Find("fish_pupil");
            fish_pupil.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset + fish_pupil.gameObject.GetComponent<SpriteRenderer>().sortingOrder;

            Transform fish_finn = fish_anim.Find("fish_finn").Find("GameObject");
            fish_finn.gameObject.GetComponent<SpriteRenderer>().sortingOrder = _offset - (5 - fish_finn.gameObject.GetComponent<SpriteRenderer>().sortingOrder);

        }


        // A non-empty _layer moves every collected sprite to that sorting layer.
        if (_layer != string.Empty)
        {
            for (int i = 0; i < m_arrSprites.Count; i++)
            {
                m_arrSprites[i].sortingLayerName = _layer;
            }
        }

    }
    void ResetSortingOrder()
    {
        for (int i = 0; i < m_arrSprites.Count; i++)
        {
            m_arrSprites[i].sortingOrder = m_startSortingOrder[i];
        }
    }
    void SetRenderSprite(GameObject _parent, bool _isInPool)
    {
        if (!_isInPool)
        {
            m_offset = _parent.GetComponent<SpriteRenderer>().sortingOrder - 1;
        }

    }

    /// <summary>
    /// Depth-first walk that appends the SpriteRenderer of every descendant, not of the root
    /// itself.
    /// </summary>
    void CraeteSpritesArray(GameObject _parent)
    {
        for (int i = 0; i < _parent.transform.childCount; i++)
        {
            if (_parent.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>())
            {
                m_arrSprites.Add(_parent.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>());
            }

            CraeteSpritesArray(_parent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Refills ammo at the start of play.
    /// </summary>
    public void PlayMode()
    {
         m_ammo = m_ammoMax;
    }

    public int ammo
    {
        get { return m_ammo; }
        set { m_ammo = value; }
    }

    public int index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public int GetMaxAmmo()
    {
        return m_ammoMax;
    }
}
