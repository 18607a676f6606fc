using UnityEngine;

/// <summary>
/// The interface sounds, played on one shared audio source.
/// </summary>
public static class UISounds
{
    private static AudioSource m_source;

    public static void PlayGuiButton()
    {
        Play("gui_button");
    }

    public static void PlayGuiCategory()
    {
        Play("gui_category");
    }

    private static void Play(string clipName)
    {
        if (m_source == null)
        {
            m_source = new GameObject("UISounds").AddComponent<AudioSource>();
        }
        AudioClip clip = new AudioClip();
        clip.name = clipName;
        m_source.PlayOneShot(clip);
    }
}
