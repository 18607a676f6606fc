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
    /// Drags a copy of the prefab out of the build panel for a frame and drops it on the grid at
    /// position.
    /// </summary>
    public static GameObject Drop(GameObject prefab, Vector3 position)
    {
        GameObject weapon = UnityEngine.Object.Instantiate(prefab);
        Host.Step();
        Game.instance.placementGrid.PlaceObject(weapon, position);
        return weapon;
    }
}
