using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weapon that moves along a path of saw-path nodes, spinning, with its own ring progressor.
/// In a round its body goes from node to node of the path at m_moveSpeed, on to the first again
/// after the last, while m_movingByGraph.
/// </summary>
public class MovableByPath : BaseWeapon
{
    protected Rigidbody2D m_rigidbody;
    protected float m_initRotation;
    protected Vector3 m_initPos;
    protected CircleProgressor m_progressor;
    protected bool m_updateAch149;
    protected bool m_movingByGraph;
    protected float m_rotationSpeed = -360f;
    [SerializeField]
    protected float m_moveSpeed = 2f;

    private int m_nextNode;

    /// <summary>
    /// A round starts toward the path's first node; with no path the weapon stays where it is.
    /// </summary>
    protected override void ResetForPlayMode()
    {
        m_nextNode = 0;
        m_movingByGraph = SawTilesManager.instance.path.Count > 0;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (Game.state != "play" || !m_movingByGraph)
            return;

        List<NavGraphNode> path = SawTilesManager.instance.path;
        Vector2 target = path[m_nextNode].position;
        Vector2 pos = Vector2.MoveTowards(m_rigidbody.position, target, m_moveSpeed * Time.fixedDeltaTime);
        m_rigidbody.MovePosition(pos);
        if (pos == target)
            m_nextNode = (m_nextNode + 1) % path.Count;
    }
}
