/*
 * Drives a goblin fired from a cannon through its states in a loaded scene and checks the state
 * machine, movement and side effects at each stage. Fire builds the shared starting point, and
 * most tests then call Land to put the goblin on a surface before checking anything. State reads
 * the private m_state field, so the tests can assert on the current GoblinState without a public
 * accessor. Each test loads its own scene, so no goblin, gravity direction or achievement progress
 * carries over from another test.
 */
using UnityEngine;
using Xunit;

public class GoblinTest
{
    /// <summary>A goblin just fired by a cannon on the floor, in a round.</summary>
    private static Goblin Fire()
    {
        // The cannon sits at x -6 on the floor. Two host steps after the round starts are enough
        // for it to have fired, so FindObjectOfType finds the goblin it made.
        GUIManager gui = Scene.Load();
        Weapons.Drop(Weapons.GoblinCannon(), new Vector3(-6f, -4.5f, 0f));
        gui.StartGame();
        Host.Steps(2);
        return Object.FindObjectOfType<Goblin>();
    }

    private static GoblinState State(Goblin goblin)
    {
        // The m_state field holds a GoblinBaseState object, and its state member is the enum value
        // the tests compare against.
        return Host.GetField<GoblinBaseState>(goblin, "m_state").state;
    }

    /// <summary>Sets the goblin down 0.2 above the floor (or ceiling) and lets it land.</summary>
    private static void Land(Goblin goblin, float y)
    {
        goblin.transform.position = new Vector3(goblin.transform.position.x, y, 0f);
        // Velocity is cleared so the goblin settles onto the surface from rest rather than
        // carrying momentum from its flight. The 30 steps give it time to land and change state.
        goblin.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Host.Steps(30);
    }

    [Fact]
    public void ALandedGoblinRunsAndTurnsAtTheWall()
    {
        Goblin goblin = Fire();
        // The goblin is still flying before Land is called, so this shows that running begins only
        // after it touches the floor.
        Assert.Equal(GoblinState.FLY_TO_ATTACK, State(goblin));
        Land(goblin, -4.8f);
        Assert.Equal(GoblinState.RUN, State(goblin));
        Assert.Equal(Vector2.right, goblin.direction);
        Assert.True(goblin.GetComponent<Rigidbody2D>().velocity.x > 0f);

        // At x 9.2 on the floor row the goblin is at the right wall. A single step is enough for
        // it to face left and flip its sprite through localScale.x = -1.
        goblin.transform.position = new Vector3(9.2f, -4.8f, 0f);
        Host.Step();
        Assert.Equal(Vector2.left, goblin.direction);
        Assert.Equal(-1f, goblin.transform.localScale.x);
    }

    [Fact]
    public void ARunningGoblinJumpsOnItsTimerAndFallsBackToRunning()
    {
        Goblin goblin = Fire();
        Land(goblin, -4.8f);
        // After 120 host steps of running, its jump timer has fired. needJump is false here
        // because it is cleared once the jump starts.
        Host.Steps(120);
        Assert.Equal(GoblinState.JUMP, State(goblin));
        Assert.False(goblin.needJump);
        Vector2 velocity = goblin.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.y > 0f && velocity.x > 0f);

        // A downward velocity is forced so the very next step sees the goblin falling, without
        // waiting for the top of the jump.
        goblin.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -1f);
        Host.Step();
        Assert.Equal(GoblinState.FALL_DOWN, State(goblin));
        // The child trail2 is switched on while the goblin falls.
        Assert.True(goblin.transform.Find("trail2").gameObject.activeSelf);
        Land(goblin, -4.8f);
        Assert.Equal(GoblinState.RUN, State(goblin));
    }

    [Fact]
    public void AGoblinTurningOverASawAttacksThePartItTouchedAndDoesNotJump()
    {
        GUIManager gui = Scene.Load();
        Weapons.Drop(Weapons.GoblinCannon(), new Vector3(-6f, -4.5f, 0f));
        // The saw hangs from the ceiling at y 4.5. A CircleCollider2D is added to its physics
        // child so the goblin's overlap with the saw can register.
        Transform saw = Weapons.Drop(Weapons.Saw(), new Vector3(0f, 4.5f, 0f)).transform.Find("physics");
        saw.gameObject.AddComponent<CircleCollider2D>();
        gui.StartGame();
        Host.Steps(2);
        Goblin goblin = Object.FindObjectOfType<Goblin>();
        RagdollPart head = CreaturesTest.Part(RagdollPart.PartType.Head);
        // The saw is put 0.55 below the head, and the goblin sits on the head while in
        // CHANGE_ANGLE. The trigger then lands as it turns over the saw, and the goblin must go to
        // ATTACK instead of jumping.
        saw.position = head.transform.position - new Vector3(0f, 0.55f, 0f);
        goblin.transform.position = head.transform.position;
        goblin.ChangeState(GoblinState.CHANGE_ANGLE);
        goblin.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        Host.Step();
        Assert.Equal(GoblinState.ATTACK, State(goblin));
    }

    [Fact]
    public void GravityTurningUpDropsTheGoblinOntoTheCeilingUpsideDown()
    {
        Goblin goblin = Fire();
        Land(goblin, -4.8f);
        // Turning gravity up while the goblin runs on the floor drops it at once into FALL_DOWN.
        GravityManager.instance.SetGravityDirection(GravityDirection.UP);
        Host.Step();
        Assert.Equal(GoblinState.FALL_DOWN, State(goblin));

        Land(goblin, 4.8f);
        Assert.Equal(GoblinState.RUN, State(goblin));
        // On the ceiling, transform.up points down (y about -1 to two places), and the ceiling run
        // completes Achievement185 (progress 1).
        Assert.Equal(-1f, goblin.transform.up.y, 2);
        Assert.Equal(1f, CreaturesTest.Progress<Achievement185>());

        GravityManager.instance.SetGravityDirection(GravityDirection.DOWN);
        Host.Step();
        Assert.Equal(GoblinState.FALL_DOWN, State(goblin));

        // Still upside down, it bites and disappears, and no longer counts.
        goblin.SendMessage("OnTriggerEnter2D", CreaturesTest.Part(RagdollPart.PartType.Head).GetComponent<Collider2D>());
        // Within 90 steps of the bite the goblin has destroyed itself, so Unity's overloaded ==
        // reports it as null and Achievement185 drops back to 0.
        Host.Steps(90);
        Assert.True(goblin == null);
        Assert.Equal(0f, CreaturesTest.Progress<Achievement185>());
    }

    [Fact]
    public void AFrozenGoblinStandsStillAndCannotLatchOn()
    {
        Goblin goblin = Fire();
        Land(goblin, -4.8f);
        // Freez zeroes both the floor speed and the animator speed, so the goblin neither moves
        // nor animates.
        goblin.Freez();
        Assert.Equal(0f, goblin.speedOnFloor);
        Assert.Equal(0f, goblin.animator.speed);
        // A head contact during the freeze must not start a latch. The state is still RUN 200
        // steps later.
        goblin.SendMessage("OnTriggerEnter2D", CreaturesTest.Part(RagdollPart.PartType.Head).GetComponent<Collider2D>());
        Host.Steps(200);
        Assert.Equal(GoblinState.RUN, State(goblin));

        // By 320 steps after Freez the freeze has ended on its own, and speedOnFloor is back to 1.
        Host.Steps(120);
        Assert.False(goblin.inFreez);
        Assert.Equal(1f, goblin.speedOnFloor);
    }

    [Fact]
    public void TheFireDragonsBreathBurnsAGoblinInItsWayForThreeSeconds()
    {
        GUIManager gui = Scene.Load();
        Weapons.Drop(Weapons.GoblinCannon(), new Vector3(-6f, -4.5f, 0f));
        // The fire dragon stands on the left wall at y 0, so its breath runs along the row the
        // goblin is moved into.
        Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FIRE), new Vector3(-8.5f, 0f, 0f));
        gui.StartGame();
        Host.Steps(2);
        Goblin goblin = Object.FindObjectOfType<Goblin>();
        ParticleSystem fire = goblin.transform.Find("fire").GetComponent<ParticleSystem>();
        // At (-4, 0) the goblin is in the breath's path. Its fire particles are still stopped at
        // first and are playing within 125 steps.
        goblin.transform.position = new Vector3(-4f, 0f, 0f);
        Assert.True(fire.isStopped);
        Host.Steps(125);
        Assert.True(fire.isPlaying);
        // Moving the goblin up to y 3 takes it out of the breath. The burn still runs out on its
        // own, and the fire has stopped 185 steps later.
        goblin.transform.position = new Vector3(-4f, 3f, 0f);
        Host.Steps(185);
        Assert.True(fire.isStopped);
    }
}
