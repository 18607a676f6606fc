using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On mobile the weapons in m_lockedButtons belong to the full version: until it is bought, a lock
/// covers their build buttons.
/// </summary>
public class LockWeaponForMobile : MonoBehaviour
{
    public const string FULL_VERSION = "full_version";

    [SerializeField]
    private List<GameObject> m_lockedButtons = new List<GameObject>();

    public void Init()
    {
        bool bought = Billing.IsBought(FULL_VERSION);
        foreach (GameObject button in m_lockedButtons)
        {
            button.transform.Find("lock_mobile").gameObject.SetActive(!bought);
        }
    }
}
