/*
 * Tests that RuneIcon.SelectRune replaces a weapon's rune and applies or removes its effects. Rune
 * ids change max ammo or the colour of a progressor ring. The icon stays upright, keeps at most
 * one rune child and clamps out-of-range ids.
 */
using UnityEngine;
using Xunit;

public class RuneTest
{
    [Fact]
    public void SelectRuneSwapsTheWeaponsRuneAndTheIconStaysUpright()
    {
        Scene.Load();
        RuneIcon icon = PartsRun.PlaceRuneIcon();
        BaseWeapon weapon = icon.GetComponentInParent<BaseWeapon>();
        Host.Step();
        // In building the rune icon's sprite starts disabled.
        Assert.False(icon.GetComponent<SpriteRenderer>().enabled);

        icon.SelectRune(weapon, 2);
        icon.SelectRune(weapon, 3);
        Host.Step();
        // Selecting rune 3 after rune 2 replaces it: only one rune child remains. Rune 3 gives a
        // max ammo of 6.
        Assert.Equal(6, weapon.m_maxAmmo);
        Assert.Equal(1, icon.transform.childCount);
        Assert.Equal(icon.transform.position, icon.transform.GetChild(0).position);
        // The rune child sits exactly on the icon, and the icon keeps a z rotation of 0.
        Assert.Equal(0f, icon.transform.eulerAngles.z, 3);

        // Out of range: the id is clamped to 15, no rune matches 20, so the old one is only removed.
        icon.SelectRune(weapon, 20);
        Host.Step();
        Assert.Equal(15, icon.GetId());
        // With no rune applied, max ammo is back to 3.
        Assert.Equal(3, weapon.m_maxAmmo);
        Assert.Equal(0, icon.transform.childCount);
    }

    [Fact]
    public void ARuneRecoloursARingAndItsRemovalKeepsTheAmmoWithinTheMaximum()
    {
        GUIManager gui = Scene.Load();
        RuneIcon icon = PartsRun.PlaceRuneIcon();
        BaseWeapon trap = Weapons.Drop(Weapons.Trap(), new Vector3(0f, -4.5f, 0f)).GetComponent<BaseWeapon>();
        SpriteRenderer ring = trap.transform.Find("progressor/bar").GetComponent<SpriteRenderer>();
        // Rune 6 colours the trap's progressor ring SimpleProgressor.myRed.
        icon.SelectRune(trap, 6);
        Assert.Equal(SimpleProgressor.myRed, ring.color);
        gui.StartGame();
        // A full round (start, then GunsTest.Stop) runs before the rune is swapped. So the swap
        // happens on a weapon that has been through a round reset.
        GunsTest.Stop();

        icon.SelectRune(trap, 0);
        Assert.Equal(SimpleProgressor.myGreen, ring.color);
        // Rune 0 turns the ring back to myGreen, and the trap's ammo reads 10 after the change.
        Assert.Equal(10, trap.m_ammo);
    }
}
