using System;
using UnityEngine;

/// <summary>
/// Plays the named weapon, creature and effect sounds.
/// </summary>
public static class SoundManager
{
    public static void PlaySoundWeapon(AudioSource source, WeaponSoundType type, float volume = 1, bool mixWithCurrentIfPlaying = false)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlayWebOnWallStick()
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlayWebOnWallBroke(float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlayLightningStrike(float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlaySpikeAttack(AudioSource source, float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlayIceBreak(AudioSource source, float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlaySpiderBite()
    {
        throw new NotImplementedException("Issue 3");
    }
}
