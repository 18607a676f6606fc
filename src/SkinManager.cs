using System;
using UnityEngine;

/// <summary>
/// Holds the ragdoll's current skin and the opened skins. Lives on the scene's Managers.
/// </summary>
public class SkinManager : MonoBehaviour
{
    public static SkinManager instance
    {
        get { return m_instance; }
    }

    public Skin skin
    {
        get { return m_skin; }
    }

    [SerializeField]
    private Skin m_skin;

    private static SkinManager m_instance = null;

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Keeps the skin open in the save.
    /// </summary>
    public void OpenSkin(SkinEnum type)
    {
        PlayerPrefs.SetInt("skin" + type, 1);
        PlayerPrefs.Save();
    }
}
