/*
 * Tests deal damage to ragdoll parts, directly and through dropped weapons, in a loaded scene.
 * They check health, the recorded damage type, death, the combo and total texts, per-weapon
 * totals, the fatality state, weapon targeting and reloading, and how an upgrade level scales
 * ammo.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DamageTest
{
    private static RagdollPart Part(RagdollPart.PartType type)
    {
        return Game.instance.GetRagdoll().GetPartByType((int)type);
    }

    [Fact]
    public void DamageLowersHealthRecordsTheTypeAndKillsAtZero()
    {
        GUIManager gui = Scene.Load();
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        RagdollPart leg = Part(RagdollPart.PartType.R_LEG_01);

        // 60 damage takes the leg from 100 to 40 without killing it, and the combo text shows the
        // running sum of 60.
        ragdoll.DealDamage(leg.GetPartType(), 60f, ATT.SAW, Vector2.zero, false, null);
        Assert.Equal(40f, leg.health);
        Assert.Equal(ATT.SAW, leg.lastDamageType);
        Assert.False(leg.isDead);
        Assert.Equal("60", gui.transform.Find("combo/Text").GetComponent<Text>().text);

        // 50 more kills the leg, sets its velocity to the passed vector and raises the combo and
        // total to 110; the axe total records the full 50, not only the 40 that remained.
        ragdoll.DealDamage(leg.GetPartType(), 50f, ATT.AXE, new Vector2(0f, 5f), null, null, 0);
        Assert.True(leg.isDead);
        Assert.Equal(ATT.AXE, leg.lastDamageType);
        Assert.Equal(5f, leg.rigidbody.velocity.y, 3);
        Assert.Equal("110", gui.transform.Find("combo/Text").GetComponent<Text>().text);
        Assert.Equal("110", gui.transform.Find("DamageGUI/total").GetComponent<Text>().text);
        Assert.Equal(50f, ragdoll.damageByWeapon[ATT.AXE]);

        // The streak ends when the hits stop.
        Host.Steps(3, 1f);
        Assert.False(gui.transform.Find("combo/Text").gameObject.activeSelf);
    }

    [Fact]
    public void LosingTheHeadInARoundStartsTheFatality()
    {
        GUIManager gui = Scene.Load();
        GameObject revolver = Weapons.Drop(Weapons.Revolver(), new Vector3(-8f, 0f, 0f));
        gui.StartGame();
        // Losing the head during a round sets the game state to "fatality" and puts the revolver
        // in state 0.
        Game.instance.GetRagdoll().DealDamage((int)RagdollPart.PartType.Head, 100f, ATT.AXE, Vector2.zero, false, null);

        Assert.Equal("fatality", Game.state);
        Assert.Equal(0, revolver.GetComponent<BaseWeapon>().GetState());
    }

    [Fact]
    public void AWeaponShootsTheNearestLivePartInRangeThenReloads()
    {
        GUIManager gui = Scene.Load();
        GameObject revolver = Weapons.Drop(Weapons.Revolver(), new Vector3(-8f, 2f, 0f));
        BaseWeapon weapon = revolver.GetComponent<BaseWeapon>();
        RagdollPart head = Part(RagdollPart.PartType.Head);
        gui.StartGame();

        Host.Step(0.1f);
        Assert.Equal(90f, head.health);
        // The first 0.1-second step lands a shot of 10 on the head and leaves the weapon in state
        // 2; the next step adds no hit, and the second shot lands within four more steps.
        Assert.Equal(2, weapon.GetState());
        Host.Step(0.1f);
        Assert.Equal(90f, head.health);
        Host.Steps(4, 0.1f);
        Assert.Equal(80f, head.health);

        // A dead part is no target: the next shot goes to the neck.
        head.TakeDamage(100f, ATT.AXE);
        Host.Steps(6, 0.1f);
        Assert.Equal(90f, Part(RagdollPart.PartType.Neck).health);
        Assert.Equal(0, weapon.m_ammo);
        // After firing at the neck, the ammo is 0 and the weapon is in state 8.
        Assert.Equal(8, weapon.GetState());
    }

    [Fact]
    public void TheUpgradeLevelSetsTheAmmo()
    {
        GUIManager gui = Scene.Load();
        GameObject saw = Weapons.Prefab("saw", typeof(LevelTwoWeapon), ATT.SAW_LAB);
        saw.GetComponent<BaseWeapon>().m_maxAmmo = 10;
        BaseWeapon weapon = Weapons.Drop(saw, new Vector3(0f, -4.5f, 0f)).GetComponent<BaseWeapon>();

        // The base ammo of 10 times the 1.5 multiplier gives 15 for both the maximum and the
        // starting ammo.
        Assert.Equal(15, weapon.m_maxAmmo);
        Assert.Equal(15, weapon.m_ammo);
    }

    private class LevelTwoWeapon : BaseWeapon
    {
        /// <summary>
        /// Ignores the level passed in and always sets level 2 with a 1.5 ammo multiplier.
        /// </summary>
        public override void InitLevel(int lvl)
        {
            m_lvl = 2;
            m_maxAmmoMultipler = 1.5f;
        }
    }
}
