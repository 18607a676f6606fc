using System;
using UnityEngine;

/// <summary>
/// Generates the wall mask while some weapon needs it.
/// </summary>
public class MaskManager : MonoBehaviour
{
    public static int needMask;

    public void NeedGenerateMask()
    {
        throw new NotImplementedException("Issue 6");
    }
}
