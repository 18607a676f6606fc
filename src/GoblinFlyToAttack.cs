using UnityEngine;

/// <summary>
/// Goblin state: Flying from the cannon towards a part to attack.
/// </summary>
public class GoblinFlyToAttack : GoblinBaseState
{
}
