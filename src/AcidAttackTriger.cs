using UnityEngine;

/// <summary>
/// Set by the poison gun's attack clip when the acid bullet should be spawned.
/// </summary>
public class AcidAttackTriger : MonoBehaviour
{
    private bool m_needAttack = false;

    /// <summary>
    /// The animation event of the attack clip at the moment the acid leaves the gun.
    /// </summary>
    public void Attack()
    {
        m_needAttack = true;
    }

    public bool NeedAttack()
    {
        return m_needAttack;
    }

    public void Reset()
    {
        m_needAttack = false;
    }
}
