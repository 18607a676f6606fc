using System;
using UnityEngine;

/// <summary>
/// The end marker of a weapon's attack clip: its animation event sets it.
/// </summary>
public class AttackEnded : MonoBehaviour
{
    public bool IsEnded()
    {
        throw new NotImplementedException("Issue 6");
    }

    public void Reset()
    {
        throw new NotImplementedException("Issue 6");
    }
}
