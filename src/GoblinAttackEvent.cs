/*
 * Forwards Attack calls on this object to the Goblin found on it or its parents.
 */
using UnityEngine;

public class GoblinAttackEvent : MonoBehaviour
{
    private Goblin m_goblin;

    void Start()
    {
        m_goblin = GetComponentInParent<Goblin>();
    }

    public void Attack()
    {
        m_goblin.AttackTarget();
    }
}
