/*
 * Picks a random head idle, sends it to the Animator and keeps the last pick readable.
 */
using UnityEngine;

public class RagdollHead : MonoBehaviour {

	private Animator m_anim;
	private int m_animState = 1;

	private void Start() {
		m_anim = GetComponent<Animator> ();
	}

	public void SetNextIdleId(){
		if (m_anim) {
			// The integer Range excludes its maximum, so this picks 1 to 6.
			m_animState = Random.Range (1, 7);
			m_anim.SetInteger ("next_head_idle", m_animState);
		}
	}

	public int state{
		get{ return m_animState; }
	}

}
