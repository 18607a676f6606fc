using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How many more of each limited weapon may be placed. A weapon without a limit never ends.
/// </summary>
public static class WeaponsCounter
{
    /// <summary>
    /// The weapons the build panel has counters for. Teleports are placed in pairs.
    /// </summary>
    private static Dictionary<int, int> m_limits = new Dictionary<int, int>
    {
        { ATT.HOOK, 3 },
        { ATT.BLOCK, 1 },
        { ATT.TELEPORT, 2 },
        { ATT.DISCO_BALL, 1 },
        { ATT.MONSTROLAUNCHER, 3 }
    };

    public static bool IsWeaponEnded(int id)
    {
        return m_limits.ContainsKey(id) && Left(id) <= 0;
    }

    /// <summary>
    /// The limit less the weapons of that id on the grid.
    /// </summary>
    private static int Left(int id)
    {
        return m_limits[id] - Placed(id);
    }

    private static int Placed(int id)
    {
        return Game.instance.placementGrid.GetPlacedObjects().FindAll(x => x.GetComponent<GridElement>().GetWeaponType() == id).Count;
    }

    /// <summary>
    /// Called by the grid once the weapon is on it.
    /// </summary>
    public static void OnPlaced(int id)
    {
        ChangeCount(id, -1);
        SwitchButton(id);
    }

    /// <summary>
    /// Called by the grid once the weapon is off it.
    /// </summary>
    public static void OnRemoved(int id)
    {
        ChangeCount(id, 1);
        SwitchButton(id);
    }

    /// <summary>
    /// The counter shows while any of the weapon is placed. The button goes off when the weapon
    /// ends and back on when one is removed again.
    /// </summary>
    private static void ChangeCount(int id, int delta)
    {
        if (!m_limits.ContainsKey(id))
            return;

        int left = Left(id);

        BuildingGUI.instance.SetCountWeapon(id, left);
        BuildingGUI.instance.ShowCounter(id, left < m_limits[id]);
        if (left == 0 || left - delta == 0)
            BuildingGUI.instance.EnableButton(id, left > 0);
    }

    /// <summary>
    /// The buttons of the weapons that stand alone: off while one is on the grid, back on once
    /// none is left. A portal turns its button off as it starts.
    /// </summary>
    private static void SwitchButton(int id)
    {
        // The lab has no dragon buttons.
        if ((id == ATT.DRAGON_FIRE || id == ATT.DRAGON_FROST) && GameMode.GetGameMode() == GameMode.MODE.LAB)
            return;

        BuildingGUI gui = BuildingGUI.instance;
        bool none = Placed(id) == 0;
        switch (id)
        {
            case ATT.BLOCK:
            case ATT.BLOCK_LAB:
                if (none)
                    gui.EnableBlockButton(id);
                else
                    gui.DisableBlockButton();
                break;
            case ATT.DISCO_BALL:
                if (none)
                    gui.EnableDiscoButton();
                else
                    gui.DisableDiscoButton();
                break;
            case ATT.TELEPORT:
            case ATT.TELEPORT_LAB:
                if (!GameObject.Find("Managers").GetComponent<TeleportManager>().IsTeleportExist())
                    gui.EnableTeleportButton(id);
                break;
            case ATT.DRAGON_FIRE:
                if (none)
                    gui.EnableDragonFireButton();
                else
                    gui.DisableDragonFireButton();
                break;
            case ATT.DRAGON_FROST:
                if (none)
                    gui.EnableDragonFrostButton();
                else
                    gui.DisableDragonFrostButton();
                break;
        }
    }
}
