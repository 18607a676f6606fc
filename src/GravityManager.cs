using System;
using UnityEngine;

/// <summary>
/// Holds the current gravity direction and raises an event when it turns.
/// </summary>
public class GravityManager
{
    private static GravityManager m_instance = null;

    public static GravityManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GravityManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Raised with the new direction, then the old one.
    /// </summary>
    public event Action<GravityDirection, GravityDirection> OnGravityChangeEvent;

    /// <summary>
    /// The direction of Physics2D.gravity: along its stronger axis, down when there is none.
    /// </summary>
    public GravityDirection GetGravityDirection()
    {
        Vector2 gravity = Physics2D.gravity;
        if (Mathf.Abs(gravity.x) > Mathf.Abs(gravity.y))
        {
            return gravity.x < 0 ? GravityDirection.LEFT : GravityDirection.RIGHT;
        }
        return gravity.y > 0 ? GravityDirection.UP : GravityDirection.DOWN;
    }

    /// <summary>
    /// Turns Physics2D.gravity to the direction with the same strength, and raises the event if
    /// the direction changed.
    /// </summary>
    public void SetGravityDirection(GravityDirection direction)
    {
        GravityDirection oldDirection = GetGravityDirection();
        float strength = Physics2D.gravity.magnitude;
        switch (direction)
        {
            case GravityDirection.DOWN:
                Physics2D.gravity = new Vector2(0f, -strength);
                break;
            case GravityDirection.UP:
                Physics2D.gravity = new Vector2(0f, strength);
                break;
            case GravityDirection.LEFT:
                Physics2D.gravity = new Vector2(-strength, 0f);
                break;
            case GravityDirection.RIGHT:
                Physics2D.gravity = new Vector2(strength, 0f);
                break;
        }
        if (direction != oldDirection && OnGravityChangeEvent != null)
        {
            OnGravityChangeEvent(direction, oldDirection);
        }
    }
}
