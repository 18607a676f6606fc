using System;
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
    }

    public Ragdoll GetRagdoll()
    {
        return m_ragdoll;
    }

    public Vector3 GetRagdollPos()
    {
        throw new NotImplementedException("Issue 3");
    }

    public bool IsInCenterArea(Vector3 pos)
    {
        throw new NotImplementedException("Issue 3");
    }

    /// <summary>
    /// Starts a round: every placed weapon switches to play mode and the in-game panel shows.
    /// </summary>
    public void StartPlayMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    /// <summary>
    /// Ends a round: every placed weapon goes back to building mode and the build panel shows.
    /// </summary>
    public void StopPlayMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void DungeonComplete(bool dungeon)
    {
        throw new NotImplementedException("Issue 5");
    }
}
