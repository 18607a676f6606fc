/*
 * A portal trigger. It gives any bullet-tagged object that enters, together with this sensor's
 * grandparent, to TeleportManager, and plays the portal's entry sound for live player parts. The
 * sensor named bulletSensor ignores objects named rocketBullet.
 */
using UnityEngine;

public class TeleportBulletSensor : MonoBehaviour {
	// Use this for initialization
	void Start () {
        m_teleportManager = GameObject.Find("Managers").GetComponent<TeleportManager>();
    }

    void OnTriggerEnter2D(Collider2D _collider) {
        if (m_teleportManager == null) {
            return;
        }
        if (this.gameObject.name == "bulletSensor" && _collider.gameObject.name == "rocketBullet") {
            return;
        }
        if (_collider.gameObject.tag == "bullet") {
            m_teleportManager.TeleportBullets(_collider.gameObject, this.gameObject.transform.parent.parent.gameObject);
        }
        if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead) {
            Teleport _teleport = this.GetComponentInParent<Teleport>();
            _teleport.PlaySoundIn();
        }
    }

    TeleportManager m_teleportManager;
}
