/*
 * Loops a sound while on and persists across scene loads. On starts the loop once; Off stops it
 * and plays m_vodooEnd once, and m_on makes repeated calls do nothing.
 */
using UnityEngine;

public class VodooEffect : MonoBehaviour
{
    public AudioClip m_vodooEnd;
    private AudioSource m_audioSource;
    private bool m_on = false;

	// Use this for initialization
	void Start () 
    {
        GameObject.DontDestroyOnLoad(gameObject);
        m_audioSource = GetComponent<AudioSource>();
	}

    public void On()
    {
        if (!m_on)
        {
            m_audioSource.loop = true;
            m_audioSource.Play();
            m_on = true;
        }
    }

    public void Off()
    {
        if (m_on)
        {
            m_on = false;
            m_audioSource.Stop();
            m_audioSource.loop = false;
            m_audioSource.PlayOneShot(m_vodooEnd);
        }
    }
}
