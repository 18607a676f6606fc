/*
 * Makes a fire zone for a Dragon that damages any collider tagged Player whose RagdollPart is not
 * dead, at most once every five seconds. Each frame, Update advances the lifetime, the hit
 * cooldown and the fade, in that order. Fading starts when the lifetime reaches the dragon's
 * particleTimeToOff or when StartFade is called. Once the first particle's _TintColor alpha
 * reaches zero, the object is passed to the dragon's DestroyParticleOnWall, which also happens
 * after particleAmmoCount hits. Init must run before Update, which reads m_parentDragon.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireOnWall : MonoBehaviour {
	private Dragon m_parentDragon;

	private float m_currentTimeWork = 0;
	private float m_delay = 5.0f;
	private int m_currentActivationCount = 0;
	private float m_currentDelay = 0;
	private bool m_canFire = true;
	private bool m_needFade = false;
	private List<ParticleSystem> m_particles = new List<ParticleSystem>();

	private float m_showHideSpeed = 4.0f;

	public void Init(Dragon parentDragon)
	{
		m_parentDragon = parentDragon;
		// GetComponentsInChildren also returns a ParticleSystem on this object itself.
		m_particles = new List<ParticleSystem> (transform.GetComponentsInChildren<ParticleSystem> ());
	}

	void Update () {
		UpdateDestroy ();
		UpdateCanFire ();
		UpdateFade ();
	}

	private void UpdateFade()
	{
		if (m_needFade) {
			// Only the first particle's alpha decides when the fade ends. Starting from alpha 1 at
			// speed 4, that takes about 0.25 s.
			if (m_particles[0].GetComponent<ParticleSystemRenderer> ().material.GetColor ("_TintColor").a <= 0.0f)
			{
				m_parentDragon.DestroyParticleOnWall (gameObject);
				return;
			}
			for (int i = 0; i < m_particles.Count; i++) {
				Color currentColor = m_particles[i].GetComponent<ParticleSystemRenderer> ().material.GetColor ("_TintColor");
				currentColor.a -= Time.deltaTime * m_showHideSpeed;
				if (currentColor.a < 0.0f)
					currentColor.a = 0.0f;
				m_particles[i].GetComponent<ParticleSystemRenderer> ().material.SetColor ("_TintColor", currentColor);
			}
		}
	}

	private void UpdateDestroy()
	{
		m_currentTimeWork += Time.deltaTime;

		if (m_currentTimeWork >= m_parentDragon.particleTimeToOff) {
			m_needFade = true;
		}
	}

	private void UpdateCanFire()
	{
		if (!m_canFire)
		{
			m_currentDelay += Time.deltaTime;
			if (m_currentDelay >= m_delay)
			{
				m_canFire = true;
				m_currentDelay = 0;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collision) {
		if (m_canFire && collision.tag == "Player" && !collision.gameObject.GetComponent<RagdollPart>().isDead) {
			// The flag is cleared before the damage call, so this hit alone starts the five-second
			// cooldown.
			m_canFire = false;

			Game.instance.GetRagdoll().DealDamage(collision.GetComponent<RagdollPart>().GetPartType(), m_parentDragon.particleDamage, m_parentDragon.GetWeaponType(), Vector2.zero, m_parentDragon.gameObject, null, 0);

			m_currentActivationCount++;
			if (m_currentActivationCount >= m_parentDragon.particleAmmoCount) {
				m_parentDragon.DestroyParticleOnWall (gameObject);
			}
			Achievement193.Progress ();
		}
	}

	public void StartFade()
	{
		m_needFade = true;
	}

	public bool isFading
	{
		get
		{
			return m_needFade;
		}
	}
}
