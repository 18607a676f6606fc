using UnityEngine;

/// <summary>
/// Goblin state: Running along the floor towards the ragdoll.
/// </summary>
public class GoblinRun : GoblinBaseState
{
}
