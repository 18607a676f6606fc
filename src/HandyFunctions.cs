using System;
using UnityEngine;

/// <summary>
/// Small helpers: alpha of a whole tree, the angle between two vectors, a randomised one-shot.
/// </summary>
public static class HandyFunctions
{
    public static void SetAlphaRecursevly(GameObject obj, float alpha)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static float AngleBetweenVector(Vector2 a, Vector2 b)
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void PlayOneShotWithRandom(AudioSource source, AudioClip clip, float volume)
    {
        throw new NotImplementedException("Issue 3");
    }
}
