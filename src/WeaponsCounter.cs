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

    private static Dictionary<int, int> m_left = new Dictionary<int, int>(m_limits);

    public static bool IsWeaponEnded(int id)
    {
        int left;
        return m_left.TryGetValue(id, out left) && left <= 0;
    }

    public static void OnPlaced(int id)
    {
        ChangeCount(id, -1);
    }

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
        if (!m_left.ContainsKey(id))
            return;

        int left = m_left[id] + delta;
        m_left[id] = left;

        BuildingGUI.instance.SetCountWeapon(id, left);
        BuildingGUI.instance.ShowCounter(id, left < m_limits[id]);
        if (left == 0 || left - delta == 0)
            BuildingGUI.instance.EnableButton(id, left > 0);
    }
}
