/*
 * Tests the trap, the stake, the thumbtack holder and the ammo bars, using Play, Part, Hit, Stop
 * and Achievement imported from GunsTest. Each test places a weapon, fires its sensors by
 * SendMessage with a ragdoll part's collider, and moves time with Host.Step or Host.Steps at a
 * fixed step. That is how the hold times, cooldowns and rearming are measured in seconds. Health,
 * joints, animator trigger histories, sensor activity and progress bars are read after each stage.
 */
using UnityEngine;
using Xunit;
using static GunsTest;

public class TrapsTest
{
    [Fact]
    public void J21_TheTrapGripsATouchingPartForItsHoldTimeThenRearms()
    {
        // The trap lies on the floor at y = -4.5, and the right lower leg is the part it grips.
        GameObject trap = Play(Weapons.Trap, 0f, -4.5f);
        GameObject sensor = trap.transform.Find("sensor").gameObject;
        RagdollPart leg = Part(RagdollPart.PartType.R_LEG_03);
        Host.Step();

        sensor.SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.R_LEG_03));
        Assert.NotNull(leg.GetComponent<FixedJoint2D>());
        // One grip costs 10 health, from 100 down to 90, and turns the sensor off so the trap
        // can't fire again while it holds.
        Assert.Equal(90f, leg.health);
        Assert.False(sensor.activeSelf);

        // Eleven steps of 0.1 s make 1.1 s, after which the joint is gone and the animator has
        // been sent back to "idle".
        Host.Steps(11, 0.1f);
        Assert.Null(leg.GetComponent<FixedJoint2D>());
        Assert.Contains("idle", trap.transform.Find("art/m_trap_anim").GetComponent<Animator>().triggerHistory);
        // Three more steps, 1.4 s in all, bring the sensor back, so the rearm delay ends between
        // 1.1 s and 1.4 s.
        Host.Steps(3, 0.1f);
        Assert.True(sensor.activeSelf);
        sensor.SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.R_LEG_03));
        Assert.Equal(80f, leg.health);
        // Two grips take the leg to 80 health and leave m_ammo at 8.
        Assert.Equal(8, trap.GetComponent<Trap>().m_ammo);
    }

    [Fact]
    public void J22_TheStakePiercesTheMainBodyPinsItInTheWaterReleasesItUpwardAndCoolsDown()
    {
        GameObject stake = Play(Weapons.Stake, 0.5f, -4.5f);
        GameObject sensor = stake.transform.Find("sensor").gameObject;
        Transform clip = stake.transform.Find("stake 1/animation");
        RagdollPart body = Part(RagdollPart.PartType.Breast);
        // A leg is first put into a water pool, which is the water the stake's pin is checked in.
        Weapons.Drop(Weapons.WaterPool(), new Vector3(4f, -3f, 0f)).SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.R_LEG_03));
        Host.Step();

        // Only the main body sets it off.
        sensor.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Head));
        Assert.Empty(clip.GetComponent<Animator>().triggerHistory);
        sensor.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        Assert.Contains("attack", clip.GetComponent<Animator>().triggerHistory);
        // The attack pulls the body to the stake's x of 0.5 before it is pierced.
        Assert.Equal(0.5f, body.GetPosition().x);
        clip.Find("fix_sensor").SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.Breast));
        // The fix sensor deals 10 damage and shows the blood sprite; after 0.05 s the joint is on
        // and holds the body's rigidbody.
        Assert.Equal(90f, body.health);
        Assert.True(clip.Find("stake/stake_blood").GetComponent<SpriteRenderer>().enabled);
        Host.Step(0.05f);
        FixedJoint2D joint = clip.Find("stake").GetComponent<FixedJoint2D>();
        Assert.True(joint.enabled);
        Assert.Same(body.rigidbody, joint.connectedBody);
        // The MaskManager camera has rendered once at this point.
        Assert.Equal(1, GameObject.Find("MaskManager").GetComponent<Camera>().renderCount);

        // The release sensor frees it only after half a second.
        clip.GetComponent<AttackEnded>().AttackEnd();
        stake.transform.Find("sensorDeleteJoints").SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        Assert.True(joint.enabled);
        // Half a second at 0.1 s steps must pass after AttackEnd before sensorDeleteJoints frees
        // the body; right after the end it still holds.
        Host.Steps(5, 0.1f);
        stake.transform.Find("sensorDeleteJoints").SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        Assert.False(joint.enabled);
        // On release the body is thrown up at 10 units per second.
        Assert.Equal(10f, body.rigidbody.velocity.y, 3);

        // The hide clip's marker clears the end; the cooldown then runs out.
        clip.GetComponent<AttackEnded>().Reset();
        Host.Step(0.1f);
        sensor.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        // 0.1 s after Reset the stake is still cooling down, so the trigger history keeps its one
        // entry.
        Assert.Single(clip.GetComponent<Animator>().triggerHistory);
        // One more second ends the cooldown, and the next touch fires a second attack.
        Host.Steps(10, 0.1f);
        sensor.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        Assert.Equal(2, clip.GetComponent<Animator>().triggerHistory.Count);
        Host.Step();
        // After a pin in water, both achievements read full progress.
        Assert.Equal(1f, Achievement<Achievement90>().progress);
        Assert.Equal(1f, Achievement<Achievement71>().progress);
    }

    [Fact]
    public void AStakeStrikesAgainAfterARoundThatEndedWithTheBodyPinned()
    {
        GameObject stake = Play(Weapons.Stake, 0.5f, -4.5f);
        GameObject sensor = stake.transform.Find("sensor").gameObject;
        Host.Step();
        sensor.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        stake.transform.Find("stake 1/animation/fix_sensor").SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.Breast));
        Host.Step(0.05f);
        // Stopping the game while the body is pinned must turn the joint off.
        Stop();
        Assert.False(stake.transform.Find("stake 1/animation/stake").GetComponent<FixedJoint2D>().enabled);
        GUIManager.instance.StartGame();
        sensor.SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        // After restarting, the stake fires again, which makes two attacks in the history.
        Assert.Equal(2, stake.GetComponentInChildren<Animator>().triggerHistory.Count);
    }

    [Fact]
    public void J23_TheHolderDropsItsTacksOneByOneATackSticksToThePartItHits()
    {
        GameObject holder = Play(Weapons.ThumbtackHolder, 0f, 4.5f);
        Host.Step();
        // The holder drops one tack on the first step, and 0.3 s later there are two to four.
        Assert.Single(holder.GetComponentsInChildren<Thumbtack>());
        Host.Steps(3, 0.1f);
        Thumbtack tack = holder.GetComponentInChildren<Thumbtack>();
        Assert.InRange(holder.GetComponentsInChildren<Thumbtack>().Length, 2, 4);

        tack.SendMessage("OnCollisionEnter2D", new Collision2D(Hit(RagdollPart.PartType.Head)));
        tack.SendMessage("OnCollisionEnter2D", new Collision2D(Hit(RagdollPart.PartType.Neck)));
        Host.Step();
        // The tack sticks to the head, the first part it hit, and ignores the neck. It hangs under
        // the head through a parent that has no rigidbody, and its collider is switched off.
        Assert.Same(Part(RagdollPart.PartType.Head).transform, tack.transform.parent.parent);
        Assert.Null(tack.transform.parent.GetComponent<Rigidbody2D>());
        Assert.False(tack.GetComponent<PolygonCollider2D>().enabled);

        Stop();
        // Stop destroys the tack, so Unity's bool test on it is false.
        Assert.False(tack);
    }

    [Fact]
    public void J31_TheBarsShowCurrentOverMaximumAndRecolour()
    {
        GUIManager gui = Scene.Load();
        GameObject trap = Weapons.Drop(Weapons.Trap(), new Vector3(0f, -4.5f, 0f));
        GameObject shotgun = Weapons.Drop(Weapons.Shotgun(), new Vector3(-8.5f, 2f, 0f));
        // The trap shows its ammo in a ring whose _Fill is 1 while full; the shotgun's bar is a
        // scaled sprite.
        CircleProgressor ring = trap.transform.Find("progressor").GetComponent<CircleProgressor>();
        SpriteRenderer ringBar = ring.transform.Find("bar").GetComponent<SpriteRenderer>();
        Transform bar = shotgun.transform.Find("shotgun_animation/progressor/bar");
        Assert.Equal(1f, ringBar.material.GetFloat("_Fill"));
        gui.StartGame();
        Host.Step();
        // Once the game starts, the ring's bar moves to the "Weapons1Back" sorting layer.
        Assert.Equal("Weapons1Back", ringBar.sortingLayerName);

        trap.transform.Find("sensor").SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.R_LEG_03));
        shotgun.transform.Find("shotgun_animation").GetComponent<AttackEnded>().AttackEnd();
        Host.Steps(2);
        // One grip takes the ring to 0.9, and one shotgun AttackEnd scales its bar to 0.8 on x.
        Assert.Equal(0.9f, ringBar.material.GetFloat("_Fill"), 3);
        Assert.Equal(0.8f, bar.localScale.x, 3);

        shotgun.GetComponent<Shotgun>().SetProgressorColorMoreAmmo();
        ring.SetBarColorMoreAmmo();
        // The recolour calls set SimpleProgressor.myRed on both bars, and SetGreenBarColor sets
        // myGreen.
        Assert.Equal(SimpleProgressor.myRed, bar.GetComponent<SpriteRenderer>().color);
        Assert.Equal(SimpleProgressor.myRed, ringBar.color);
        ring.SetGreenBarColor();
        Assert.Equal(SimpleProgressor.myGreen, ringBar.color);
        Stop();
        // Stopping the game refills the ring to 1.
        Assert.Equal(1f, ringBar.material.GetFloat("_Fill"));
    }
}
