using System;
using UnityEngine;

/// <summary>
/// The play-speed buttons and the GIF button shown during a round.
/// </summary>
public class SpeedGameGUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        transform.Find("speed").gameObject.SetActive(true);
    }

    /// <summary>
    /// allMenu hides the whole panel; otherwise only the speed buttons go.
    /// </summary>
    public void Hide(bool allMenu)
    {
        if (allMenu)
            gameObject.SetActive(false);
        else
            transform.Find("speed").gameObject.SetActive(false);
    }

    public void DisableGIFButton()
    {
        throw new NotImplementedException("Issue 4");
    }

    public void EnableGIFButton()
    {
        throw new NotImplementedException("Issue 4");
    }

    /// <summary>
    /// Back to normal speed.
    /// </summary>
    public void ReserButtons(bool flag)
    {
        Time.timeScale = 1f;
    }
}
