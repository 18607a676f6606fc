using System;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that keeps its own transform at hand.
/// </summary>
public class CachedTransform : MonoBehaviour
{
    public Transform cachedTransform
    {
        get { throw new NotImplementedException("Issue 8"); }
    }
}
