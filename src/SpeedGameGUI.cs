using UnityEngine;
using UnityEngine.UI;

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
        transform.Find("b_gif").GetComponent<Button>().interactable = false;
    }

    public void EnableGIFButton()
    {
        transform.Find("b_gif").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Sets every speed button pressable (flag) or not; a round starts with them pressable.
    /// </summary>
    public void ReserButtons(bool flag)
    {
        Transform speed = transform.Find("speed");
        for (int i = 0; i < speed.childCount; i++)
        {
            speed.GetChild(i).GetComponent<Button>().interactable = flag;
        }
    }
}
