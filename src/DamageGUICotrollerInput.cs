using System;
using UnityEngine;

/// <summary>
/// Gamepad navigation of the damage panel.
/// </summary>
public class DamageGUICotrollerInput : MonoBehaviour
{
    public void Show()
    {
        throw new NotImplementedException("Issue 4");
    }
}
