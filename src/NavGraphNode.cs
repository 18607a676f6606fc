/// <summary>
/// A node of the saw path graph, held by a SawPathNodePlacer.
/// </summary>
public class NavGraphNode
{
}
