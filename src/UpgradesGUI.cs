using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The upgrades panel: the level of each weapon. Level 1 is the level a weapon starts at; the
/// weapons listed in m_upgradeLockedWeapons can't be built until their first upgrade, and their
/// build buttons show a lock until then.
/// </summary>
public class UpgradesGUI : MonoBehaviour
{
    [SerializeField]
    private List<int> m_upgradeLockedWeapons = new List<int>();

    private GUIManager m_manager;
    private PlacementGrid m_grid;
    private int[] m_levels = new int[71];

    private const string LEVEL_KEY = "upgrade_level_";

    public void Init(GUIManager manager, PlacementGrid grid)
    {
        m_manager = manager;
        m_grid = grid;
        for (int i = 0; i < m_levels.Length; i++)
        {
            m_levels[i] = PlayerPrefs.GetInt(LEVEL_KEY + i, 1);
        }
    }

    public int GetWeaponLevel(int weaponId)
    {
        return m_levels[weaponId];
    }

    /// <summary>
    /// Shows the lock of every build button whose weapon still waits for its first upgrade.
    /// </summary>
    public void UpdateButtonsLocks()
    {
        foreach (GameObject holder in m_manager.GetBuildingGUI().GetButtonsHolders())
        {
            for (int i = 0; i < holder.transform.childCount; ++i)
            {
                Transform button = holder.transform.GetChild(i);
                WeaponButton weaponButton = button.GetComponent<WeaponButton>();
                Transform lockIcon = button.Find("lock");
                if (weaponButton == null || lockIcon == null)
                    continue;

                int id = weaponButton.m_weaponId;
                lockIcon.gameObject.SetActive(m_upgradeLockedWeapons.Contains(id) && GetWeaponLevel(id) == 1);
            }
        }
    }

    public void UpdateDungeonButtonsLocks()
    {
        UpdateButtonsLocks();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the levels in PlayerPrefs; Init reads them back. GameSave.Save writes them out.
    /// </summary>
    public void SaveCurrentUpgrades()
    {
        for (int i = 0; i < m_levels.Length; i++)
        {
            PlayerPrefs.SetInt(LEVEL_KEY + i, m_levels[i]);
        }
    }
}
