using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the small parts in the loaded scene: a weapon's rune, the grid's cut rects, the skin, the
/// ragdoll's head and number, the voodoo sound, the self-removing effects and the outline.
/// </summary>
public static class PartsRun
{
    public static void Run()
    {
        RuneIcon icon = PlaceRuneIcon();
        BaseWeapon weapon = icon.GetComponentInParent<BaseWeapon>();
        Host.Step();
        icon.SelectRune(weapon, 2);
        icon.SelectRune(weapon, 3);
        Host.Step();
        Console.WriteLine("Rune " + icon.GetId() + " on the weapon: max ammo " + weapon.m_maxAmmo + ", runes on the icon " + icon.transform.childCount + ", icon angle " + icon.transform.eulerAngles.z);

        GUIManager.instance.ShowGrid();
        Host.Step();
        Material grid = GUIManager.instance.transform.Find("normal_grid/grid").GetComponent<Image>().material;
        Console.WriteLine("Grid cut floats: " + grid.GetInt("_countAreaVal"));

        GUIManager.instance.CreateIconHead();
        Sprite head = GUIManager.instance.transform.Find("icon_part(Clone)/part").GetComponent<Image>().sprite;
        Console.WriteLine("Skin " + SkinManager.instance.skin.type + ", head icon from the skin: " + (head == SkinManager.instance.skin.GetSprite(1, 0)));

        RagdollHead ragdollHead = UnityEngine.Object.FindObjectOfType<RagdollHead>();
        ragdollHead.SetNextIdleId();
        RagdollNumber number = UnityEngine.Object.FindObjectOfType<RagdollNumber>();
        number.UpdateNumber(7);
        Console.WriteLine("Head idle " + ragdollHead.state + ", ragdoll number " + number.GetComponent<TextMesh>().text);

        VodooEffect vodoo = UnityEngine.Object.FindObjectOfType<VodooEffect>();
        vodoo.On();
        vodoo.Off();
        Console.WriteLine("Voodoo sounds played: " + vodoo.GetComponent<AudioSource>().played.Count);

        GameObject[] effects = SpawnEffects();
        Host.Step(0.1f);
        Host.Steps(20, 0.1f);
        Console.WriteLine("Effects left after 2 s: " + Array.FindAll(effects, e => e).Length + ", outline left: " + (bool)GameObject.Find("Outline"));
    }

    /// <summary>
    /// A revolver on the wall, turned a quarter round, with its rune icon; rune n of the fifteen
    /// adds n ammo.
    /// </summary>
    public static RuneIcon PlaceRuneIcon()
    {
        GameObject prefab = Weapons.Revolver();
        prefab.transform.eulerAngles = new Vector3(0f, 0f, 90f);
        GameObject weapon = Weapons.Drop(prefab, new Vector3(-8.5f, -2f, 0f));
        GameObject iconObject = new GameObject("rune_icon", typeof(SpriteRenderer), typeof(RuneIcon));
        iconObject.transform.SetParent(weapon.transform, false);
        RuneIcon icon = iconObject.GetComponent<RuneIcon>();
        for (int i = 1; i <= 15; i++)
        {
            GameObject rune = GameObject.CreatePrefab("rune" + i);
            Host.SetField(rune.AddComponent<BaseIngameRune>(), "m_addAmmo", i);
            Host.SetField(icon, "rune" + i, rune);
        }
        return icon;
    }

    /// <summary>
    /// A shotgun sleeve, a particle puff playing once for 0.1 s and a detached audio source given 2 s.
    /// </summary>
    public static GameObject[] SpawnEffects()
    {
        GameObject sleeve = new GameObject("sleeve", typeof(SleevSelfdestroy));
        GameObject puff = new GameObject("puff", typeof(SelfDestroyParticleSystem));
        ParticleSystem particles = new GameObject("particle_system", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        particles.transform.SetParent(puff.transform, false);
        particles.loop = false;
        particles.duration = 0.1f;
        GameObject sound = new GameObject("sound", typeof(AudioSource), typeof(SelfDestroyAudioSource));
        sound.GetComponent<SelfDestroyAudioSource>().Init(2f);
        return new GameObject[] { sleeve, puff, sound };
    }
}
