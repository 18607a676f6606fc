using System;
using UnityEngine;

/// <summary>
/// The damage statistics panel.
/// </summary>
public class DamageGUI : MonoBehaviour
{
    public void UpdateStats()
    {
        throw new NotImplementedException("Issue 4");
    }

    public void InitStats()
    {
        throw new NotImplementedException("Issue 4");
    }
}
