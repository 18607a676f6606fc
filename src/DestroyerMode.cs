using System.Collections.Generic;

/// <summary>
/// The destroy (desert) mode's rules: which weapons it closes.
/// </summary>
public static class DestroyerMode
{
    /// <summary>
    /// The desert has no walls or ceiling to build on (its clear-zones panel drops them), so the
    /// portals, which split the wall they face, are closed.
    /// </summary>
    private static List<int> m_closedWeapons = new List<int> { ATT.TELEPORT, ATT.TELEPORT_LAB };

    public static bool IsWeaponClosed(int id)
    {
        return m_closedWeapons.Contains(id);
    }
}
