using UnityEngine;

/// <summary>
/// One part of the ragdoll: its type, its health, its body and whether it is dead or webbed.
/// </summary>
public class RagdollPart : MonoBehaviour
{
    public enum PartType
    {
        Head = 1,
        Neck = 2,
        Breast = 3,
        GUT_01 = 4,
        GUT_02 = 5,
        GUT_03 = 6,
        GUT_04 = 7,
        Fallen_01 = 8,
        Fallen_02 = 9,
        R_LEG_01 = 10,
        R_LEG_02 = 11,
        R_LEG_03 = 12
    }

    /// <summary>
    /// Seconds in the web before a part is fully webbed.
    /// </summary>
    public const float FULL_WEB_TIME = 1f;

    [SerializeField]
    private PartType m_partType = PartType.Breast;
    [SerializeField]
    private float m_maxHealth = 100f;

    private float m_health = 100f;
    private bool m_isDead = false;
    private int m_lastDamageType = -1;
    private bool m_inWeb = false;
    private float m_timeInWeb = 0f;
    private int m_goblins = 0;
    private Rigidbody2D m_rigidbody;

    public bool isDead
    {
        get { return m_isDead; }
    }

    public float health
    {
        get { return m_health; }
    }

    public bool connectedToWallByWeb { get; set; }

    public int lastDamageType
    {
        get { return m_lastDamageType; }
    }

    public bool inWeb
    {
        get { return m_inWeb; }
        set
        {
            if (!m_inWeb)
                m_timeInWeb = 0f;
            m_inWeb = value;
        }
    }

    public bool inFullWeb
    {
        get { return m_inWeb && m_timeInWeb >= FULL_WEB_TIME; }
    }

    public int goblins
    {
        get { return m_goblins; }
    }

    public Rigidbody2D rigidbody
    {
        get { return m_rigidbody; }
    }

    void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody2D>();
        m_health = m_maxHealth;
    }

    void Update()
    {
        if (m_inWeb)
        {
            m_timeInWeb += Time.deltaTime;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (IsBlock(collision.gameObject))
        {
            GetRagdoll().OnBlockContact(1);
        }
        if (m_inWeb && !connectedToWallByWeb && collision.gameObject.tag == "walls")
        {
            StickToWall(collision.collider.bounds);
        }
    }

    /// <summary>
    /// A webbed part that touches a wall is pinned there by a web on the wall, turned from the
    /// wall into the room: 90 degrees on the floor, 270 on the ceiling, 0 and 180 on the left and
    /// right walls.
    /// </summary>
    private void StickToWall(Bounds wall)
    {
        Vector3 pos = transform.position;
        float angle = pos.y > wall.max.y ? 90f : pos.y < wall.min.y ? 270f : pos.x > wall.max.x ? 0f : 180f;
        GameObject web = Instantiate(GetRagdoll().webOnWall, pos, Quaternion.Euler(0f, 0f, angle));
        web.GetComponent<WebOnWall>().Init(this);
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (IsBlock(collision.gameObject))
        {
            GetRagdoll().OnBlockContact(-1);
        }
    }

    private bool IsBlock(GameObject obj)
    {
        GameObject block = Game.instance.placementGrid.GetBlock();
        return block != null && obj == block;
    }

    /// <summary>
    /// Health goes down by damage; at zero the part dies. A dead part takes no more damage.
    /// </summary>
    public void TakeDamage(float damage, int weaponType)
    {
        if (m_isDead)
        {
            return;
        }
        m_lastDamageType = weaponType;
        m_health -= damage;
        if (m_health <= 0f)
        {
            m_health = 0f;
            m_isDead = true;
        }
    }

    public void ResetHealth()
    {
        m_health = m_maxHealth;
        m_isDead = false;
        m_lastDamageType = -1;
        m_goblins = 0;
        inWeb = false;
        connectedToWallByWeb = false;
    }

    public int GetPartType()
    {
        return (int)m_partType;
    }

    public Ragdoll GetRagdoll()
    {
        return GetComponentInParent<Ragdoll>();
    }

    public Vector2 GetRandomPosOnPart()
    {
        Bounds bounds = GetComponent<Collider2D>().bounds;
        return new Vector2(Random.Range(bounds.min.x, bounds.max.x), Random.Range(bounds.min.y, bounds.max.y));
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public void SetImpuls(Vector2 impulse)
    {
        m_rigidbody.AddForce(impulse, ForceMode2D.Impulse);
    }

    public void IncGoblins()
    {
        m_goblins++;
    }

    public void DecGoblins()
    {
        m_goblins--;
    }
}
