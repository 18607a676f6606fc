using System;
using UnityEngine;

/// <summary>
/// Keeps the saw-path nodes and builds the path segments between them.
/// </summary>
public class SawTilesManager
{
    public static SawTilesManager instance
    {
        get { throw new NotImplementedException("Issue 7"); }
    }

    public void AddPathNode(SawPathNodePlacer node)
    {
        throw new NotImplementedException("Issue 7");
    }

    public void RemovePathNode(SawPathNodePlacer node)
    {
        throw new NotImplementedException("Issue 7");
    }

    public void ContinuePath(bool canBePlaced)
    {
        throw new NotImplementedException("Issue 7");
    }

    public bool CheckNodeOnDuplicate()
    {
        throw new NotImplementedException("Issue 7");
    }

    public void RemoveIdFromAllNodes(int id)
    {
        throw new NotImplementedException("Issue 7");
    }

    public void BuildSegment(SawPathNodePlacer node)
    {
        throw new NotImplementedException("Issue 7");
    }
}
