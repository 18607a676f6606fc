/*
 * Counts m_lifeTime down by each frame's time and destroys its game object once it falls below
 * zero.
 */
using UnityEngine;

public class SleevSelfdestroy : MonoBehaviour
{
    public float m_lifeTime = 0.5f;
    private bool m_dead = false;

    void Start()
    {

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
            Destroy(this.gameObject);
        }
    }

    public bool IsDead()
    {
        return m_dead;
    }
}
