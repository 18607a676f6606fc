/// <summary>
/// Weapon types outside ATT, in the same id space.
/// </summary>
public enum EWeaponType
{
    Gauntlet = 70
}
