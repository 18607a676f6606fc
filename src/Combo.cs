using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The damage streak on the canvas: hits within STREAK_TIME seconds of each other add up, and the
/// streak ends when the hits stop.
/// </summary>
public class Combo : MonoBehaviour
{
    public const float STREAK_TIME = 2f;

    private float m_streak = 0f;
    private float m_timeLeft = 0f;

    public void UpdateDamage(float dmg, int damageType)
    {
        m_streak += dmg;
        m_timeLeft = STREAK_TIME;
        transform.Find("Text").GetComponent<Text>().text = ((int)m_streak).ToString();
        transform.Find("Text").gameObject.SetActive(true);
    }

    void Update()
    {
        if (m_timeLeft <= 0f)
            return;

        m_timeLeft -= Time.deltaTime;
        if (m_timeLeft <= 0f)
        {
            m_streak = 0f;
            transform.Find("Text").gameObject.SetActive(false);
        }
    }
}
