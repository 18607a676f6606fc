using UnityEngine;

/// <summary>
/// Goblin state: Falling down after a jump or a gravity change.
/// </summary>
public class GoblinFallDown : GoblinBaseState
{
    public override void Enter(Goblin goblin)
    {
        base.Enter(goblin);
        m_state = GoblinState.FALL_DOWN;
        goblin.SetAnim(m_state);
    }

    /// <summary>
    /// A part touched in the fall is attacked; near the floor, wherever gravity now pulls, the
    /// goblin turns upright to land.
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
