/*
 * Makes a thumbtack stick to the first Player-tagged object it hits: the parent tack is reparented
 * to it and loses its Rigidbody2D, and this collider is turned off, so it sticks only once.
 */
using UnityEngine;

public class Thumbtack : MonoBehaviour
{

   
    private GameObject m_thumbtack;
    private bool m_stick = false;
    void Start()
    {
        m_thumbtack = transform.parent.gameObject;
    }

    
    void Update()
    {
     
    }

    void OnCollisionEnter2D(Collision2D _collision)
    {

        if (m_stick)
        {
            return;
        }
        if (_collision.gameObject.tag == "Player" )
        {
            m_stick = true;
            m_thumbtack.transform.parent = _collision.gameObject.transform;
            Destroy(m_thumbtack.GetComponent<Rigidbody2D>());
            gameObject.GetComponent<PolygonCollider2D>().enabled=false;
        }
     
    }
}
