using System;

/// <summary>
/// Started by a saw when a round starts.
/// </summary>
public class Achievement25 : BaseAchievement
{
    public static void Start()
    {
        throw new NotImplementedException("Issue 5");
    }
}
