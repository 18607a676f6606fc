using UnityEngine;

/// <summary>
/// Goblin state: Falling down after a jump or a gravity change.
/// </summary>
public class GoblinFallDown : GoblinBaseState
{
}
