using System;
using UnityEngine;

/// <summary>
/// Gamepad navigation of the clear-zones panel.
/// </summary>
public class ClearZoneControllerInput : MonoBehaviour
{
    public void Show()
    {
        throw new NotImplementedException("Issue 4");
    }
}
