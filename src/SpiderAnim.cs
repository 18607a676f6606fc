using UnityEngine;

/// <summary>
/// Forwards the animator's attack event to the Spider on the parent object.
/// </summary>
public class SpiderAnim : MonoBehaviour
{
    private Spider m_spider;

    // Use this for initialization
    void Start()
    {
        m_spider = transform.parent.GetComponent<Spider>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Bound to an animation event on this object; the Spider component sits on the parent, so the
    /// event cannot reach it directly.
    /// </summary>
    public void DoAttack()
    {
        m_spider.Attack();
    }
}
