/*
 * Draws a horizontal bar by scaling a child named "bar" in x to m_currVal divided by m_maxVal,
 * clamped to 0..1. Values arrive through SetVals or the public fields and take effect on the next
 * Update.
 */
using UnityEngine;

public class SimpleProgressor : MonoBehaviour {

    public int m_currVal;
    public int m_maxVal;

    SpriteRenderer m_barSprite;
    Transform m_barTransform;
    bool m_inited = false;

    public static Color myGreen = new Color(0.0f,1.0f,0.298f,1.0f);
    public static Color myRed = new Color(1.0f,0.91f,0.25f,1f);

    float m_originalScaleX = 1.0f;

    // Use this for initialization
    void Start () {
        Init();
    }

    /// <summary>
    /// Can be called more than once. Update needs it to have run first, because Update uses the bar
    /// transform found here.
    /// </summary>
    public void Init()
    {
        if (m_inited)
            return;

        m_inited = true;
        m_barTransform = transform.Find("bar");
        m_barSprite = m_barTransform.GetComponent<SpriteRenderer>();

        m_originalScaleX = m_barTransform.localScale.x;
    }

    /// <summary>
    /// Starts at -1, outside the clamped range, so the first Update always writes the scale.
    /// </summary>
    float _oldPercent = -1.0f;
	// Update is called once per frame
	public void Update () { 
        float percent = (float)m_currVal / (float)m_maxVal;

        // A maximum of zero gives NaN, shown as an empty bar.
        if (percent < 0.0f || float.IsNaN(percent))
            percent = 0.0f;

        if (percent > 1.0f)
            percent = 1.0f;

        // An unchanged fraction skips the write, so the scale is touched only when the values
        // change.
        if (_oldPercent == percent)
            return;

        _oldPercent = percent;

        // Scales relative to the bar's authored width: 3 of 4 with an original x scale of 2 gives
        // 1.5.
        m_barTransform.localScale = new Vector3(percent * m_originalScaleX, m_barTransform.localScale.y, m_barTransform.localScale.z);
	}

    public void SetActive(bool flag)
    {
        gameObject.SetActive(flag);
    }

	public void SetVals(int curr, int max)
	{
        m_currVal = curr;
        m_maxVal = max;
	}

    public void SetBarColorMoreAmmo()
    {
        m_barSprite.color = myRed;
    }

	    public void SetGreenBarColor()
    {
        m_barSprite.color = myGreen;
    }
}
