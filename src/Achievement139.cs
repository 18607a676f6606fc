using System;

/// <summary>
/// Counts the spiders passed to Progress.
/// </summary>
public class Achievement139 : BaseAchievement
{
    public static void Progress(Spider spider)
    {
        throw new NotImplementedException("Issue 5");
    }
}
