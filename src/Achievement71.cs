using System;

/// <summary>
/// Counts Progress calls.
/// </summary>
public class Achievement71 : BaseAchievement
{
    public static void Progress()
    {
        throw new NotImplementedException("Issue 5");
    }
}
