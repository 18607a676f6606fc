/*
 * Loads a fresh lab and places a goblin cannon, a water pool and a fire dragon, then plays one
 * round. Touches that physics would report are sent by SendMessage to the trigger handlers. The
 * goblin's attack animation event is called by hand, and fixed runs of frames stand in for time
 * passing. It prints each creature's state, the ragdoll's damage per weapon, and what is left once
 * the round is stopped.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the creatures in a fresh lab scene through one round: a goblin from the cannon, the fish
/// of a pool and the fire a dragon's breath leaves on the wall, with the host delivering the
/// touches and the goblin's attack animation event.
/// </summary>
public static class CreaturesRun
{
    public static void Run()
    {
        GUIManager gui = LabScene.Load();
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        Weapons.Drop(Weapons.GoblinCannon(), new Vector3(-6f, -4.5f, 0f));
        GameObject pool = Weapons.Drop(Weapons.WaterPool(), new Vector3(2f, -3f, 0f));
        Weapons.Drop(Weapons.Dragon(ATT.DRAGON_FIRE), new Vector3(-8.5f, 0f, 0f));
        // One frame after the drops lets the placed objects run before the round starts; two more
        // frames follow the start.
        Host.Step();
        gui.StartGame();
        Host.Steps(2);

        RagdollPart leg = ragdoll.GetPartByType((int)RagdollPart.PartType.R_LEG_03);
        Goblin goblin = UnityEngine.Object.FindObjectOfType<Goblin>();
        // SendMessage calls the goblin's trigger handler by name, with the leg's collider, as the
        // engine would on contact.
        goblin.SendMessage("OnTriggerEnter2D", leg.GetComponent<Collider2D>());
        Host.Step();
        // The attack event is fired one frame after the touch, on the goblin's animation child.
        goblin.transform.Find("goblin_animation").GetComponent<GoblinAttackEvent>().Attack();
        Console.WriteLine("Goblin on the leg attacking: " + goblin.IsInAttack() + ", goblins on it: " + leg.goblins);

        RagdollPart leg2 = ragdoll.GetPartByType((int)RagdollPart.PartType.R_LEG_02);
        // The second leg is moved near the pool before the touch is sent, so it is the part the
        // pool gets.
        leg2.transform.position = new Vector3(4f, -4f, 0f);
        pool.SendMessage("OnTriggerEnter2D", leg2.GetComponent<Collider2D>());
        // Sixty frames pass before the fish is looked up among the pool's children and given its
        // own touch on that leg.
        Host.Steps(60);
        Fish fish = pool.GetComponentInChildren<Fish>();
        fish.SendMessage("OnTriggerEnter2D", leg2.GetComponent<Collider2D>());
        Console.WriteLine("Fish on the other leg: " + (fish.transform.parent == leg2.transform) + ", fish on the ragdoll: " + pool.GetComponent<WaterPool>().fishOnRagdoll);

        FireOnWall fire = UnityEngine.Object.FindObjectOfType<FireOnWall>();
        fire.SendMessage("OnTriggerEnter2D", ragdoll.GetPartByType((int)RagdollPart.PartType.Head).GetComponent<Collider2D>());
        Console.WriteLine("Fire on the wall at x " + fire.transform.position.x + ", head health " + ragdoll.GetPartByType((int)RagdollPart.PartType.Head).health);

        // 120 frames let damage add up before the per-weapon totals are read.
        Host.Steps(120);
        // goblin == null is true once the engine has destroyed it, through UnityEngine.Object's
        // equality, even though the reference itself is kept.
        Console.WriteLine("Damage by goblin " + ragdoll.damageByWeapon[ATT.ARROW_GOBLIN] + ", fish " + ragdoll.damageByWeapon[ATT.FISH_LAB]
            + ", dragon " + ragdoll.damageByWeapon[ATT.DRAGON_FIRE] + "; goblin gone: " + (goblin == null) + ", fish ammo left " + fish.ammo);

        gui.GetIngameGUI().StopGame();
        // Thirty frames after the stop, the fish's parent and the fire objects still in the scene
        // are checked.
        Host.Steps(30);
        Console.WriteLine("Round stopped: fish back in the pool " + (fish.transform.parent == pool.transform) + ", fire left on the walls " + UnityEngine.Object.FindObjectsOfType<FireOnWall>().Length);
    }
}
