using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pointer icon that a gamepad moves.
/// </summary>
public class ControllerMouse : MonoBehaviour
{
    public static ControllerMouse instance
    {
        get { return m_instance; }
    }

    private static ControllerMouse m_instance = null;

    void Awake()
    {
        m_instance = this;
    }

    public void IconShow(bool show)
    {
        GetComponent<Image>().enabled = show;
    }
}
