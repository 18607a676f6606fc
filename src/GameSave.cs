using System;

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
        throw new NotImplementedException("Issue 5");
    }

    public static void OpenSteamAchievement(int id, int progress, int max, bool unlock)
    {
        throw new NotImplementedException("Issue 5");
    }

    public static int GetCompletedLabAchievementNum()
    {
        throw new NotImplementedException("Issue 5");
    }

    public static int GetCompletedDungeonAchievementNum()
    {
        throw new NotImplementedException("Issue 5");
    }
}
