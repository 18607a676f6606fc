/*
 * Covers the saw and the path nodes that steer it. SawTilesManager keeps the ordered path of
 * placed nodes. Each node shows its id on a number label, which also lists the id of a node
 * dragged over it. During a round the saw moves along that path, hurts live parts and leaves the
 * path once empty. Stopping the round puts it back where it hung.
 */
using UnityEngine;
using Xunit;

public class SawTest
{
    static GameObject DropNode(Vector3 position)
    {
        return Weapons.Drop(Weapons.SawPathNode(), position);
    }

    static string Label(GameObject node)
    {
        return node.transform.Find("number").GetComponent<TextMesh>().text;
    }

    [Fact]
    public void J25_PathNodesTakeIdsBuildThePathAndADuplicateGoes()
    {
        GUIManager gui = Scene.Load();
        GameObject first = DropNode(new Vector3(-3f, 0f, 0f));
        DropNode(new Vector3(3f, 0f, 0f));
        // Nodes take ids 1 and 2 in drop order, and the path keeps them in that order with their
        // positions.
        Assert.Equal(new[] { 1, 2 }, SawTilesManager.instance.path.ConvertAll(x => x.id));
        Assert.Equal(new Vector3(3f, 0f, 0f), SawTilesManager.instance.path[1].position);
        Assert.False(first.transform.Find("fake_img").gameObject.activeSelf);
        Assert.True(gui.transform.Find("normal_grid").gameObject.activeSelf);

        // A third node dragged over the first shows its id on the first's label too.
        GameObject third = Game.instance.placementGrid.CreateObject(Weapons.SawPathNode());
        // While a node is being dragged, the tiles grid shows in place of the normal grid.
        Assert.True(gui.transform.Find("tiles_grid").gameObject.activeSelf);
        third.transform.position = first.transform.position;
        Host.Step();
        // While the dragged node is over the first, the first's label shows both ids, as "1;3".
        // Moving it away restores "1".
        Assert.Equal("1;3", Label(first));
        third.transform.position = new Vector3(0f, 2f, 0f);
        Host.Step();
        Assert.Equal("1", Label(first));

        // Dropped on the first, it is a duplicate: it goes, and so does its id.
        third.transform.position = first.transform.position;
        Host.Step();
        Game.instance.placementGrid.PlaceObject(third, first.transform.position);
        Host.Step();
        // Placing a node on an occupied spot destroys it. The path stays at two nodes, and the
        // first's label drops the 3.
        Assert.False(third);
        Assert.Equal("1", Label(first));
        Assert.Equal(2, SawTilesManager.instance.path.Count);

        Game.instance.placementGrid.DeleteObject(first);
        Host.Step();
        Assert.Equal(new[] { 2 }, SawTilesManager.instance.path.ConvertAll(x => x.id));
        // After node 1 is deleted, only 2 remains. The next node gets 3, so the freed 1 is not
        // reused.
        Assert.Equal(3, DropNode(new Vector3(0f, -2f, 0f)).GetComponent<SawPathNodePlacer>().id);
    }

    [Fact]
    public void J24_ASawSpinsAlongThePathHitsLivePartsAndDropsWhenEmpty()
    {
        GUIManager gui = Scene.Load();
        // The saw hangs at (0, 4.5), with nodes at (0, 0.5) and then (-4, 0.5).
        GameObject saw = Weapons.Drop(Weapons.Saw(), new Vector3(0f, 4.5f, 0f));
        DropNode(new Vector3(0f, 0.5f, 0f));
        DropNode(new Vector3(-4f, 0.5f, 0f));
        Transform body = saw.transform.Find("physics");
        Rigidbody2D rigidbody = body.GetComponent<Rigidbody2D>();
        RagdollPart head = Game.instance.GetRagdoll().GetPartByType((int)RagdollPart.PartType.Head);
        saw.GetComponent<Saw>().ChangeDirrection();
        // ChangeDirrection switches the saw to counter-clockwise, and the round then spins it at
        // 360 degrees a second.
        Assert.False(saw.transform.Find("rotation_direction").GetComponent<Animator>().GetBool("clockwise"));
        gui.StartGame();
        Assert.Equal(360f, rigidbody.angularVelocity);

        Host.Steps(60);
        // After 60 steps the saw is at (0, 2.5), part way down towards the first node.
        Assert.True(body.position == new Vector3(0f, 2.5f, 0f));
        body.SendMessage("OnCollisionEnter2D", new Collision2D(head.GetComponent<Collider2D>()));
        Assert.Equal(90f, head.health);
        Assert.NotNull(body.Find("art/blades/blade/blood").GetComponent<SpriteRenderer>().sprite);
        // One hit takes the head from 100 to 90, puts blood on the blade and leaves the saw in
        // state 2 with 1 charge left.
        Assert.Equal(2, saw.GetComponent<Saw>().GetState());
        Assert.Equal(1, saw.GetComponentInChildren<CircleProgressor>().m_currVal);
        Host.Steps(90);
        // After 90 more steps the saw is at (-1, 0.5), heading along the floor row towards the
        // second node.
        Assert.True(body.position == new Vector3(-1f, 0.5f, 0f));

        // The last hit empties it: it leaves the path and drops.
        body.SendMessage("OnCollisionEnter2D", new Collision2D(head.GetComponent<Collider2D>()));
        Assert.Equal(80f, head.health);
        // The last charge is spent on this hit (90 to 80). The saw becomes non-kinematic and
        // leaves the path.
        Assert.False(rigidbody.isKinematic);
        Host.Steps(10);
        Assert.True(body.position == new Vector3(-1f, 0.5f, 0f));
        Host.Steps(90);
        body.SendMessage("OnCollisionEnter2D", new Collision2D(head.GetComponent<Collider2D>()));
        // An empty saw deals no more damage: the head stays at 80.
        Assert.Equal(80f, head.health);
        Assert.True(AchievementsTest.Find<Achievement25>().completed);
        Assert.True(AchievementsTest.Find<Achievement26>().completed);
        Assert.Equal(1f, AchievementsTest.Find<Achievement181>().progress);

        gui.GetIngameGUI().StopGame();
        // Stopping the round returns the saw to (0, 4.5), makes it kinematic again and clears the
        // blood sprite.
        Assert.True(body.position == new Vector3(0f, 4.5f, 0f));
        Assert.True(rigidbody.isKinematic);
        Assert.Null(body.Find("art/blades/blade/blood").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void ASawWithoutAPathStaysWhereItHangs()
    {
        GUIManager gui = Scene.Load();
        Transform body = Weapons.Drop(Weapons.Saw(), new Vector3(0f, 4.5f, 0f)).transform.Find("physics");
        gui.StartGame();
        Host.Steps(30);
        // With no nodes placed, the saw stays at (0, 4.5) after 30 steps of play.
        Assert.True(body.position == new Vector3(0f, 4.5f, 0f));
    }
}
