using UnityEngine;

/// <summary>
/// Goblin state: Running along the floor towards the ragdoll.
/// </summary>
public class GoblinRun : GoblinBaseState
{
    public override void Enter(Goblin goblin)
    {
        base.Enter(goblin);
        m_state = GoblinState.RUN;
        goblin.SetAnim(m_state);
    }

    /// <summary>
    /// Gravity turning drops the goblin, a touched part is attacked, the jump timer or a saw
    /// underneath makes it jump. Otherwise it turns at walls and blocks and is pushed along its
    /// direction up to its top speed.
    /// </summary>
    public override void Update(Goblin goblin)
    {
        base.Update(goblin);
        if (m_isGravityChanged)
        {
            goblin.ChangeState(GoblinState.FALL_DOWN);
            return;
        }
        if (goblin.needAttack)
        {
            goblin.ChangeState(GoblinState.ATTACK);
            return;
        }
        if (goblin.needJump || goblin.IsSawUnderGoblin())
        {
            goblin.ChangeState(GoblinState.JUMP);
            return;
        }
        goblin.CheckCollisionWithWall();
        if (Vector2.Dot(goblin.GetComponent<Rigidbody2D>().velocity, goblin.direction) < goblin.maxSpeed)
        {
            goblin.SetForce(goblin.direction * goblin.speedOnFloor);
        }
    }
}
