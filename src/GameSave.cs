using System;
using UnityEngine;

/// <summary>
/// The saved progress: tutorial stage, story unlocks, the dummy flags and the platform
/// achievements.
/// </summary>
public static class GameSave
{
    public static bool IN_LOAD_GAME = false;
    public static bool labDummyDestroyed = false;
    public static bool dungeonDummyDestroyed = false;

    private static int m_tutorialProgress = 0;

    public static int GetTutorialProgress()
    {
        return m_tutorialProgress;
    }

    public static void SetTutorialProgress2(int stage)
    {
        throw new NotImplementedException("Issue 4");
    }

    public static void OpenStoryWeapon(int id)
    {
        throw new NotImplementedException("Issue 4");
    }

    public static void SaveStoryObjects()
    {
        throw new NotImplementedException("Issue 4");
    }

    public static void Save()
    {
        throw new NotImplementedException("Issue 4");
    }

    public static bool IsSteamAchievementOpened(int id)
    {
        return PlayerPrefs.GetInt("steamAchievement" + id) == 1;
    }

    /// <summary>
    /// Keeps the platform achievement's progress; it opens when unlock is asked or the progress
    /// reaches max, and an opened one stays as it is.
    /// </summary>
    public static void OpenSteamAchievement(int id, int progress, int max, bool unlock)
    {
        if (IsSteamAchievementOpened(id))
        {
            return;
        }
        PlayerPrefs.SetInt("steamAchievementProgress" + id, progress);
        if (unlock || progress >= max)
        {
            PlayerPrefs.SetInt("steamAchievement" + id, 1);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Saves a completed achievement for the current mode (lab, or dungeon) and counts it, once.
    /// Returns whether it was new.
    /// </summary>
    public static bool SaveCompletedAchievement(string name)
    {
        string mode = GameMode.IsDungeonMode() ? "Dungeon" : "Lab";
        if (PlayerPrefs.GetInt("achievement" + mode + name) == 1)
        {
            return false;
        }
        PlayerPrefs.SetInt("achievement" + mode + name, 1);
        PlayerPrefs.SetInt("completed" + mode + "Achievements", PlayerPrefs.GetInt("completed" + mode + "Achievements") + 1);
        PlayerPrefs.Save();
        return true;
    }

    public static int GetCompletedLabAchievementNum()
    {
        return PlayerPrefs.GetInt("completedLabAchievements");
    }

    public static int GetCompletedDungeonAchievementNum()
    {
        return PlayerPrefs.GetInt("completedDungeonAchievements");
    }
}
