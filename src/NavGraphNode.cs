using UnityEngine;

/// <summary>
/// A node of the saw path graph: the id and the point of a placed saw-path node.
/// </summary>
public class NavGraphNode
{
    public int id;
    public Vector3 position;

    public NavGraphNode(int id, Vector3 position)
    {
        this.id = id;
        this.position = position;
    }
}
