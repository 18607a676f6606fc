using System;
using UnityEngine;

/// <summary>
/// The damage streak counter on the canvas.
/// </summary>
public class Combo : MonoBehaviour
{
    public void UpdateDamage(float dmg, int damageType)
    {
        throw new NotImplementedException("Issue 3");
    }
}
