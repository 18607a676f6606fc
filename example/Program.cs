using System;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads the lab scene, runs the player loop and prints what the game did.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host.Reset();
        LabScene.Build();
        Host.Step();

        GUIManager gui = GUIManager.instance;
        BuildingGUI building = gui.GetBuildingGUI();
        Transform panel = building.transform;

        Console.WriteLine("Game state: " + Game.state);
        Console.WriteLine("Build panel shown: " + building.gameObject.activeInHierarchy);
        Console.WriteLine("In-game panel shown: " + gui.GetIngameGUI().gameObject.activeInHierarchy);
        Console.WriteLine("Explosives tab shown: " + panel.Find("lab/explosives").gameObject.activeSelf);
        Console.WriteLine("Category: " + panel.Find("CategoryInfo/name").GetComponent<UnityEngine.UI.Text>().text);
        Console.WriteLine("Mine open: " + building.IsWeaponOpened(ATT.MINE_LAB));
        Console.WriteLine("Mine button enabled: " + panel.Find("lab/explosives/b_mine").GetComponent<UnityEngine.UI.Button>().interactable);
        Console.WriteLine("Shotgun open: " + building.IsWeaponOpened(ATT.SHOTGUN));
        Animator start = panel.Find("b_StartGame").GetComponent<Animator>();
        Console.WriteLine("Start button shown: " + (start.gameObject.activeSelf && !start.GetBool("hiden")));
        AchievementsRun.Run();
        return 0;
    }
}
