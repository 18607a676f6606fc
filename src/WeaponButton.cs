using UnityEngine;

/// <summary>
/// A build panel button that places the weapon with this id.
/// </summary>
public class WeaponButton : MonoBehaviour
{
    public int m_weaponId;
}
