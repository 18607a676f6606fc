using UnityEngine;

/// <summary>
/// Generates the wall mask while some weapon needs it: its camera renders the mask once at the end
/// of a frame in which it was asked for.
/// </summary>
public class MaskManager : MonoBehaviour
{
    public static int needMask;

    private Camera m_camera;
    private bool m_needGenerate = false;

    void Start()
    {
        m_camera = GetComponent<Camera>();
    }

    public void NeedGenerateMask()
    {
        m_needGenerate = true;
    }

    void LateUpdate()
    {
        if (m_needGenerate && needMask > 0)
        {
            m_needGenerate = false;
            m_camera.Render();
        }
    }
}
