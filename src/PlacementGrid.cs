using System;
using UnityEngine;

/// <summary>
/// The build grid: weapons dropped on it get their placement, and the selected one can be sold.
/// The block and the disco ball may be placed once each.
/// </summary>
public class PlacementGrid : MonoBehaviour
{
    public static float X_CHECK_POS_1 = 0f;

    private GameObject m_selectedWeapon;
    private GameObject m_block;
    private GameObject m_disco;
    private bool m_ignoreSelection = false;

    public void IgnoreSelection()
    {
        m_ignoreSelection = true;
    }

    public void StopIgnoreSelection()
    {
        m_ignoreSelection = false;
    }

    public GameObject GetBlock()
    {
        return m_block;
    }

    public GameObject GetDisco()
    {
        return m_disco;
    }

    /// <summary>
    /// Sells the selected weapon back for its price; nothing happens while none is selected.
    /// </summary>
    public void TrySellSelectedWeapon()
    {
        if (m_selectedWeapon == null)
            return;

        throw new NotImplementedException("Issue 3");
    }

    public bool IsWeapoinIdLab(int id)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void SetZonesVisible(bool visible, bool flag2 = true)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void DeleteObject(GameObject obj)
    {
        throw new NotImplementedException("Issue 3");
    }
}
