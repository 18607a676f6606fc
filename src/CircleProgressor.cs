using UnityEngine;

/// <summary>
/// A ring-shaped ammo bar with the same rules as SimpleProgressor, plus sorting layer and order.
/// The ring is its child "bar", filled through its material's "_Fill" value.
/// </summary>
public class CircleProgressor : MonoBehaviour
{
    public int m_currVal;
    public int m_maxVal;

    private SpriteRenderer m_barSprite;
    private bool m_inited = false;
    private float m_oldPercent = -1.0f;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (m_inited)
            return;

        m_inited = true;
        m_barSprite = transform.Find("bar").GetComponent<SpriteRenderer>();
    }

    public void Update()
    {
        float percent = Mathf.Clamp01((float)m_currVal / (float)m_maxVal);
        // A maximum of zero gives NaN, shown as an empty ring.
        if (float.IsNaN(percent))
            percent = 0f;

        // Refilling is skipped while the clamped fraction is unchanged.
        if (m_oldPercent == percent)
            return;

        m_oldPercent = percent;
        m_barSprite.material.SetFloat("_Fill", percent);
    }

    /// <summary>
    /// Draws every sprite of the ring on the sorting layer, at the order.
    /// </summary>
    public void SetLayer(string layer, int order)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
        {
            sprite.sortingLayerName = layer;
            sprite.sortingOrder = order;
        }
    }

    public void SetVals(int curr, int max)
    {
        m_currVal = curr;
        m_maxVal = max;
    }

    public void SetSortingOrder(int order)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
        {
            sprite.sortingOrder = order;
        }
    }

    public void SetBarColorMoreAmmo()
    {
        m_barSprite.color = SimpleProgressor.myRed;
    }

    public void SetGreenBarColor()
    {
        m_barSprite.color = SimpleProgressor.myGreen;
    }
}
