using System;
using UnityEngine;

/// <summary>
/// Splits a wall collider where a teleport portal faces it, leaving the gap.
/// </summary>
public class WallManager : MonoBehaviour
{
    public void Divide(int placement, Vector3 position, float width, BoxCollider2D wall)
    {
        throw new NotImplementedException("Issue 7");
    }
}
