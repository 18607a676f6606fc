/// <summary>
/// The interface sounds, played on the shared audio source.
/// </summary>
public static class UISounds
{
    public static void PlayGuiButton()
    {
        SoundManager.Play(SoundManager.sharedSource, "gui_button", 1f);
    }

    public static void PlayGuiCategory()
    {
        SoundManager.Play(SoundManager.sharedSource, "gui_category", 1f);
    }
}
