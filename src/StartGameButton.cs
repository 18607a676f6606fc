using UnityEngine;

/// <summary>
/// The start button of the build panel, with its glow effect.
/// </summary>
public class StartGameButton : MonoBehaviour
{
    public void SetFXVisibility(bool flag)
    {
        transform.Find("fx").gameObject.SetActive(flag);
    }
}
