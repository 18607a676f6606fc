/*
 * Drives one tower of a connected pair of Tesla weapons. The tower marked by SetAsMain builds a
 * lightning object, a flat ray mesh and a box sensor stretching from its radius_renderer to the
 * partner's. Every Update it copies its ammo into the partner, so both progress bars match. In
 * build mode the ray mesh is drawn, while in play mode the mesh stays empty and the lightning is
 * regenerated between the two points. A shot continues the lightning, plays a strike sound and
 * starts the rotation animation on both towers.
 */
using UnityEngine;

public class Tesla : BaseWeapon
{
	public GameObject connectedLightning;

	public GameObject m_lightingPrefab;
	private GameObject m_lighting;

	private bool m_main = false;

	private GameObject m_ray;
	private BoxCollider2D m_sensor;

	protected SimpleProgressor m_progressor;

	private Mesh m_mesh;

	private Vector3 m_start;
	private Vector3 m_end;

	public float m_rayWidth = 0.2f;
	private bool m_drawRay = true;

	private Vector3[] m_vertices = new Vector3[4];
	private int[] m_triangles = new int[6];

	private Vector3 m_direction = new Vector3();

	private bool m_destroyConnected = true;
	private Animator m_anim;

	/// <summary>
	/// The ray starts active only on the main tower. The particleCollider registered with Dragon
	/// here is removed again in OnDestroy.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		m_needFollowRagdollParts = false;
		m_ray = transform.Find("ray").gameObject;
		m_ray.GetComponent<TeslaRay>().SetTesla(this);
		m_sensor = m_ray.GetComponent<BoxCollider2D>();
		m_mesh = m_ray.GetComponent<MeshFilter>().mesh;
		m_progressor = transform.Find("tesla_animation").Find("progressor").GetComponent<SimpleProgressor>();
		m_ray.SetActive(m_main);
		m_anim = transform.Find("tesla_animation/rotation/rotation").GetComponent<Animator>();
		StopLightening();
		Dragon.AddWeaponOnWall(transform.Find("particleCollider").gameObject);
	}

	/// <summary>
	/// Level 2 raises the ammo multiplier to 1.5 and changes the grid placement mode; other levels
	/// keep the defaults.
	/// </summary>
	public override void InitLevel(int lvl)
	{
		m_lvl = lvl;
		switch (m_lvl)
		{
			case 1: break;
			case 2:
				{
					m_maxAmmoMultipler = 1.5f;
					m_gridElement.SetMyPlacementMode(253);
					break;
				}
		}

		m_grid.SetZonesVisible(true, false);
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	protected override void Update()
	{
		base.Update();

		// Lightning is created lazily, on the first Update after SetAsMain that finds none.
		if (m_main && m_lighting == null)
		{
			CreateLighting();
		}

		UpdateRay();

		m_progressor.SetVals(m_ammo, m_maxAmmo);

		if (m_main)
		{
			connectedLightning.GetComponent<Tesla>().SetCurrAmmo(m_ammo);
		}
	}

	public void SetAsMain()
	{
		m_main = true;
	}

	/// <summary>
	/// Parents a new lightning instance at this tower's radius_renderer and moves its point B to
	/// the partner's, both flattened to z = 0; m_end is kept in this tower's local space.
	/// </summary>
	public void CreateLighting()
	{
		m_lighting = Instantiate(m_lightingPrefab);
		m_lighting.transform.parent = this.transform;

		Vector3 a = transform.Find("radius_renderer").localPosition;
		a.z = 0;
		m_lighting.transform.localPosition = a;

		GameObject point = m_lighting.transform.Find("B").gameObject;
		Vector3 b = connectedLightning.transform.Find("radius_renderer").transform.position;
		b.z = 0;
		point.transform.position = b;

		m_start = a;
		m_end = transform.InverseTransformPoint(b);

		CreateRay();
		UpdateRay();
	}

	public override void Place() { }

	/// <summary>
	/// Two triangles, 0-1-2 and 0-2-3, cover the four ray corners.
	/// </summary>
	private void CreateRay()
	{
		m_triangles[0] = 0;
		m_triangles[1] = 1;
		m_triangles[2] = 2;

		m_triangles[3] = 0;
		m_triangles[4] = 2;
		m_triangles[5] = 3;
	}

	/// <summary>
	/// The mesh is cleared every frame, so it shows only while m_main and m_drawRay both hold.
	/// </summary>
	private void UpdateRay()
	{
		m_mesh.Clear();
		if (m_main && m_drawRay)
		{
			Vector3 b = connectedLightning.transform.Find("radius_renderer").transform.position;
			b.z = 0;
			m_end = transform.InverseTransformPoint(b);

			m_direction = m_end - m_start;

			// Quad along +x from 0 to the ray length, m_rayWidth wide: with width 0.2 and length 3
			// the corners are (0,-0.1), (0,0.1), (3,0.1) and (3,-0.1).
			m_vertices[0] = new Vector3(0, -m_rayWidth / 2, 0);
			m_vertices[1] = new Vector3(0, m_rayWidth / 2, 0);
			m_vertices[2] = new Vector3(m_direction.magnitude, m_rayWidth / 2, 0);
			m_vertices[3] = new Vector3(m_direction.magnitude, -m_rayWidth / 2, 0);
			m_mesh.vertices = m_vertices;
			m_mesh.triangles = m_triangles;

			// The ray's world rotation is the local direction angle plus the tower's own z
			// rotation, mirrored as 360 - angle when the tower is flipped on x.
			float angle = Mathf.Atan2(m_direction.y, m_direction.x) * 180 / Mathf.PI + transform.eulerAngles.z;
			if (transform.localScale.x < 0)
			{
				angle = 360 - angle;
			}

			m_ray.transform.eulerAngles = new Vector3(0, 0, angle);

			// The sensor is 0.5 high and shifted by half the length, so it spans from the ray
			// start to its end.
			m_sensor.size = new Vector2(m_direction.magnitude, 0.5f);
			m_sensor.offset = new Vector2(m_direction.magnitude / 2, 0);
		}
	}

	public GameObject GetConnectedPart()
	{
		return connectedLightning;
	}

	public bool GetDestroyConnected()
	{
		return m_destroyConnected;
	}

	public void ResetDestroyConnected()
	{
		m_destroyConnected = false;
	}
	protected override void OnShot(RagdollPart _part, float distance)
	{
		base.OnShot(_part, distance);
		if (m_lighting)
		{
			m_lighting.GetComponent<Lighting>().Continue(false);
			SoundManager.PlayLightningStrike(1f);
		}

		SetRotation(true);
		connectedLightning.GetComponent<Tesla>().SetRotation(true);
	}

	public void StopLightening()
	{
		if (m_lighting)
		{
			m_lighting.GetComponent<Lighting>().Stop();
		}
		
		SetRotation(false);
		if (connectedLightning != null)
		{
			connectedLightning.GetComponent<Tesla>().SetRotation(false);
		}
	}

	protected override void ResetForBuildingMode()
	{
		StopLightening();
		m_drawRay = true;
	}

	protected override void ResetForPlayMode()
	{
		m_drawRay = false;

		if (m_lighting)
		{
			GameObject point = m_lighting.transform.Find("B").gameObject;
			Vector3 b = connectedLightning.transform.Find("radius_renderer").transform.position;
			b.z = 0;
			point.transform.position = b;
			m_lighting.GetComponent<Lighting>().Regenerate();
		}
	}

	/// <summary>
	/// Looks the animator up again on each call, so it does not depend on Start having run on this
	/// tower.
	/// </summary>
	public void SetRotation(bool flag)
	{
		m_anim = transform.Find("tesla_animation/rotation/rotation").GetComponent<Animator>();
		if (m_anim != null)
		{
			m_anim.SetBool("working", flag);
		}
	}

	void OnDestroy()
	{
		Dragon.RemoveWeaponOnWall(transform.Find("particleCollider").gameObject);
	}
}
