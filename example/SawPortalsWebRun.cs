/*
 * Loads a fresh lab and lays a saw with two path nodes, a floor and a ceiling portal, and a spider
 * web. It then plays a round, sending the saw's collision, the bullet's portal trigger and the
 * spider's triggers by SendMessage. The spider's attack event is called by hand, and the wall
 * collider count is printed before and after the round. Last, both portals are deleted and the
 * teleport button's state is printed.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the saw on its path, the portals and the spider web through a round in the lab scene,
/// loaded afresh, with the host delivering the collisions, triggers and animation events.
/// </summary>
public static class SawPortalsWebRun
{
    public static void Run()
    {
        GUIManager gui = LabScene.Load();
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        // The head and lower leg colliders are taken once and reused for every touch below.
        Collider2D head = ragdoll.GetPartByType((int)RagdollPart.PartType.Head).GetComponent<Collider2D>();
        Collider2D leg = ragdoll.GetPartByType((int)RagdollPart.PartType.R_LEG_03).GetComponent<Collider2D>();

        GameObject saw = Weapons.Drop(Weapons.Saw(), new Vector3(0f, 4.5f, 0f));
        GameObject node = null;
        // The nodes go to x -4 and then x -2; node keeps the last one, whose label is printed.
        for (int id = 1; id <= 2; id++)
        {
            node = Weapons.Drop(Weapons.SawPathNode(), new Vector3(-6f + id * 2f, 0.5f, 0f));
        }
        Console.WriteLine("Saw path: " + SawTilesManager.instance.path.Count + " nodes, last label " + node.transform.Find("number").GetComponent<TextMesh>().text);

        GameObject floor = Weapons.Drop(Weapons.Teleport(), new Vector3(6f, -4.5f, 0f));
        GameObject ceiling = Weapons.Drop(Weapons.Teleport(), new Vector3(6f, 4.5f, 0f));
        GameObject web = Weapons.Drop(Weapons.SpiderWeb(), new Vector3(-2f, 4.5f, 0f));

        gui.StartGame();
        // Read right after StartGame, before any frame runs, to show how many wall colliders the
        // portals leave.
        Console.WriteLine("Walls after the portals split them: " + GameObject.Find("walls").GetComponents<BoxCollider2D>().Length);
        Host.Steps(60);
        Transform sawBody = saw.transform.Find("physics");
        // The saw's body is its "physics" child, and a Collision2D built from the leg's collider
        // is handed to its handler.
        sawBody.SendMessage("OnCollisionEnter2D", new Collision2D(leg));
        Console.WriteLine("Saw at " + sawBody.position + ", ammo " + saw.GetComponent<Saw>().m_ammo + "/" + saw.GetComponent<Saw>().m_maxAmmo);

        // A bare bullet, tagged "bullet" and moving down at 5, stands in for a fired shot.
        GameObject bullet = new GameObject("bullet", typeof(Rigidbody2D), typeof(BoxCollider2D));
        bullet.tag = "bullet";
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -5f);
        // The trigger goes to the floor portal's bullet sensor; the position and velocity printed
        // next show where the bullet came out.
        floor.transform.Find("teleportWalls/bulletSensor").SendMessage("OnTriggerEnter2D", bullet.GetComponent<Collider2D>());
        Console.WriteLine("Bullet out of the ceiling portal at " + bullet.transform.position + ", velocity " + bullet.GetComponent<Rigidbody2D>().velocity);

        // The web's sensor is touched by the head before the spider is looked up.
        web.transform.Find("sensor").SendMessage("OnTriggerEnter2D", head);
        Transform spider = web.transform.Find("spider");
        // Steps one frame at a time until the spider's position lies inside the head's collider,
        // however many frames that takes.
        while (!head.OverlapPoint(spider.position))
        {
            Host.Step();
        }
        spider.SendMessage("OnTriggerEnter2D", head);
        Host.Steps(60);
        spider.Find("m_spider_animation").GetComponent<SpiderAnim>().DoAttack();
        // The head's collision is given the first BoxCollider2D on the walls object, standing in
        // for a wall hit.
        head.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("walls").GetComponent<BoxCollider2D>()));
        Console.WriteLine("Spider bit the head: health " + ragdoll.GetPartByType((int)RagdollPart.PartType.Head).health + ", webbed parts on walls " + ragdoll.inWebOnWall);
        Console.WriteLine("Total damage: " + ragdoll.totalDamage);

        gui.GetIngameGUI().StopGame();
        Host.Step();
        // The wall collider count is read again one frame after the stop, next to the saw body's
        // position.
        Console.WriteLine("Round stopped: walls " + GameObject.Find("walls").GetComponents<BoxCollider2D>().Length + ", saw back at " + sawBody.position);

        // Both portals are deleted through the placement grid before the lab's teleport button is
        // checked.
        Game.instance.placementGrid.DeleteObject(floor);
        Game.instance.placementGrid.DeleteObject(ceiling);
        Console.WriteLine("Portals removed: teleport button on " + gui.GetBuildingGUI().transform.Find("lab/other/b_teleport").GetComponent<UnityEngine.UI.Button>().interactable);
    }
}
