using UnityEngine;

/// <summary>
/// The d-pad hint icon shown to gamepad players.
/// </summary>
public class DPadIcon : MonoBehaviour
{
    public static DPadIcon instance
    {
        get { return m_instance; }
    }

    private static DPadIcon m_instance = null;

    void Awake()
    {
        m_instance = this;
    }

    public void StartFade()
    {
        GetComponent<Animator>().SetTrigger("fade");
    }
}
