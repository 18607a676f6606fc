/*
 * Checks BuildingGUI's build panel through its scene tree. The helpers find a child by path under
 * the panel and return whether it is active, whether its Button is interactable, the category or
 * counter Text, or the "new" flag on its Animator. Next and Cycle walk the category tabs,
 * asserting that each Show call brings up its tab, the localised category name and exactly one
 * visible b_ button that leads on. The other tests open, place and delete weapons through the
 * game's placement grid and check that the buttons, counters, clear zones and selection highlight
 * follow. Tests that change shared state, such as the language or GameSave's dummy flags, put it
 * back in finally blocks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BuildPanelTest
{
    static bool Shown(BuildingGUI b, string path) => b.transform.Find(path).gameObject.activeSelf;
    static bool On(BuildingGUI b, string path) => b.transform.Find(path).GetComponent<Button>().interactable;
    static string Category(BuildingGUI b) => b.transform.Find("CategoryInfo/name").GetComponent<Text>().text;
    static string Count(BuildingGUI b, string path) => b.transform.Find(path + "/count/text").GetComponent<Text>().text;
    static bool Blinks(BuildingGUI b, string path) => b.transform.Find(path + "/avaible").GetComponent<Animator>().GetBool("new");

    /// <summary>The one category button shown, which leads to the next tab.</summary>
    static string Next(BuildingGUI b, string mode)
    {
        // Only direct children of the mode node whose names start with b_ and that are active
        // count; Assert.Single fails on zero or on several and otherwise returns that one name.
        List<string> shown = new List<string>();
        Transform tree = b.transform.Find(mode);
        for (int i = 0; i < tree.childCount; i++)
        {
            GameObject child = tree.GetChild(i).gameObject;
            if (child.name.StartsWith("b_") && child.activeSelf)
                shown.Add(child.name);
        }
        return Assert.Single(shown);
    }

    /// <summary>Shows each tab in turn: the tab appears with its name and the next button.</summary>
    static void Cycle(BuildingGUI b, string mode, params (System.Action show, string tab, string name, string next)[] tabs)
    {
        foreach (var t in tabs)
        {
            // show must run before the checks, because the tab, the name and the next button are
            // all read from the scene it leaves behind.
            t.show();
            Assert.True(Shown(b, mode + "/" + t.tab));
            Assert.Equal(t.name, Category(b));
            Assert.Equal(t.next, Next(b, mode));
        }
    }

    [Fact]
    public void TabsCycleWithTheirLocalisedName()
    {
        BuildingGUI b = Scene.Load().GetBuildingGUI();
        Assert.Equal("b_fireguns", Next(b, "lab"));
        // The lab loop starts with b_fireguns as the next button and ends with b_exposives; once
        // other_2 is up, the other tab must be hidden again.
        Cycle(b, "lab",
            (b.ShowFireguns, "fireguns", "Firearms", "b_meleeweapons"),
            (b.ShowMelee, "meleeweapons", "Melee", "b_other"),
            (b.ShowOther, "other", "Miscellaneous", "b_other2"),
            (b.ShowOther2, "other_2", "Miscellaneous", "b_exposives"));
        Assert.False(Shown(b, "lab/other"));

        // Localization.Instance is shared by every test, so English is restored in finally even if
        // an assertion fails; after ShowExplosives, both the category name and the Clear_all label
        // are expected in Russian.
        Localization.Instance.SetLanguage(Language.RUSSIAN);
        try
        {
            b.ShowExplosives();
            Assert.Equal("Взрывчатка", Category(b));
            Assert.Equal("Все зоны", b.transform.Find("ClearZonesPanel/Clear_all/Text").GetComponent<Text>().text);
        }
        finally
        {
            Localization.Instance.SetLanguage(Language.ENGLISH);
        }
    }

    [Fact]
    public void SandboxPutsAMedievalTabAfterEachTab()
    {
        // In CHALLANGE mode the tree is sandbox and each lab tab is followed by its medieval one,
        // from the first next button b_exposives2 round to b_exposives. Names such as
        // explosivesMedeival, meleeweapons2 and b_meleeweaponsMedival are looked up exactly as
        // spelled, so renaming those scene objects breaks these paths.
        BuildingGUI b = Scene.Load(GameMode.MODE.CHALLANGE).GetBuildingGUI();
        Assert.Equal("b_exposives2", Next(b, "sandbox"));
        Cycle(b, "sandbox",
            (b.ShowExplosivesMedieval, "explosivesMedeival", "Explosives", "b_fireguns"),
            (b.ShowFireguns, "fireguns", "Firearms", "b_firegunsMedieval"),
            (b.ShowFiregunsMedieval, "firegunsMedieval", "Firearms", "b_meleeweapons"),
            (b.ShowMelee, "meleeweapons", "Melee", "b_meleeweaponsMedival"),
            (b.ShowMeleeMedieval, "meleeweapons2", "Melee", "b_other"),
            (b.ShowOther, "other", "Miscellaneous", "b_other2"),
            (b.ShowOther2, "other_2", "Miscellaneous", "b_otherMedieval"),
            (b.ShowOtherMedieval, "otherMedieval", "Miscellaneous", "b_otherMedieval2"),
            (b.ShowOtherMedieval2, "otherMedieval_2", "Miscellaneous", "b_exposives"));
    }

    [Fact]
    public void ButtonsFollowWhatIsOpen()
    {
        GUIManager gui = Scene.Load();
        BuildingGUI b = gui.GetBuildingGUI();

        // The sawgun is opened and then told not to blink, so it is enabled but not blinking,
        // while the shotgun keeps blinking; the acid launcher was never opened and stays disabled.
        b.OpenWeapon(ATT.SHOTGUN);
        b.OpenWeapon(ATT.SAWGUN);
        b.DontBlinkAsNewAnymore(ATT.SAWGUN);
        b.ShowFireguns();
        Assert.True(b.IsWeaponOpened(ATT.SHOTGUN));
        Assert.True(On(b, "lab/fireguns/b_shotgun"));
        Assert.True(Blinks(b, "lab/fireguns/b_shotgun"));
        Assert.False(Blinks(b, "lab/fireguns/b_sawgun"));
        Assert.False(On(b, "lab/fireguns/b_acid"));

        // A disco ball placed before OpenAllWeapons keeps its button off even after every weapon
        // is opened.
        Weapons.Drop(Weapons.Prefab("disco", typeof(BaseWeapon), ATT.DISCO_BALL), new Vector3(0f, 4.5f, 0f));
        b.OpenAllWeapons();
        Assert.True(b.GetOpenedWeapons()[ATT.ACIDLAUNCHER]);
        Assert.True(On(b, "lab/fireguns/b_acid"));
        Assert.True(On(b, "lab/other/b_teleport"));
        Assert.False(On(b, "lab/other_2/b_discoBall"));
        // Wheel and gravity wait for their first upgrade; the full version is not bought.
        Assert.False(On(b, "lab/other/b_wheel"));
        Assert.True(Shown(b, "lab/other/b_wheel/lock"));
        Assert.True(Shown(b, "lab/other_2/b_fish/lock_mobile"));
    }

    [Fact]
    public void NamesAndCounters()
    {
        BuildingGUI b = Scene.Load().GetBuildingGUI();
        Assert.Equal("Shotgun", b.GetWeaponNameById(ATT.SHOTGUN));
        Assert.Equal("Teleport", b.GetWeaponNameById(ATT.TELEPORT_LAB));
        Assert.Equal("", b.GetWeaponNameById(57));

        // The teleport counter reads 2 after both 5 and -1, so the label does not take the value
        // passed in.
        b.SetCountWeapon(ATT.TELEPORT, 5);
        Assert.Equal("2", Count(b, "lab/other/b_teleport"));
        b.SetCountWeapon(ATT.TELEPORT, -1);
        Assert.Equal("2", Count(b, "lab/other/b_teleport"));

        Animator counter = b.transform.Find("lab/other/b_monstro/count").GetComponent<Animator>();
        b.OpenAllWeapons();
        PlacementGrid grid = Game.instance.placementGrid;
        GameObject monstro = Weapons.Prefab("monstro", typeof(BaseWeapon), ATT.MONSTROLAUNCHER);
        // Three placed monstro launchers use up the weapon: the count reads 0, the counter
        // animator shows, and the button stays off even after UpdateOpenedWeapons.
        GameObject[] placed = { Weapons.Drop(monstro, new Vector3(-3f, -4.5f, 0f)), Weapons.Drop(monstro, new Vector3(0f, -4.5f, 0f)), Weapons.Drop(monstro, new Vector3(3f, -4.5f, 0f)) };
        Assert.True(WeaponsCounter.IsWeaponEnded(ATT.MONSTROLAUNCHER));
        Assert.Equal("0", Count(b, "lab/other/b_monstro"));
        Assert.True(counter.GetBool("showing"));
        Assert.False(On(b, "lab/other/b_monstro"));
        b.UpdateOpenedWeapons();
        Assert.False(On(b, "lab/other/b_monstro"));

        // Deleting one through the grid gives it back at once (count 1, button on); once all three
        // are gone the counter stops showing.
        grid.DeleteObject(placed[0]);
        Assert.Equal("1", Count(b, "lab/other/b_monstro"));
        Assert.True(On(b, "lab/other/b_monstro"));
        grid.DeleteObject(placed[1]);
        grid.DeleteObject(placed[2]);
        Assert.False(counter.GetBool("showing"));
        // A single placed revolver is not enough to end that weapon.
        Weapons.Drop(Weapons.Revolver(), new Vector3(0f, 4.5f, 0f));
        Assert.False(WeaponsCounter.IsWeaponEnded(ATT.REVOLVER));
    }

    [Fact]
    public void StartClearButtonsAndClearZones()
    {
        BuildingGUI b = Scene.Load().GetBuildingGUI();
        Animator start = b.transform.Find("b_StartGame").GetComponent<Animator>();
        Animator clear = b.transform.Find("_ClearZones").GetComponent<Animator>();

        // ShowClearZones switches MyInputManager to CLEAR_ZONE, and HideClearZonesAfterButton
        // switches it back to INGAME only when it actually hides the panel.
        b.ShowClearZones();
        Assert.True(Shown(b, "ClearZonesPanel"));
        Assert.Equal(MenuType.CLEAR_ZONE, MyInputManager.instance.currentMenu);
        // 60 units up on screen, above the clear button: the panel stays.
        Input.mousePosition = new Vector3(960f, 540f + 60f * 108f, 0f);
        b.HideClearZonesAfterButton();
        Assert.True(Shown(b, "ClearZonesPanel"));
        // With the mouse at screen centre (960, 540), the same call hides the panel.
        Input.mousePosition = new Vector3(960f, 540f, 0f);
        b.HideClearZonesAfterButton();
        Assert.False(Shown(b, "ClearZonesPanel"));
        Assert.Equal(MenuType.INGAME, MyInputManager.instance.currentMenu);

        // With gamepad input, showing the panel also moves the EventSystem selection onto
        // Clear_all.
        MyInputManager.instance.currentInput = InputType.GAMEPAD;
        b.ShowClearZones();
        Assert.Same(b.transform.Find("ClearZonesPanel/Clear_all").gameObject, EventSystem.current.currentSelectedGameObject);

        // HideStartGame sets hiden on both the start and clear-zones animators and closes the open
        // panel; ShowStartGame clears both flags.
        b.HideStartGame();
        Assert.True(start.GetBool("hiden"));
        Assert.True(clear.GetBool("hiden"));
        Assert.False(Shown(b, "ClearZonesPanel"));
        b.ShowStartGame();
        Assert.False(start.GetBool("hiden"));
        Assert.False(clear.GetBool("hiden"));
    }

    [Fact]
    public void DesertDropsWallAndCeilingZonesAndClosesPortals()
    {
        // In DESTROY mode only the floor clear button remains; after OpenAllWeapons the teleport
        // stays disabled while the block is enabled.
        BuildingGUI b = Scene.Load(GameMode.MODE.DESTROY).GetBuildingGUI();
        Assert.False(Shown(b, "ClearZonesPanel/Clear_walls"));
        Assert.False(Shown(b, "ClearZonesPanel/Clear_ceiling"));
        Assert.True(Shown(b, "ClearZonesPanel/Clear_floor"));

        b.OpenAllWeapons();
        Assert.False(On(b, "sandbox/other/b_teleport"));
        Assert.True(On(b, "sandbox/other/b_block"));
    }

    [Fact]
    public void SingleInstanceButtons()
    {
        BuildingGUI b = Scene.Load(GameMode.MODE.CHALLANGE).GetBuildingGUI();
        string[] buttons = { "other/b_block", "otherMedieval/b_block", "other/b_teleport", "otherMedieval/b_teleport",
            "other_2/b_discoBall", "firegunsMedieval/b_dragonFire", "firegunsMedieval/b_dragonFrost" };

        // Each Disable call must turn off the lab and medieval copies of its button alike, seven
        // buttons in all.
        b.DisableBlockButton();
        b.DisableTeleportButton();
        b.DisableDiscoButton();
        b.DisableDragonFireButton();
        b.DisableDragonFrostButton();
        foreach (string button in buttons)
            Assert.False(On(b, "sandbox/" + button));

        // With both dummies destroyed every block and teleport button comes back.
        GameSave.labDummyDestroyed = GameSave.dungeonDummyDestroyed = true;
        // GameSave's dummy flags are static, so they are cleared in finally to keep them from
        // reaching later tests.
        try
        {
            b.EnableBlockButton(ATT.BLOCK);
            b.EnableTeleportButton(ATT.TELEPORT);
        }
        finally
        {
            GameSave.labDummyDestroyed = GameSave.dungeonDummyDestroyed = false;
        }
        b.EnableDiscoButton();
        b.EnableDragonFireButton();
        b.EnableDragonFrostButton();
        foreach (string button in buttons)
            Assert.True(On(b, "sandbox/" + button));

        // Otherwise only the button of the removed weapon's kind, lab or dungeon, comes back.
        b.DisableBlockButton();
        b.DisableTeleportButton();
        // Here BLOCK_LAB brings back otherMedieval/b_block and TELEPORT brings back
        // other/b_teleport, while the opposite copies stay off.
        b.EnableBlockButton(ATT.BLOCK_LAB);
        b.EnableTeleportButton(ATT.TELEPORT);
        Assert.True(On(b, "sandbox/otherMedieval/b_block"));
        Assert.False(On(b, "sandbox/other/b_block"));
        Assert.True(On(b, "sandbox/other/b_teleport"));
        Assert.False(On(b, "sandbox/otherMedieval/b_teleport"));

        // EnableButton with false turns the hook button off; NoMoneyBlink must fire the no_money
        // trigger on the WeaponInfo animator, read back from its triggerHistory.
        b.EnableButton(ATT.HOOK, false);
        Assert.False(On(b, "sandbox/meleeweapons/b_hook"));
        b.NoMoneyBlink();
        Assert.Contains("no_money", b.transform.Find("WeaponInfo").GetComponent<Animator>().triggerHistory);
    }

    [Fact]
    public void SingleInstanceButtonsFollowTheGrid()
    {
        BuildingGUI b = Scene.Load(GameMode.MODE.CHALLANGE).GetBuildingGUI();
        string[] buttons = { "other/b_block", "other_2/b_discoBall", "firegunsMedieval/b_dragonFire", "otherMedieval/b_block" };
        // The one placed lab block also turns off the medieval block button, so three placed
        // weapons switch off four buttons.
        GameObject[] placed = { Weapons.Drop(Weapons.Prefab("block", typeof(BaseWeapon), ATT.BLOCK), new Vector3(0f, -4.5f, 0f)),
            Weapons.Drop(Weapons.Prefab("disco", typeof(BaseWeapon), ATT.DISCO_BALL), new Vector3(0f, 4.5f, 0f)),
            Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FIRE), new Vector3(-8.5f, 0f, 0f)) };
        foreach (string button in buttons)
            Assert.False(On(b, "sandbox/" + button));

        foreach (GameObject weapon in placed)
            Game.instance.placementGrid.DeleteObject(weapon);
        // buttons[..3] takes only the first three entries, so after the deletions only those are
        // checked to come back.
        foreach (string button in buttons[..3])
            Assert.True(On(b, "sandbox/" + button));
    }

    [Fact]
    public void WeaponButtonHighlightWaitsOutTheDelay()
    {
        BuildingGUI b = Scene.Load().GetBuildingGUI();
        Transform mine = b.transform.Find("lab/explosives/b_mine");
        Transform selection = b.transform.Find("weapon_selection");

        // After HideWeaponButtonSelection a Show call has no effect for a while: two steps later
        // it leaves the highlight hidden, and three steps later it shows it.
        b.HideWeaponButtonSelection();
        Host.Steps(2);
        b.ShowWeaponButtonSelection(mine);
        Assert.False(selection.gameObject.activeSelf);
        Host.Step();
        b.ShowWeaponButtonSelection(mine);
        // When shown, the highlight is reparented under the hovered button at local y 125; hiding
        // it moves it back under the panel root.
        Assert.True(selection.gameObject.activeSelf);
        Assert.Same(mine, selection.parent);
        Assert.Equal(125f, selection.localPosition.y);

        b.HideWeaponButtonSelection();
        Assert.False(selection.gameObject.activeSelf);
        Assert.Same(b.transform, selection.parent);
    }
}
