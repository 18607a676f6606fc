/*
 * Destroys its own game object once the child "particle_system" has stopped, checking every frame.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SelfDestroyParticleSystem : MonoBehaviour
{
    private ParticleSystem ps;

    void Start()
    {
        ps = transform.Find("particle_system").GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (ps.isStopped)
        {
            Destroy(this.gameObject);
        }
    }
}
