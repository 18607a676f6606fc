using UnityEngine;

/// <summary>
/// Goblin state: Flying from the cannon towards a part to attack.
/// </summary>
public class GoblinFlyToAttack : GoblinBaseState
{
    public override void Enter(Goblin goblin)
    {
        base.Enter(goblin);
        m_state = GoblinState.FLY_TO_ATTACK;
    }

    /// <summary>
    /// A part touched in flight is attacked; near the floor the goblin turns upright to land.
    /// </summary>
    public override void Update(Goblin goblin)
    {
        base.Update(goblin);
        if (goblin.needAttack)
        {
            goblin.ChangeState(GoblinState.ATTACK);
            return;
        }
        if (goblin.DistanceToFloor() < 0.3f)
        {
            goblin.ChangeState(GoblinState.CHANGE_ANGLE);
        }
    }
}
