using UnityEngine;


public class RagdollNumber : MonoBehaviour
{
    TextMesh m_text;
    Renderer m_renderer;

    private void Awake()
    {
        m_renderer = GetComponent<Renderer>();
        // Defaults until UpdateLayer is called; Awake runs before any caller can reach m_renderer.
        m_renderer.sortingOrder = 6;
        m_renderer.sortingLayerName = "Ragdoll";
    }

    public void UpdateLayer(string name, int order)
    {
        m_renderer.sortingOrder = order;
        m_renderer.sortingLayerName = name;
    }

    public void UpdateNumber(int n)
    {
        // Looked up on every call, so this works even before Awake.
        m_text = GetComponent<TextMesh>();
        m_text.text = "" + n;
    }

}
