using UnityEngine;


public class RagdollNumber : MonoBehaviour
{
    TextMesh m_text;
    Renderer m_r;

    private void Awake()
    {
        m_r = GetComponent<Renderer>();
        // Defaults until UpdateLayer is called; Awake runs before any caller can reach m_r.
        m_r.sortingOrder = 6;
        m_r.sortingLayerName = "Ragdoll";
    }

    public void UpdateLayer(string name, int id)
    {
        m_r.sortingOrder = id;
        m_r.sortingLayerName = name;
    }

    public void UpdateNumber(int n)
    {
        // Looked up on every call, so this works even before Awake.
        m_text = GetComponent<TextMesh>();
        m_text.text = "" + n;
    }

}
