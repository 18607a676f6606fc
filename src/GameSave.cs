using System;
using System.Collections.Generic;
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

    private const string TUTORIAL_KEY = "tutorial_progress";
    private const string STORY_WEAPONS_KEY = "story_weapons";
    private const string LAB_DUMMY_KEY = "lab_dummy_destroyed";
    private const string DUNGEON_DUMMY_KEY = "dungeon_dummy_destroyed";

    private static List<int> m_storyWeapons = new List<int>();

    public static int GetTutorialProgress()
    {
        return PlayerPrefs.GetInt(TUTORIAL_KEY);
    }

    public static void SetTutorialProgress2(int stage)
    {
        PlayerPrefs.SetInt(TUTORIAL_KEY, stage);
    }

    public static void OpenStoryWeapon(int id)
    {
        if (!m_storyWeapons.Contains(id))
        {
            m_storyWeapons.Add(id);
        }
    }

    public static void SaveStoryObjects()
    {
        PlayerPrefs.SetString(STORY_WEAPONS_KEY, string.Join(",", m_storyWeapons));
    }

    public static void Save()
    {
        PlayerPrefs.SetInt(LAB_DUMMY_KEY, labDummyDestroyed ? 1 : 0);
        PlayerPrefs.SetInt(DUNGEON_DUMMY_KEY, dungeonDummyDestroyed ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads back what was saved to PlayerPrefs, once the canvas is initialised: the dummy flags
    /// and the story weapons, which open again on the build panel without blinking as new.
    /// </summary>
    public static void Load()
    {
        IN_LOAD_GAME = true;
        labDummyDestroyed = PlayerPrefs.GetInt(LAB_DUMMY_KEY) == 1;
        dungeonDummyDestroyed = PlayerPrefs.GetInt(DUNGEON_DUMMY_KEY) == 1;

        m_storyWeapons.Clear();
        foreach (string id in PlayerPrefs.GetString(STORY_WEAPONS_KEY).Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            m_storyWeapons.Add(int.Parse(id));
        }
        foreach (int id in m_storyWeapons)
        {
            BuildingGUI.instance.OpenWeapon(id, false);
        }
        IN_LOAD_GAME = false;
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
