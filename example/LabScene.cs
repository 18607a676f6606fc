/*
 * Builds the lab scene entirely in code: the camera, managers, placement grid, walls, ragdoll and
 * a canvas holding every panel, then the Game object. Build sets the mode first and adds Game
 * last, so everything Game may look up already exists. Node is the single helper for canvas
 * objects; Tabs and Weapons use it to build each mode's tree of category and weapon buttons.
 * Private fields of the game's components are filled through Host.SetField with objects made here.
 * Load then runs one frame and returns GUIManager.instance rather than the component it added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part of loading the lab scene: creates the scene's objects with the names and
/// components the game's classes look up, as the scene file would. Scenes and art are not shipped,
/// so sprites are blank.
/// </summary>
public static class LabScene
{
    /// <summary>
    /// Loads the scene afresh, as a new start of the game: the engine's scene is cleared, the
    /// scene built and its first frame run.
    /// </summary>
    public static GUIManager Load(int mode = GameMode.MODE.LAB)
    {
        // Reset comes before Build, so clearing the previous scene cannot remove any of the new
        // objects.
        Host.Reset();
        Build(mode);
        // The first frame runs before GUIManager.instance is read, so callers get the panel
        // manager after the scene has started.
        Host.Step();
        return GUIManager.instance;
    }

    /// <summary>
    /// Builds the scene for the given game mode. The game starts on the next Host.Step.
    /// </summary>
    public static void Build(int mode = GameMode.MODE.LAB)
    {
        // Set before any object is created, so nothing built below can see a previous run's mode.
        GameMode.SetGameMode(mode);

        // The camera sits at z -10 and looks at the scene's z 0 plane, where the walls and ragdoll
        // are placed.
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(MainCamera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);

        // All four managers share this one object; BuildParts receives it to reach the
        // SkinManager.
        GameObject managers = new GameObject("Managers", typeof(MyInputManager), typeof(TeleportManager), typeof(SkinManager), typeof(SawTilesManager));
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
        GameObject grid = new GameObject("PlacementGrid", typeof(PlacementGrid));
        GameObject zones = new GameObject("zones");
        zones.transform.SetParent(grid.transform);
        new GameObject("center").transform.SetParent(zones.transform);
        // The zones tree, with its center child, is built first and then deactivated, so it starts
        // hidden.
        zones.SetActive(false);
        new GameObject("DecalManager", typeof(DecalManager));
        // The mask camera renders only when the mask manager asks it to.
        new GameObject("MaskManager", typeof(Camera), typeof(MaskManager)).GetComponent<Camera>().enabled = false;
        // The walls and ragdoll are built before BuildParts, which finds "Ragdoll/Head" and
        // "Ragdoll/Breast" by name.
        BuildWalls();
        BuildRagdoll();
        // The canvas comes before BuildParts too, since BuildParts finds "Canvas/normal_grid" and
        // "Canvas/tiles_grid".
        BuildCanvas();
        BuildParts(managers);

        // Added last, so every object built above exists when Game runs on the next step.
        new GameObject("Game", typeof(Game));
    }

    /// <summary>
    /// The small parts: the default skin, the grids' cut rects and images, the ragdoll's head
    /// animator and number, the voodoo sound and the outline.
    /// </summary>
    private static void BuildParts(GameObject managers)
    {
        // The string must match SkinManager's private field name exactly; SetField reaches it by
        // name.
        Host.SetField(managers.GetComponent<SkinManager>(), "m_skin", SkinPrefab());

        foreach (string name in new string[] { "Canvas/normal_grid", "Canvas/tiles_grid" })
        {
            // Each grid gets a "grid" image child, then a GridUI holding the same thirteen rects.
            GameObject grid = GameObject.Find(name);
            Node(grid, "grid", typeof(Image));
            // Rects 0 to 2 for the other modes, 1 to 12 for the desert, along the bottom edge.
            List<Rect> rects = new List<Rect>();
            for (int i = 0; i < 13; i++)
            {
                // For example, i = 12 gives a rect from x 0.9 to 0.975; each rect is 0.1 high,
                // starting at y 0.
                rects.Add(new Rect(i * 0.075f, 0f, 0.075f, 0.1f));
            }
            Host.SetField(grid.AddComponent<GridUI>(), "m_rect", rects);
        }

        GameObject head = GameObject.Find("Ragdoll/Head");
        // The head's Animator is added before RagdollHead, so it already exists on the object when
        // RagdollHead is added.
        head.AddComponent<Animator>();
        head.AddComponent<RagdollHead>();
        GameObject number = new GameObject("number", typeof(MeshRenderer), typeof(TextMesh), typeof(RagdollNumber));
        // With worldPositionStays false, the number keeps its zero local position and sits at the
        // breast's origin.
        number.transform.SetParent(GameObject.Find("Ragdoll/Breast").transform, false);

        GameObject vodoo = new GameObject("vodoo", typeof(AudioSource), typeof(VodooEffect));
        // playOnAwake is off, so the voodoo clip plays only when something starts it.
        vodoo.GetComponent<AudioSource>().playOnAwake = false;
        vodoo.GetComponent<AudioSource>().clip = new AudioClip("vodoo");
        vodoo.GetComponent<VodooEffect>().m_vodooEnd = new AudioClip("vodoo_end");

        new GameObject("Outline", typeof(Outline));
    }

    /// <summary>
    /// The default skin prefab: each sprite blank, each sprite list three blank levels.
    /// </summary>
    private static Skin SkinPrefab()
    {
        Skin skin = GameObject.CreatePrefab("skin_default").AddComponent<Skin>();
        // Only private instance fields are visited; Sprite and List<Sprite> fields are filled, and
        // fields of any other type keep their defaults.
        foreach (FieldInfo field in typeof(Skin).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.FieldType == typeof(Sprite))
            {
                Host.SetField(skin, field.Name, new Sprite());
            }
            else if (field.FieldType == typeof(List<Sprite>))
            {
                Host.SetField(skin, field.Name, new List<Sprite> { new Sprite(), new Sprite(), new Sprite() });
            }
        }
        return skin;
    }

    /// <summary>
    /// The room's floor, ceiling and walls: four colliders on one object, as the teleport expects.
    /// </summary>
    private static void BuildWalls()
    {
        // The walls object is tagged and also named "walls"; other runs find it by that name and
        // read its BoxCollider2D components.
        GameObject walls = new GameObject("walls", typeof(WallManager));
        walls.tag = "walls";
        // The floor is centred at y -5.5 and is 1 high, so it spans -6 to -5; the side walls span
        // 9 to 10 on each side, which leaves an inside of x -9 to 9 and y -5 to 5.
        Wall(walls, new Vector2(0f, -5.5f), new Vector2(20f, 1f));
        Wall(walls, new Vector2(0f, 5.5f), new Vector2(20f, 1f));
        Wall(walls, new Vector2(-9.5f, 0f), new Vector2(1f, 10f));
        Wall(walls, new Vector2(9.5f, 0f), new Vector2(1f, 10f));
    }

    /// <summary>
    /// Each call adds another collider to the same object, so the order of calls is the order
    /// GetComponents returns them in.
    /// </summary>
    private static void Wall(GameObject walls, Vector2 offset, Vector2 size)
    {
        BoxCollider2D wall = walls.AddComponent<BoxCollider2D>();
        wall.offset = offset;
        wall.size = size;
    }

    /// <summary>
    /// Builds the ragdoll's twelve parts as children of one "Ragdoll" object, with Ragdoll added
    /// after all of them exist.
    /// </summary>
    private static void BuildRagdoll()
    {
        GameObject ragdoll = new GameObject("Ragdoll");
        string[] parts = { "Head", "Neck", "Breast", "GUT_01", "GUT_02", "GUT_03", "GUT_04", "Fallen_01", "Fallen_02", "R_LEG_01", "R_LEG_02", "R_LEG_03" };
        for (int i = 0; i < parts.Length; i++)
        {
            GameObject part = new GameObject(parts[i]);
            // Every part is tagged "Player".
            part.tag = "Player";
            part.transform.SetParent(ragdoll.transform);
            // Parts are stacked 0.35 apart, starting with Head at y 2; the last one, R_LEG_03, is
            // at 2 - 11 × 0.35 = -1.85.
            part.transform.position = new Vector3(0f, 2f - i * 0.35f, 0f);
            part.AddComponent<Rigidbody2D>();
            // The box is as high as the spacing, so neighbouring parts meet edge to edge.
            part.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.35f);
            // The part's outline shape, the same box; goblins read its height.
            part.AddComponent<PolygonCollider2D>().points = new Vector2[] { new Vector2(-0.25f, -0.175f), new Vector2(0.25f, -0.175f), new Vector2(0.25f, 0.175f), new Vector2(-0.25f, 0.175f) };
            // Part i gets PartType value i + 1, so the names array must stay in the enum's order,
            // starting from value 1.
            Host.SetField(part.AddComponent<RagdollPart>(), "m_partType", (RagdollPart.PartType)(i + 1));
        }
        // global:: is needed because inside this class the name Weapons means the method below
        // rather than the class.
        Host.SetField(ragdoll.AddComponent<Ragdoll>(), "m_webOnWall", global::Weapons.WebOnWall());
    }

    private static void BuildCanvas()
    {
        // All panels hang under this one root; GUIManager is added to it only after every child
        // exists.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));

        // DamageGUI's "total" text is what Program reads as "DamageGUI/total" after a round.
        GameObject damage = Node(canvas, "DamageGUI", typeof(DamageGUI), typeof(DamageGUICotrollerInput));
        Node(damage, "total", typeof(Text));
        Node(damage, "b_close", typeof(Button));
        Node(canvas, "dpad_icon", typeof(DPadIcon), typeof(Animator));
        Node(canvas, "controller_mouse", typeof(ControllerMouse), typeof(Image));

        GameObject achievements = Node(canvas, "TotalAchievementsProgress_holder");
        Node(achievements, "TotalAchievementsProgress_pc");
        Node(achievements, "TotalAchievementsProgress_mobile", typeof(TotalAchievementsProgress));

        GameObject baseGUI = Node(canvas, "BaseGUI_holder");
        // Each of the three layouts gets its own BaseGUI with an "upgrades" button under it.
        foreach (string layout in new string[] { "BaseGUI_pc", "BaseGUI_mobile", "BaseGUI_ipad" })
        {
            GameObject panel = Node(baseGUI, layout, typeof(BaseGUI));
            Node(panel, "upgrades", typeof(Animator), typeof(Button));
        }

        GameObject baseBg = Node(canvas, "BaseBg");
        Node(baseBg, "BaseBg_pc");
        // Only the mobile background has a top bar, sized 1920 by 49.
        Node(Node(baseBg, "BaseBg_mobile"), "top_bar").GetComponent<RectTransform>().sizeDelta = new Vector2(1920f, 49f);

        GameObject buildingGUI = Node(canvas, "BuildingGUI_holder");
        Node(buildingGUI, "BuildingGUI_pc");
        BuildBuildingGUI(Node(buildingGUI, "BuildingGUI_mobile"));

        GameObject speedGameGUI = Node(canvas, "SpeedGameGUI_holder");
        Node(speedGameGUI, "SpeedGameGUI_pc");
        GameObject speed = Node(speedGameGUI, "SpeedGameGUI_mobile", typeof(SpeedGameGUI));
        GameObject speedButtons = Node(speed, "speed");
        Node(speedButtons, "b_speed1", typeof(Button));
        Node(speedButtons, "b_speed2", typeof(Button));
        Node(speed, "b_gif", typeof(Button));

        GameObject ingameGUI = Node(canvas, "IngameGUI_holder");
        GameObject ingame = Node(ingameGUI, "IngameGUI_mobile", typeof(IngameGUI));
        Node(Node(ingame, "b_StopGame", typeof(Animator), typeof(Button)), "fx");
        Node(ingameGUI, "IngameGUI_pc");

        // Both upgrade holders are built alike: a plain pc child and a mobile panel with
        // UpgradesGUI.
        foreach (string holder in new string[] { "UpgradesGUI_holder", "UpgradesDungeonGUI_holder" })
        {
            GameObject upgrades = Node(canvas, holder);
            Node(upgrades, "UpgradesGUI_pc");
            GameObject panel = Node(upgrades, "UpgradesGUI_mobile", typeof(UpgradesGUI));
            // The locked list holds the wheel and force field ids, and the panel starts inactive.
            Host.SetField(panel.GetComponent<UpgradesGUI>(), "m_upgradeLockedWeapons", new System.Collections.Generic.List<int> { ATT.WHEEL, ATT.FORCE_FIELD });
            panel.SetActive(false);
        }

        GameObject doors = Node(canvas, "doors_holder");
        Node(doors, "doors_mobile");
        Node(doors, "doors_pc");

        GameObject healthGUI = Node(canvas, "HealthGUI_holder");
        Node(healthGUI, "HealthGUI_pc");
        GameObject health = Node(healthGUI, "HealthGUI_mobile", typeof(HealthGUI));
        Node(health, "b_RagdollDamage_android", typeof(Button));
        Node(health, "b_RagdollDamage_ios", typeof(Button));
        Node(health, "health", typeof(Text));

        // The combo's text child starts inactive.
        Node(Node(canvas, "combo", typeof(Combo)), "Text", typeof(Text)).SetActive(false);
        Node(Node(canvas, "weapon_price"), "Text", typeof(Text));
        Node(canvas, "normal_grid");
        Node(canvas, "tiles_grid");
        Node(canvas, "sandbox_open", typeof(Animator));
        // The tutorial holder starts empty; BuildPanelRun reads its first child after
        // CreateTutorial.
        Node(canvas, "tutorial_holder");
        Node(canvas, "back");
        GameObject completeMsg = Node(canvas, "complete_msg");
        Node(completeMsg, "lab");
        Node(completeMsg, "dungeon");
        // The message holder is deactivated after its lab and dungeon children are made, so both
        // start hidden.
        completeMsg.SetActive(false);

        GUIManager gui = canvas.AddComponent<GUIManager>();
        // The fields are set after AddComponent on the same frame, before the first step runs.
        gui.m_tutorialPrefab_mobile = TutorialPrefab("tutorial_mobile");
        gui.m_tutorialPrefab_pc = TutorialPrefab("tutorial_pc");
        gui.m_androidRate = GameObject.CreatePrefab("android_rate");
        GameObject icon = GameObject.CreatePrefab("icon_part");
        Node(icon, "part", typeof(Image));
        // The body icon prefab has a single "part" image child.
        Host.SetField(gui, "m_iconpartBodyPref", icon);
    }

    /// <summary>
    /// Makes a tutorial prefab with children named "1" to "8", each holding a "text" Text and the
    /// matching message component.
    /// </summary>
    private static GameObject TutorialPrefab(string name)
    {
        GameObject tutorial = GameObject.CreatePrefab(name);
        Type[] labels = { typeof(TutorialMsg1Text), typeof(TutorialMsg2Text), typeof(TutorialMsg3Text), typeof(TutorialMsg4Text),
            typeof(TutorialMsg5Text), typeof(TutorialMsg6Text), typeof(TutorialMsg7Text), typeof(TutorialMsg8Text) };
        for (int i = 1; i <= 8; i++)
        {
            // labels[i - 1] pairs child "1" with TutorialMsg1Text, up to child "8" with
            // TutorialMsg8Text.
            Node(Node(tutorial, i.ToString()), "text", typeof(Text), labels[i - 1]);
        }
        // Find("2") works because the loop above has just created that child.
        GameObject step2 = tutorial.transform.Find("2").gameObject;
        Node(step2, "mine_lab");
        Node(step2, "mine_dungeon");
        Node(step2, "selection");
        return tutorial;
    }

    /// <summary>
    /// The build panel: one weapon tree per mode, the start and clear buttons, the clear-zones
    /// panel, the category label, the weapon info and the selection highlight.
    /// </summary>
    private static void BuildBuildingGUI(GameObject panel)
    {
        GameObject clearZones = Node(panel, "ClearZonesPanel", typeof(ClearZoneControllerInput));
        // Each of the five clear buttons gets a "Text" label child.
        foreach (string zone in new string[] { "Clear_all", "Clear_walls", "Clear_center", "Clear_ceiling", "Clear_floor" })
        {
            Node(Node(clearZones, zone, typeof(Button)), "Text", typeof(Text));
        }

        // The lab tree; its paths, such as "lab/other/b_monstro", are the ones other runs read
        // counters and buttons from.
        GameObject lab = Node(panel, "lab");
        Tabs(lab, "");
        Weapons(lab, "explosives", ATT.MINE, "b_mine", ATT.BARREL, "b_barrel", ATT.ROCKET, "b_rocket");
        Weapons(lab, "fireguns", ATT.SHOTGUN, "b_shotgun", ATT.SAWGUN, "b_sawgun", ATT.ACIDLAUNCHER, "b_acid", ATT.TESLA_COIL_LAB, "b_tesla");
        Weapons(lab, "meleeweapons", ATT.HOOK, "b_hook", ATT.SAW, "b_saw", ATT.SPEAR, "b_stake", ATT.SPIKE, "b_spike");
        Weapons(lab, "other", ATT.BLOCK, "b_block", ATT.TELEPORT, "b_teleport", ATT.MONSTROLAUNCHER, "b_monstro", ATT.WHEEL, "b_wheel");
        Weapons(lab, "other_2", ATT.DISCO_BALL, "b_discoBall", ATT.FORCE_FIELD, "b_gravity_d", ATT.SPIDER_WEB_LAB, "b_spider", ATT.FISH_LAB, "b_fish");

        GameObject medieval = Node(panel, "medieval");
        Tabs(medieval, "");
        Weapons(medieval, "explosives", ATT.MINE_LAB, "b_mine", ATT.BARREL, "b_barrel");
        Weapons(medieval, "fireguns", ATT.CROSSBOW, "b_crossbow", ATT.DRAGON_FIRE, "b_dragonFire", ATT.DRAGON_FROST, "b_dragonFrost");
        Weapons(medieval, "meleeweapons", ATT.HOOK, "b_hook", ATT.FAT_AXE, "b_axe", ATT.SAW_LAB, "b_saw");
        Weapons(medieval, "other", ATT.BLOCK_LAB, "b_block", ATT.TELEPORT_LAB, "b_teleport", ATT.MONSTROLAUNCHER, "b_monstro");
        Weapons(medieval, "other_2", ATT.ARROW_GOBLIN, "b_goblin", ATT.WATER, "b_water");

        GameObject sandbox = Node(panel, "sandbox");
        // Only the sandbox tree is passed "sandbox", so it alone gets the medieval category
        // buttons.
        Tabs(sandbox, "sandbox");
        Weapons(sandbox, "explosives", ATT.MINE, "b_mine", ATT.ROCKET, "b_rocket");
        Weapons(sandbox, "fireguns", ATT.SHOTGUN, "b_shotgun", ATT.TESLA_COIL_LAB, "b_tesla");
        Weapons(sandbox, "meleeweapons", ATT.HOOK, "b_hook", ATT.SAW, "b_saw");
        Weapons(sandbox, "other", ATT.BLOCK, "b_block", ATT.TELEPORT, "b_teleport", ATT.MONSTROLAUNCHER, "b_monstro");
        Weapons(sandbox, "other_2", ATT.DISCO_BALL, "b_discoBall", ATT.SPIDER_WEB_LAB, "b_spider");
        Weapons(sandbox, "explosivesMedeival", ATT.MINE_LAB, "b_mine");
        Weapons(sandbox, "firegunsMedieval", ATT.CROSSBOW, "b_crossbow", ATT.DRAGON_FIRE, "b_dragonFire", ATT.DRAGON_FROST, "b_dragonFrost");
        Weapons(sandbox, "meleeweapons2", ATT.FAT_AXE, "b_axe");
        Weapons(sandbox, "otherMedieval", ATT.BLOCK_LAB, "b_block", ATT.TELEPORT_LAB, "b_teleport");
        Weapons(sandbox, "otherMedieval_2", ATT.ARROW_GOBLIN, "b_goblin");

        GameObject handMode = Node(panel, "handMode");
        Tabs(handMode, "");
        Weapons(handMode, "explosives", ATT.MINE, "b_mine");
        Weapons(handMode, "fireguns", ATT.SHOTGUN, "b_shotgun");
        Weapons(handMode, "meleeweapons", ATT.SAW, "b_saw");
        Weapons(handMode, "other", ATT.SPRING_LAB, "b_spring");
        Weapons(handMode, "other_2", ATT.FINGER, "b_finger");

        // Both start buttons get an Animator and an "fx" child; Program reads the Animator of
        // "b_StartGame".
        foreach (string start in new string[] { "b_StartGame", "b_StartGame_dungeon" })
        {
            Node(Node(panel, start, typeof(Animator), typeof(Button), typeof(StartGameButton)), "fx");
        }
        // The clear-zones button is set to 100 by 100.
        Node(panel, "_ClearZones", typeof(Animator), typeof(Button)).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
        Node(panel, "weapon_selection");
        Node(Node(panel, "CategoryInfo", typeof(Animator)), "name", typeof(Text));
        Node(panel, "WeaponInfo", typeof(WeaponInfo), typeof(Animator));

        BuildingGUI building = panel.AddComponent<BuildingGUI>();
        // Field names are passed as strings and must match BuildingGUI's private fields exactly as
        // spelled.
        Host.SetField(building, "m_labGUI", lab);
        Host.SetField(building, "m_medievalGUI", medieval);
        Host.SetField(building, "m_sanboxGUI", sandbox);
        Host.SetField(building, "m_handModeGUI", handMode);

        LockWeaponForMobile locks = panel.AddComponent<LockWeaponForMobile>();
        // These Find paths depend on the lab tree's "other_2" tab built above containing
        // "b_spider" and "b_fish".
        Host.SetField(locks, "m_lockedButtons", new System.Collections.Generic.List<GameObject> {
            lab.transform.Find("other_2/b_spider").gameObject, lab.transform.Find("other_2/b_fish").gameObject });
    }

    /// <summary>
    /// The category buttons of one mode's tree; sandbox also has the medieval ones. They start
    /// hidden: the panel shows the one that leads to the next tab.
    /// </summary>
    private static void Tabs(GameObject mode, string kind)
    {
        string[] tabs = { "b_exposives", "b_fireguns", "b_meleeweapons", "b_other", "b_other2" };
        string[] medieval = { "b_exposives2", "b_firegunsMedieval", "b_meleeweaponsMedival", "b_otherMedieval", "b_otherMedieval2" };
        foreach (string tab in tabs)
        {
            Tab(mode, tab);
        }
        // Any other kind, including the empty string the other trees pass, gets only the five
        // common tabs.
        if (kind == "sandbox")
        {
            foreach (string tab in medieval)
            {
                Tab(mode, tab);
            }
        }
    }

    /// <summary>
    /// Makes one category button with its "avaible" child, and deactivates it only after the child
    /// is added.
    /// </summary>
    private static void Tab(GameObject mode, string name)
    {
        GameObject tab = Node(mode, name, typeof(Button), typeof(Animator));
        Node(tab, "avaible", typeof(Animator));
        tab.SetActive(false);
    }

    /// <summary>
    /// A tab of weapon buttons, given as id and button name pairs. Each button has its "avaible"
    /// blink, a counter and the two locks.
    /// </summary>
    private static void Weapons(GameObject mode, string tab, params object[] buttons)
    {
        GameObject holder = Node(mode, tab);
        // The arguments are read in pairs: id at the even index, button name after it. For
        // example, ATT.MINE, "b_mine" makes a button named "b_mine" with m_weaponId set to MINE.
        // An odd count throws IndexOutOfRangeException, and swapped pairs throw
        // InvalidCastException.
        for (int i = 0; i < buttons.Length; i += 2)
        {
            GameObject button = Node(holder, (string)buttons[i + 1], typeof(Button), typeof(WeaponButton));
            button.GetComponent<WeaponButton>().m_weaponId = (int)buttons[i];
            Node(button, "avaible", typeof(Animator));
            // Each button's counter is "count/text", the path BuildPanelRun reads the monstro
            // count from.
            Node(Node(button, "count", typeof(Animator)), "text", typeof(Text));
            // Both locks start inactive.
            Node(button, "lock").SetActive(false);
            Node(button, "lock_mobile").SetActive(false);
        }
    }

    /// <summary>
    /// A canvas object under parent, with a RectTransform and the given components.
    /// </summary>
    public static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        // The RectTransform is given at creation, so every node is a UI object before any other
        // component is added.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // worldPositionStays false keeps the node's local layout relative to its new parent.
        go.transform.SetParent(parent.transform, false);
        foreach (Type component in components)
        {
            go.AddComponent(component);
        }
        return go;
    }
}
