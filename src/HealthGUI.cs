using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ragdoll's health panel with the damage button.
/// </summary>
public class HealthGUI : MonoBehaviour
{
    private Text m_health;

    public void StartInit()
    {
        m_health = transform.Find("health").GetComponent<Text>();
        m_health.text = "100%";
    }
}
