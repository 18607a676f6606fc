/*
 * Handles the saw body's collisions and the blood shown on its blades. Init, called by Saw,
 * collects the blood renderers: one on a lab saw, or one per blade plus a base sprite in the
 * dungeon. PlayMode chooses the sprite sequences for a round and ResetBlood clears them. A hit on
 * a living "Player" ragdoll part while the saw reports state 3 calls Saw.DoAttack, advances the
 * blood sprites in step with spent ammo, switches the saw to state 2, spawns decals and plays the
 * hit sound. PlayMode must run before the first hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SawPhysics : MonoBehaviour
{
    private Saw m_saw;
    private DecalManager m_bloodManager;
    private List<SpriteRenderer> m_bloodSprites = new List<SpriteRenderer>();
    private Animator m_bloodAnim;
    private int m_bloodId;
    /// <summary>
    /// Running position within m_bloodList, raised by Count / m_maxAmmo on each hit.
    /// </summary>
    private float m_bloodProgress;
    private List<Sprite> m_bloodList;

    private List<Sprite> m_baseBloodList;
    private SpriteRenderer m_baseBloodSprite;
  
    private bool m_dungeon;

    public void Init(bool dungeon)
    {
        m_dungeon = dungeon;

        m_bloodManager = GameObject.Find("DecalManager").GetComponent<DecalManager>();

        m_bloodAnim = transform.Find("art").Find("saw").Find("blood").GetComponent<Animator>();
        if (!m_dungeon)
        {
            m_bloodSprites.Add(transform.Find("art/saw/blood").GetComponent<SpriteRenderer>());
        }
        else
        {
            Transform parent = transform.Find("art/blades");
            for (int i = 0; i < parent.childCount; ++i)
            {
                // Each blade child carries its own blood renderer, and a hit gives all of them the
                // same sprite.
                m_bloodSprites.Add(parent.GetChild(i).transform.Find("blood").GetComponent<SpriteRenderer>());
            }
            m_baseBloodSprite = transform.Find("no_rotation/saw_base_m/blood").GetComponent<SpriteRenderer>();
        }
    }

    void OnCollisionEnter2D(Collision2D _collistion)
    {
        if (m_saw.GetState() != 3)
        {
            return;
        }

        RagdollPart rPart = _collistion.gameObject.GetComponent<RagdollPart>();
        if (_collistion.gameObject.tag == "Player" && !rPart.isDead)
        {
            m_saw.DoAttack(rPart, 0);

            // With 4 sprites and m_maxAmmo 8, each hit adds 0.5; hits 1 and 2 give index 0, hit 3
            // gives index 1 and hit 8 gives index 3. The clamp keeps the index within the list.
            m_bloodProgress += (float)m_bloodList.Count / (float)m_saw.m_maxAmmo;
            int id = Mathf.CeilToInt(m_bloodProgress) - 1;
            if (id < 0)
            {
                id = 0;
            }
            else
            if (id > m_bloodList.Count - 1)
            {
                id = m_bloodList.Count - 1;
            }
            foreach (SpriteRenderer r in m_bloodSprites)
            {
                r.sprite = m_bloodList[id];
            }

            if (m_baseBloodSprite != null)
            {
                // The base stain follows ammo already spent after DoAttack; capping at 0.99 keeps
                // the index below Count. For example, 6 of 8 left with 5 sprites gives 0.25 * 5 =
                // 1.25, so index 1.
                float baseId = 1.0f - (float)m_saw.m_ammo / (float)m_saw.m_maxAmmo;
                if (baseId >= 1.0f)
                {
                    baseId = 0.99f;
                }
                baseId *= m_baseBloodList.Count;
                m_baseBloodSprite.sprite = m_baseBloodList[(int)baseId];
            }
           
            m_saw.ChangeState(2);

            // The body's local x axis, in world space, is the direction the blood decals face.
            Vector3 normal = new Vector3(1, 0, 0);
            normal = transform.TransformVector(normal);

            float angle = LightingSegment.GetAngle(normal) - 90.0f;

            m_bloodManager.SpawnAllBlood(_collistion.transform.position, normal, 0.8f, true, true);

            if (m_saw != null)
            {
                m_saw.PlayHitSound();
            }
        }
    }

    public void SetSaw(Saw saw)
    {
        m_saw = saw;
    }

    public void PlayMode()
    {
        // An integer Range excludes its upper bound, so type is 0 or 1, choosing one of two lab
        // blood sets.
        int type = UnityEngine.Random.Range(0, 2);
        if (!m_dungeon)
        {
            // new List copies the returned sprites, so the Clear in ResetBlood leaves the skin's
            // data untouched.
            m_bloodList = new List<Sprite>(SkinManager.instance.skin.GetSawSprites(type));
        }
        else
        {
            m_bloodList = new List<Sprite>(SkinManager.instance.skin.GetDungeonSawSprites());

            m_baseBloodList = new List<Sprite>(SkinManager.instance.skin.GetDungeonSawBaseSprites());
        }
    }

    public void ResetBlood()
    {
        // Before the first PlayMode there is nothing to clear.
        if (m_bloodList != null)
        {
            foreach (SpriteRenderer r in m_bloodSprites)
            {
                r.sprite = null;
            }
            m_bloodList.Clear();
            m_bloodList = null;
            m_bloodProgress = 0.0f;

            if (m_baseBloodSprite != null)
            {
                m_baseBloodSprite.sprite = null;
                m_baseBloodList = null;
            }
        }
    }


}
