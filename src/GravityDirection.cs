/// <summary>
/// The direction gravity pulls in.
/// </summary>
public enum GravityDirection
{
    DOWN,
    UP,
    LEFT,
    RIGHT
}
