using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns blood decals where the weapons ask for them. At most MAX_DECALS stay; the oldest goes
/// first.
/// </summary>
public class DecalManager : MonoBehaviour
{
    public const int MAX_DECALS = 100;

    public static DecalManager instance
    {
        get { return m_instance; }
    }

    private static DecalManager m_instance = null;
    private List<GameObject> m_decals = new List<GameObject>();

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// A splash at pos along dir. splashes adds a second, smaller splash; onWall sorts the decal
    /// over the walls.
    /// </summary>
    public void SpawnAllBlood(Vector3 pos, Vector3 dir, float scale, bool splashes = false, bool onWall = false)
    {
        SpawnDecal("blood", pos, dir, scale, onWall);
        if (splashes)
        {
            SpawnDecal("blood_splash", pos + dir.normalized * 0.3f * scale, dir, scale * 0.5f, onWall);
        }
    }

    public void SpawnMinigunBlood(Vector3 pos, Vector3 dir)
    {
        SpawnDecal("minigun_blood", pos, dir, 0.5f, false);
    }

    private void SpawnDecal(string decalName, Vector3 pos, Vector3 dir, float scale, bool onWall)
    {
        GameObject decal = new GameObject(decalName, typeof(SpriteRenderer));
        decal.transform.SetParent(transform);
        decal.transform.position = pos;
        decal.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
        decal.transform.localScale = new Vector3(scale, scale, 1f);
        SpriteRenderer sprite = decal.GetComponent<SpriteRenderer>();
        sprite.sprite = new Sprite();
        sprite.sortingLayerName = onWall ? "WallsFront" : "Decals";

        m_decals.Add(decal);
        if (m_decals.Count > MAX_DECALS)
        {
            Destroy(m_decals[0]);
            m_decals.RemoveAt(0);
        }
    }
}
