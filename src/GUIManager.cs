/*
 * Builds and drives the mobile game canvas: Init finds each panel under its *_holder child,
 * switches off the _pc variants, picks an iPad or phone base panel, wires the sub-panels to the
 * placement grid and ends in the building view. After Init, the static instance exposes the
 * manager. Show/hide pairs switch panels and also pause or resume grid selection, set the input
 * menu type and toggle the start/stop button effects. Those pairs check saved tutorial progress
 * and advance it through SetTutorialStage2, which creates the tutorial object lazily. Init must
 * run before the other methods, since the panel fields are null until then.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUIManager : MonoBehaviour {

    #region
    /// <summary>
    /// Values accepted by ShowGUI; any other value leaves both the building and ingame panels
    /// hidden.
    /// </summary>
    public const int BUILDING_GUI = 1;
    public const int INGAME_GUI = 2;

    /// <summary>
    /// Set in Init when the device model name contains "iPad". It selects the iPad base panel and
    /// moves the top bar and the iOS ragdoll button.
    /// </summary>
    public static bool IS_IPAD = false;

    //prefabs
    [SerializeField]
    GameObject m_iconpartBodyPref;

    /// <summary>
    /// Only the mobile tutorial prefab is instantiated in this class; m_androidRate is copied anew
    /// on each CreateAndroidRateAppMenu call.
    /// </summary>
    public GameObject m_tutorialPrefab_pc, m_tutorialPrefab_mobile, m_androidRate;

    GameObject m_buildingGUI, m_ingameGUI, m_damageGUI, m_upgradesGUI, m_upgradesGUI_dungeon, m_healthGUI;
    BaseGUI m_baseGUI;
    GameObject m_normal_grid, m_tiles_grid, m_bSelectRotation;
    GameObject m_upgradesButton;
    /// <summary>
    /// m_tutorial stays null until CreateTutorial builds it under tutorial_holder. ShowGUI,
    /// CreateTutorial and SetTutorialStage2 test it before use.
    /// </summary>
    GameObject m_doors, m_tutorial, m_tutorialHolder;
    GameObject m_weaponPrice;

    Animator m_sandboxOpen;

    Combo m_combo;

    Camera m_cam;

    TotalAchievementsProgress m_achievementsProgress;
    GameObject m_achievProgressHolder;
    GameObject m_speedGameGUI;

    PlacementGrid m_grid;

    public void Init()
    {
        // Assigned first so the static instance is available to anything the later Init calls
        // reach.
        m_instance = this;

        m_damageGUI = transform.Find("DamageGUI").gameObject;
        m_achievProgressHolder = transform.Find("TotalAchievementsProgress_holder").gameObject;

        // The canvas renders through "Final Camera" in PC camera mode and through "Main Camera"
        // otherwise. m_cam, set further down, always uses "Main Camera" for weapon price
        // projection and icon directions.
        if (MainCamera.PC_CAM_MODE)
        {
            GetComponent<Canvas>().worldCamera = GameObject.Find("Final Camera").GetComponent<Camera>();
        }
        else
        {
            GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        }
        // Each panel has _pc and _mobile variants under a holder; from here on the _pc ones are
        // switched off and the mobile ones are kept.
        transform.Find("TotalAchievementsProgress_holder").transform.Find("TotalAchievementsProgress_pc").gameObject.SetActive(false);
        RectTransform achievementGo = (RectTransform)transform.Find("TotalAchievementsProgress_holder").transform;
        achievementGo.localPosition = new Vector3(-960, 450, 0);

        m_achievementsProgress = transform.Find("TotalAchievementsProgress_holder").transform.Find("TotalAchievementsProgress_mobile").GetComponent<TotalAchievementsProgress>();
        transform.Find("BaseGUI_holder").transform.Find("BaseGUI_pc").gameObject.SetActive(false);
        // Both base panels start inactive; the chosen one is switched back on further down through
        // m_baseGUI.
        transform.Find("BaseGUI_holder").transform.Find("BaseGUI_mobile").gameObject.SetActive(false);
        transform.Find("BaseBg").transform.Find("BaseBg_pc").gameObject.SetActive(false);
        transform.Find("BaseBg").transform.Find("BaseBg_mobile").gameObject.SetActive(true);
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            IS_IPAD = true;
        }
        // On iPad the ipad base panel is kept and the mobile one is destroyed (Unity destroys it
        // at the end of the frame), and the top bar is raised 51 units and made 100 high. Other
        // devices keep the mobile panel and destroy the ipad one.
        if(IS_IPAD)
        {
            m_baseGUI = transform.Find("BaseGUI_holder").transform.Find("BaseGUI_ipad").GetComponent<BaseGUI>();
            Destroy(transform.Find("BaseGUI_holder").transform.Find("BaseGUI_mobile").gameObject);
            RectTransform ui = transform.Find("BaseBg").transform.Find("BaseBg_mobile/top_bar").GetComponent<RectTransform>();
            ui.localPosition = new Vector3(ui.localPosition.x, ui.localPosition.y + 51f, 0);
            ui.sizeDelta = new Vector2(ui.sizeDelta.x, 100f);
        }
        else
        {
            m_baseGUI = transform.Find("BaseGUI_holder").transform.Find("BaseGUI_mobile").GetComponent<BaseGUI>();
            Destroy(transform.Find("BaseGUI_holder").transform.Find("BaseGUI_ipad").gameObject);
        }
        
        m_buildingGUI = transform.Find("BuildingGUI_holder").transform.Find("BuildingGUI_mobile").gameObject;
        transform.Find("BuildingGUI_holder").transform.Find("BuildingGUI_pc").gameObject.SetActive(false);
        transform.Find("SpeedGameGUI_holder").transform.Find("SpeedGameGUI_pc").gameObject.SetActive(false);
        m_speedGameGUI = transform.Find("SpeedGameGUI_holder").transform.Find("SpeedGameGUI_mobile").gameObject;
        m_ingameGUI = transform.Find("IngameGUI_holder").transform.Find("IngameGUI_mobile").gameObject;
        transform.Find("IngameGUI_holder").transform.Find("IngameGUI_pc").gameObject.SetActive(false);
        transform.Find("UpgradesGUI_holder").transform.Find("UpgradesGUI_pc").gameObject.SetActive(false);
        m_upgradesGUI = transform.Find("UpgradesGUI_holder").transform.Find("UpgradesGUI_mobile").gameObject;
        transform.Find("UpgradesDungeonGUI_holder").transform.Find("UpgradesGUI_pc").gameObject.SetActive(false);
        m_upgradesGUI_dungeon = transform.Find("UpgradesDungeonGUI_holder").transform.Find("UpgradesGUI_mobile").gameObject;
        m_doors = transform.Find("doors_holder").transform.Find("doors_mobile").gameObject;
        transform.Find("doors_holder").transform.Find("doors_pc").gameObject.SetActive(false);

        m_grid = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>();

        // Both upgrade panels get this manager and the same grid, so the grid has to be found
        // first.
        m_upgradesGUI.GetComponent<UpgradesGUI>().Init(this, m_grid);
        m_upgradesGUI_dungeon.GetComponent<UpgradesGUI>().Init(this, m_grid);
        m_buildingGUI.GetComponent<BuildingGUI>().Init();

        LockWeaponForMobile script = m_buildingGUI.GetComponent<LockWeaponForMobile>();
        script.Init();

        // Panels are activated after their Init calls. ShowGUI at the end of Init then hides
        // whichever panel the building view does not use.
        m_ingameGUI.SetActive(true);
        m_speedGameGUI.SetActive(true);
        m_buildingGUI.SetActive(true);
        m_baseGUI.gameObject.SetActive(true);
        m_achievementsProgress.gameObject.SetActive(true);

        // Both health variants are hidden, and the mobile one is switched back on below after its
        // ragdoll buttons are set.
        transform.Find("HealthGUI_holder").transform.Find("HealthGUI_pc").gameObject.SetActive(false);
        transform.Find("HealthGUI_holder").transform.Find("HealthGUI_mobile").gameObject.SetActive(false);

        m_healthGUI = transform.Find("HealthGUI_holder").transform.Find("HealthGUI_mobile").gameObject;

        m_healthGUI.transform.Find("b_RagdollDamage_android").gameObject.SetActive(true);
        m_healthGUI.transform.Find("b_RagdollDamage_ios").gameObject.SetActive(false);

        // On iPad the iOS ragdoll button, hidden above, gets its y set to 74.5 while x and z are
        // kept.
        if (IS_IPAD)
        {
            RectTransform buttonIos = m_healthGUI.transform.Find("b_RagdollDamage_ios").GetComponent<RectTransform>();
            m_healthGUI.transform.Find("b_RagdollDamage_ios").GetComponent<RectTransform>().localPosition = new Vector3(buttonIos.localPosition.x, 74.5f , buttonIos.localPosition.z);
        }

        m_healthGUI.gameObject.SetActive(true);
        m_healthGUI.GetComponent<HealthGUI>().StartInit();
        m_healthGUI.transform.localScale = new Vector3(1, 1, 1);

        // The upgrades button is looked up inside the chosen base panel, so m_baseGUI must already
        // be set.
        m_upgradesButton = m_baseGUI.transform.Find("upgrades").gameObject;

        m_combo = transform.Find("combo").GetComponent<Combo>();
        m_weaponPrice = transform.Find("weapon_price").gameObject;

        m_cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        m_normal_grid = transform.Find("normal_grid").gameObject;
        m_tiles_grid = transform.Find("tiles_grid").gameObject;
        m_sandboxOpen = transform.Find("sandbox_open").GetComponent<Animator>();
        m_tutorialHolder = transform.Find("tutorial_holder").gameObject;

        m_ingameGUI.GetComponent<IngameGUI>().Init();
        m_damageGUI.SetActive(true);

        // Hides the damage panel with no sound, and fromGameInit skips resuming grid selection.
        // The call reaches GetBuildingGUI and GetIngameGUI, so those panels must already be
        // assigned at this point.
        HideDamageGUI(false, true);

        DontDestroyOnLoad(this);
        m_doors.SetActive(true);

        m_baseGUI.Init();
        ShowGUI(GUIManager.BUILDING_GUI);

        // Sets offsetMax.y of the "back" rect to 205 and keeps its x.
        Vector3 v = transform.Find("back").GetComponent<RectTransform>().offsetMax;
        v.y = 205f;
        transform.Find("back").GetComponent<RectTransform>().offsetMax = v;
        // UpdateIcons reads m_game, so it depends on Init having run.
        m_game = Game.instance;
    }

    private Game m_game;

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Opens the damage panel. At saved tutorial progress 5 it advances the tutorial and the save
    /// to 6 and starts the D-pad icon fade. It also pauses grid selection, sets the input to the
    /// DAMAGE menu, hides the controller cursor icon and turns off the start/stop button effects
    /// until HideDamageGUI restores them.
    /// </summary>
    public void ShowDamageGUI()
    {
        m_damageGUI.SetActive(true);
        if (GameSave.GetTutorialProgress() == 5)
        {
            SetTutorialStage2(6);
            GameSave.SetTutorialProgress2(6);
            DPadIcon.instance.StartFade();
        }


        UISounds.PlayGuiButton();

        m_grid.IgnoreSelection();
        m_damageGUI.GetComponent<DamageGUICotrollerInput>().Show();

        MyInputManager.instance.ChangeMenu(MenuType.DAMAGE);

        ControllerMouse.instance.IconShow(false);
        GetBuildingGUI().SetStartGameButtonFXVisibility(false);
        GetIngameGUI().SetStopGameButtonFXVisibility(false);
    }

    /// <summary>
    /// Reverses ShowDamageGUI. At progress 6 it advances the tutorial and the save to 7 and leaves
    /// grid selection paused and the menu unchanged. Otherwise the input returns to INGAME and,
    /// unless fromGameInit is set, grid selection resumes.
    /// </summary>
    public void HideDamageGUI(bool playSound = true, bool fromGameInit = false)
    {
        m_damageGUI.SetActive(false);

        if (GameSave.GetTutorialProgress() == 6)
        {
            // Calls SetTutorialStage2 on the GUIManager found on the object named "Canvas", not
            // directly on this instance.
            GameObject canvas = GameObject.Find("Canvas");
            canvas.GetComponent<GUIManager>().SetTutorialStage2(7);
            GameSave.SetTutorialProgress2(7);
        }
        else
        {
            MyInputManager.instance.ChangeMenu(MenuType.INGAME);

            if (!fromGameInit)
            {
                m_grid.StopIgnoreSelection();
            }
        }

        // Progress is read again here, after the branch above may have saved 7. A reading of 7
        // puts the input in the TUTORIAL menu.
        if(GameSave.GetTutorialProgress() == 7)
        {
            MyInputManager.instance.ChangeMenu(MenuType.TUTORIAL);
        }

        if (playSound)
        {
            UISounds.PlayGuiButton();
        }
        GetBuildingGUI().SetStartGameButtonFXVisibility(true);
        GetIngameGUI().SetStopGameButtonFXVisibility(true);
    }

    /// <summary>
    /// Hides the panel silently and, outside the progress-6 step, resumes grid selection.
    /// </summary>
    public void HideDamageGUISilent()
    {
        HideDamageGUI(false, false);
    }

    public void ShowUpgradesGUI()
    {
        // At progress 9 this advances the tutorial and the save to 10. Dungeon mode opens the
        // dungeon upgrades panel and other modes open the normal one. Both paths pause grid
        // selection and disable the start/stop effects.
        if (GameSave.GetTutorialProgress() == 9)
        {
            GameObject canvas = GameObject.Find("Canvas");
            canvas.GetComponent<GUIManager>().SetTutorialStage2(10);
            GameSave.SetTutorialProgress2(10);
        }

        if (GameMode.IsDungeonMode())
        {
            m_upgradesGUI_dungeon.GetComponent<UpgradesGUI>().Show();
        }
        else
        {
            m_upgradesGUI.GetComponent<UpgradesGUI>().Show();
        }
        m_grid.IgnoreSelection();
        GetBuildingGUI().SetStartGameButtonFXVisibility(false);
        GetIngameGUI().SetStopGameButtonFXVisibility(false);

        UISounds.PlayGuiButton();

        MyInputManager.instance.ChangeMenu(MenuType.UPGRADE);

        ControllerMouse.instance.IconShow(false);
    }

    public void HideUpgradesGUI()
    {
        // Deactivates both upgrade panels whichever was open, stores the normal panel's current
        // upgrades, then saves story objects and the game.
        m_upgradesGUI.GetComponent<UpgradesGUI>().SaveCurrentUpgrades();
        m_upgradesGUI_dungeon.SetActive(false);
        m_upgradesGUI.SetActive(false);
        GameSave.SaveStoryObjects();
        GameSave.Save();
        // At progress 7 or 0, grid selection stays paused and the input goes to TUTORIAL. Any
        // other progress resumes selection and returns the input to INGAME.
        if (GameSave.GetTutorialProgress() != 7 && GameSave.GetTutorialProgress() != 0)
        {
            m_grid.StopIgnoreSelection();
            MyInputManager.instance.ChangeMenu(MenuType.INGAME);
        }
        else
        {
            MyInputManager.instance.ChangeMenu(MenuType.TUTORIAL);
        }

        UISounds.PlayGuiButton();
        GetBuildingGUI().SetStartGameButtonFXVisibility(true);
        GetIngameGUI().SetStopGameButtonFXVisibility(true);
    }

    public void ShowSpeedGameGUI()
    {
        m_speedGameGUI.GetComponent<SpeedGameGUI>().Show();
    }

    public SpeedGameGUI speedGameGUI
    {
        get
        {
            // Fetched with GetComponent on every access rather than cached.
            return m_speedGameGUI.GetComponent<SpeedGameGUI>();
        }
    }

    public void HideSpeedGameGUI(bool allMenu)
    {
        // allMenu is passed straight to SpeedGameGUI.Hide; ShowGUI passes true when entering the
        // building view.
        m_speedGameGUI.GetComponent<SpeedGameGUI>().Hide(allMenu);
    }

    public void DisableGIFButtonGUI()
    {
        m_speedGameGUI.GetComponent<SpeedGameGUI>().DisableGIFButton();
    }

    public void EnableGIFButtonGUI()
    {
        m_speedGameGUI.GetComponent<SpeedGameGUI>().EnableGIFButton();
    }

    ////////////////////////////////////////
    //inGame HUD menu factory
    ////////////////////////////////////////

    public void ShowGrid()
    {
        // The two grid overlays are exclusive, so each of these calls turns one on and the other
        // off. ShowGUI turns the normal grid off but leaves the tiles grid as it is.
        m_normal_grid.SetActive(true);
        m_tiles_grid.SetActive(false);
    }

    public void ShowTilesGrid()
    {
        m_normal_grid.SetActive(false);
        m_tiles_grid.SetActive(true);
    }

    public void ShowGUI(int type)
    {
        // Starts from a blank state, with both panels, the normal grid and the tutorial hidden,
        // then shows the view chosen by type.
        m_buildingGUI.SetActive(false);
        m_ingameGUI.SetActive(false);

        m_normal_grid.SetActive(false);
        if (m_tutorial)
        {
            m_tutorial.SetActive(false);
        }

        switch (type)
        {
            case BUILDING_GUI:
                m_buildingGUI.SetActive(true);

                if (m_tutorial)
                {
                    m_tutorial.SetActive(true);
                }

                // In challenge and destroy modes the upgrades button is not switched on here and
                // keeps its previous state; only the INGAME case switches it off.
                if (GameMode.GetGameMode() != GameMode.MODE.CHALLANGE && GameMode.GetGameMode() != GameMode.MODE.DESTROY)
                {
                    m_upgradesButton.SetActive(true);
                }

                HideSpeedGameGUI(true);

                // Blinks only when the player has more than 0 euros: 1 euro blinks, 0 does not.
                if (PlayerMoney.GetEuros() > 0)
                {
                    m_baseGUI.StartUpgradesBlink();
                }
                break;
            case INGAME_GUI:
                // Entering play hides the start button, stops the stop-button blink, hides the
                // upgrades button and stops its blink, and shows the speed panel.
                GetBuildingGUI().HideStartGame();
                m_ingameGUI.SetActive(true);

                m_ingameGUI.GetComponent<IngameGUI>().StopButtonBlink();

                m_upgradesButton.SetActive(false);
                m_baseGUI.StopUpgradesBlink();
                ShowSpeedGameGUI();
                break;
        }
    }

    public void ResetAchievements()
    {
        m_baseGUI.ResetAchievements();
    }

    public void StartGame()
    {
        // Resets the speed panel buttons before the base panel starts the game.
        m_speedGameGUI.GetComponent<SpeedGameGUI>().ReserButtons(true);
        m_baseGUI.StartGame();
    }

    public HealthGUI GetHealthGUI()
    {
        return m_healthGUI.GetComponent<HealthGUI>();
    }

    public BuildingGUI GetBuildingGUI()
    {
        return m_buildingGUI.GetComponent<BuildingGUI>();
    }

    public BaseGUI GetBaseGUI()
    {
        // m_baseGUI is already a BaseGUI; this fetches the BaseGUI on its object again.
        return m_baseGUI.GetComponent<BaseGUI>();
    }

    public UpgradesGUI GetUpgradesGUI()
    {
        return m_upgradesGUI.GetComponent<UpgradesGUI>();
    }

    public UpgradesGUI GetDungeonUpgradesGUI()
    {
        return m_upgradesGUI_dungeon.GetComponent<UpgradesGUI>();
    }

    public IngameGUI GetIngameGUI()
    {
        return m_ingameGUI.GetComponent<IngameGUI>();
    }

    public void CreateTutorial(bool setStage = true)
    {
        // Builds the tutorial object once, from the mobile prefab under tutorial_holder, and later
        // calls do nothing while it exists. In dungeon mode step "2" shows mine_dungeon instead of
        // mine_lab. With setStage true the saved tutorial progress is applied at once.
        if (GameMode.GetInSandbox() || GameMode.GetGameMode() == GameMode.MODE.DESTROY)
        {
            return;
        }

        if (m_tutorial == null)
        {
            m_tutorial = Instantiate(m_tutorialPrefab_mobile, transform.Find("tutorial_holder").transform);
            m_tutorial.transform.localScale = new Vector3(1, 1, 1);

            bool isDungeon = GameMode.IsDungeonMode();
            m_tutorial.transform.Find("2/mine_lab").gameObject.SetActive(!isDungeon);
            m_tutorial.transform.Find("2/mine_dungeon").gameObject.SetActive(isDungeon);

            m_tutorial.transform.localPosition = new Vector3(0, 0, 0);

            if (setStage)
            {
                SetTutorialStage2(GameSave.GetTutorialProgress());
            }
        }
    }

    //режим урона
    public void UpdateDamageStats()
    {
        m_damageGUI.GetComponent<DamageGUI>().UpdateStats();
    }

    public void InitDamageStats()
    {
        m_damageGUI.GetComponent<DamageGUI>().InitStats();
    }

    public void SetTutorialStage2(int stage)
    {
        if (m_tutorial == null)
        {
            // Creating with setStage false stops CreateTutorial from calling back into this
            // method. CreateTutorial returns early in sandbox and mode 3, which have no tutorial
            // to show.
            CreateTutorial(false);
            if (m_tutorial == null)
                return;
        }


        // Every step child is hidden first; child "8" is only looked up when present and is never
        // shown by this method.
        m_tutorial.transform.Find("1").gameObject.SetActive(false);
        m_tutorial.transform.Find("2").gameObject.SetActive(false);
        m_tutorial.transform.Find("3").gameObject.SetActive(false);
        m_tutorial.transform.Find("4").gameObject.SetActive(false);
        m_tutorial.transform.Find("5").gameObject.SetActive(false);
        m_tutorial.transform.Find("6").gameObject.SetActive(false);
        m_tutorial.transform.Find("7").gameObject.SetActive(false);
        if (m_tutorial.transform.Find("8") != null)
        {
            m_tutorial.transform.Find("8").gameObject.SetActive(false);
        }
        GetBuildingGUI().HideStartGame();

        // Stage 4 keeps the current menu. Stages 3 and 8 override the TUTORIAL menu with INGAME
        // below.
        if (stage != 4)
        {
            MyInputManager.instance.ChangeMenu(MenuType.TUTORIAL);
        }

        // Stage numbers and child names differ: stages 1 and 2 both use child "2", stage 7 shows
        // "6", stage 9 shows "7", and stage 6 shows nothing.
        switch (stage)
        {
            case 0:
                m_tutorial.transform.Find("1").gameObject.SetActive(true);
                break;
            case 1:
                m_tutorial.transform.Find("2").gameObject.SetActive(true);
                // Stage 1 shows the selection highlight inside step "2", and stage 2 shows the
                // same step without it.
                m_tutorial.transform.Find("2").transform.Find("selection").gameObject.SetActive(true);
                break;
            case 2:
                m_tutorial.transform.Find("2").gameObject.SetActive(true);
                m_tutorial.transform.Find("2").transform.Find("selection").gameObject.SetActive(false);
                break;
            case 3:
                MyInputManager.instance.ChangeMenu(MenuType.INGAME);
                m_tutorial.transform.Find("3").gameObject.SetActive(true);
                GetBuildingGUI().ShowStartGame();
                break;
            case 4:
                m_tutorial.transform.Find("4").gameObject.SetActive(true);
                // Also re-activates the tutorial root, which ShowGUI hides outside the building
                // view.
                m_tutorial.SetActive(true);
                break;
            case 5:
                m_tutorial.transform.Find("5").gameObject.SetActive(true);
                break;
            case 6:
                break;
            case 7:
                m_tutorial.transform.Find("6").gameObject.SetActive(true);
                // Stages 7 and 9 pause grid selection through Game.instance's grid; stages 8 and
                // 10 resume it and show the start button.
                Game.instance.placementGrid.IgnoreSelection();
                break;
            case 8:
                Game.instance.placementGrid.StopIgnoreSelection();
                GetBuildingGUI().ShowStartGame();

                MyInputManager.instance.ChangeMenu(MenuType.INGAME);
                break;
            case 9:
                m_tutorial.transform.Find("7").gameObject.SetActive(true);
                Game.instance.placementGrid.IgnoreSelection();
                MyInputManager.instance.ChangeMenu(MenuType.TUTORIAL);
                break;
            case 10:
                // Opens achievement 4 only when it is not already open, so repeat passes through
                // stage 10 skip the call.
                if(!GameSave.IsSteamAchievementOpened(4))
                {
                    GameSave.OpenSteamAchievement(4, 0, 0, true);
                }
                Game.instance.placementGrid.StopIgnoreSelection();
                GetBuildingGUI().ShowStartGame();
                break;
            // Any stage outside 0 to 10, negative ones included, only shows the start button.
            default:
                GetBuildingGUI().ShowStartGame();
                break;
        }
    }

    public void ShowDesertOpen()
    {
    }

    public void ShowSandboxOpen()
    {
        m_sandboxOpen.SetTrigger("show");
    }

    public void AddDamageStreak(float dmg, int damageType)
    {
        // Forwards the damage amount and its type to the combo counter.
        m_combo.UpdateDamage(dmg, damageType);
    }

    public TotalAchievementsProgress GetAchievementProgress()
    {
        return m_achievementsProgress;
    }

    public void ShowWeaponPrice(int price)
    {
        m_weaponPrice.SetActive(true);
        // The label reads "$" followed by the number: 250 gives "$250".
        m_weaponPrice.transform.Find("Text").GetComponent<Text>().text = "$" + price;
    }

    public void HideWeaponPrice()
    {
        // The field is tested first, so the call is harmless before Init has set it.
        if (m_weaponPrice)
        {
            m_weaponPrice.SetActive(false);
        }
    }

    /// <summary>
    /// Places the price label over a weapon. pos is adjusted in world space for mirroring and
    /// rotation, projected through Main Camera, divided by GAME_SCALE_X and then shifted into the
    /// label's local frame.
    /// </summary>
    public void UpdateWeaponPricePos(Vector3 pos, Vector3 offset, float scaleX, float angle)
    {
        // For a mirrored weapon (negative scaleX) the point moves left by offset.x, and a further
        // 0.2 if the text is wider than offset.x. Width is the sum of glyph advances at the text's
        // font size, divided by 100. Advances totalling 150 give 1.5, so with offset.x = 1 the
        // extra shift applies.
        if (scaleX < 0)
        {
            pos.x -= offset.x;
            int width = 0;

            Text text = m_weaponPrice.transform.Find("Text").GetComponent<Text>();
            Font myFont = text.font;
            CharacterInfo characterInfo = new CharacterInfo();

            char[] arr = text.text.ToCharArray();

            foreach (char c in arr)
            {
                myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);
                width += characterInfo.advance;
            }

            if ((width / 100f) > offset.x)
            {
                pos.x -= 0.2f;
            }
        }

        // Angles are compared exactly, so only 270 and 90 get these shifts. At 270 both offset
        // axes are used, and after projection the label drops 40 more units.
        if (angle == 270f)
        {
            pos.x += offset.y;
            pos.y -= offset.x;
        }
        if (angle == 90)
        {
            pos.y += offset.x;
        }

        Vector3 weaponPricePos = m_cam.WorldToScreenPoint(pos);
        weaponPricePos /= MainCamera.GAME_SCALE_X;

        if (angle == 270f)
        {
            weaponPricePos.y -= 40;
        }

        // Subtracts fixed amounts plus X_CHECK_POS_1 divided by GAME_SCALE_X, and HALF_DELTA_Y, to
        // turn the scaled screen point into the local position assigned below.
        weaponPricePos.x -= 960 + (PlacementGrid.X_CHECK_POS_1 / MainCamera.GAME_SCALE_X);
        weaponPricePos.y -= 540 + MainCamera.HALF_DELTA_Y;

        m_weaponPrice.transform.localPosition = weaponPricePos;
    }

    public void HideTutorialHolder()
    {
        m_tutorialHolder.SetActive(false);
    }

    public void ShowTutorialHolder()
    {
        m_tutorialHolder.SetActive(true);
    }

    public void SetGUIPosOnCamera()
    {
        // Moves the canvas to the camera position, lowered by mobileOffsetY, at z = -5.
        Vector3 pos = m_cam.transform.position;
        pos.y -= MainCamera.mobileOffsetY;
        pos.z = -5f;
        transform.position = pos;
    }

    public GameObject GetDoors()
    {
        return m_doors;
    }

    //Last stage icons

    public void CreateIconBody()
    {
        // Each call instantiates a new icon and replaces the reference. The icon is parented to
        // this canvas but placed in world space at (9, -0.5, 0) with scale 1, and shows the first
        // body0 sprite of the current skin.
        m_iconBody = Instantiate(m_iconpartBodyPref);
        m_iconBody.transform.SetParent(transform);
        m_iconBody.transform.position = new Vector3(9f, -0.5f, 0f);
        m_iconBody.transform.localScale = Vector3.one;
        m_iconBody.transform.Find("part").GetComponent<Image>().sprite = SkinManager.instance.skin.body0[0];
    }

    public void CreateIconHead()
    {
        // Like CreateIconBody, but at (9, 0.5, 0) with the first head sprite.
        m_iconHead = Instantiate(m_iconpartBodyPref);
        m_iconHead.transform.SetParent(transform);
        m_iconHead.transform.position = new Vector3(9f, 0.5f, 0f);
        m_iconHead.transform.localScale = Vector3.one;
        m_iconHead.transform.Find("part").GetComponent<Image>().sprite = SkinManager.instance.skin.head[0];
    }

    public void UpdateIcons()
    {
        // Runs only in destroy mode and moves only the head icon. The icon points from Main Camera
        // toward the ragdoll head, with the direction normalized and scaled to 400 local units: a
        // head at camera + (3, 4, 0) gives (0.6, 0.8, 0) and a local position of (240, 320, 0).
        if(GameMode.GetGameMode() != GameMode.MODE.DESTROY)
        {
            return;
        }
        if (m_iconHead != null)
        {
            m_dirToPartBody = m_game.GetRagdoll().GetPartByType((int)RagdollPart.PartType.Head).transform.position - m_cam.transform.position;
            m_iconHead.transform.localPosition = m_dirToPartBody.normalized * 4f * 100;
        }
    }

    public static GUIManager instance
    {
        // Set at the start of Init; null before that.
        get { return m_instance; }
    }

    private Vector3 m_dirToPartBody = new Vector3();

    private static GUIManager m_instance = null;
    private GameObject m_iconBody, m_iconHead;

    #endregion

    public void CreateAndroidRateAppMenu()
    {
        // Each call instantiates a new rate menu under this canvas at local (0, -40, 0).
        GameObject rateMenu = Instantiate(m_androidRate, transform);
        rateMenu.transform.localPosition = new Vector3(0,-40,0);
    }
}
