/*
 * Builds a 2×2 quad at runtime that hangs down and to the right of the object's origin and is
 * drawn on the FX layer at order 144. Its shader float _IsMedieval is set to 1 for a dungeon
 * portal and to -1 otherwise. Reading MeshFilter.mesh gives this object its own mesh, so the
 * vertex changes stay on this object.
 */
using UnityEngine;

public class TeleportFronPart : MonoBehaviour {
	// Use this for initialization
	void Start () {
        m_mesh = gameObject.GetComponent<MeshFilter>().mesh;
        gameObject.GetComponent<Renderer>().sortingLayerName = "FX";
        gameObject.GetComponent<Renderer>().sortingOrder = 144;

        m_vertices = new Vector3[4];
        m_triangles = new int[6];
        m_uv = new Vector2[4];

        m_vertices[0] = new Vector3(0, 0);
        m_vertices[1] = new Vector3(2, 0);
        m_vertices[2] = new Vector3(2, -2);
        m_vertices[3] = new Vector3(0, -2);

        // The two triangles 0-1-2 and 2-3-0 share the diagonal from vertex 0 to vertex 2.
        m_triangles[0] = 0;
        m_triangles[1] = 1;
        m_triangles[2] = 2;

        m_triangles[3] = 2;
        m_triangles[4] = 3;
        m_triangles[5] = 0;

        // The UVs map the top-left vertex to (0, 1) and the bottom-right vertex to (1, 0), so the
        // whole texture covers the quad upright.
        m_uv[0] = new Vector2(0, 1);
        m_uv[1] = new Vector2(1, 1);
        m_uv[2] = new Vector2(1, 0);
        m_uv[3] = new Vector2(0, 0);

        m_mesh.vertices = m_vertices;
        m_mesh.triangles = m_triangles;
        m_mesh.uv = m_uv;

        if (GetComponentInParent<Teleport>().isDungeon) {
            gameObject.GetComponent<MeshRenderer>().material.SetFloat("_IsMedieval", 1);
        }
        else {
            gameObject.GetComponent<MeshRenderer>().material.SetFloat("_IsMedieval", -1);
        }
	}

    private Mesh m_mesh;
    private Vector3[] m_vertices;
    private int[] m_triangles;
    private Vector2[] m_uv;
}
