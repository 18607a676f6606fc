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

    public void OpenSkin(SkinEnum type)
    {
        throw new NotImplementedException("Issue 5");
    }
}
