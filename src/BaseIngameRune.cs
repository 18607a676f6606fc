using UnityEngine;

/// <summary>
/// A rune applied to a placed weapon in game; Remove undoes it.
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
    }

    public void Remove()
    {
        m_weapon.m_maxAmmo -= m_addAmmo;
        m_weapon = null;
    }
}
