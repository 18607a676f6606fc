/*
 * Runs a frost spike that damages a player ragdoll part entering its trigger, at most once every
 * 0.3 s, and holds the part by adding 200 to its Rigidbody2D drag. Each held part has a countdown
 * at the same index in m_partsTime, starting at m_holdTime. UpdateHold counts it down, and HoldOff
 * then sets the drag back to zero. When the lifetime reaches the dragon's particleTimeToOff, the
 * animator gets "hide" and every held part is let go. After particleAmmoCount hits, the spike
 * plays a break sound, releases its parts and is removed through the dragon with a particle burst.
 * Init raises the shared MaskManager.needMask count, and OnDestroy lowers it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrostOnWall : MonoBehaviour {
	private Dragon m_parentDragon;

	[SerializeField] private Animator m_animator;

	private float m_currentTimeWork = 0;
	private float m_delay = 0.3f;
	private int m_currentActivationCount = 0;
	private float m_currentDelay = 0;
	private bool m_canFreez = true;
	private List<ParticleSystem> m_particles = new List<ParticleSystem>();

	private bool m_isDissappearing = false;
	public GameObject m_particlesPrefab;
	AudioSource m_audioSource;

	private List<RagdollPart> m_parts = new List<RagdollPart> ();
	private List<float> m_partsTime = new List<float> ();
	private float m_holdTime = 2;

	void Start () 
	{
		// One random value is used for both x and y, so the spike keeps its proportions.
		float scale = UnityEngine.Random.Range (0.6f, 0.8f);
		transform.localScale = new Vector3 (scale, scale, 1);

		m_animator = GetComponent<Animator>();
		m_audioSource = transform.Find ("audioSource").GetComponent<AudioSource> ();
	}

	public void Init(Dragon parentDragon)
	{
		m_parentDragon = parentDragon;

		// This count is shared by all spikes. OnDestroy lowers it but never below zero.
		MaskManager.needMask++;
		MaskManager maskManager = GameObject.Find ("MaskManager").GetComponent<MaskManager> ();
		maskManager.NeedGenerateMask ();
	}

	void Update () 
	{
		UpdateDestroy ();
		UpdateCanFreez ();
		UpdateHold ();
	}

	private void UpdateDestroy()
	{
		m_currentTimeWork += Time.deltaTime;

		// The flag makes the hide trigger and the release run only once, even though
		// m_currentTimeWork keeps growing.
		if (!m_isDissappearing && m_currentTimeWork >= m_parentDragon.particleTimeToOff) {
			m_animator.SetTrigger ("hide");

			m_isDissappearing = true;

			m_parts.ForEach (x => { HoldOff (x); });
			m_parts.Clear ();
			m_partsTime.Clear ();
		}
	}

	public void DestroySpike()
	{
		m_parts.ForEach (x => { HoldOff (x); });
		_DestroySpikeNow (false);
	}

	/// <summary>
	/// When createParticle is true, this spawns m_particlesPrefab at the "particle_pos" child,
	/// turned to match this spike's rotation.
	/// </summary>
	public void _DestroySpikeNow (bool createParticle)
	{
		m_parentDragon.DestroyParticleOnWall (gameObject);
		if (createParticle) {
			GameObject temp = Instantiate (m_particlesPrefab, transform.Find ("particle_pos").position, new Quaternion (), null);
			temp.transform.eulerAngles = transform.eulerAngles;
		}
	}

	private void UpdateCanFreez()
	{
		if (!m_canFreez)
		{
			m_currentDelay += Time.deltaTime;
			if (m_currentDelay >= m_delay)
			{
				m_canFreez = true;
				m_currentDelay = 0;
			}
		}
	}

	void OnDestroy () 
	{
		if (MaskManager.needMask > 0) {
			MaskManager.needMask--;
		}
	}

	void OnTriggerEnter2D(Collider2D collision) {
		if (m_canFreez && collision.tag == "Player" && !collision.gameObject.GetComponent<RagdollPart>().isDead) {
			m_canFreez = false;
			m_currentActivationCount++;

			RagdollPart part = collision.GetComponent<RagdollPart> ();

			Game.instance.GetRagdoll().DealDamage(collision.GetComponent<RagdollPart>().GetPartType(), m_parentDragon.particleDamage, m_parentDragon.GetWeaponType(), Vector2.zero, m_parentDragon.gameObject, null, 0);

			SoundManager.PlaySpikeAttack (m_audioSource, 0.4f);
			DecalManager.instance.SpawnAllBlood (part.transform.position, transform.TransformVector (new Vector3 (1, 0)), Random.Range (0.5f, 0.6f), true, true);
			// The drag is added rather than set, so two spikes holding one part raise it to 400.
			// HoldOff from either spike then sets it straight to 0.
			part.GetComponent<Rigidbody2D> ().drag += 200;
			m_parts.Add (part);
			m_partsTime.Add (m_holdTime);

			if (m_currentActivationCount >= m_parentDragon.particleAmmoCount) {
				// Unparenting moves the audio source out of this spike's hierarchy before the
				// spike is removed below.
				m_audioSource.transform.parent = null;
				m_audioSource.GetComponent<SelfDestroyAudioSource> ().Init (3);
				SoundManager.PlayIceBreak (m_audioSource, 0.6f);
				m_parts.ForEach (x => { HoldOff (x); });
				m_parts.Clear ();
				m_partsTime.Clear ();
				_DestroySpikeNow (true);
			}
			Achievement194.Progress ();
		}
	}

	void OnTriggerExit2D(Collider2D collision) {
		if (collision.tag == "Player") {
			RagdollPart part = collision.GetComponent<RagdollPart> ();

			// Only a part this spike holds loses the drag it added. An exit can come after HoldOff
			// has already zeroed the drag, and this check keeps drag from going negative.
			if (m_parts.Contains (part) && part.GetComponent<Rigidbody2D> ().drag > 0)
				part.GetComponent<Rigidbody2D> ().drag -= 200;	
		}
	}

	private void UpdateHold () {
		for (int i = 0; i < m_parts.Count; i++) {
			m_partsTime [i] -= Time.deltaTime;
			// For example, with m_holdTime 2 and 0.5 s frames, the timer goes 1.5, 1, 0.5, 0, so
			// the part is released on the fourth frame.
			if (m_partsTime [i] <= 0) {
				HoldOff (m_parts [i]);
				m_parts.RemoveAt (i);
				m_partsTime.RemoveAt (i);
				// RemoveAt shifts the next entry down into this index, and stepping i back makes
				// the loop check it too.
				i--;
			}
		}
	}

	private void HoldOff (RagdollPart part) {
		// This sets the drag to 0 rather than taking away 200, so any other drag on the part is
		// cleared as well.
		part.GetComponent<Rigidbody2D> ().drag = 0;
	}

	public void StartDisappear()
	{
		// Pushing the timer past particleTimeToOff makes the next UpdateDestroy start the hide.
		m_currentTimeWork = m_parentDragon.particleTimeToOff + 1;
	}

	public bool isDisappearing
	{
		get
		{
			return m_isDissappearing;
		}
	}
}
