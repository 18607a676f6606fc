/*
 * Trigger beside the web: every collider entering it shakes the web, and only live Player-tagged
 * parts are passed to the spider as targets.
 */
using UnityEngine;

public class SpiderWebSensor : MonoBehaviour {

    private Spider m_spider;
    private SpiderWeb m_web;

	// Use this for initialization
	void Start () 
    {
        m_spider = transform.parent.transform.Find("spider").GetComponent<Spider>();
        m_web = transform.parent.GetComponent<SpiderWeb>();
	}

    void OnTriggerEnter2D(Collider2D _collider)
    {
        m_web.MoveWeb();
        if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead)
        {
            m_spider.AddPart(_collider.gameObject.GetComponent<RagdollPart>());
        }
    }

    void OnTriggerExit2D(Collider2D _collider)
    {
        if (_collider.gameObject.tag == "Player")
        {
        }
    }
}
