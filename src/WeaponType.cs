/// <summary>
/// Damage types that are not placed weapons of their own. They share the weapon id space of ATT.
/// </summary>
public enum WeaponType
{
    FIRE = ATT.DRAGON_FIRE,
    POKER = ATT.SPIDER_WEB_LAB,
    CIRCULAR_SAW = ATT.SAW,
    CIRCULAR_SAW_DOUBLE = ATT.SAW_LAB
}
