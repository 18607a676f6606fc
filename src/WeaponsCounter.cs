using System.Collections.Generic;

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
        return m_limits[id] - Game.instance.placementGrid.GetPlacedObjects().FindAll(x => x.GetComponent<GridElement>().GetWeaponType() == id).Count;
    }

    /// <summary>
    /// Called by the grid once the weapon is on it.
    /// </summary>
    public static void OnPlaced(int id)
    {
        ChangeCount(id, -1);
    }

    /// <summary>
    /// Called by the grid once the weapon is off it.
    /// </summary>
    public static void OnRemoved(int id)
    {
        ChangeCount(id, 1);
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
}
