using UnityEngine;

/// <summary>
/// A rune applied to a placed weapon in game adds ammo and shows the weapon's bar in the more-ammo
/// colour. Remove undoes it: the bar turns green, the ammo no more than the maximum.
/// </summary>
public class BaseIngameRune : MonoBehaviour
{
    [SerializeField]
    private int m_addAmmo;

    private BaseWeapon m_weapon;

    public void Apply(BaseWeapon weapon)
    {
        m_weapon = weapon;
        m_weapon.m_maxAmmo += m_addAmmo;
        m_weapon.SetProgressorColorMoreAmmo();
    }

    public void Remove()
    {
        m_weapon.m_maxAmmo -= m_addAmmo;
        m_weapon.m_ammo = Mathf.Min(m_weapon.m_ammo, m_weapon.m_maxAmmo);
        m_weapon.SetProgressorColorGreen();
        m_weapon = null;
    }
}
