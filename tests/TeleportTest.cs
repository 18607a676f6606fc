/*
 * Drops teleport portals into a loaded scene and checks them through their sensors. It covers how
 * starting a game cuts gaps into the wall colliders and how stopping it mends them, moving bullets
 * between a pair, the entry sound and animation, the pull near a portal, and pairing after one
 * portal is sold or deleted. Sensors are driven by SendMessage with made-up colliders, and time is
 * advanced with Host.Step, so each check runs in a fixed order.
 */
using UnityEngine;
using Xunit;

public class TeleportTest
{
    /// <summary>
    /// Each call creates a fresh teleport and drops it at the given spot; within a pair, the first
    /// one dropped becomes the first portal.
    /// </summary>
    static GameObject DropPortal(Vector3 position)
    {
        return Weapons.Drop(Weapons.Teleport(), position);
    }

    /// <summary>
    /// The ragdoll's head collider stands in for a body part that touches a sensor.
    /// </summary>
    static Collider2D Head()
    {
        return Game.instance.GetRagdoll().GetPartByType((int)RagdollPart.PartType.Head).GetComponent<Collider2D>();
    }

    [Fact]
    public void J26_PortalsSplitTheirWallsAnimateHandBulletsOverAndResetInBuildMode()
    {
        GUIManager gui = Scene.Load();
        GameObject floor = DropPortal(new Vector3(-4f, -4.5f, 0f));
        GameObject ceiling = DropPortal(new Vector3(4f, 4.5f, 0f));
        Assert.True(floor.GetComponent<Teleport>().IsFirst());
        Assert.False(ceiling.GetComponent<Teleport>().IsFirst());
        Assert.False(floor.transform.Find("anim_second").gameObject.activeSelf);
        Assert.False(ceiling.transform.Find("anim_first").gameObject.activeSelf);
        gui.StartGame();

        // The floor keeps -10..-5.05 and a new collider takes -2.95..10; the ceiling is split too.
        BoxCollider2D[] walls = GameObject.Find("walls").GetComponents<BoxCollider2D>();
        // Starting the game adds one collider per split wall to the four base walls, so two
        // portals give six.
        Assert.Equal(6, walls.Length);
        // The floor keeps -10..-5.05, which is 4.95 wide and centred on -7.525; the portal at x =
        // -4 leaves a gap from -5.05 to -2.95.
        Assert.Equal(new Vector2(-7.525f, -5.5f), walls[0].offset);
        Assert.Equal(new Vector2(4.95f, 1f), walls[0].size);
        // The added piece covers -2.95..10, which is 12.95 wide and centred on (-2.95 + 10) / 2 =
        // 3.525.
        Assert.Equal(new Vector2(3.525f, -5.5f), walls[4].offset);
        Assert.Equal(new Vector2(12.95f, 1f), walls[4].size);
        // The ceiling portal at x = 4 also leaves a 4.95-wide remainder, appended as the sixth
        // collider.
        Assert.Equal(new Vector2(4.95f, 1f), walls[5].size);

        // A bullet into the floor portal leaves the ceiling one downward at its speed; a part
        // entering plays the entry sound and the in animation for 0.2 s.
        GameObject bullet = new GameObject("bullet", typeof(Rigidbody2D), typeof(BoxCollider2D));
        bullet.tag = "bullet";
        // Speed here is sqrt(1 + 25) = sqrt(26), and the ceiling portal sends the bullet out
        // straight down at that speed.
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, -5f);
        floor.transform.Find("teleportWalls/bulletSensor").SendMessage("OnTriggerEnter2D", bullet.GetComponent<Collider2D>());
        Assert.Equal(ceiling.transform.Find("anchor").position, bullet.transform.position);
        Assert.Equal(-Mathf.Sqrt(26f), bullet.GetComponent<Rigidbody2D>().velocity.y, 4);
        floor.transform.Find("teleportWalls/bulletSensor").SendMessage("OnTriggerEnter2D", Head());
        Assert.Equal("teleport_in", floor.GetComponent<AudioSource>().played[0].name);
        Animator animator = floor.transform.Find("anim_first/portal_animation_holder").GetComponent<Animator>();
        floor.transform.Find("anim_first/in").SendMessage("OnTriggerEnter2D", Head());
        Assert.True(animator.GetBool("in"));
        // Fifteen default steps are expected to pass the 0.2 s the "in" flag stays set.
        Host.Steps(15);
        Assert.False(animator.GetBool("in"));

        // Near the ceiling portal a part is pulled up into it.
        ceiling.transform.Find("teleportWalls/sensorGravity").SendMessage("OnTriggerStay2D", Head());
        Assert.True(Head().attachedRigidbody.velocity.y > 0f);

        // The head lost in the centre shows the fatality block; build mode mends the walls.
        Game.instance.GetRagdoll().DealDamage((int)RagdollPart.PartType.Head, 100f, ATT.AXE, Vector2.zero, false, null);
        Host.Step();
        Assert.True(floor.transform.Find("fatality_block").gameObject.activeSelf);
        gui.GetIngameGUI().StopGame();
        Host.Step();
        walls = GameObject.Find("walls").GetComponents<BoxCollider2D>();
        // Stopping the game drops the added colliders, so the floor becomes one 20-wide wall again
        // and the ceiling sits back at y = 5.5.
        Assert.Equal(4, walls.Length);
        Assert.Equal(new Vector2(20f, 1f), walls[0].size);
        Assert.Equal(Vector2.zero, walls[1].offset - new Vector2(0f, 5.5f));
    }

    [Fact]
    public void ALonePortalOnASideWallSplitsItAlongYAndLetsBulletsThrough()
    {
        GUIManager gui = Scene.Load();
        // x = 8.5 lies on the right side wall, so the split runs along y instead of x.
        GameObject portal = DropPortal(new Vector3(8.5f, 1f, 0f));
        gui.StartGame();
        BoxCollider2D[] walls = GameObject.Find("walls").GetComponents<BoxCollider2D>();
        // The lower piece spans -5..-0.05 (4.95 tall, centre -2.525) and the upper one starts at
        // 2.05, leaving a gap of 1.05 on each side of y = 1.
        Assert.Equal(new Vector2(9.5f, -2.525f), walls[3].offset);
        Assert.Equal(new Vector2(1f, 4.95f), walls[3].size);
        Assert.Equal(new Vector2(9.5f, 3.525f), walls[4].offset);

        GameObject bullet = new GameObject("bullet", typeof(Rigidbody2D), typeof(BoxCollider2D));
        bullet.tag = "bullet";
        bullet.transform.position = new Vector3(8f, 1f, 0f);
        portal.transform.Find("teleportWalls/bulletSensor").SendMessage("OnTriggerEnter2D", bullet.GetComponent<Collider2D>());
        // With no second portal to go to, the bullet stays where it was.
        Assert.Equal(new Vector3(8f, 1f, 0f), bullet.transform.position);
    }

    [Fact]
    public void ARemovedPortalIsForgottenTheNextTakesItsPlaceInThePair()
    {
        GUIManager gui = Scene.Load();
        PlacementGrid grid = Game.instance.placementGrid;
        grid.SelectObject(DropPortal(new Vector3(-4f, -4.5f, 0f)));
        GameObject b = DropPortal(new Vector3(4f, 4.5f, 0f));
        // Selling the selected first portal leaves b as the only portal, so the next one dropped,
        // c, takes over the first slot and pairs with b.
        grid.TrySellSelectedWeapon();
        GameObject c = DropPortal(new Vector3(8.5f, 1f, 0f));
        Assert.True(c.GetComponent<Teleport>().IsFirst());
        GameObject bullet = new GameObject("bullet", typeof(Rigidbody2D), typeof(BoxCollider2D));
        bullet.tag = "bullet";
        b.transform.Find("teleportWalls/bulletSensor").SendMessage("OnTriggerEnter2D", bullet.GetComponent<Collider2D>());
        // A bullet entering b now comes out at c's anchor, so the sold portal is no longer part of
        // the pair.
        Assert.Equal(c.transform.Find("anchor").position, bullet.transform.position);

        // With no portal left the teleport button is back.
        grid.DeleteObject(b);
        grid.DeleteObject(c);
        // Once both are deleted the TeleportManager reports no portal, and the teleport button in
        // the other tab becomes usable again.
        Assert.False(GameObject.Find("Managers").GetComponent<TeleportManager>().IsTeleportExist());
        Assert.True(gui.GetBuildingGUI().transform.Find("lab/other/b_teleport").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void J38_ThePortalsFrontPartBuildsItsQuad()
    {
        Scene.Load();
        GameObject portal = DropPortal(new Vector3(-4f, -4.5f, 0f));
        Host.Step();
        Transform front = portal.transform.Find("anim_first/frontPart");
        Mesh mesh = front.GetComponent<MeshFilter>().mesh;
        // The front part is a quad from four vertices; vertex 2 sits at (2, -2).
        Assert.Equal(new Vector3(2f, -2f, 0f), mesh.vertices[2]);
        // Two triangles, 0-1-2 and 2-3-0, share the diagonal from vertex 0 to vertex 2 and
        // together fill the quad.
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh.triangles);
        Assert.Equal(new Vector2(0f, 1f), mesh.uv[0]);
        // The material's _IsMedieval float is expected to be -1 in this scene, and the front
        // renders at sorting order 144.
        Assert.Equal(-1f, front.GetComponent<MeshRenderer>().material.GetFloat("_IsMedieval"));
        Assert.Equal(144, front.GetComponent<MeshRenderer>().sortingOrder);
    }
}
