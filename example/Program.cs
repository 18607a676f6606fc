/*
 * Entry point. It loads the lab, prints the build panel's opening state and plays one short round
 * on that scene. It then calls each scenario runner in turn; each one loads its own fresh scene,
 * so the order matters only for what is printed. Returns 0 once every run has finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads the lab scene, runs the player loop and prints what the game did.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        GUIManager gui = LabScene.Load();
        BuildingGUI building = gui.GetBuildingGUI();
        Transform panel = building.transform;

        Console.WriteLine("Game state: " + Game.state);
        Console.WriteLine("Build panel shown: " + building.gameObject.activeInHierarchy);
        Console.WriteLine("Explosives tab shown: " + panel.Find("lab/explosives").gameObject.activeSelf);
        Console.WriteLine("Category: " + panel.Find("CategoryInfo/name").GetComponent<Text>().text);
        // The check asks about MINE_LAB, while the lab tree's explosives button built by LabScene
        // carries MINE.
        Console.WriteLine("Mine open: " + building.IsWeaponOpened(ATT.MINE_LAB));
        Console.WriteLine("Mine button enabled: " + panel.Find("lab/explosives/b_mine").GetComponent<Button>().interactable);
        Animator start = panel.Find("b_StartGame").GetComponent<Animator>();
        // The start button counts as shown only when it is active and its Animator's "hiden" flag
        // is false.
        Console.WriteLine("Start button shown: " + (start.gameObject.activeSelf && !start.GetBool("hiden")));

        // Round must run before the runners, because each of them reloads the scene and replaces
        // the objects in gui.
        Round(gui);
        PartsRun.Run();
        BuildPanelRun.Run();
        AchievementsRun.Run();
        CreaturesRun.Run();
        WeaponsRun.Run();
        SawPortalsWebRun.Run();
        return 0;
    }

    /// <summary>
    /// Drops a revolver and a thumbtack holder on the grid, plays a round and stops it.
    /// </summary>
    private static void Round(GUIManager gui)
    {
        GameObject revolver = Weapons.Drop(Weapons.Revolver(), new Vector3(-8f, 0f, 0f));
        GameObject holder = Weapons.Drop(Weapons.ThumbtackHolder(), new Vector3(0f, 4.5f, 0f));
        // One frame between the drops and reading the placements.
        Host.Step();
        Console.WriteLine("Revolver placement: " + revolver.GetComponent<GridElement>().GetMyPlacement() + " (left wall)");
        Console.WriteLine("Thumbtack holder placement: " + holder.GetComponent<GridElement>().GetMyPlacement() + " (ceiling)");

        gui.StartGame();
        Console.WriteLine("Round started, state: " + Game.state + ", in-game panel shown: " + gui.GetIngameGUI().gameObject.activeInHierarchy);
        // 120 frames of 1/30 s each, so four seconds of game time pass.
        Host.Steps(120, 1f / 30f);

        Ragdoll ragdoll = Game.instance.GetRagdoll();
        BaseWeapon weapon = revolver.GetComponent<BaseWeapon>();
        Console.WriteLine("Damage dealt: " + ragdoll.totalDamage + ", revolver ammo left: " + weapon.m_ammo + "/" + weapon.m_maxAmmo);
        Console.WriteLine("Damage panel total: " + gui.transform.Find("DamageGUI/total").GetComponent<Text>().text);
        // Children of the holder beyond the first two are counted as dropped thumbtacks.
        Console.WriteLine("Thumbtacks dropped: " + (holder.transform.childCount - 2));

        gui.GetIngameGUI().StopGame();
        // One frame after the stop, so the state, panel, ammo and thumbtack count are read after
        // the switch back to building.
        Host.Step();
        Console.WriteLine("Round stopped, state: " + Game.state + ", build panel shown: " + gui.GetBuildingGUI().gameObject.activeInHierarchy
            + ", revolver ammo: " + weapon.m_ammo + ", thumbtacks left: " + (holder.transform.childCount - 2));
    }
}
