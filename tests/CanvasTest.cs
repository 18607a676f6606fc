/*
 * Tests drive the GUI manager through its panels, tutorial stages, weapon price label and icons
 * after a scene load, and check which objects are active, which input menu is current and what the
 * save carries into the next run. Each test starts from Scene.Load, optionally in a given game
 * mode. Restart builds the lab scene again in another mode, so values written through GameSave and
 * PlayerPrefs and saved before it are what the new run reads. The static helpers look up objects
 * by path under the GUI's own transform, and Menu reads the input manager singleton, so each
 * assertion depends on the calls before it having run on the same instances.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CanvasTest
{
    /// <summary>
    /// Reads activeSelf, the object's own flag, which can be true while a parent is inactive; a
    /// wrong path makes Find return null and the access throws rather than yielding false.
    /// </summary>
    static bool Shown(GUIManager gui, string path) => gui.transform.Find(path).gameObject.activeSelf;
    /// <summary>
    /// Reflects whichever GUI call last set the current menu on the shared input manager.
    /// </summary>
    static MenuType Menu() => MyInputManager.instance.currentMenu;
    /// <summary>
    /// The tutorial is the holder's first child, so this fails when CreateTutorial has not added
    /// one yet.
    /// </summary>
    static Transform Tutorial(GUIManager gui) => gui.transform.Find("tutorial_holder").GetChild(0);

    /// <summary>The next run of the game, on the same save.</summary>
    static GUIManager Restart(int mode)
    {
        // The host is reset before the scene is built, and one step runs before
        // GUIManager.instance is read, so the returned manager belongs to the new run.
        Host.Reset();
        LabScene.Build(mode);
        Host.Step();
        return GUIManager.instance;
    }

    [Fact]
    public void PanelsShowAndHide()
    {
        GUIManager gui = Scene.Load();
        BuildingGUI building = gui.GetBuildingGUI();

        // Gamepad input is set before the panel opens; the next checks expect the close button to
        // be selected and the mouse image to be disabled under this input.
        MyInputManager.instance.currentInput = InputType.GAMEPAD;
        gui.ShowDamageGUI();
        Assert.True(Shown(gui, "DamageGUI"));
        Assert.Equal(MenuType.DAMAGE, Menu());
        Assert.Same(gui.transform.Find("DamageGUI/b_close").gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.False(gui.transform.Find("controller_mouse").GetComponent<Image>().enabled);
        gui.HideDamageGUI();
        Assert.False(Shown(gui, "DamageGUI"));
        Assert.Equal(MenuType.INGAME, Menu());
        // Closing the damage panel returns to the in-game menu and leaves the start button's fx
        // child active.
        Assert.True(building.transform.Find("b_StartGame/fx").gameObject.activeSelf);

        gui.ShowUpgradesGUI();
        Assert.True(gui.GetUpgradesGUI().gameObject.activeSelf);
        Assert.Equal(MenuType.UPGRADE, Menu());
        gui.HideUpgradesGUI();
        Assert.False(gui.GetUpgradesGUI().gameObject.activeSelf);
        // Closing the upgrades panel returns to the tutorial menu, not the in-game one, and by
        // this point the test expects the prefs file to exist under persistentDataPath.
        Assert.Equal(MenuType.TUTORIAL, Menu());
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));

        // The in-game layout hides the building panel and the base upgrades button and shows the
        // speed panel; the building layout below reverses all three.
        gui.ShowGUI(GUIManager.INGAME_GUI);
        Assert.True(gui.GetIngameGUI().gameObject.activeSelf);
        Assert.False(building.gameObject.activeSelf);
        Assert.True(gui.speedGameGUI.gameObject.activeSelf);
        Assert.False(gui.GetBaseGUI().transform.Find("upgrades").gameObject.activeSelf);
        // Disabling the GIF button and resetting the speed buttons with false both leave their
        // buttons non-interactable.
        gui.DisableGIFButtonGUI();
        Assert.False(gui.speedGameGUI.transform.Find("b_gif").GetComponent<Button>().interactable);
        gui.speedGameGUI.ReserButtons(false);
        Assert.False(gui.speedGameGUI.transform.Find("speed/b_speed1").GetComponent<Button>().interactable);

        gui.ShowGUI(GUIManager.BUILDING_GUI);
        Assert.True(building.gameObject.activeSelf);
        Assert.False(gui.speedGameGUI.gameObject.activeSelf);
        Assert.True(gui.GetBaseGUI().transform.Find("upgrades").gameObject.activeSelf);
        // The tiles grid and the normal grid are exclusive: showing one leaves the other inactive.
        gui.ShowTilesGrid();
        Assert.True(Shown(gui, "tiles_grid"));
        Assert.False(Shown(gui, "normal_grid"));
        gui.ShowSandboxOpen();
        // The check reads the animator's recorded triggers, so it passes as soon as "show" has
        // been set, whatever state the animation reaches.
        Assert.Contains("show", gui.transform.Find("sandbox_open").GetComponent<Animator>().triggerHistory);
    }

    [Fact]
    public void DungeonHasItsOwnUpgradesAndTutorialMine()
    {
        // In MEDIEVAL mode the upgrades call opens the dungeon upgrades panel instead of the
        // regular one, and tutorial step 2 shows the dungeon mine rather than the lab mine.
        GUIManager gui = Scene.Load(GameMode.MODE.MEDIEVAL);
        gui.ShowUpgradesGUI();
        Assert.True(gui.GetDungeonUpgradesGUI().gameObject.activeSelf);
        Assert.False(gui.GetUpgradesGUI().gameObject.activeSelf);

        gui.CreateTutorial();
        Assert.True(Tutorial(gui).Find("2/mine_dungeon").gameObject.activeSelf);
        Assert.False(Tutorial(gui).Find("2/mine_lab").gameObject.activeSelf);
    }

    [Fact]
    public void SandboxHasNoUpgradesButtonNorTutorial()
    {
        // In CHALLANGE mode the upgrades button stays hidden even after switching to the in-game
        // layout and back, and CreateTutorial adds nothing to the holder.
        GUIManager gui = Scene.Load(GameMode.MODE.CHALLANGE);
        gui.ShowGUI(GUIManager.INGAME_GUI);
        gui.ShowGUI(GUIManager.BUILDING_GUI);
        Assert.False(gui.GetBaseGUI().transform.Find("upgrades").gameObject.activeSelf);

        gui.CreateTutorial();
        Assert.Equal(0, gui.transform.Find("tutorial_holder").childCount);

        // A run left at the damage panel's tutorial step starts the sandbox with no tutorial.
        GameSave.SetTutorialProgress2(6);
        // The save is written before Restart so the stored progress reaches the new run.
        PlayerPrefs.Save();
        gui = Restart(GameMode.MODE.CHALLANGE);
        Assert.Equal(0, gui.transform.Find("tutorial_holder").childCount);
    }

    [Fact]
    public void StoryUnlocksUpgradesAndTutorialAreKeptBetweenRuns()
    {
        GUIManager gui = Scene.Load();
        // A weapon opened and a tutorial step reached in this story run are read back after
        // restarting into the sandbox and then into the lab.
        gui.GetBuildingGUI().OpenWeapon(ATT.SHOTGUN);
        GameSave.SetTutorialProgress2(8);
        gui.ShowUpgradesGUI();
        gui.HideUpgradesGUI();
        // As an upgrade bought in this run would leave it.
        PlayerPrefs.SetInt("upgrade_level_" + ATT.WHEEL, 2);
        PlayerPrefs.Save();

        // The sandbox run still sees the story unlock and tutorial progress 8 from the previous
        // run.
        gui = Restart(GameMode.MODE.CHALLANGE);
        Assert.True(gui.GetBuildingGUI().IsWeaponOpened(ATT.SHOTGUN));
        Assert.Equal(8, GameSave.GetTutorialProgress());
        // Sandbox unlocks are not story unlocks.
        gui.GetBuildingGUI().OpenWeapon(ATT.SAWGUN);
        gui.ShowUpgradesGUI();
        gui.HideUpgradesGUI();

        gui = Restart(GameMode.MODE.LAB);
        Assert.True(gui.GetBuildingGUI().IsWeaponOpened(ATT.SHOTGUN));
        Assert.False(gui.GetBuildingGUI().IsWeaponOpened(ATT.SAWGUN));
        // The shotgun's "new" flag is false in the new run, so an unlock from an earlier run is
        // not marked as new again.
        Assert.False(gui.GetBuildingGUI().transform.Find("lab/fireguns/b_shotgun/avaible").GetComponent<Animator>().GetBool("new"));
        // The wheel level of 2 written to PlayerPrefs is read back through the upgrades GUI, and
        // at that level the wheel's lock icon is hidden.
        Assert.Equal(2, gui.GetUpgradesGUI().GetWeaponLevel(ATT.WHEEL));
        Assert.False(gui.GetBuildingGUI().transform.Find("lab/other/b_wheel/lock").gameObject.activeSelf);
    }

    [Fact]
    public void TutorialStagesShowTheirStepAndInputMenu()
    {
        GUIManager gui = Scene.Load();
        BuildingGUI building = gui.GetBuildingGUI();
        Animator start = building.transform.Find("b_StartGame").GetComponent<Animator>();
        gui.CreateTutorial();
        Transform tutorial = Tutorial(gui);
        Assert.True(tutorial.Find("1").gameObject.activeSelf);
        Assert.True(tutorial.Find("2/mine_lab").gameObject.activeSelf);
        Assert.Equal(MenuType.TUTORIAL, Menu());

        // stage, step shown (null: none), input menu after, start button shown
        object[][] stages =
        {
            new object[] { 1, "2", MenuType.TUTORIAL, false },
            new object[] { 3, "3", MenuType.INGAME, true },
            new object[] { 4, "4", MenuType.INGAME, false },
            new object[] { 5, "5", MenuType.TUTORIAL, false },
            new object[] { 6, null, MenuType.TUTORIAL, false },
            new object[] { 7, "6", MenuType.TUTORIAL, false },
            new object[] { 8, null, MenuType.INGAME, true },
            new object[] { 9, "7", MenuType.TUTORIAL, false },
        };
        // Stages run in table order on the same tutorial; for stage 3, for example, only step "3"
        // is active, the menu is INGAME and the start button is shown.
        foreach (object[] s in stages)
        {
            gui.SetTutorialStage2((int)s[0]);
            // i.ToString() never equals null, so rows with a null step expect all eight steps to
            // be inactive.
            for (int i = 1; i <= 8; i++)
                Assert.Equal(i.ToString() == (string)s[1], tutorial.Find(i.ToString()).gameObject.activeSelf);
            Assert.Equal((MenuType)s[2], Menu());
            // The start button counts as shown when its animator's "hiden" bool is false.
            Assert.Equal((bool)s[3], !start.GetBool("hiden"));
        }
        // The selection under step 2 is active after the loop ends at stage 9 and goes off when
        // stage 2 is set.
        Assert.True(tutorial.Find("2/selection").gameObject.activeSelf);
        gui.SetTutorialStage2(2);
        Assert.False(tutorial.Find("2/selection").gameObject.activeSelf);

        // Steps taken inside the damage panel: 5 to 6 on showing it, 6 to 7 on hiding it.
        GameSave.SetTutorialProgress2(5);
        gui.ShowDamageGUI();
        Assert.Equal(6, GameSave.GetTutorialProgress());
        // Showing the damage panel at progress 5 also sets the "fade" trigger on the dpad icon.
        Assert.Contains("fade", gui.transform.Find("dpad_icon").GetComponent<Animator>().triggerHistory);
        gui.HideDamageGUI();
        Assert.Equal(7, GameSave.GetTutorialProgress());
        // After the panel closes at progress 7, step 6 is shown with the tutorial menu, matching
        // the stage 7 row of the table.
        Assert.True(tutorial.Find("6").gameObject.activeSelf);
        Assert.Equal(MenuType.TUTORIAL, Menu());

        gui.HideTutorialHolder();
        Assert.False(Shown(gui, "tutorial_holder"));

        // Opening the upgrades at step 9 moves to 10, which opens platform achievement 4.
        GameSave.SetTutorialProgress2(9);
        gui.ShowUpgradesGUI();
        Assert.Equal(10, GameSave.GetTutorialProgress());
        Assert.True(GameSave.IsSteamAchievementOpened(4));
    }

    [Fact]
    public void WeaponPriceLabelFollowsTheWeapon()
    {
        GUIManager gui = Scene.Load();
        Transform price = gui.transform.Find("weapon_price");
        // The label text is "$" followed by the amount, so 150 becomes "$150".
        gui.ShowWeaponPrice(150);
        Assert.True(price.gameObject.activeSelf);
        Assert.Equal("$150", price.Find("Text").GetComponent<Text>().text);

        // 108 screen pixels per unit, taken from the 960/540 centre.
        gui.UpdateWeaponPricePos(new Vector3(1f, 1f, 0f), new Vector3(0.2f, 0.3f, 0f), 1f, 0f);
        // The last argument rounds both values to 3 decimal places before they are compared.
        Assert.Equal(108f, price.localPosition.x, 3);
        Assert.Equal(108f, price.localPosition.y, 3);
        // Flipped: left by the offset and by 0.2 more, as "$150" is wider than it; 270 degrees
        // shifts by the offset and 40 down.
        gui.UpdateWeaponPricePos(new Vector3(1f, 1f, 0f), new Vector3(0.2f, 0.3f, 0f), -1f, 270f);
        Assert.Equal(0.9f * 108f, price.localPosition.x, 3);
        Assert.Equal(0.8f * 108f - 40f, price.localPosition.y, 3);

        gui.HideWeaponPrice();
        Assert.False(price.gameObject.activeSelf);
    }

    [Fact]
    public void IconsAndCanvasPlacement()
    {
        GUIManager gui = Scene.Load();
        // Each created icon is appended as the GUI's last child, which is how the test picks it
        // up.
        gui.CreateIconBody();
        Transform body = gui.transform.GetChild(gui.transform.childCount - 1);
        gui.CreateIconHead();
        Transform head = gui.transform.GetChild(gui.transform.childCount - 1);
        // Both icons use the first sprite of the current skin's body0 and head arrays.
        Assert.Same(SkinManager.instance.skin.body0[0], body.Find("part").GetComponent<Image>().sprite);
        Assert.Same(SkinManager.instance.skin.head[0], head.Find("part").GetComponent<Image>().sprite);
        Assert.Equal(0.5f, head.position.y);
        gui.UpdateIcons();
        // The head icon starts at y 0.5, and UpdateIcons moves it to x 9 while keeping that
        // height.
        Assert.Equal(new Vector3(9f, 0.5f, 0f), head.position);

        Camera.main.transform.position = new Vector3(2f, 3f, -10f);
        // The canvas takes the camera's x and y and sits at z -5, which is 5 more than the
        // camera's z of -10.
        gui.SetGUIPosOnCamera();
        Assert.Equal(new Vector3(2f, 3f, -5f), gui.transform.position);

        gui.CreateAndroidRateAppMenu();
        Transform rate = gui.transform.GetChild(gui.transform.childCount - 1);
        Assert.Equal("android_rate(Clone)", rate.name);
        // The rate menu is instantiated as a clone under the GUI at local position (0, -40, 0).
        Assert.Equal(new Vector3(0f, -40f, 0f), rate.localPosition);

        // In the desert mode the head icon points from the camera to the ragdoll's head.
        gui = Scene.Load(GameMode.MODE.DESTROY);
        gui.CreateIconHead();
        head = gui.transform.GetChild(gui.transform.childCount - 1);
        gui.UpdateIcons();
        Vector3 toHead = Game.instance.GetRagdoll().GetPartByType(1).transform.position - Camera.main.transform.position;
        // The comparison is exact: the icon must be exactly 400 units from the GUI origin along
        // the normalised camera-to-part direction.
        Assert.Equal(toHead.normalized * 400f, head.localPosition);
    }

    [Fact]
    public void TutorialLabelsAreLocalisedAndFollowTheLanguage()
    {
        // The lab scene is loaded with the device string "iPad8,1" passed to Scene.Load.
        GUIManager gui = Scene.Load(GameMode.MODE.LAB, "iPad8,1");
        gui.CreateTutorial();
        Transform tutorial = Tutorial(gui);
        int[] stages = { 0, 1, 3, 4, 5, 7, 9 };
        // Stages are set in order with a host step after each, so the labels are filled in by
        // passing through the stages rather than by jumping to the last one.
        foreach (int stage in stages)
        {
            gui.SetTutorialStage2(stage);
            Host.Step();
        }
        Text first = tutorial.Find("1/text").GetComponent<Text>();
        Text seventh = tutorial.Find("7/text").GetComponent<Text>();
        Assert.Equal("Welcome to the lab! Let's hurt the dummy.", first.text);
        Assert.Equal("Spend your euros on upgrades.", seventh.text);
        // The first label sits 65 units lower than the seventh, which stays at y 0.
        Assert.Equal(-65f, first.transform.localPosition.y);
        Assert.Equal(0f, seventh.transform.localPosition.y);

        // Switching the language updates labels that are already shown without running the stages
        // again.
        Localization.Instance.SetLanguage(Language.RUSSIAN);
        try
        {
            Assert.Equal("Добро пожаловать в лабораторию! Давай навредим манекену.", first.text);
            Assert.Equal("Потрать евро на улучшения.", seventh.text);
        }
        finally
        {
            // English is restored in finally because the localisation instance is shared, so a
            // failed check does not leave later assertions reading Russian.
            Localization.Instance.SetLanguage(Language.ENGLISH);
        }
        Assert.Equal("Welcome to the lab! Let's hurt the dummy.", first.text);
    }
}
