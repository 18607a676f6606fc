using System;

/// <summary>
/// Counts Progress calls.
/// </summary>
public class Achievement89 : BaseAchievement
{
    public static void Progress()
    {
        throw new NotImplementedException("Issue 5");
    }
}
