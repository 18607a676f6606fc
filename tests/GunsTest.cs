/*
 * Exercises the ranged weapons (shotgun, sawgun, poison gun and the linked tesla pair) through
 * firing, damage, ammo, ejected objects and the reset when a round stops. The internal helpers are
 * shared with other test classes. Part and Hit look up a ragdoll part and its collider, Play loads
 * a scene with one weapon and starts the round, Stop ends the round and takes one step, and
 * Achievement pulls a typed achievement out of Game's private list. Damage is read from part
 * health, which starts at 100 in these tests.
 */
using System;
using UnityEngine;
using Xunit;

public class GunsTest
{
    internal static RagdollPart Part(RagdollPart.PartType type)
    {
        return Game.instance.GetRagdoll().GetPartByType((int)type);
    }

    internal static Collider2D Hit(RagdollPart.PartType type)
    {
        return Part(type).GetComponent<Collider2D>();
    }

    /// <summary>
    /// A fresh scene with the weapon made from its prefab dropped at x, y, and a round started.
    /// </summary>
    internal static GameObject Play(Func<GameObject> prefab, float x = -8.5f, float y = 2f)
    {
        GUIManager gui = Scene.Load();
        // prefab is a factory, so each call builds a fresh prefab object for Weapons.Drop to
        // place.
        GameObject weapon = Weapons.Drop(prefab(), new Vector3(x, y, 0f));
        gui.StartGame();
        return weapon;
    }

    internal static void Stop()
    {
        GUIManager.instance.GetIngameGUI().StopGame();
        // The extra step after StopGame lets objects destroyed by the reset actually disappear
        // before the caller checks them.
        Host.Step();
    }

    internal static T Achievement<T>() where T : BaseAchievement
    {
        // Array.Find returns null when no achievement of type T is present, and the cast then
        // yields null rather than throwing.
        return (T)Array.Find(Host.GetField<BaseAchievement[]>(Game.instance, "m_achievements"), a => a is T);
    }

    [Fact]
    public void J17_TheShotgunDamagesAtTheEndOfItsShotEjectsASleeveAndIsEmptyAtZero()
    {
        GameObject shotgun = Play(Weapons.Shotgun);
        Transform clip = shotgun.transform.Find("shotgun_animation");
        shotgun.GetComponent<Shotgun>().m_ammo = 1;

        // The first step starts the firing animation, but health is still 100. Damage lands only
        // when AttackEnd marks the end of the shot.
        Host.Step();
        Assert.True(clip.GetComponent<Animator>().GetBool("attack"));
        Assert.Equal(100f, Part(RagdollPart.PartType.Head).health);
        clip.GetComponent<AttackEnded>().AttackEnd();
        Host.Step();
        // One shot takes the head from 100 to 90, and the progressor falls to the one remaining
        // round minus one, which is 0.
        Assert.Equal(90f, Part(RagdollPart.PartType.Head).health);
        Assert.Equal(0, clip.Find("progressor").GetComponent<SimpleProgressor>().m_currVal);
        GameObject sleeve = GameObject.Find("sleeve(Clone)");
        GameObject muzzle = GameObject.Find("shoot(Clone)");
        Assert.True(sleeve.GetComponent<Rigidbody2D>().angularVelocity >= 500f);

        // The muzzle effect goes when it has played; the sleeve when it has faded.
        Host.Steps(10, 0.1f);
        // Destroyed Unity objects compare false, so these checks show the muzzle effect and the
        // sleeve were destroyed within ten steps of 0.1.
        Assert.False(muzzle);
        Assert.False(sleeve);
        Assert.Equal(1f, Achievement<Achievement73>().progress);
        Assert.Contains("empty", clip.GetComponent<Animator>().triggerHistory);
        Assert.Equal(8, shotgun.GetComponent<Shotgun>().GetState());
        // Health is still 90, so the empty shotgun fired no second shot during those steps.
        Assert.Equal(90f, Part(RagdollPart.PartType.Head).health);
    }

    [Fact]
    public void AtMostFiftySleevesStayTheOldestGoesFirst()
    {
        GameObject shotgun = Play(Weapons.Shotgun);
        // Sixty rounds leave enough ammo for 51 shots without the gun running dry.
        shotgun.GetComponent<Shotgun>().m_ammo = 60;
        Host.Step();
        GameObject first = null;
        for (int i = 0; i < 51; i++)
        {
            shotgun.transform.Find("shotgun_animation").GetComponent<AttackEnded>().AttackEnd();
            // The very short step keeps sleeves from fading, so only the cap removes them. The
            // first sleeve found is remembered to check that it is the one dropped.
            Host.Step(0.001f);
            first = first ?? GameObject.Find("sleeve(Clone)");
        }
        // After 51 ejections, the cap of 50 has removed exactly one sleeve: the first.
        Assert.Equal(50, UnityEngine.Object.FindObjectsOfType<Sleeve>().Length);
        Assert.False(first);

        Stop();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Sleeve>());
        Assert.False(GameObject.Find("shoot(Clone)"));
    }

    [Fact]
    public void J18_TheSawgunThrowsAShurikenWhoseHitDamagesAThirdOnAPinnedPart()
    {
        GameObject sawgun = Play(Weapons.Sawgun);
        Transform clip = sawgun.transform.Find("suriken_animation");
        Host.Step();
        Assert.Contains("attack", clip.GetComponent<Animator>().triggerHistory);
        clip.GetComponent<AttackEnded>().AttackEnd();
        Host.Step();
        GameObject suriken = GameObject.Find("suriken");
        // After one throw the sawgun holds 4 shurikens, and the shuriken flies to the right, away
        // from the left wall it hangs on.
        Assert.Equal(4, sawgun.GetComponent<Sawgun>().m_ammo);
        Assert.True(suriken.GetComponent<Rigidbody2D>().velocity.x > 0f);

        suriken.SendMessage("OnCollisionEnter2D", new Collision2D(Hit(RagdollPart.PartType.Head)));
        Assert.Equal(90f, Part(RagdollPart.PartType.Head).health);
        // A hit on a free head deals 10 (100 to 90) and gives no ammo back.
        Assert.Equal(4, sawgun.GetComponent<Sawgun>().m_ammo);
        Part(RagdollPart.PartType.Neck).connectedToWallByWeb = true;
        suriken.SendMessage("OnCollisionEnter2D", new Collision2D(Hit(RagdollPart.PartType.Neck)));
        // With the neck pinned to a wall by web, the same hit deals a third: 100 - 10/3, about
        // 96.667, checked to three places.
        Assert.Equal(100f - 10f / 3f, Part(RagdollPart.PartType.Neck).health, 3);

        Stop();
        // Ending the round destroys the flying shuriken.
        Assert.False(suriken);
    }

    [Fact]
    public void J19_ThePoisonGunsBulletDamagesTheLastOneHidesTheGunAndBuildingClearsThem()
    {
        GameObject poison = Play(Weapons.Poison);
        Transform move = poison.transform.Find("move");
        Host.Step();
        Assert.Contains("need_attack", move.GetComponent<Animator>().triggerHistory);
        // Attack is the animation's firing marker. Calling it directly spawns the acid bullet
        // without waiting for the clip.
        move.GetComponent<AcidAttackTriger>().Attack();
        Host.Step();
        GameObject acid = GameObject.Find("acid");
        Assert.True(acid.GetComponent<Rigidbody2D>().velocity.x > 0f);
        Assert.Equal(4, poison.GetComponent<Poison>().m_ammo);
        // The ammo count and the progressor's current value both read 4 after one shot.
        Assert.Equal(4, move.Find("progressor").GetComponent<SimpleProgressor>().m_currVal);

        acid.SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.Head));
        Host.Step();
        Assert.Equal(90f, Part(RagdollPart.PartType.Head).health);
        // The acid deals 10 and is destroyed on its first hit.
        Assert.False(acid);

        poison.GetComponent<Poison>().m_ammo = 1;
        move.GetComponent<AcidAttackTriger>().Attack();
        Host.Step();
        move.GetComponent<AttackEnded>().AttackEnd();
        Host.Step();
        // With one round left, firing it and ending the attack animation leaves the gun in state
        // 8, with its progressor at 0.
        Assert.Equal(8, poison.GetComponent<Poison>().GetState());
        Assert.Equal(0, move.Find("progressor").GetComponent<SimpleProgressor>().m_currVal);

        // A marker that comes while the gun is hidden spawns nothing in building.
        move.GetComponent<AcidAttackTriger>().Attack();
        Stop();
        Assert.Null(GameObject.Find("acid"));
        // Building resets the progressor so that its maximum reads 1.
        Assert.Equal(1, move.Find("progressor").GetComponent<SimpleProgressor>().m_maxVal);
    }

    [Fact]
    public void J20_ALinkedTeslaPairDrawsItsRayInBuildingAndShootsAPartInItInPlay()
    {
        GUIManager gui = Scene.Load();
        // DropTesla places two linked coils, one on each wall at y 1. connectedLightning gives
        // each coil its twin.
        Tesla main = Weapons.DropTesla(Weapons.Tesla(), new Vector3(-8.5f, 1f, 0f), new Vector3(8.5f, 1f, 0f));
        Tesla other = main.connectedLightning.GetComponent<Tesla>();
        Transform ray = main.transform.Find("ray");
        Host.Step();
        Assert.False(other.transform.Find("ray").gameObject.activeSelf);
        // Only the main coil draws the building-mode ray. Its far vertex is at x 17, the span from
        // -8.5 to 8.5, and its trigger box is centred halfway along at 8.5.
        Assert.Equal(17f, ray.GetComponent<MeshFilter>().mesh.vertices[2].x, 3);
        Assert.Equal(8.5f, ray.GetComponent<BoxCollider2D>().offset.x, 3);

        // Not in building mode, only in play.
        LineRenderer lighting = main.GetComponentInChildren<LineRenderer>();
        ray.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        Assert.False(lighting.enabled);
        gui.StartGame();
        Host.Step();
        // Starting the round empties the ray mesh. The ray stays hidden while the pair shoots.
        Assert.Empty(ray.GetComponent<MeshFilter>().mesh.vertices);
        ray.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        Assert.True(lighting.enabled);
        // A part staying in the ray switches on a lightning line of 9 points and starts the twin's
        // rotation animation.
        Assert.Equal(9, lighting.positionCount);
        Assert.True(other.transform.Find("tesla_animation/rotation/rotation").GetComponent<Animator>().GetBool("working"));
        main.SetCurrAmmo(3);
        Host.Steps(2);
        // Ammo set on the main coil shows on the twin's progressor two steps later, so the pair
        // shares one ammo count.
        Assert.Equal(3, other.transform.Find("tesla_animation/progressor").GetComponent<SimpleProgressor>().m_currVal);

        // The lightning goes out without a part in the ray.
        Host.Steps(3, 0.1f);
        Assert.False(lighting.enabled);
        Stop();
        Assert.False(main.transform.Find("tesla_animation/rotation/rotation").GetComponent<Animator>().GetBool("working"));
        // Stopping the round halts the rotation and rebuilds the four-vertex ray mesh for
        // building.
        Assert.Equal(4, ray.GetComponent<MeshFilter>().mesh.vertices.Length);
    }

    [Fact]
    public void SellingOneTeslaCoilRemovesItsTwin()
    {
        Scene.Load();
        PlacementGrid grid = Game.instance.placementGrid;
        GameObject prefab = Weapons.Tesla();
        // The price is set on the prefab before dropping, so both coils take it: 40 each, 80 for
        // the pair, which the added euros cover.
        Host.SetField(prefab.GetComponent<GridElement>(), "m_price", 40);
        PlayerMoney.AddEuros(80);
        int euros = PlayerMoney.GetEuros();
        Tesla main = Weapons.DropTesla(prefab, new Vector3(-8.5f, 1f, 0f), new Vector3(8.5f, 1f, 0f));
        Assert.Equal(euros - 80, PlayerMoney.GetEuros());
        grid.SelectObject(main.connectedLightning);
        // The twin is selected rather than the main coil. Selling it must still remove both coils
        // and refund the whole 80.
        grid.TrySellSelectedWeapon();
        Host.Step();
        Assert.True(main == null);
        Assert.Equal(euros, PlayerMoney.GetEuros());
        Assert.Empty(grid.GetPlacedObjects());
    }

    [Fact]
    public void ATeslaPairHurtsAPartInItsRaySpendsTheSharedAmmoReloadsAndStopsWhenEmpty()
    {
        GUIManager gui = Scene.Load();
        Tesla main = Weapons.DropTesla(Weapons.Tesla(), new Vector3(-8.5f, 1f, 0f), new Vector3(8.5f, 1f, 0f));
        gui.StartGame();
        Host.Step();
        main.SetCurrAmmo(3);
        // Each Stay call sends one trigger contact and then advances a quarter second. Four calls
        // make one second.
        void Stay(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                main.transform.Find("ray").SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
                Host.Step(0.25f);
            }
        }

        // One hit a second, the reload.
        Stay(4);
        // After one second the breast takes one hit of 10, and ammo drops from 3 to 2.
        Assert.Equal(90f, Part(RagdollPart.PartType.Breast).health);
        Assert.Equal(2, main.connectedLightning.GetComponent<Tesla>().m_ammo);
        Stay(8);
        Assert.Equal(70f, Part(RagdollPart.PartType.Breast).health);
        Assert.Equal(0, main.connectedLightning.GetComponent<Tesla>().m_ammo);
        // Eight more calls are two more seconds: two more hits (90 to 70) spend the last two
        // rounds, and the empty pair goes to state 8.
        Assert.Equal(8, main.GetState());
    }
}
