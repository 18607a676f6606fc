using System;
using UnityEngine;

/// <summary>
/// The sensor of a teleport portal that changes gravity for what passes through.
/// </summary>
public class TeleportGravitySensor : MonoBehaviour
{
    public void Init()
    {
        throw new NotImplementedException("Issue 7");
    }

    public void PlayMode()
    {
        throw new NotImplementedException("Issue 7");
    }

    public void Reset()
    {
        throw new NotImplementedException("Issue 7");
    }
}
