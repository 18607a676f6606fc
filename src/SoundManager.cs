using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's named sounds, on the given audio source or on one shared source. A clip is
/// named after its sound, e.g. WeaponSoundType.STAKE_ATTACK plays "stake_attack".
/// </summary>
public static class SoundManager
{
    private static AudioSource m_sharedSource;
    private static Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();

    private static AudioClip GetClip(string clipName)
    {
        AudioClip clip;
        if (!m_clips.TryGetValue(clipName, out clip))
        {
            clip = new AudioClip(clipName);
            m_clips[clipName] = clip;
        }
        return clip;
    }

    /// <summary>
    /// The source for sounds that belong to no object. It is made again after a scene is cleared.
    /// </summary>
    public static AudioSource sharedSource
    {
        get
        {
            if (m_sharedSource == null)
            {
                m_sharedSource = new GameObject("SharedAudioSource").AddComponent<AudioSource>();
            }
            return m_sharedSource;
        }
    }

    public static void Play(AudioSource source, string clipName, float volume)
    {
        source.PlayOneShot(GetClip(clipName), volume);
    }

    /// <summary>
    /// Unless mixWithCurrentIfPlaying, a sound already playing on the source is stopped first.
    /// </summary>
    public static void PlaySoundWeapon(AudioSource source, WeaponSoundType type, float volume = 1, bool mixWithCurrentIfPlaying = false)
    {
        if (!mixWithCurrentIfPlaying && source.isPlaying)
        {
            source.Stop();
        }
        Play(source, type.ToString().ToLower(), volume);
    }

    public static void PlayWebOnWallStick()
    {
        Play(sharedSource, "web_on_wall_stick", 1f);
    }

    public static void PlayWebOnWallBroke(float volume)
    {
        Play(sharedSource, "web_on_wall_broke", volume);
    }

    public static void PlayLightningStrike(float volume)
    {
        Play(sharedSource, "lightning_strike", volume);
    }

    public static void PlaySpikeAttack(AudioSource source, float volume)
    {
        Play(source, "spike_attack", volume);
    }

    public static void PlayIceBreak(AudioSource source, float volume)
    {
        Play(source, "ice_break", volume);
    }

    public static void PlaySpiderBite()
    {
        Play(sharedSource, "spider_bite", 1f);
    }
}
