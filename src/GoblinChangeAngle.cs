/*
 * Rotates a goblin until its down matches gravity and then lands it. Each Update checks, in order:
 * a gravity change, landing once aligned and near the floor, a pending jump, rotation, a pending
 * attack, a wall turn with a half-speed push, and a saw under the goblin. Landing calls
 * Goblin.SetOnFloor, which switches to RUN.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoblinChangeAngle : GoblinBaseState
{
    private bool m_needUpdateAngle = false;
    /// <summary>
    /// Set once the goblin is within 5° of gravity; from then on UpdateAngle stops rotating and
    /// only landing is awaited.
    /// </summary>
    private bool m_canSetOnFloor = false;
    private List<RaycastHit2D> m_hits;

    public GoblinChangeAngle()
    {

    }

    public override void Enter(Goblin goblin)
    {
        base.Enter(goblin);
        m_state = GoblinState.CHANGE_ANGLE;
    }

    /// <summary>
    /// Order matters. Gravity change comes first, then landing once aligned, then jump or attack.
    /// </summary>
    public override void Update(Goblin goblin)
    {
        base.Update(goblin);
        // A gravity change while in this state restarts the fall, so alignment begins again
        // against the new gravity.
        if (m_isGravityChanged)
        {
            goblin.ChangeState(GoblinState.FALL_DOWN);
            return;
        }
        if (goblin.DistanceToFloor() < 0.3f && m_canSetOnFloor)
        {
            goblin.SetOnFloor();
            return;
        }
        if(goblin.needJump)
        {
            goblin.ChangeState(GoblinState.JUMP);
            return;
        }
        UpdateAngle(goblin);
        if (goblin.needAttack)
        {
            goblin.ChangeState(GoblinState.ATTACK);
            return;
        }


        goblin.CheckCollisionWithWall();

        // The returned value drives a push at half of speedOnFloor along the direction set by the
        // wall turn, which is 0 while frozen.
        bool hitBlock = goblin.CheckCollisionWithWall();
        if (hitBlock)
        {
            Vector2 vec = goblin.direction * goblin.speedOnFloor;
            goblin.SetForce(vec / 2f);
        }


        //skip goblin when under goblins lays circular saw
        if (goblin.IsSawUnderGoblin())
        {
            goblin.ChangeState(GoblinState.JUMP);
            return;
        }
    }

    public override void Exit(Goblin goblin)
    {
        base.Exit(goblin);
    }

    /// <summary>
    /// Each call tilts transform.right a step from facing toward facing + up, a vector 0.2 times as
    /// long as facing - goblinDown. With facing (1, 0) and up (0, 1), the step is (0.2, 0.2),
    /// giving a new right along (1.2, 0.2).
    /// </summary>
    private void UpdateAngle(Goblin goblin)
    {
        if(m_canSetOnFloor)
        {
            return;
        }
        Vector3 down = Physics2D.gravity.normalized;
        Vector3 facing = goblin.transform.right;
        facing *= goblin.transform.localScale.x;
        Vector3 goblinDown = -goblin.transform.up;
        Vector3 dir = Vector3.zero;

        // Sets the final facing for each gravity, flipped by the scale sign; with zero gravity dir
        // stays zero.
        if(down.y < 0)
        {
            dir = Vector3.right;
            dir.x *= goblin.transform.localScale.x;
        } else
        if (down.y > 0)
        {
            dir = new Vector3(-1, -0.01f);
            dir.x *= goblin.transform.localScale.x;
        }
        else
        if (down.x < 0)
        {
            dir = Vector3.down;
            dir.y *= goblin.transform.localScale.x;
        }
        else
        if (down.x > 0)
        {
            dir = Vector3.up;
            dir.y *= goblin.transform.localScale.x;
        }

        dir.Normalize();
        Debug.DrawLine(goblin.transform.position, goblin.transform.position + dir, Color.cyan);

        Debug.DrawLine(goblin.transform.position, goblin.transform.position + goblinDown, Color.blue);
        Debug.DrawLine(goblin.transform.position, goblin.transform.position + facing, Color.black);

        Vector3 direction = facing - goblinDown;
        

        Debug.DrawLine(goblin.transform.position + goblinDown, goblin.transform.position + goblinDown + direction, Color.red);
        float mag = direction.magnitude;
        direction = direction.normalized * (mag * 0.2f);
        Debug.DrawLine(goblin.transform.position + goblinDown, goblin.transform.position + goblinDown + direction);

        // Within 5° the goblin snaps to dir and rotation ends, so the next Update can land it.
        if (Vector3.Angle(down, -goblin.transform.up) <= 5f)
        {
            goblin.transform.right = dir.normalized * goblin.transform.localScale.x;
            m_canSetOnFloor = true;
            return;
        }

        // Adding and then subtracting the position leaves facing + direction, normalized and
        // flipped by the scale sign.
        goblin.transform.right = (goblin.transform.position + facing + direction - goblin.transform.position).normalized * goblin.transform.localScale.x;
    }
}
