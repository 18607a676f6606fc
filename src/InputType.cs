/// <summary>
/// The device the player last used.
/// </summary>
public enum InputType
{
    MOUSE,
    TOUCH,
    GAMEPAD
}
