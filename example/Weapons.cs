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
        Child(prefab, "physics/no_rotation/circle_progressor", typeof(CircleProgressor));
        Child(prefab, "physics/no_rotation/circle_progressor/bar", typeof(SpriteRenderer));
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
    /// A lab portal with its sensors and the two animation objects the teleport manager chooses
    /// from, each with its animator, camera, front quad and in and out sensors.
    /// </summary>
    public static GameObject Teleport()
    {
        GameObject prefab = Prefab("teleport", typeof(Teleport), ATT.TELEPORT, "anchor", "particleCollider", "fatality_block", "teleportWalls/wallForDisco");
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
    /// Drags a copy of the prefab out of the build panel for a frame and drops it on the grid at
    /// position. The build panel's own setup of the copy, if any, runs before its first frame.
    /// </summary>
    public static GameObject Drop(GameObject prefab, Vector3 position, Action<GameObject> setup = null)
    {
        GameObject weapon = UnityEngine.Object.Instantiate(prefab);
        setup?.Invoke(weapon);
        Host.Step();
        Game.instance.placementGrid.PlaceObject(weapon, position);
        return weapon;
    }
}
