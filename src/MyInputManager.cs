using UnityEngine;

/// <summary>
/// Tracks the input device in use and the menu that input drives. Lives on the scene's Managers.
/// </summary>
public class MyInputManager : MonoBehaviour
{
    public static MyInputManager instance
    {
        get { return m_instance; }
    }

    public InputType currentInput = InputType.MOUSE;

    public MenuType currentMenu
    {
        get { return m_currentMenu; }
    }

    private MenuType m_currentMenu = MenuType.INGAME;

    private static MyInputManager m_instance = null;

    void Awake()
    {
        m_instance = this;
    }

    public void ChangeMenu(MenuType menu)
    {
        m_currentMenu = menu;
    }
}
