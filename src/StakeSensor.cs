/*
 * A trigger under a Stake that acts while a live player part stays inside it. The object named
 * sensorDeleteJoints lets the body go once jointCanBeDestroy is set, and any other sensor asks the
 * stake to Pierce unless the game's ragdoll is hanging.
 */
using UnityEngine;

public class StakeSensor : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        m_stake = this.transform.parent.gameObject.GetComponent<Stake>();
	}

    void OnTriggerStay2D(Collider2D _collider) {
        if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead) {
            if (this.gameObject.name == "sensorDeleteJoints") {
                if (m_stake.jointCanBeDestroy) {
                    m_stake.DeleteJoints();
                }
            }
            else {
                if (!Game.instance.GetRagdoll().isHanging) {
                    m_stake.Pierce(_collider.gameObject);
                }
            }
        }
    }

    private Stake m_stake;
    private Ragdoll m_ragdoll;

}
