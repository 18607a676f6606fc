using System;
using UnityEngine;

/// <summary>
/// The ray between two tesla coils: a live part in it makes the main coil shoot.
/// </summary>
public class TeslaRay : MonoBehaviour
{
    public void SetTesla(Tesla tesla)
    {
        throw new NotImplementedException("Issue 6");
    }
}
