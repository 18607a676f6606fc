/*
 * Tests drop creature weapons, namely the goblin cannon, a water pool with fish, and dragon fire
 * and frost, into a loaded scene, start a round and step the host frame by frame. They check
 * damage to ragdoll parts, reparenting of creatures onto the parts they grab, the per-part and
 * per-pool counters, achievement progress, and cleanup when the round stops. Contacts are made by
 * sending OnTriggerEnter2D with a part's collider directly, so each hit lands on a known frame.
 * The frame counts passed to Host.Steps set the timing that every later assertion depends on.
 */
using System;
using UnityEngine;
using Xunit;

public class CreaturesTest
{
    /// <summary>
    /// Internal so that other test classes can reuse it; the enum is cast to int because
    /// GetPartByType takes an int.
    /// </summary>
    internal static RagdollPart Part(RagdollPart.PartType type)
    {
        return Game.instance.GetRagdoll().GetPartByType((int)type);
    }

    /// <summary>
    /// Reads the game's private achievement array through Host.GetField and returns the progress of
    /// the first entry of type T; if there is no such entry, Find returns null and the property
    /// access throws.
    /// </summary>
    internal static float Progress<T>() where T : BaseAchievement
    {
        return Array.Find(Host.GetField<BaseAchievement[]>(Game.instance, "m_achievements"), a => a is T).progress;
    }

    /// <summary>A pool on the floor, its water from (-2, -3) to (2, -5), in a round.</summary>
    private static GameObject PoolInARound()
    {
        GUIManager gui = Scene.Load();
        // One step runs between dropping the pool and starting the round, so the pool has run a
        // frame before the round starts.
        GameObject pool = Weapons.Drop(Weapons.WaterPool(), new Vector3(-2f, -3f, 0f));
        Host.Step();
        gui.StartGame();
        return pool;
    }

    [Fact]
    public void J28_AGoblinFromTheCannonBitesThePartItTouchesThenDisappears()
    {
        GUIManager gui = Scene.Load();
        GameObject cannon = Weapons.Drop(Weapons.GoblinCannon(), new Vector3(-6f, -4.5f, 0f));
        gui.StartGame();
        Host.Steps(2);
        Goblin goblin = UnityEngine.Object.FindObjectOfType<Goblin>();
        // After two frames the cannon has fired once, leaving 2 ammo, and its goblin is moving in
        // the positive x direction.
        Assert.Equal(2, cannon.GetComponent<BaseWeapon>().m_ammo);
        Assert.True(goblin.GetComponent<Rigidbody2D>().velocity.x > 0f);

        RagdollPart leg = Part(RagdollPart.PartType.R_LEG_03);
        // Touching the leg puts the goblin into its attack and parents it to the leg, the leg's
        // goblin count becomes 1 and achievement 165 progress becomes 1.
        goblin.SendMessage("OnTriggerEnter2D", leg.GetComponent<Collider2D>());
        Host.Step();
        Assert.True(goblin.IsInAttack());
        Assert.Equal(leg.transform, goblin.transform.parent);
        Assert.Equal(1, leg.goblins);
        Assert.Equal(1f, Progress<Achievement165>());

        goblin.transform.Find("goblin_animation").GetComponent<GoblinAttackEvent>().Attack();
        // Calling the animation event directly lands one bite: the leg goes from 100 to 90 and
        // records the goblin's damage type.
        Assert.Equal(90f, leg.health);
        Assert.Equal(ATT.ARROW_GOBLIN, leg.lastDamageType);

        Host.Steps(90);
        // The comparison with null uses Unity's equality, which is true for a destroyed object;
        // once the goblin is removed, the leg count and the progress both drop back to 0.
        Assert.True(goblin == null);
        Assert.Equal(0, leg.goblins);
        Assert.Equal(0f, Progress<Achievement165>());
    }

    [Fact]
    public void StoppingTheRoundRemovesTheGoblinsAndTheirCount()
    {
        GUIManager gui = Scene.Load();
        Weapons.Drop(Weapons.GoblinCannon(), new Vector3(-6f, -4.5f, 0f));
        gui.StartGame();
        // 122 frames are enough for two goblins to be fired, as the length check at the end
        // confirms.
        Host.Steps(122);
        Goblin[] goblins = UnityEngine.Object.FindObjectsOfType<Goblin>();
        goblins[0].SendMessage("OnTriggerEnter2D", Part(RagdollPart.PartType.Head).GetComponent<Collider2D>());
        Host.Step();
        Assert.Equal(1f, Progress<Achievement165>());

        gui.GetIngameGUI().StopGame();
        Host.Step();
        Assert.Equal(0f, Progress<Achievement165>());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Goblin>());
        // The array still holds 2 entries because it keeps the references taken before the round
        // stopped.
        Assert.Equal(2, goblins.Length);
    }

    [Fact]
    public void J29_AFishChasesAPartInTheWaterLatchesOnAndBitesWhileItHasAmmo()
    {
        GameObject pool = PoolInARound();
        Fish fish = pool.GetComponentInChildren<Fish>();
        RagdollPart leg = Part(RagdollPart.PartType.R_LEG_03);
        // The leg is placed at (0, -4), inside the water's x span of -2 to 2 and its y span of -3
        // to -5.
        leg.transform.position = new Vector3(0f, -4f, 0f);
        pool.SendMessage("OnTriggerEnter2D", leg.GetComponent<Collider2D>());
        float distance = Vector3.Distance(fish.transform.position, leg.transform.position);
        Host.Steps(60);
        // After 60 frames the fish must be more than 0.5 units closer to the leg than when it
        // started.
        Assert.True(Vector3.Distance(fish.transform.position, leg.transform.position) < distance - 0.5f);

        fish.SendMessage("OnTriggerEnter2D", leg.GetComponent<Collider2D>());
        Assert.Equal(leg.transform, fish.transform.parent);
        Assert.Equal(1, pool.GetComponent<WaterPool>().fishOnRagdoll);
        Host.Steps(120);
        // Three ammo spent for 30 health lost, from 100 to 70, works out to 10 per bite; when the
        // ammo runs out the fish lets go and the pool's count returns to 0.
        Assert.Equal(70f, leg.health);
        Assert.Equal(0, fish.ammo);
        Assert.Equal(0, pool.GetComponent<WaterPool>().fishOnRagdoll);
        Assert.Equal(1f, Progress<Achievement199>());

        GUIManager.instance.GetIngameGUI().StopGame();
        // Stopping the round reparents the fish to the pool, and starting the next round refills
        // its ammo to 3.
        Assert.Equal(pool.transform, fish.transform.parent);
        GUIManager.instance.StartGame();
        Assert.Equal(3, fish.ammo);
    }

    [Fact]
    public void J30_TheDragonsFireOnTheWallBurnsAPartOncePerCooldownAndFades()
    {
        GUIManager gui = Scene.Load();
        GameObject dragon = Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FIRE), new Vector3(-8.5f, 0f, 0f));
        // The private particle timer is set to 12 through Host.SetField before the round, so the
        // breath's timing is fixed for the frame counts below.
        Host.SetField(dragon.GetComponent<Dragon>(), "m_particleTimeToOff", 12f);
        Transform breath = dragon.transform.Find("breath");
        Assert.False(breath.gameObject.activeSelf);
        gui.StartGame();
        Host.Step();
        Assert.Equal(90f, Part(RagdollPart.PartType.GUT_04).health);
        Assert.True(breath.gameObject.activeSelf);
        FireOnWall fire = UnityEngine.Object.FindObjectOfType<FireOnWall>();
        // On the first frame the breath is active, the gut part takes 10 damage and the fire lands
        // on the wall at x 9.
        Assert.Equal(9f, fire.transform.position.x, 3);

        RagdollPart head = Part(RagdollPart.PartType.Head);
        fire.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        // Two contacts in the same frame cost only 10 health, so the second one falls inside the
        // cooldown.
        fire.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        Assert.Equal(90f, head.health);
        Assert.Equal(ATT.DRAGON_FIRE, head.lastDamageType);
        Host.Steps(90);
        Assert.False(breath.gameObject.activeSelf);
        Assert.Equal(1f, Progress<Achievement193>());

        // After 240 more frames the cooldown has passed, and a new contact takes the head from 90
        // to 80.
        Host.Steps(240);
        fire.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        Assert.Equal(80f, head.health);
        Host.Steps(420);
        // The fire removes itself within 420 more frames.
        Assert.True(fire == null);
    }

    [Fact]
    public void AFishLetsGoOfAPartThatDiesOrLeavesThePool()
    {
        GameObject pool = PoolInARound();
        Fish[] fish = pool.GetComponentsInChildren<Fish>();
        RagdollPart dying = Part(RagdollPart.PartType.R_LEG_03);
        RagdollPart leaving = Part(RagdollPart.PartType.R_LEG_02);
        dying.transform.position = new Vector3(-1f, -4f, 0f);
        leaving.transform.position = new Vector3(1f, -4f, 0f);
        // Taking 95 leaves the leg 5 health, and the later check shows it has died by the end.
        dying.TakeDamage(95f, ATT.AXE);
        Host.Steps(10);
        fish[0].SendMessage("OnTriggerEnter2D", dying.GetComponent<Collider2D>());
        fish[1].SendMessage("OnTriggerEnter2D", leaving.GetComponent<Collider2D>());
        // Moving the leg to x 3 takes it past the water's right edge at x 2 while a fish holds it.
        leaving.transform.position = new Vector3(3f, -4f, 0f);
        Host.Steps(30);

        Assert.True(dying.isDead);
        Assert.Equal(pool.transform, fish[0].transform.parent);
        Assert.Equal(pool.transform, fish[1].transform.parent);
        Assert.Equal(100f, leaving.health);
        Assert.Equal(0, pool.GetComponent<WaterPool>().fishOnRagdoll);
        // Both fish go back to the pool, the leg that left was never bitten, and the pool's
        // counter and black list are both empty.
        Assert.Empty(pool.GetComponent<WaterPool>().blackList);
    }

    [Fact]
    public void FireOnTheWallGoesAtItsLastHitAndFadesWhenTheRoundStops()
    {
        GUIManager gui = Scene.Load();
        GameObject dragon = Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FIRE), new Vector3(-8.5f, 0f, 0f));
        // With the private ammo count set to 1, 125 frames leave two fires on the wall.
        Host.SetField(dragon.GetComponent<Dragon>(), "m_particleAmmoCount", 1);
        gui.StartGame();
        Host.Steps(125);
        FireOnWall[] fires = UnityEngine.Object.FindObjectsOfType<FireOnWall>();
        Assert.Equal(2, fires.Length);

        fires[0].SendMessage("OnTriggerEnter2D", Part(RagdollPart.PartType.Head).GetComponent<Collider2D>());
        Host.Step();
        // A fire that is touched removes itself by the next frame.
        Assert.True(fires[0] == null);
        gui.GetIngameGUI().StopGame();
        // Stopping the round starts the remaining fire fading; it is gone within 20 frames and the
        // breath is switched off.
        Assert.True(fires[1].isFading);
        Host.Steps(20);
        Assert.True(fires[1] == null);
        Assert.False(dragon.transform.Find("breath").gameObject.activeSelf);
    }

    [Fact]
    public void TheBreathLandsOnAWeaponOnTheWallAndEachFireFadesOnItsOwn()
    {
        GUIManager gui = Scene.Load();
        Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FIRE), new Vector3(-8.5f, 0f, 0f));
        Weapons.Drop(Weapons.Shotgun(), new Vector3(8.5f, 0f, 0f));
        gui.StartGame();
        Host.Step();
        // With a shotgun hanging at x 8.5, the fire lands at x 8 instead of the bare wall's x 9.
        Assert.Equal(8f, UnityEngine.Object.FindObjectOfType<FireOnWall>().transform.position.x, 3);

        gui.GetIngameGUI().StopGame();
        Host.Steps(20);
        gui.StartGame();
        Host.Step();
        Material fire = UnityEngine.Object.FindObjectOfType<FireOnWall>().GetComponentInChildren<ParticleSystemRenderer>().material;
        // A fire from the next round starts with full tint alpha, so the fading of the earlier
        // fire does not carry over to it.
        Assert.Equal(1f, fire.GetColor("_TintColor").a);
    }

    [Fact]
    public void J30_TheDragonsFrostDamagesSlowsAndShattersAfterItsHits()
    {
        GUIManager gui = Scene.Load();
        Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FROST), new Vector3(-8.5f, 0f, 0f));
        gui.StartGame();
        Host.Step();
        FrostOnWall frost = UnityEngine.Object.FindObjectOfType<FrostOnWall>();
        // The frost sets MaskManager.needMask to 1 once it appears.
        Assert.Equal(1, MaskManager.needMask);
        RagdollPart head = Part(RagdollPart.PartType.Head);
        Host.Step();
        frost.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        // A caught part gets a drag of 200.
        Assert.Equal(200f, head.rigidbody.drag);
        Host.Steps(20);
        // Two more contacts, 20 frames apart, make three hits in all: 30 damage from 100 to 70,
        // progress 3, and afterwards the frost is gone, the drag is back to 0 and ice shards are
        // spawned.
        for (int i = 0; i < 2; i++)
        {
            frost.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
            Host.Steps(20);
        }
        Assert.Equal(70f, head.health);
        Assert.True(frost == null);
        Assert.Equal(3f, Progress<Achievement194>());
        Assert.Equal(0f, head.rigidbody.drag);
        Assert.NotNull(GameObject.Find("ice_shards(Clone)"));

        // A part caught while a spike hides is let go when the hide animation removes the spike.
        gui.GetIngameGUI().StopGame();
        gui.StartGame();
        Host.Step();
        frost = UnityEngine.Object.FindObjectOfType<FrostOnWall>();
        // The part is still caught, with drag 200, after the hide starts; DestroySpike, called
        // directly here, is what brings the drag back to 0.
        frost.StartDisappear();
        Host.Step();
        frost.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        Assert.Equal(200f, head.rigidbody.drag);
        frost.DestroySpike();
        Assert.Equal(0f, head.rigidbody.drag);
    }
}
