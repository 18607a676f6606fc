/// <summary>
/// Languages of the localised strings. NULL stands for the current language.
/// </summary>
public enum Language
{
    NULL,
    ENGLISH,
    RUSSIAN
}
