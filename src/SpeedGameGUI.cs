using System;
using UnityEngine;

/// <summary>
/// The play-speed buttons and the GIF button shown during a round.
/// </summary>
public class SpeedGameGUI : MonoBehaviour
{
    public void Show()
    {
        throw new NotImplementedException("Issue 4");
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

    public void ReserButtons(bool flag)
    {
        throw new NotImplementedException("Issue 4");
    }
}
