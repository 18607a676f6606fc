using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh for a test: the engine's scene and the game's static state
/// are reset first, then the game starts on one frame.
/// </summary>
public static class Scene
{
    public static GUIManager Load(int mode = GameMode.MODE.LAB, string deviceModel = "PC")
    {
        Host.Reset();
        Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory("game-test").FullName;
        SystemInfo.deviceModel = deviceModel;
        GUIManager.IS_IPAD = false;
        MaskManager.needMask = 0;
        LabScene.Build(mode);
        Host.Step();
        return GUIManager.instance;
    }
}
