using UnityEngine;

/// <summary>
/// Goblin state: Jumping off the floor towards the ragdoll.
/// </summary>
public class GoblinJump : GoblinBaseState
{
    /// <summary>
    /// The jump vector is taken in the goblin's own space, so it points forward and away from the
    /// floor whichever way the goblin faces. No trail is drawn during the jump.
    /// </summary>
    public override void Enter(Goblin goblin)
    {
        base.Enter(goblin);
        m_state = GoblinState.JUMP;
        goblin.needJump = false;
        goblin.SetAnim(m_state);
        goblin.SwapTrailsBegin();
        goblin.SetForce(goblin.transform.TransformVector(goblin.jumpVector) * goblin.jumpForce);
    }

    /// <summary>
    /// A part touched in the jump is attacked; past the top of the jump, or when gravity turns,
    /// the goblin falls.
    /// </summary>
    public override void Update(Goblin goblin)
    {
        base.Update(goblin);
        if (goblin.needAttack)
        {
            goblin.ChangeState(GoblinState.ATTACK);
            return;
        }
        if (m_isGravityChanged || Vector2.Dot(goblin.GetComponent<Rigidbody2D>().velocity, Physics2D.gravity) > 0f)
        {
            goblin.ChangeState(GoblinState.FALL_DOWN);
        }
    }

    public override void Exit(Goblin goblin)
    {
        base.Exit(goblin);
        goblin.SwapTrailsEnd();
    }
}
