/*
 * Holds one rune slot: a set of rune prefabs picked by number, with at most one live instance that
 * is applied to a weapon and parented under this object. SelectRune removes and destroys the
 * previous instance before it creates the next, so the slot never holds two instances. Start hides
 * this object's own sprite, and Update keeps its world rotation at zero whatever its parent does.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuneIcon : MonoBehaviour
{
    /// <summary>
    /// Prefabs for rune numbers 1 to 15. Each must carry a BaseIngameRune component, because
    /// SelectRune calls Apply and Remove on it.
    /// </summary>
    public GameObject rune1;
    public GameObject rune2;
    public GameObject rune3;
    public GameObject rune4;
    public GameObject rune5;
    public GameObject rune6;
    public GameObject rune7;
    public GameObject rune8;
    public GameObject rune9;
    public GameObject rune10;
    public GameObject rune11;
    public GameObject rune12;
    public GameObject rune13;
    public GameObject rune14;
    public GameObject rune15;

    Button m_button;
    /// <summary>
    /// The instance that is currently applied, or null when the slot is empty.
    /// </summary>
    GameObject m_myRune;

    /// <summary>
    /// The last number passed to SelectRune, kept between 0 and 15 and returned by GetId.
    /// </summary>
    public int m_id = 1;

    GameObject m_selection;

    private void Start()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = false;
    }

    public void SelectRune(BaseWeapon weapon, int id)
    {
        m_id = id;

        // For example, -3 is stored as 0 and 20 is stored as 15.
        if (m_id < 0)
            m_id = 0;

        if (m_id > 15)
            m_id = 15;

        {
            // Remove runs while the component still exists. Destroy only takes effect at the end
            // of the frame, so the field is cleared at once and the check further down sees only
            // the new instance.
            if (m_myRune)
            {
                m_myRune.GetComponent<BaseIngameRune>().Remove();
                Destroy(m_myRune);
                m_myRune = null;
            }
        }

        // A number with no matching case, such as 0, leaves the slot empty after the removal
        // above.
        switch (id)
        {
            case 1:
                m_myRune = Instantiate(rune1, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 2:
                m_myRune = Instantiate(rune2, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 3:
                m_myRune = Instantiate(rune3, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 4:
                m_myRune = Instantiate(rune4, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 5:
                m_myRune = Instantiate(rune5, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 6:
                m_myRune = Instantiate(rune6, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 7:
                m_myRune = Instantiate(rune7, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 8:
                m_myRune = Instantiate(rune8, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 9:
                m_myRune = Instantiate(rune9, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 10:
                m_myRune = Instantiate(rune10, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 11:
                m_myRune = Instantiate(rune11, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 12:
                m_myRune = Instantiate(rune12, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 13:
                m_myRune = Instantiate(rune13, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 14:
                m_myRune = Instantiate(rune14, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;

            case 15:
                m_myRune = Instantiate(rune15, new Vector3(0, 0, 0), rune1.transform.rotation);
                break;
        }
        // Only a newly created rune is applied. It is then parented here and moved to this
        // object's origin, because it was instantiated at the world origin.
        if (m_myRune)
        {
            m_myRune.GetComponent<BaseIngameRune>().Apply(weapon);
            m_myRune.transform.parent = transform;
            m_myRune.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    private void Update()
    {
        float currentAngle = transform.parent.eulerAngles.z;
        // This is reset every frame, so the icon stays upright while its parent rotates.
        transform.eulerAngles = new Vector3(0, 0, 0);
    }

    public void Show()
    {

    }

    public void Hide()
    {

    }

    public int GetId()
    {
        return m_id;
    }
}
