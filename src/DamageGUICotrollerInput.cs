using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gamepad navigation of the damage panel.
/// </summary>
public class DamageGUICotrollerInput : MonoBehaviour
{
    /// <summary>
    /// A gamepad starts on the close button.
    /// </summary>
    public void Show()
    {
        if (MyInputManager.instance.currentInput == InputType.GAMEPAD)
        {
            transform.Find("b_close").GetComponent<Button>().Select();
        }
    }
}
