using System;

/// <summary>
/// Counts the spiders and goblins on the ragdoll at once.
/// </summary>
public class Achievement165 : BaseAchievement
{
    public static void IncSpider(int val)
    {
        throw new NotImplementedException("Issue 5");
    }

    public static void IncGoblin(int val)
    {
        throw new NotImplementedException("Issue 5");
    }
}
