using System;
using UnityEngine;

/// <summary>
/// Plays the shot sounds of the weapons on their own AudioSource.
/// </summary>
public static class WeaponSound
{
    public static void PlayShurikenGunShoot(AudioSource source, float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlayShootgun(AudioSource source, float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlaySaw(AudioSource source, float volume)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static bool PlayInTeleport(AudioSource source, float volume, bool isDungeon)
    {
        throw new NotImplementedException("Issue 3");
    }
}
