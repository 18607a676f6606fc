using System;
using UnityEngine;

/// <summary>
/// Angle helpers for the segments of a lightning and for directions.
/// </summary>
public static class LightingSegment
{
    public static float GetAngle(Vector3 v)
    {
        throw new NotImplementedException("Issue 6");
    }

    public static Vector3 SetAngle(Vector3 v, float angle)
    {
        throw new NotImplementedException("Issue 6");
    }
}
