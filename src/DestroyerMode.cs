using System;

/// <summary>
/// The destroy (desert) mode's rules: which weapons it closes.
/// </summary>
public static class DestroyerMode
{
    public static bool IsWeaponClosed(int id)
    {
        throw new NotImplementedException("Issue 4");
    }
}
