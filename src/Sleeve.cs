/*
 * Fades a sleeve's "art" sprite to transparent as m_lifeTime counts down, then marks the sleeve
 * dead so Shotgun can destroy it. Alpha is the remaining life over 0.5, so 0.25 seconds left gives
 * alpha 0.5.
 */
using UnityEngine;

public class Sleeve : MonoBehaviour
{
    public float m_lifeTime = 0.5f;
    private const float m_maxLifeTime = 0.5f;
    private SpriteRenderer m_art;
    private bool m_dead = false;

    void Start()
    {
        m_art = transform.Find("art").GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (m_dead)
        {
            return;
        }

        m_lifeTime -= Time.deltaTime;
        if (m_lifeTime < 0.0f)
        {
            // Clamping to zero makes the last frame fully transparent, and the m_dead check stops
            // further updates.
            m_lifeTime = 0.0f;
            m_dead = true;
        }

        if (m_art != null)
        {
            m_art.color = new Color(1.0f, 1.0f, 1.0f, m_lifeTime / m_maxLifeTime);
        }
    }

    public bool IsDead()
    {
        return m_dead;
    }
}
