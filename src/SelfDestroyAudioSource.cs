using UnityEngine;

/// <summary>
/// A detached audio source that removes itself after its time.
/// </summary>
public class SelfDestroyAudioSource : MonoBehaviour
{
    public void Init(float lifeTime)
    {
        Destroy(gameObject, lifeTime);
    }
}
