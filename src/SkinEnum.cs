/// <summary>
/// The ragdoll skins.
/// </summary>
public enum SkinEnum
{
    Default,
    Zombi
}
