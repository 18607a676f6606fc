using System;
using UnityEngine;

/// <summary>
/// A ring-shaped ammo bar with the same rules as SimpleProgressor, plus sorting layer and order.
/// </summary>
public class CircleProgressor : MonoBehaviour
{
    public void SetLayer(string layer, int order)
    {
        throw new NotImplementedException("Issue 6");
    }

    public void SetVals(int curr, int max)
    {
        throw new NotImplementedException("Issue 6");
    }

    public void SetSortingOrder(int order)
    {
        throw new NotImplementedException("Issue 6");
    }

    public void SetBarColorMoreAmmo()
    {
        throw new NotImplementedException("Issue 6");
    }

    public void SetGreenBarColor()
    {
        throw new NotImplementedException("Issue 6");
    }
}
