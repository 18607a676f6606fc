using System;
using UnityEngine;

/// <summary>
/// The weapon prefabs of the lab scene, made in code as the prefab files would be, and the drop
/// of a weapon on the grid that the build panel's drag does in the game.
/// </summary>
public static class Weapons
{
    /// <summary>
    /// A weapon prefab: the weapon script with its grid element, audio source and outline.
    /// </summary>
    public static GameObject Prefab(string name, Type weapon, int id, params string[] children)
    {
        GameObject prefab = GameObject.CreatePrefab(name);
        prefab.AddComponent<GridElement>();
        Host.SetField(prefab.GetComponent<GridElement>(), "m_weaponType", id);
        prefab.AddComponent<AudioSource>();
        Child(prefab, "outline").SetActive(false);
        foreach (string child in children)
        {
            Child(prefab, child);
        }
        prefab.AddComponent(weapon);
        return prefab;
    }

    /// <summary>
    /// A child at the given path under root, made along with any missing parent.
    /// </summary>
    public static GameObject Child(GameObject root, string path, params Type[] components)
    {
        Transform parent = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform child = parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent, false);
            }
            parent = child;
        }
        foreach (Type component in components)
        {
            parent.gameObject.AddComponent(component);
        }
        return parent.gameObject;
    }

    /// <summary>
    /// A revolver: its prefab has only the common weapon script, which aims and shoots.
    /// </summary>
    public static GameObject Revolver()
    {
        GameObject prefab = Prefab("revolver", typeof(BaseWeapon), ATT.REVOLVER);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_range", 10f);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_attackDelay", 0.5f);
        prefab.GetComponent<BaseWeapon>().m_maxAmmo = 3;
        return prefab;
    }

    public static GameObject ThumbtackHolder()
    {
        GameObject tack = GameObject.CreatePrefab("thumbtack");
        tack.AddComponent<Rigidbody2D>();
        Child(tack, "tip", typeof(PolygonCollider2D), typeof(Thumbtack));

        GameObject prefab = Prefab("thumbtack_holder", typeof(ThumbtackHolder), ATT.SPIKE, "cage");
        Host.SetField(prefab.GetComponent<ThumbtackHolder>(), "m_prefThumbtack", tack);
        return prefab;
    }

    /// <summary>
    /// A goblin cannon on its goblin prefab: the goblin's body, animation, ice and fire effects,
    /// trails and sounds.
    /// </summary>
    public static GameObject GoblinCannon()
    {
        GameObject goblin = GameObject.CreatePrefab("goblin");
        goblin.AddComponent<Rigidbody2D>();
        goblin.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.4f);
        Child(goblin, "goblin_animation", typeof(Animator), typeof(GoblinAttackEvent));
        Child(goblin, "ice", typeof(SpriteRenderer));
        Child(goblin, "ice/ice_sparks", typeof(ParticleSystem));
        Child(goblin, "fire", typeof(ParticleSystem));
        Child(goblin, "fire_2", typeof(ParticleSystem));
        Child(goblin, "trail1", typeof(TrailRenderer));
        Child(goblin, "trail2", typeof(TrailRenderer));
        Child(goblin, "audioSource", typeof(AudioSource), typeof(SelfDestroyAudioSource));
        Child(goblin, "audioSource_attack", typeof(AudioSource));
        Goblin script = goblin.AddComponent<Goblin>();
        Host.SetField(script, "m_disappearPref", GameObject.CreatePrefab("goblin_puff"));
        Host.SetField(script, "m_puff", new AudioClip("puff"));
        Host.SetField(script, "m_jumpVector", new Vector2(1f, 2f));

        GameObject prefab = Prefab("goblin_cannon", typeof(GoblinCannon), ATT.ARROW_GOBLIN);
        Host.SetField(prefab.GetComponent<GoblinCannon>(), "m_goblinPref", goblin);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_range", 20f);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_attackDelay", 2f);
        prefab.GetComponent<BaseWeapon>().m_maxAmmo = 3;
        return prefab;
    }

    /// <summary>
    /// A pool of water 4 by 2 (its transform at the top-left corner) with two fish of three
    /// bites each.
    /// </summary>
    public static GameObject WaterPool()
    {
        GameObject prefab = Prefab("water_pool", typeof(WaterPool), ATT.FISH_LAB);
        Host.SetField(prefab.GetComponent<GridElement>(), "m_sizeX", 80);
        Host.SetField(prefab.GetComponent<GridElement>(), "m_sizeY", 40);
        BoxCollider2D water = prefab.AddComponent<BoxCollider2D>();
        water.isTrigger = true;
        water.offset = new Vector2(2f, -1f);
        water.size = new Vector2(4f, 2f);
        for (int i = 0; i < 2; i++)
        {
            GameObject fish = Child(prefab, "fish" + i, typeof(Rigidbody2D), typeof(BoxCollider2D));
            Child(fish, "fish_holder 1/fish_animation", typeof(Animator));
            Child(fish, "fish_holder 1/fish_animation/fish_body/body", typeof(SpriteRenderer));
            Host.SetField(fish.AddComponent<Fish>(), "m_ammoMax", 3);
        }
        return prefab;
    }

    /// <summary>
    /// A fire or frost dragon (by id) with its breath, and what the breath leaves on the walls.
    /// </summary>
    public static GameObject Dragon(int id)
    {
        GameObject onWall = GameObject.CreatePrefab(id == ATT.DRAGON_FIRE ? "fire_on_wall" : "frost_on_wall");
        onWall.AddComponent<BoxCollider2D>().isTrigger = true;
        if (id == ATT.DRAGON_FIRE)
        {
            Child(onWall, "fire", typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystemRenderer>().sharedMaterial = new Material();
            onWall.AddComponent<FireOnWall>();
        }
        else
        {
            onWall.AddComponent<Animator>();
            Child(onWall, "audioSource", typeof(AudioSource), typeof(SelfDestroyAudioSource));
            Child(onWall, "particle_pos");
            onWall.AddComponent<FrostOnWall>().m_particlesPrefab = GameObject.CreatePrefab("ice_shards");
        }

        GameObject prefab = Prefab(id == ATT.DRAGON_FIRE ? "dragon_fire" : "dragon_frost", typeof(Dragon), id);
        Child(prefab, "breath", typeof(ParticleSystem), typeof(ParticleSystemRenderer), typeof(DragonMaterialChanger));
        Host.SetField(prefab.GetComponent<Dragon>(), "m_particleOnWallPref", onWall);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_range", 20f);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_attackDelay", 2f);
        prefab.GetComponent<BaseWeapon>().m_maxAmmo = 3;
        return prefab;
    }

    /// <summary>
    /// A shotgun: its collider for the dragon's breath, its animation with the attack-ended marker
    /// and the ammo bar, the muzzle effect (half a second, once) and the sleeve it ejects.
    /// </summary>
    public static GameObject Shotgun()
    {
        GameObject prefab = Prefab("shotgun", typeof(Shotgun), ATT.SHOTGUN, "particleCollider");
        Child(prefab, "particleCollider", typeof(BoxCollider2D));
        Child(prefab, "shotgun_animation", typeof(Animator), typeof(AttackEnded));
        Bar(prefab, "shotgun_animation/progressor", typeof(SimpleProgressor));
        GameObject sleeve = Blank("sleeve", typeof(Rigidbody2D), typeof(Sleeve));
        Child(sleeve, "art", typeof(SpriteRenderer));
        GameObject shoot = Blank("shoot", typeof(ParticleSystem));
        shoot.GetComponent<ParticleSystem>().loop = false;
        shoot.GetComponent<ParticleSystem>().duration = 0.5f;
        Host.SetField(prefab.GetComponent<Shotgun>(), "m_shoot", shoot);
        Host.SetField(prefab.GetComponent<Shotgun>(), "m_sleevePref", sleeve);
        return Shooting(prefab, 5);
    }

    /// <summary>
    /// A sawgun: its collider for the dragon's breath, its animation with the attack-ended marker,
    /// the hot rails, the ammo bar and the shuriken it throws.
    /// </summary>
    public static GameObject Sawgun()
    {
        GameObject prefab = Prefab("sawgun", typeof(Sawgun), ATT.SAWGUN, "particleCollider");
        Child(prefab, "particleCollider", typeof(BoxCollider2D));
        Child(prefab, "suriken_animation", typeof(Animator), typeof(AttackEnded));
        Child(prefab, "suriken_animation/suriken_rail/suriken_hot", typeof(Animator));
        Bar(prefab, "suriken_animation/progressor", typeof(SimpleProgressor));
        Host.SetField(prefab.GetComponent<Sawgun>(), "m_suriken", Blank("suriken", typeof(Rigidbody2D), typeof(Suriken)));
        return Shooting(prefab, 5);
    }

    /// <summary>
    /// A poison gun: its collider for the dragon's breath, its moving part with the attack clip's
    /// two markers, the muzzle point and the ammo bar, and the acid bullet it spawns.
    /// </summary>
    public static GameObject Poison()
    {
        GameObject prefab = Prefab("poison", typeof(Poison), ATT.ACIDLAUNCHER, "particleCollider", "move/attack_pos");
        Child(prefab, "particleCollider", typeof(BoxCollider2D));
        Child(prefab, "move", typeof(Animator), typeof(AcidAttackTriger), typeof(AttackEnded));
        Bar(prefab, "move/progressor", typeof(SimpleProgressor));
        prefab.GetComponent<Poison>().m_bullet = Blank("acid", typeof(Rigidbody2D), typeof(AcidBullet));
        prefab.GetComponent<Poison>().m_shotForce = 600f;
        return Shooting(prefab, 5);
    }

    /// <summary>
    /// A tesla coil: its collider for the dragon's breath, the ray with its mesh and sensor, the
    /// spinning animation, the ammo bar, the lightning's start point and the lightning with its far
    /// end "B".
    /// </summary>
    public static GameObject Tesla()
    {
        GameObject prefab = Prefab("tesla", typeof(Tesla), ATT.TESLA_COIL_LAB, "particleCollider", "radius_renderer");
        Child(prefab, "particleCollider", typeof(BoxCollider2D));
        Child(prefab, "ray", typeof(TeslaRay), typeof(BoxCollider2D), typeof(MeshFilter));
        Child(prefab, "tesla_animation/rotation/rotation", typeof(Animator));
        Bar(prefab, "tesla_animation/progressor", typeof(SimpleProgressor));
        GameObject lighting = Blank("lighting", typeof(LineRenderer), typeof(Lighting));
        Child(lighting, "B");
        prefab.GetComponent<Tesla>().m_lightingPrefab = lighting;
        return prefab;
    }

    /// <summary>
    /// A trap: its sensor, its animation and its ammo ring. It has no id of its own; it takes the
    /// guillotine's.
    /// </summary>
    public static GameObject Trap()
    {
        GameObject prefab = Prefab("trap", typeof(Trap), ATT.GUILLOTINE);
        Child(prefab, "sensor", typeof(TrapSensor));
        Child(prefab, "art/m_trap_anim", typeof(Animator));
        Bar(prefab, "progressor", typeof(CircleProgressor));
        return prefab;
    }

    /// <summary>
    /// A stake: its collider for the dragon's breath, the attack and release sensors, the animated
    /// stake with its joint, blood and fix sensor (three levels below the stake), and its ammo
    /// ring.
    /// </summary>
    public static GameObject Stake()
    {
        GameObject prefab = Prefab("stake", typeof(Stake), ATT.SPEAR, "particleCollider");
        Child(prefab, "particleCollider", typeof(BoxCollider2D));
        Child(prefab, "sensor", typeof(StakeSensor));
        Child(prefab, "sensorDeleteJoints", typeof(StakeSensor));
        Child(prefab, "stake 1/animation", typeof(Animator), typeof(AttackEnded));
        Child(prefab, "stake 1/animation/stake", typeof(FixedJoint2D)).GetComponent<FixedJoint2D>().enabled = false;
        Child(prefab, "stake 1/animation/stake/stake_blood", typeof(Animator), typeof(SpriteRenderer));
        Child(prefab, "stake 1/animation/fix_sensor", typeof(StakeFixSensor));
        Bar(prefab, "circle_progressor", typeof(CircleProgressor));
        return prefab;
    }

    /// <summary>
    /// Drops a tesla: the first coil at a, then the main coil the game linked with it at b.
    /// Returns the main coil.
    /// </summary>
    public static Tesla DropTesla(GameObject prefab, Vector3 a, Vector3 b)
    {
        GameObject second = Drop(prefab, a).GetComponent<Tesla>().connectedLightning;
        Game.instance.placementGrid.PlaceObject(second, b);
        return second.GetComponent<Tesla>();
    }

    /// <summary>
    /// An ammo bar at path: the progressor with its "bar" sprite, full (1/1) as a saved prefab's.
    /// </summary>
    private static void Bar(GameObject root, string path, Type progressor)
    {
        Component bar = Child(root, path, progressor).GetComponent(progressor);
        Host.SetField(bar, "m_currVal", 1);
        Host.SetField(bar, "m_maxVal", 1);
        Child(root, path + "/bar", typeof(SpriteRenderer));
    }

    /// <summary>
    /// A prefab that is not a weapon: a bullet, an effect, a sleeve.
    /// </summary>
    private static GameObject Blank(string name, params Type[] components)
    {
        GameObject prefab = GameObject.CreatePrefab(name);
        foreach (Type component in components)
        {
            prefab.AddComponent(component);
        }
        return prefab;
    }

    /// <summary>
    /// A gun that aims at the ragdoll: the range it shoots within, a quick reload and its ammo.
    /// </summary>
    private static GameObject Shooting(GameObject prefab, int ammo)
    {
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_range", 20f);
        Host.SetField(prefab.GetComponent<BaseWeapon>(), "m_attackDelay", 0.2f);
        prefab.GetComponent<BaseWeapon>().m_maxAmmo = ammo;
        return prefab;
    }

    /// <summary>
    /// A dungeon saw, the one the saw-path nodes lead: its body hangs on a hinge, spins and
    /// carries the ring, the blades and the blood sprites.
    /// </summary>
    public static GameObject Saw()
    {
        GameObject prefab = Prefab("saw", typeof(Saw), ATT.SAW_LAB, "outline/dungeon", "outline/lab", "physics/no_rotation/saw_base");
        Child(prefab, "physics", typeof(Rigidbody2D), typeof(HingeJoint2D), typeof(SawPhysics));
        Child(prefab, "physics/art", typeof(Animator));
        Child(prefab, "physics/art/saw/blood", typeof(Animator), typeof(SpriteRenderer));
        Child(prefab, "physics/art/blades/blade/blood", typeof(SpriteRenderer));
        Child(prefab, "physics/no_rotation/saw_base_m/blood", typeof(SpriteRenderer));
        Bar(prefab, "physics/no_rotation/circle_progressor", typeof(CircleProgressor));
        Child(prefab, "rotation_direction", typeof(SpriteRenderer), typeof(Animator));
        prefab.GetComponent<BaseWeapon>().m_maxAmmo = 2;
        return prefab;
    }

    /// <summary>
    /// A saw-path node: its id label, its drag image and its quad.
    /// </summary>
    public static GameObject SawPathNode()
    {
        GameObject prefab = Prefab("saw_path_node", typeof(SawPathNodePlacer), ATT.SAW_TILE, "fake_img");
        Child(prefab, "number", typeof(MeshRenderer), typeof(TextMesh));
        Child(prefab, "quad", typeof(SpriteRenderer));
        return prefab;
    }

    /// <summary>
    /// A lab portal with its collider for the dragon's breath, its sensors and the two animation
    /// objects the teleport manager chooses from, each with its animator, camera, front quad and in
    /// and out sensors.
    /// </summary>
    public static GameObject Teleport()
    {
        GameObject prefab = Prefab("teleport", typeof(Teleport), ATT.TELEPORT, "anchor", "particleCollider", "fatality_block", "teleportWalls/wallForDisco");
        Child(prefab, "particleCollider", typeof(BoxCollider2D));
        Child(prefab, "teleportWalls/sensorGravity", typeof(TeleportGravitySensor));
        Child(prefab, "teleportWalls/bulletSensor", typeof(TeleportBulletSensor));
        foreach (string anim in new string[] { "anim_first", "anim_second" })
        {
            Child(prefab, anim, typeof(TeleportationAnim));
            Child(prefab, anim + "/portal_animation_holder", typeof(Animator));
            Child(prefab, anim + "/Camera");
            Child(prefab, anim + "/frontPart", typeof(MeshFilter), typeof(MeshRenderer), typeof(TeleportFronPart));
            Child(prefab, anim + "/in", typeof(TeleportationAnimSensor));
            Child(prefab, anim + "/out", typeof(TeleportationAnimSensor));
        }
        Host.SetField(prefab.GetComponent<Teleport>(), "m_fatalityBlock", prefab.transform.Find("fatality_block").gameObject);
        return prefab;
    }

    /// <summary>
    /// A spider web with its sensor, its shaking art and its spider.
    /// </summary>
    public static GameObject SpiderWeb()
    {
        GameObject prefab = Prefab("spider_web", typeof(SpiderWeb), ATT.SPIDER_WEB_LAB, "baseSpiderPosition");
        Child(prefab, "art/anim", typeof(Animator));
        Child(prefab, "spider", typeof(Spider));
        Child(prefab, "spider/m_spider_animation", typeof(Animator), typeof(SpriteRenderer), typeof(SpiderAnim));
        Child(prefab, "spider/runAudioSource", typeof(AudioSource));
        Child(prefab, "sensor", typeof(SpiderWebSensor));
        return prefab;
    }

    /// <summary>
    /// The web that pins a webbed part to a wall: its hinge, its art and its break particles.
    /// </summary>
    public static GameObject WebOnWall()
    {
        GameObject prefab = GameObject.CreatePrefab("web_on_wall");
        prefab.AddComponent<HingeJoint2D>();
        Child(prefab, "art", typeof(SpriteRenderer));
        Child(prefab, "particles", typeof(ParticleSystem));
        prefab.AddComponent<WebOnWall>();
        return prefab;
    }

    /// <summary>
    /// Drags a new weapon, made by the game, out of the build panel for a frame and drops it on
    /// the grid at position.
    /// </summary>
    public static GameObject Drop(GameObject prefab, Vector3 position)
    {
        GameObject weapon = Game.instance.placementGrid.CreateObject(prefab);
        Host.Step();
        Game.instance.placementGrid.PlaceObject(weapon, position);
        return weapon;
    }
}
