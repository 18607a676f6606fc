using UnityEngine;

/// <summary>
/// An achievement: its progress towards its maximum and whether it is completed. Subclasses set
/// the values in Init and Update; the base ones leave them as they are.
/// </summary>
public class BaseAchievement
{
    protected float m_curProgress = 0f;
    protected float m_maxProgress = 0f;
    protected bool m_completed = false;

    public float progress
    {
        get { return m_curProgress; }
    }

    public float maximum
    {
        get { return m_maxProgress; }
    }

    public bool completed
    {
        get { return m_completed; }
    }

    public virtual void Init()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnWeaponAttack(int type, GameObject weapon)
    {
    }
}
