using UnityEngine;

/// <summary>
/// The sensor of a teleport portal that changes gravity for what passes through: in a round, a
/// ragdoll part in it is pulled toward the wall the portal faces, as hard as gravity pulls.
/// </summary>
public class TeleportGravitySensor : MonoBehaviour
{
    private Vector2 m_direction;
    private bool m_inPlay = false;

    /// <summary>
    /// Takes the portal's direction, once the portal has it from its placement.
    /// </summary>
    public void Init()
    {
        m_direction = GetComponentInParent<Teleport>().direction;
    }

    public void PlayMode()
    {
        m_inPlay = true;
    }

    public void Reset()
    {
        m_inPlay = false;
    }

    void OnTriggerStay2D(Collider2D _collider)
    {
        if (m_inPlay && _collider.gameObject.tag == "Player")
        {
            _collider.GetComponent<RagdollPart>().SetImpuls(m_direction * Physics2D.gravity.magnitude * Time.fixedDeltaTime);
        }
    }
}
