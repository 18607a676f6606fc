/// <summary>
/// The player's euros, spent on upgrades and weapons.
/// </summary>
public static class PlayerMoney
{
    private static int m_euros = 0;

    public static int GetEuros()
    {
        return m_euros;
    }

    public static void AddEuros(int euros)
    {
        m_euros += euros;
    }
}
