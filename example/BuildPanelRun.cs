/*
 * Drives the build panel in a fresh lab scene that saves to a new temporary folder. It switches
 * category tabs in two languages, opens a weapon, places a launcher to read its counter, and walks
 * the tutorial through the damage and upgrades panels. It then reloads the lab on the same save to
 * print what carried over. Last, it loads the sandbox mode to see whether a tutorial gets created
 * there.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the build panel and the canvas panels in the lab, then a second run on the same save and
/// a sandbox, and prints what they did.
/// </summary>
public static class BuildPanelRun
{
    public static void Run()
    {
        // Saves go to a new empty folder, so the first load starts with no progress; the two later
        // loads in this method reuse the same folder.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("build-panel").FullName;
        GUIManager gui = LabScene.Load(GameMode.MODE.LAB);
        BuildingGUI building = gui.GetBuildingGUI();
        // The label is looked up once and read again after each tab switch, so each print shows
        // the text of the tab just shown.
        Text category = building.transform.Find("CategoryInfo/name").GetComponent<Text>();

        building.ShowFireguns();
        Console.WriteLine("Tab shown: " + category.text);
        Localization.Instance.SetLanguage(Language.RUSSIAN);
        building.ShowMelee();
        Console.WriteLine("Tab shown in Russian: " + category.text);
        // English is set back right after the Russian read, so the rest of the run prints English
        // text.
        Localization.Instance.SetLanguage(Language.ENGLISH);

        building.OpenWeapon(ATT.SHOTGUN);
        Console.WriteLine("Opened " + building.GetWeaponNameById(ATT.SHOTGUN) + "; unknown id 57 is named '" + building.GetWeaponNameById(57) + "'");
        Weapons.Drop(Weapons.Prefab("monstro", typeof(BaseWeapon), ATT.MONSTROLAUNCHER), new Vector3(0f, -4.5f, 0f));
        // The counter is read right after the drop, from the monstro button in the lab tree's
        // other tab.
        Console.WriteLine("Monstro launchers left after placing one: " + building.transform.Find("lab/other/b_monstro/count/text").GetComponent<Text>().text);
        // Reports the launcher as removed, balancing the count taken after the placement.
        WeaponsCounter.OnRemoved(ATT.MONSTROLAUNCHER);

        gui.CreateTutorial();
        // One frame runs between creating the tutorial and reading the first message's text.
        Host.Step();
        Console.WriteLine("Tutorial: " + gui.transform.Find("tutorial_holder").GetChild(0).Find("1/text").GetComponent<Text>().text);
        // Progress is set directly, so the damage panel is shown and hidden at that stage rather
        // than at the start.
        GameSave.SetTutorialProgress2(5);
        gui.ShowDamageGUI();
        gui.HideDamageGUI();
        Console.WriteLine("Tutorial stage after the damage panel: " + GameSave.GetTutorialProgress() + ", menu " + MyInputManager.instance.currentMenu);
        gui.ShowUpgradesGUI();
        gui.HideUpgradesGUI();

        // The reload keeps the temporary save folder, so what it prints is what the first load
        // left in the save.
        gui = LabScene.Load(GameMode.MODE.LAB);
        Console.WriteLine("Next run: shotgun open " + gui.GetBuildingGUI().IsWeaponOpened(ATT.SHOTGUN) + ", tutorial stage " + GameSave.GetTutorialProgress());

        gui = LabScene.Load(GameMode.MODE.CHALLANGE);
        gui.CreateTutorial();
        Console.WriteLine("Sandbox tutorial created: " + (gui.transform.Find("tutorial_holder").childCount > 0));
    }
}
