using System;
using UnityEngine;

/// <summary>
/// A shuriken shot by the sawgun.
/// </summary>
public class Suriken : MonoBehaviour
{
    public void Init(int lvl)
    {
        throw new NotImplementedException("Issue 6");
    }

    public void SetSawgun(Sawgun sawgun)
    {
        throw new NotImplementedException("Issue 6");
    }
}
