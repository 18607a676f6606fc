using UnityEngine;

/// <summary>
/// Switches the outline to match the current skin of the ragdoll.
/// </summary>
public class OutlineSkinSwitcher : MonoBehaviour
{
    /// <summary>
    /// Shows only the child named after the current skin type.
    /// </summary>
    public void CheckSkin()
    {
        string skin = SkinManager.instance.skin.type.ToString();
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            child.SetActive(child.name == skin);
        }
    }
}
