using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the scene and holds the round's state: "build" while weapons are placed, "play" while
/// they attack, "fatality" while a fatality plays out. Start finds the scene's managers and the
/// ragdoll and initialises the canvas.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game instance
    {
        get { return m_instance; }
    }

    public static string state
    {
        get { return m_state; }
    }

    public PlacementGrid placementGrid
    {
        get { return m_placementGrid; }
    }

    public DecalManager decalManager
    {
        get { return m_decalManager; }
    }

    private static Game m_instance = null;
    private static string m_state = "build";

    [SerializeField]
    private Rect m_centerArea = new Rect(-4.5f, -2.5f, 9f, 5f);

    private PlacementGrid m_placementGrid;
    private DecalManager m_decalManager;
    private Ragdoll m_ragdoll;
    private GUIManager m_gui;

    void Awake()
    {
        m_instance = this;
        m_state = "build";
    }

    void Start()
    {
        m_placementGrid = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>();
        m_decalManager = GameObject.Find("DecalManager").GetComponent<DecalManager>();
        m_ragdoll = GameObject.Find("Ragdoll").GetComponent<Ragdoll>();

        m_gui = GameObject.Find("Canvas").GetComponent<GUIManager>();
        m_gui.Init();
        GameSave.Load();
        InitAchievements();
    }

    void Update()
    {
        UpdateAchievements();
    }

    public Ragdoll GetRagdoll()
    {
        return m_ragdoll;
    }

    public Vector3 GetRagdollPos()
    {
        return m_ragdoll.mainBody.GetPosition();
    }

    public bool IsInCenterArea(Vector3 pos)
    {
        return m_centerArea.Contains(pos);
    }

    /// <summary>
    /// Starts a round: the ragdoll is whole again, every placed weapon switches to play mode and
    /// the in-game panel shows.
    /// </summary>
    public void StartPlayMode()
    {
        m_state = "play";
        m_ragdoll.ResetForPlayMode();
        m_gui.InitDamageStats();
        GetPlacedWeapons().ForEach(x => x.PlayMode());
        m_gui.ShowGUI(GUIManager.INGAME_GUI);
    }

    /// <summary>
    /// Ends a round: every placed weapon goes back to building mode and the build panel shows.
    /// </summary>
    public void StopPlayMode()
    {
        m_state = "build";
        GetPlacedWeapons().ForEach(x => x.BuildingMode());
        m_gui.ShowGUI(GUIManager.BUILDING_GUI);
        m_gui.GetBuildingGUI().ShowStartGame();
    }

    /// <summary>
    /// The ragdoll has lost its head: the weapons stop and wait while the fatality plays.
    /// </summary>
    public void StartFatality()
    {
        m_state = "fatality";
        GetPlacedWeapons().ForEach(x => x.FatalityWaitMode());
    }

    private List<BaseWeapon> GetPlacedWeapons()
    {
        List<BaseWeapon> weapons = new List<BaseWeapon>();
        foreach (GameObject obj in m_placementGrid.GetPlacedObjects())
        {
            BaseWeapon weapon = obj.GetComponent<BaseWeapon>();
            if (weapon != null)
                weapons.Add(weapon);
        }
        return weapons;
    }

    private BaseAchievement[] m_achievements;

    /// <summary>
    /// Creates every achievement afresh and initialises it; the first start and BaseGUI's reset
    /// both come here. The bar shows the saved completions.
    /// </summary>
    public void InitAchievements()
    {
        Type[] types = Array.FindAll(typeof(BaseAchievement).Assembly.GetTypes(), t => t.IsSubclassOf(typeof(BaseAchievement)));
        m_achievements = new BaseAchievement[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            m_achievements[i] = (BaseAchievement)Activator.CreateInstance(types[i]);
            m_achievements[i].Init();
        }
        // Achievement17's Init leaves its steps as they are.
        Achievement17.Reset();
        m_gui.GetAchievementProgress().UpdateProgress(false);
    }

    /// <summary>
    /// Each completion is saved once for the mode, and the total bar follows it.
    /// </summary>
    private void UpdateAchievements()
    {
        foreach (BaseAchievement achievement in m_achievements)
        {
            achievement.Update();
            if (achievement.completed && GameSave.SaveCompletedAchievement(achievement.GetType().Name))
            {
                m_gui.GetAchievementProgress().UpdateProgress(true);
            }
        }
    }

    /// <summary>
    /// Called by the ragdoll for every hit it takes and by the goblin cannon when it fires: type is
    /// the weapon type.
    /// </summary>
    public void OnWeaponAttack(int type, GameObject weapon)
    {
        foreach (BaseAchievement achievement in m_achievements)
        {
            achievement.OnWeaponAttack(type, weapon);
        }
    }

    /// <summary>
    /// Shows the message for every achievement of the mode completed: the lab's or the dungeon's.
    /// </summary>
    public void DungeonComplete(bool dungeon)
    {
        Transform message = m_gui.transform.Find("complete_msg");
        message.gameObject.SetActive(true);
        message.Find("lab").gameObject.SetActive(!dungeon);
        message.Find("dungeon").gameObject.SetActive(dungeon);
    }
}
