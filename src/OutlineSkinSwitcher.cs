using System;
using UnityEngine;

/// <summary>
/// Switches the outline to match the current skin of the ragdoll.
/// </summary>
public class OutlineSkinSwitcher : MonoBehaviour
{
    public void CheckSkin()
    {
        throw new NotImplementedException("Issue 9");
    }
}
