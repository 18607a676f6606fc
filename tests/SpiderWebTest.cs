/*
 * Follows the spider web through catching a part, the spider's walk and bite, and a webbed part
 * sticking to a wall or ceiling. WebOnWall is the hinge pin made when a webbed part hits a wall or
 * ceiling. The Ragdoll counters inWebOnWall and inWebOnRoof track those pins, and achievements
 * 139, 165 and 203 follow these events. Contacts are sent directly with SendMessage so each event
 * happens at a known moment.
 */
using UnityEngine;
using Xunit;

public class SpiderWebTest
{
    [Fact]
    public void J27_TheSpiderWalksToACaughtPartBitesItThenFadesAndAWebbedPartSticksToAWall()
    {
        GUIManager gui = Scene.Load();
        GameObject web = Weapons.Drop(Weapons.SpiderWeb(), new Vector3(-2f, 4.5f, 0f));
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        RagdollPart head = ragdoll.GetPartByType((int)RagdollPart.PartType.Head);
        Transform spider = web.transform.Find("spider");
        Animator spiderAnim = spider.Find("m_spider_animation").GetComponent<Animator>();
        gui.StartGame();

        // A part entering the web's sensor starts the web's move animation and sets the spider to
        // state 1, walking.
        web.transform.Find("sensor").SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        Assert.Contains("move", web.transform.Find("art/anim").GetComponent<Animator>().triggerHistory);
        Assert.Equal(1, spiderAnim.GetInteger("state"));
        // The host tells the spider when it comes onto the part: it rides the part from then on.
        while (!head.GetComponent<Collider2D>().OverlapPoint(spider.position))
        {
            Host.Step();
        }
        spider.SendMessage("OnTriggerEnter2D", head.GetComponent<Collider2D>());
        Assert.Same(head.transform, spider.parent);
        Host.Steps(60);
        Assert.True(head.inWeb);
        // Sixty steps on the head web it (inWeb) and put the spider in state 2, ready to bite.
        Assert.Equal(2, spiderAnim.GetInteger("state"));
        spiderAnim.GetComponent<SpiderAnim>().DoAttack();
        // DoAttack is the bite's animation event. One bite deals 8 damage.
        Assert.Equal(92f, head.health);
        ragdoll.inScale = true;
        ragdoll.targetScale = 2f;
        Host.Step();
        // Setting a scale target makes the next step count a scaled ragdoll, which completes
        // Achievement139. Achievement165 also reads 1 while the spider holds the part.
        Assert.Equal(1f, AchievementsTest.Find<Achievement165>().progress);
        Assert.Equal(1f, AchievementsTest.Find<Achievement139>().progress);

        // The webbed head touches the left wall: a web on the wall pins it for 3 s, then fades.
        BoxCollider2D leftWall = GameObject.Find("walls").GetComponents<BoxCollider2D>()[2];
        head.SendMessage("OnCollisionEnter2D", new Collision2D(leftWall));
        WebOnWall pin = UnityEngine.Object.FindObjectOfType<WebOnWall>();
        // The pin's hinge holds the head's rigidbody, the pin is placed upright, and the counter
        // rises to 1.
        Assert.Equal(head.rigidbody, pin.GetComponent<HingeJoint2D>().connectedBody);
        Assert.Equal(0f, pin.transform.eulerAngles.z, 3);
        Assert.True(head.connectedToWallByWeb);
        Assert.Equal(1, ragdoll.inWebOnWall);
        Host.Steps(200);
        Assert.False(pin);
        // Within 200 steps the pin has gone, and the head and counter are released.
        Assert.False(head.connectedToWallByWeb);
        Assert.Equal(0, ragdoll.inWebOnWall);

        // 7 s after its bite the spider fades out and leaves the ragdoll.
        Host.Steps(300);
        // Three hundred steps later the spider is inactive, and Achievement165 drops back to 0.
        Assert.False(spider.gameObject.activeSelf);
        Assert.Equal(0f, AchievementsTest.Find<Achievement165>().progress);
    }

    [Fact]
    public void TheSpiderMovesOnFromAFullyWebbedPartAndLeavesTheCountWhenTheRoundStops()
    {
        GUIManager gui = Scene.Load();
        Transform web = Weapons.Drop(Weapons.SpiderWeb(), new Vector3(-2f, 4.5f, 0f)).transform;
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        Collider2D head = ragdoll.GetPartByType((int)RagdollPart.PartType.Head).GetComponent<Collider2D>();
        gui.StartGame();
        web.Find("sensor").SendMessage("OnTriggerEnter2D", head);
        // The spider is put directly on the head so the catch happens at once instead of after its
        // walk.
        web.Find("spider").position = head.transform.position;
        web.Find("spider").SendMessage("OnTriggerEnter2D", head);
        Host.Steps(240);
        // Within 240 steps two parts are webbed, so the spider went on from the head to a second
        // part.
        Assert.Equal(2, ragdoll.allPart.FindAll(x => x.inWeb).Count);

        gui.GetIngameGUI().StopGame();
        Host.Step();
        // Stopping the round drops Achievement165 back to 0.
        Assert.Equal(0f, AchievementsTest.Find<Achievement165>().progress);
    }

    [Fact]
    public void AWebOnTheCeilingBurntOffCountsForAchievement203()
    {
        Scene.Load();
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        RagdollPart head = ragdoll.GetPartByType((int)RagdollPart.PartType.Head);
        head.inWeb = true;
        // Collider index 1 on the walls object is the ceiling. A webbed head hitting it counts in
        // inWebOnRoof.
        head.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("walls").GetComponents<BoxCollider2D>()[1]));
        WebOnWall pin = UnityEngine.Object.FindObjectOfType<WebOnWall>();
        Assert.Equal(1, ragdoll.inWebOnRoof);

        // A sticking part sticks once.
        head.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("walls").GetComponents<BoxCollider2D>()[1]));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<WebOnWall>());

        // Fire damage burns the web. Destroying the hinge then lets the pin release, and 30 steps
        // later the ceiling count is 0 and Achievement203 reads 1.
        head.TakeDamage(10f, (int)WeaponType.FIRE);
        UnityEngine.Object.Destroy(pin.GetComponent<HingeJoint2D>());
        Host.Steps(30);
        Assert.Equal(0, ragdoll.inWebOnRoof);
        Assert.Equal(1f, AchievementsTest.Find<Achievement203>().progress);
    }
}
