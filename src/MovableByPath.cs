using UnityEngine;

/// <summary>
/// A weapon that moves along a path of saw-path nodes, spinning, with its own ring progressor.
/// </summary>
public class MovableByPath : BaseWeapon
{
    protected Rigidbody2D m_rigidbody;
    protected float m_initRotation;
    protected Vector3 m_initPos;
    protected CircleProgressor m_progressor;
    protected bool m_updateAch149;
    protected bool m_movingByGraph;
    protected float m_rotationSpeed;
}
