using UnityEngine;

/// <summary>
/// The game camera and the layout numbers derived from it. On mobile the main camera is also the
/// final one.
/// </summary>
public class MainCamera : MonoBehaviour
{
    public static bool PC_CAM_MODE = false;
    public static float GAME_SCALE_X = 1f;
    public static float HALF_DELTA_Y = 0f;
    public static float mobileOffsetY = 0f;

    public static MainCamera instance
    {
        get { return m_instance; }
    }

    public Camera finalCamera
    {
        get { return m_finalCamera; }
    }

    private static MainCamera m_instance = null;
    private Camera m_finalCamera;

    void Awake()
    {
        m_instance = this;
        m_finalCamera = GetComponent<Camera>();
    }
}
