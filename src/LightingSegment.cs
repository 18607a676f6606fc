using UnityEngine;

/// <summary>
/// Angle helpers for the segments of a lightning and for directions.
/// </summary>
public static class LightingSegment
{
    /// <summary>
    /// The direction's angle in degrees from the x axis, e.g. 90 for straight up.
    /// </summary>
    public static float GetAngle(Vector3 v)
    {
        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The vector turned to the angle in degrees, keeping its length in the plane and its z.
    /// </summary>
    public static Vector3 SetAngle(Vector3 v, float angle)
    {
        float length = new Vector2(v.x, v.y).magnitude;
        return new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * length, Mathf.Sin(angle * Mathf.Deg2Rad) * length, v.z);
    }
}
