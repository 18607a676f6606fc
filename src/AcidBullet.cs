using UnityEngine;

/// <summary>
/// A bullet of the poison gun that damages the part it hits.
/// </summary>
public class AcidBullet : MonoBehaviour
{
    private GameObject m_owner;
    private float m_damage;

    public void Init(GameObject owner, float damage)
    {
        m_owner = owner;
        m_damage = damage;
    }

    /// <summary>
    /// A live part is damaged and pushed along the bullet's flight; the gun then removes the bullet.
    /// </summary>
    void OnTriggerEnter2D(Collider2D _collider)
    {
        if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead)
        {
            RagdollPart part = _collider.gameObject.GetComponent<RagdollPart>();
            part.GetRagdoll().DealDamage(part.GetPartType(), m_damage, m_owner.GetComponent<BaseWeapon>().GetWeaponType(), GetComponent<Rigidbody2D>().velocity.normalized, false, m_owner);
            m_owner.GetComponent<Poison>().DestroyBullet(gameObject);
        }
    }
}
