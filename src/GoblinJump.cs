using UnityEngine;

/// <summary>
/// Goblin state: Jumping off the floor towards the ragdoll.
/// </summary>
public class GoblinJump : GoblinBaseState
{
}
