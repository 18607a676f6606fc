using UnityEngine;

/// <summary>
/// A MonoBehaviour that keeps its own transform at hand.
/// </summary>
public class CachedTransform : MonoBehaviour
{
    private Transform m_cachedTransform;

    /// <summary>
    /// Looked up on first use, so subclasses keep their own Awake.
    /// </summary>
    public Transform cachedTransform
    {
        get
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }
            return m_cachedTransform;
        }
    }
}
