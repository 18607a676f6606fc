using System;
using UnityEngine;

/// <summary>
/// Holds the current gravity direction and raises an event when it turns.
/// </summary>
public class GravityManager
{
    public static GravityManager instance
    {
        get { throw new NotImplementedException("Issue 8"); }
    }

    public event Action<GravityDirection, GravityDirection> OnGravityChangeEvent;

    public GravityDirection GetGravityDirection()
    {
        throw new NotImplementedException("Issue 8");
    }
}
