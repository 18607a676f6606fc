/// <summary>
/// The named weapon and creature sounds SoundManager plays.
/// </summary>
public enum WeaponSoundType
{
    POISONGUN_SHOOT,
    SPIDER_RUN,
    TELEPORT_OUT,
    M_PORTAL,
    STAKE_ATTACK,
    STAKE_HIDE,
    GOBLIN_LAUGH,
    GOBLIN_FLESH
}
