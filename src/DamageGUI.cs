using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The damage statistics panel: the damage dealt to the ragdoll this round.
/// </summary>
public class DamageGUI : MonoBehaviour
{
    public void UpdateStats()
    {
        transform.Find("total").GetComponent<Text>().text = ((int)Game.instance.GetRagdoll().totalDamage).ToString();
    }

    public void InitStats()
    {
        transform.Find("total").GetComponent<Text>().text = "0";
    }
}
