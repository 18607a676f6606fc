using System;
using UnityEngine;

/// <summary>
/// A rune applied to a placed weapon in game; Remove undoes it.
/// </summary>
public class BaseIngameRune : MonoBehaviour
{
    public void Apply(BaseWeapon weapon)
    {
        throw new NotImplementedException("Issue 9");
    }

    public void Remove()
    {
        throw new NotImplementedException("Issue 9");
    }
}
