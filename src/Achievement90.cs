using System;
using UnityEngine;

/// <summary>
/// Counts the stakes passed to Progress.
/// </summary>
public class Achievement90 : BaseAchievement
{
    public static void Progress(GameObject stake)
    {
        throw new NotImplementedException("Issue 5");
    }
}
