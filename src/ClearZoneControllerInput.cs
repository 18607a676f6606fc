using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gamepad navigation of the clear-zones panel.
/// </summary>
public class ClearZoneControllerInput : MonoBehaviour
{
    /// <summary>
    /// The gamepad starts on the "all zones" button.
    /// </summary>
    public void Show()
    {
        transform.Find("Clear_all").GetComponent<Button>().Select();
    }
}
