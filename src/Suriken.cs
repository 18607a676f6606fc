using UnityEngine;

/// <summary>
/// A shuriken shot by the sawgun.
/// </summary>
public class Suriken : MonoBehaviour
{
    private Sawgun m_sawgun;
    private int m_lvl;

    public void Init(int lvl)
    {
        m_lvl = lvl;
    }

    public void SetSawgun(Sawgun sawgun)
    {
        m_sawgun = sawgun;
    }

    /// <summary>
    /// A live part it hits is damaged by its sawgun; a part pinned to a wall by a web takes the
    /// wall's share.
    /// </summary>
    void OnCollisionEnter2D(Collision2D _collision)
    {
        if (_collision.gameObject.tag == "Player" && !_collision.gameObject.GetComponent<RagdollPart>().isDead)
        {
            RagdollPart part = _collision.gameObject.GetComponent<RagdollPart>();
            m_sawgun.DealDamage(part, part.connectedToWallByWeb);
        }
    }
}
