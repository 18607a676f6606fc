using UnityEngine;

/// <summary>
/// The weapons' own sounds, played on the weapon's audio source.
/// </summary>
public static class WeaponSound
{
    public static void PlayShurikenGunShoot(AudioSource source, float volume)
    {
        SoundManager.Play(source, "shuriken_gun_shoot", volume);
    }

    public static void PlayShootgun(AudioSource source, float volume)
    {
        SoundManager.Play(source, "shotgun_shoot", volume);
    }

    public static void PlaySaw(AudioSource source, float volume)
    {
        SoundManager.Play(source, "saw", volume);
    }

    /// <summary>
    /// The entry sound of a portal, the dungeon one for dungeon portals. Returns false, playing
    /// nothing, while the source is still playing.
    /// </summary>
    public static bool PlayInTeleport(AudioSource source, float volume, bool isDungeon)
    {
        if (source.isPlaying)
        {
            return false;
        }
        SoundManager.Play(source, isDungeon ? "m_portal_in" : "teleport_in", volume);
        return true;
    }
}
