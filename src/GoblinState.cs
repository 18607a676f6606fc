/// <summary>
/// The states a goblin goes through, one GoblinBaseState subclass each.
/// </summary>
public enum GoblinState
{
    RUN,
    JUMP,
    FALL_DOWN,
    FLY_TO_ATTACK,
    ATTACK,
    CHANGE_ANGLE
}
