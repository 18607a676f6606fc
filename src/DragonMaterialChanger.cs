/*
 * Fades the tint alpha of a particle system's material, and of its trail material if it has one,
 * down to zero or back up to the alpha read in Init. Hide and Show only set flags, and Update then
 * moves the alpha each frame. When a hide finishes, the GameObject is deactivated. A hide calls
 * Init itself if needed, but Show and HideNow read m_renderer directly, so Init must have run
 * first.
 */
using UnityEngine;

public class DragonMaterialChanger : MonoBehaviour {
	private ParticleSystem m_ps;
	private ParticleSystemRenderer m_renderer;
	/// <summary>
	/// This is the target alpha for a show, read in Init. The trail keeps its own target in
	/// m_trailAlpha.
	/// </summary>
	private float m_materialAlpha = 1.0f;
	private float m_trailAlpha = 1.0f;
	public bool m_inHide = false;
	public bool m_inShow = false;
	public string m_colorName = "_TintColor";
	/// <summary>
	/// Alpha units per second, so a fade from 1 to 0 takes 0.25 s. At a deltaTime of 0.016 that is
	/// 0.064 per frame.
	/// </summary>
	private float m_showHideSpeed = 4.0f;
	// Use this for initialization
	void Start () {
		
	}
	
	public void Init ()
	{
		m_ps = GetComponent<ParticleSystem> ();
		m_renderer = m_ps.GetComponent<ParticleSystemRenderer> ();

		m_materialAlpha = m_renderer.material.GetColor (m_colorName).a;
		// The alpha is read before the renderer gets its own copy of the material, so later
		// SetColor calls change only that copy.
		m_renderer.material = new Material (m_renderer.material);

		if(m_renderer.trailMaterial != null)
		{
			m_trailAlpha = m_renderer.trailMaterial.GetColor (m_colorName).a;
			m_renderer.trailMaterial = new Material (m_renderer.trailMaterial);
		}
	}

	// Update is called once per frame
	void Update () {
		if (m_inHide) {
			if (m_renderer == null)
			{
				Init ();
			}
			Color currentColor = m_renderer.material.GetColor (m_colorName);
			currentColor.a -= Time.deltaTime * m_showHideSpeed;
			if (currentColor.a < 0.0f)
				currentColor.a = 0.0f;
			m_renderer.material.SetColor (m_colorName, currentColor);
			float alpha = currentColor.a;
			if(m_renderer.trailMaterial != null)
			{
				Color trailColor = m_renderer.trailMaterial.GetColor (m_colorName);
				trailColor.a -= Time.deltaTime * m_showHideSpeed;
				if (trailColor.a < 0.0f)
					trailColor.a = 0.0f;
				m_renderer.trailMaterial.SetColor (m_colorName, trailColor);
				// Taking the maximum means the object is deactivated only once both the particle
				// and trail alphas reach zero.
				alpha = Mathf.Max(alpha, trailColor.a);
			}
			
			if (alpha <= 0.0f) {
				m_inHide = false;
				gameObject.SetActive (false);
			}
		}
		if (m_inShow) {
			// This stays true only if every material went past its target and was clamped. An
			// alpha that is below or exactly at its target keeps the show running for another
			// frame.
			bool needDisable = true;
			Color currentColor = m_renderer.material.GetColor (m_colorName);
			currentColor.a += Time.deltaTime * m_showHideSpeed;
			if (currentColor.a > m_materialAlpha) {
				currentColor.a = m_materialAlpha;
			} else {
				needDisable = false;
			}
			m_renderer.material.SetColor (m_colorName, currentColor);
			if(m_renderer.trailMaterial != null)
			{
				Color trailColor = m_renderer.trailMaterial.GetColor (m_colorName);
				trailColor.a += Time.deltaTime * m_showHideSpeed;
				if (trailColor.a > m_trailAlpha) {
					trailColor.a = m_trailAlpha;
				} else {
					needDisable = false;
				}
				m_renderer.trailMaterial.SetColor (m_colorName, trailColor);
			}
			
			if (needDisable) {
				m_inShow = false;
			}
		}
	}

	public void Show()
	{
		// The object is activated first because Update does not run on an inactive GameObject.
		gameObject.SetActive (true);
		m_inShow = true;
		m_inHide = false;
	}

	public void Hide()
	{
		m_inHide = true;
		m_inShow = false;
	}

	public void HideNow()
	{
		Color currentColor = m_renderer.material.GetColor (m_colorName);
		currentColor.a = 0;
		m_renderer.material.SetColor (m_colorName, currentColor);
		if(m_renderer.trailMaterial != null)
		{
			Color trailColor = m_renderer.trailMaterial.GetColor (m_colorName);
			trailColor.a = 0;
			m_renderer.trailMaterial.SetColor (m_colorName, trailColor);
		}
	}
}
