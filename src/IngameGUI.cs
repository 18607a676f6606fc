using System;
using UnityEngine;

/// <summary>
/// The panel shown while a round plays, with the stop button.
/// </summary>
public class IngameGUI : MonoBehaviour
{
    private Animator m_stopGameAnim;
    private GameObject m_stopGameFX;

    public void Init()
    {
        m_stopGameAnim = transform.Find("b_StopGame").GetComponent<Animator>();
        m_stopGameFX = transform.Find("b_StopGame/fx").gameObject;
    }

    public void StopButtonBlink()
    {
        m_stopGameAnim.SetBool("blink", false);
    }

    public void SetStopGameButtonFXVisibility(bool flag)
    {
        m_stopGameFX.SetActive(flag);
    }

    /// <summary>
    /// The stop button: ends the round.
    /// </summary>
    public void StopGame()
    {
        Game.instance.StopPlayMode();
    }
}
