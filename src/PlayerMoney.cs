/// <summary>
/// The player's euros, spent on upgrades.
/// </summary>
public static class PlayerMoney
{
    private static int m_euros = 0;

    public static int GetEuros()
    {
        return m_euros;
    }
}
