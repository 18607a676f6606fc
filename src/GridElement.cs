using UnityEngine;

/// <summary>
/// What the grid knows of a placed weapon: its id, size, price and placement (1 floor, 2 left
/// wall, 3 right wall, 4 ceiling). The placement mode is a mask of the placements the weapon
/// may take, bit p for placement p.
/// </summary>
public class GridElement : MonoBehaviour
{
    [SerializeField]
    private int m_weaponType;
    [SerializeField]
    private int m_sizeX = 20;
    [SerializeField]
    private int m_sizeY = 20;
    [SerializeField]
    private int m_price = 0;
    [SerializeField]
    private int m_placementMode = 255;

    private int m_placement = 1;

    public int sizeX
    {
        get { return m_sizeX; }
    }

    public int sizeY
    {
        get { return m_sizeY; }
    }

    public int price
    {
        get { return m_price; }
    }

    public int GetMyPlacement()
    {
        return m_placement;
    }

    public void SetMyPlacement(int placement)
    {
        m_placement = placement;
    }

    public void SetMyPlacementMode(int mode)
    {
        m_placementMode = mode;
    }

    public bool CanBePlaced()
    {
        return (m_placementMode & (1 << m_placement)) != 0;
    }

    public int GetWeaponType()
    {
        return m_weaponType;
    }
}
