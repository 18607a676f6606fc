/*
 * Passes each live Player-tagged part touching it to the parent Trap, whose StartAttack decides
 * whether to grab.
 */
using UnityEngine;

public class TrapSensor : MonoBehaviour
{
    private Trap m_trap;

    void Start()
    {
        m_trap = GetComponentInParent<Trap>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && !collision.gameObject.GetComponent<RagdollPart>().isDead)
        {
            m_trap.StartAttack(collision.gameObject.GetComponent<RagdollPart>());
        }
    }
}
