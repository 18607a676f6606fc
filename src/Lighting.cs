using System;
using UnityEngine;

/// <summary>
/// The lightning drawn between the tesla coils.
/// </summary>
public class Lighting : MonoBehaviour
{
    public void Continue(bool flag)
    {
        throw new NotImplementedException("Issue 6");
    }

    public void Stop()
    {
        throw new NotImplementedException("Issue 6");
    }

    public void Regenerate()
    {
        throw new NotImplementedException("Issue 6");
    }
}
