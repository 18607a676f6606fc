/*
 * Base for goblin states. It keeps the state's enum value and, between Enter and Exit, listens to
 * GravityManager's gravity change event. Any change in that window sets m_isGravityChanged for
 * subclasses to act on.
 */
using UnityEngine;

public class GoblinBaseState
{
    protected GoblinState m_state;
    public GoblinState state { get { return m_state; } }

    protected bool m_isGravityChanged = false;

    public GoblinBaseState()
    {

    }

    public virtual void Enter(Goblin goblin)
    {
        GravityManager.instance.OnGravityChangeEvent += OnGravityChanged;
    }

    public virtual void Update(Goblin goblin)
    {
        
    }

    /// <summary>
    /// Exit has to run before a state is dropped, or the event keeps a handler on the old object;
    /// Goblin.ChangeState does this.
    /// </summary>
    public virtual void Exit(Goblin goblin)
    {
        GravityManager.instance.OnGravityChangeEvent -= OnGravityChanged;
    }

    private void OnGravityChanged(GravityDirection newGravity, GravityDirection oldGravity)
    {
        m_isGravityChanged = true;
    }
}
