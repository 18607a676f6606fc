using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the saw-path nodes and builds the path segments between them. Lives on the scene's
/// Managers. The newest node is the one being dragged: over another node, that node's label shows
/// its id too, and placed there it is a duplicate.
/// </summary>
public class SawTilesManager : MonoBehaviour
{
    public static SawTilesManager instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// The placed nodes in the order their segments were built; a saw follows them.
    /// </summary>
    public List<NavGraphNode> path
    {
        get { return m_path; }
    }

    private static SawTilesManager m_instance = null;
    private List<SawPathNodePlacer> m_nodes = new List<SawPathNodePlacer>();
    private List<NavGraphNode> m_path = new List<NavGraphNode>();

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// The id a new node takes: one past the highest of the nodes there are.
    /// </summary>
    public int NextId()
    {
        int id = 0;
        m_nodes.ForEach(x => id = Mathf.Max(id, x.id));
        return id + 1;
    }

    public void AddPathNode(SawPathNodePlacer node)
    {
        m_nodes.Add(node);
    }

    /// <summary>
    /// A removed node leaves the path too.
    /// </summary>
    public void RemovePathNode(SawPathNodePlacer node)
    {
        m_nodes.Remove(node);
        m_path.RemoveAll(x => x.id == node.id);
    }

    public void ContinuePath(bool canBePlaced)
    {
        m_nodes.ForEach(x => x.ClearIds());
        SawPathNodePlacer under = NodeUnderNewest();
        if (canBePlaced && under != null)
        {
            under.AddId(m_nodes[m_nodes.Count - 1].id);
        }
    }

    public bool CheckNodeOnDuplicate()
    {
        return NodeUnderNewest() != null;
    }

    public void RemoveIdFromAllNodes(int id)
    {
        m_nodes.ForEach(x => x.RemoveId(id));
    }

    /// <summary>
    /// The placed node ends the path's next segment; its drag image is hidden.
    /// </summary>
    public void BuildSegment(SawPathNodePlacer node)
    {
        node.HideFakeImg();
        m_path.Add(new NavGraphNode(node.id, node.transform.position));
    }

    private SawPathNodePlacer NodeUnderNewest()
    {
        SawPathNodePlacer newest = m_nodes[m_nodes.Count - 1];
        return m_nodes.Find(x => x != newest && x.transform.position == newest.transform.position);
    }
}
