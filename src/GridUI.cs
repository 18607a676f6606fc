/*
 * Every frame, passes the rects in m_rect to the materials of all child Images as a flat float
 * array, _CutAreas, with its length in _countAreaVal. Each rect adds four floats: xMin, xMax, yMin
 * and yMax.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GridUI : MonoBehaviour {

    [Header("3-12 - режим пустыни; 0-3 - остальные режими")]
    [SerializeField]
    private List<Rect> m_rect = new List<Rect>();

    List<Image> m_materials = new List<Image>();
    List<float> m_areas = new List<float>();

    void Start()
    {
        // Images are collected once at Start; ones added later are not updated.
        m_materials = new List<Image>(GetComponentsInChildren<Image>());
    }

    void Update()
    {
        GenerateArrayForShader();

        for (int i = 0; i < m_materials.Count; i++)
        {
            m_materials[i].material.SetFloatArray("_CutAreas", m_areas.ToArray());
            m_materials[i].material.SetInt("_countAreaVal", m_areas.Count);
            m_materials[i].SetMaterialDirty();
        }
    }

    void GenerateArrayForShader()
    {
        m_areas.Clear();

        int start = 0;
        int end = m_rect.Count;

        // Destroy mode uses every rect from index 1 on. Other modes use indices 0 to 2 and need at
        // least three rects. With five rects, destroy mode sends 16 floats and other modes send
        // 12.
        if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
        {
            start = 1;
        }
        else
        {
            end = 3;
        }

        for (int i = start; i < end; i++)
        {
            m_areas.Add(m_rect[i].xMin);
            m_areas.Add(m_rect[i].xMax);
            m_areas.Add(m_rect[i].yMin);
            m_areas.Add(m_rect[i].yMax);
        }
    }
}
