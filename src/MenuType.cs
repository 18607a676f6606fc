/// <summary>
/// The menu that controller input is driving.
/// </summary>
public enum MenuType
{
    INGAME,
    DAMAGE,
    UPGRADE,
    TUTORIAL,
    CLEAR_ZONE
}
