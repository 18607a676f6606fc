using UnityEngine;

/// <summary>
/// The end marker of a weapon's attack clip: its animation event sets it.
/// </summary>
public class AttackEnded : MonoBehaviour
{
    private bool m_ended = false;

    /// <summary>
    /// The animation event at the end of the attack clip.
    /// </summary>
    public void AttackEnd()
    {
        m_ended = true;
    }

    public bool IsEnded()
    {
        return m_ended;
    }

    public void Reset()
    {
        m_ended = false;
    }
}
