/*
 * Loads a fresh lab and places a shotgun, sawgun, poison gun, tesla pair, trap, stake and
 * thumbtack holder. After the start it calls the animation markers that fire the shotgun, sawgun
 * and poison gun. It then sends each projectile or sensor a touch on a named ragdoll part by
 * SendMessage. It prints damage and ammo per weapon, the shells, lightning, grip, stake and tacks,
 * then what is left after the stop. Last, it removes one tesla coil and checks that the other went
 * with it.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the guns and traps in a fresh lab scene: a shotgun, a sawgun, a poison gun, a tesla pair,
/// a trap, a stake and a thumbtack holder play a round, with the clips' markers and the touches
/// the physics would report delivered by hand.
/// </summary>
public static class WeaponsRun
{
    public static void Run()
    {
        GUIManager gui = LabScene.Load();
        Ragdoll ragdoll = Game.instance.GetRagdoll();

        GameObject shotgun = Weapons.Drop(Weapons.Shotgun(), new Vector3(-8.5f, 2f, 0f));
        GameObject sawgun = Weapons.Drop(Weapons.Sawgun(), new Vector3(8.5f, 2f, 0f));
        GameObject poison = Weapons.Drop(Weapons.Poison(), new Vector3(-8.5f, -1f, 0f));
        // DropTesla places coils at x -8.5 and 8.5 and returns one Tesla; the other coil is
        // reached later through connectedLightning.
        Tesla tesla = Weapons.DropTesla(Weapons.Tesla(), new Vector3(-8.5f, 0.5f, 0f), new Vector3(8.5f, 0.5f, 0f));
        GameObject trap = Weapons.Drop(Weapons.Trap(), new Vector3(3f, -4.5f, 0f));
        GameObject stake = Weapons.Drop(Weapons.Stake(), new Vector3(0f, -4.5f, 0f));
        GameObject holder = Weapons.Drop(Weapons.ThumbtackHolder(), new Vector3(0f, 4.5f, 0f));
        // One frame before the ray is measured, so the coils can link; the printed width is the
        // ray's collider between coils 17 apart.
        Host.Step();
        Console.WriteLine("Tesla ray between the coils: " + tesla.transform.Find("ray").GetComponent<BoxCollider2D>().size.x);

        gui.StartGame();
        // One frame of the round runs before the markers are called, as the clips would call them
        // when the attacks play.
        Host.Step();
        shotgun.transform.Find("shotgun_animation").GetComponent<AttackEnded>().AttackEnd();
        sawgun.transform.Find("suriken_animation").GetComponent<AttackEnded>().AttackEnd();
        poison.transform.Find("move").GetComponent<AcidAttackTriger>().Attack();
        // Another frame passes before the projectiles are found by name; GameObject.Find returns
        // an active object with that name.
        Host.Step();
        // Hit looks each part up by type, so each weapon is given a touch on a different part.
        GameObject.Find("suriken").SendMessage("OnCollisionEnter2D", new Collision2D(Hit(RagdollPart.PartType.Neck)));
        GameObject.Find("acid").SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.GUT_01));
        tesla.transform.Find("ray").SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.GUT_02));
        trap.transform.Find("sensor").SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.R_LEG_03));
        // The stake gets a stay on its sensor and then an enter on its fix sensor, both on the
        // breast.
        stake.transform.Find("sensor").SendMessage("OnTriggerStay2D", Hit(RagdollPart.PartType.Breast));
        stake.transform.Find("stake 1/animation/fix_sensor").SendMessage("OnTriggerEnter2D", Hit(RagdollPart.PartType.Breast));
        holder.GetComponentInChildren<Thumbtack>().SendMessage("OnCollisionEnter2D", new Collision2D(Hit(RagdollPart.PartType.Head)));
        Host.Step();

        // The holder is left out of this list.
        foreach (GameObject weapon in new GameObject[] { shotgun, sawgun, poison, tesla.gameObject, trap, stake })
        {
            float damage;
            // TryGetValue leaves damage at 0 when the weapon type has no entry, so a weapon that
            // dealt nothing prints 0 rather than throwing.
            ragdoll.damageByWeapon.TryGetValue(weapon.GetComponent<GridElement>().GetWeaponType(), out damage);
            Console.WriteLine(weapon.name + ": damage " + damage + ", ammo " + weapon.GetComponent<BaseWeapon>().m_ammo + "/" + weapon.GetComponent<BaseWeapon>().m_maxAmmo);
        }
        Console.WriteLine("Shotgun sleeves: " + UnityEngine.Object.FindObjectsOfType<Sleeve>().Length + ", tesla lightning shown: " + tesla.GetComponentInChildren<LineRenderer>().enabled);
        // The (bool) cast uses UnityEngine.Object's conversion: true only if the leg has a live
        // FixedJoint2D.
        Console.WriteLine("Trap grips: " + (bool)ragdoll.GetPartByType((int)RagdollPart.PartType.R_LEG_03).GetComponent<FixedJoint2D>()
            + ", ragdoll on the stake: " + ragdoll.isOnStake + ", tacks on the head: " + ragdoll.GetPartByType((int)RagdollPart.PartType.Head).transform.childCount);

        gui.GetIngameGUI().StopGame();
        // One frame after the stop, the shuriken, shells, tacks and stake ammo are read.
        Host.Step();
        Console.WriteLine("Back to building: shurikens " + (GameObject.Find("suriken") != null) + ", sleeves " + UnityEngine.Object.FindObjectsOfType<Sleeve>().Length
            + ", tacks " + UnityEngine.Object.FindObjectsOfType<Thumbtack>().Length + ", stake ammo " + stake.GetComponent<BaseWeapon>().m_ammo);
        // Only the connected coil is deleted; the frame after it shows whether the main one was
        // destroyed with it.
        Game.instance.placementGrid.DeleteObject(tesla.connectedLightning);
        Host.Step();
        // tesla == null is true after destruction, through UnityEngine.Object's equality, even
        // though the reference is kept.
        Console.WriteLine("One tesla coil removed, its main twin gone too: " + (tesla == null));
    }

    /// <summary>
    /// Reads the ragdoll through Game.instance on every call, so it always uses the ragdoll of the
    /// scene loaded in Run.
    /// </summary>
    private static Collider2D Hit(RagdollPart.PartType type)
    {
        return Game.instance.GetRagdoll().GetPartByType((int)type).GetComponent<Collider2D>();
    }
}
