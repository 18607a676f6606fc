using System;
using UnityEngine;

/// <summary>
/// Runs the achievements in the loaded scene: a counted one and a two-step one complete, the game saves
/// it once, and the total bar follows.
/// </summary>
public static class AchievementsRun
{
    public static void Run()
    {
        for (int i = 0; i < 4; i++)
        {
            Achievement207.Progress();
        }
        // A block's attack, then the step it leads to.
        Game.instance.OnWeaponAttack(ATT.BLOCK_LAB, null);
        Achievement18.Progress();
        Host.Steps(2);
        Console.WriteLine("Lab achievements completed: " + GameSave.GetCompletedLabAchievementNum());
        Console.WriteLine("Achievements bar: " + GUIManager.instance.GetAchievementProgress().GetPrc());
        Achievement171.Complete();
        Console.WriteLine("Platform achievement 59 open: " + GameSave.IsSteamAchievementOpened(59));
    }
}
