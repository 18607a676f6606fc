using System.Collections.Generic;

/// <summary>
/// How many more of each limited weapon may be placed. A weapon without a limit never ends.
/// </summary>
public static class WeaponsCounter
{
    private static Dictionary<int, int> m_left = new Dictionary<int, int>();

    public static bool IsWeaponEnded(int id)
    {
        int left;
        return m_left.TryGetValue(id, out left) && left <= 0;
    }
}
