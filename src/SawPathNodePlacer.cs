/*
 * Acts as a placeable marker for one point on a saw path; it shows every path index that passes
 * through it and reports to SawTilesManager. AddId keeps the id list sorted and free of duplicates
 * and calls Init, which takes the smallest id as the node's own. At least one id must therefore be
 * added before Init runs, or the read of m_ids[0] fails. Each position change asks the manager to
 * continue the path with the current placement validity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SawPathNodePlacer : BaseWeapon
{
    private TextMesh m_text;

    private bool m_inited = false;

    /// <summary>
    /// Holds the sorted, distinct path indices through this node; the first at Init becomes m_myId.
    /// </summary>
    private List<int> m_ids = new List<int>();

    private int m_myId = -1;

    private NavGraphNode m_node;

    private GameObject m_fakeImg;

    private Vector3 m_oldPos = new Vector3();

    protected override void Start()
    {
        Init();
    }

    private void Init()
    {
        if (!m_inited)
        {
            // Start reaching here with an empty list would fail, so AddId is expected to run
            // first.
            m_myId = m_ids[0];

            m_inited = true;
            base.Start();
            m_text = transform.Find("number").GetComponent<TextMesh>();
            m_text.GetComponent<MeshRenderer>().sortingLayerName = "UI";

            m_fakeImg = transform.Find("fake_img").gameObject;
            SawTilesManager.instance.AddPathNode(this);

            // The tiles grid is shown only for live placement, not while a save is loading.
            if (!GameSave.IN_LOAD_GAME)
            {
                GUIManager.instance.ShowTilesGrid();
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (m_oldPos != transform.position)
        {
            SawTilesManager.instance.ContinuePath(m_gridElement.CanBePlaced());
            m_oldPos = transform.position;
        }
    }

    public void AddId(int id)
    {
        if (!m_ids.Contains(id))
        {
            m_ids.Add(id);
            // Sorting orders both the label and the m_ids[0] choice; adding 3 and then 1 shows
            // "1;3".
            m_ids.Sort();
        }

        Init();

        UpdateIdText();
    }

    public void RemoveId(int id)
    {
        m_ids.Remove(id);

        UpdateIdText();
    }

    public void ClearIds()
    {
        // Only the node's own id is kept; a list that is already empty stays empty.
        if (m_ids.Count > 0)
        {
            m_ids.Clear();
            m_ids.Add(m_myId);
        }

        UpdateIdText();
    }

    private void UpdateIdText()
    {
        string idsStr = string.Empty;
        for (int i = 0; i < m_ids.Count; ++i)
        {
            idsStr += m_ids[i] + ";";
        }
        if (idsStr.Length > 0)
        {
            // Drops the trailing separator, so [1, 3] shows "1;3" instead of "1;3;".
            idsStr = idsStr.Remove(idsStr.Length - 1, 1);
        }

        m_text.text = idsStr;
    }

    private void OnDestroy()
    {
        SawTilesManager.instance.RemovePathNode(this);
    }

    public int id { get { return m_myId; } }

    public override void Place()
    {
        if (SawTilesManager.instance.CheckNodeOnDuplicate())
        {
            // A duplicate node is deleted through the grid and its id is removed from every node,
            // with no segment built.
            GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>().DeleteObject(this.gameObject);
            SawTilesManager.instance.RemoveIdFromAllNodes(m_myId);
            return;
        }

        SawTilesManager.instance.BuildSegment(this);

        GUIManager.instance.ShowGrid();
    }

    public NavGraphNode node { get { return m_node; } }

    public void HideFakeImg()
    {
        m_fakeImg.SetActive(false);
        transform.Find("quad").GetComponent<SpriteRenderer>().enabled = false;
    }
}
