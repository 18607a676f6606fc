using System;
using UnityEngine;

/// <summary>
/// An object placed on the placement grid: its size, placement side and weapon type.
/// </summary>
public class GridElement : MonoBehaviour
{
    public int sizeX
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public int sizeY
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    public int GetMyPlacement()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void SetMyPlacementMode(int mode)
    {
        throw new NotImplementedException("Issue 3");
    }

    public bool CanBePlaced()
    {
        throw new NotImplementedException("Issue 3");
    }

    public int GetWeaponType()
    {
        throw new NotImplementedException("Issue 3");
    }
}
