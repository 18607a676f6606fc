using System;
using UnityEngine;

/// <summary>
/// The base panel that stays on screen in every mode: the upgrades and achievements buttons.
/// </summary>
public class BaseGUI : MonoBehaviour
{
    private Animator m_upgradesAnim;

    public void Init()
    {
        m_upgradesAnim = transform.Find("upgrades").GetComponent<Animator>();
    }

    public void StartUpgradesBlink()
    {
        m_upgradesAnim.SetBool("blink", true);
    }

    public void StopUpgradesBlink()
    {
        m_upgradesAnim.SetBool("blink", false);
    }

    public void ResetAchievements()
    {
        Game.instance.InitAchievements();
    }

    public void StartGame()
    {
        Game.instance.StartPlayMode();
    }
}
