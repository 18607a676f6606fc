using UnityEngine;

/// <summary>
/// Small helpers: alpha of a whole tree, the angle between two vectors, a randomised one-shot.
/// </summary>
public static class HandyFunctions
{
    /// <summary>
    /// Sets the alpha of every sprite in the object and its children.
    /// </summary>
    public static void SetAlphaRecursevly(GameObject obj, float alpha)
    {
        foreach (SpriteRenderer sprite in obj.GetComponentsInChildren<SpriteRenderer>(true))
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }

    /// <summary>
    /// The signed angle in degrees that turns a onto b, positive counterclockwise.
    /// </summary>
    public static float AngleBetweenVector(Vector2 a, Vector2 b)
    {
        return Mathf.Atan2(a.x * b.y - a.y * b.x, a.x * b.x + a.y * b.y) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Plays the clip with a slightly random pitch, so repeats don't sound the same.
    /// </summary>
    public static void PlayOneShotWithRandom(AudioSource source, AudioClip clip, float volume)
    {
        source.pitch = Random.Range(0.9f, 1.1f);
        source.PlayOneShot(clip, volume);
    }
}
