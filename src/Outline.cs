/*
 * Draws a one-shot outline for a weapon or a ragdoll. Each show call enables the outline objects
 * and a dedicated camera, then renders that camera once by hand. It then disables the camera and
 * the outline objects, while m_mesh stays active until a hide call turns it off. Both show paths
 * return early while m_clearCam reports inClear. m_isShowed marks that a show happened, so the
 * hide methods do nothing otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class Outline : MonoBehaviour {
	[SerializeField]
	private GameObject m_mesh;

	[SerializeField]
	private Camera m_camera;

	[SerializeField]
	private MeshRenderer m_renderer;

	private static Outline m_instance = null;
	public bool isShowing => m_isShowed;

	public static Outline instance => m_instance;

	private List<int> m_cashedLayer = new List<int>();
	private List<GameObject> m_selectedObj = new List<GameObject>();
	private bool m_isShowed = false;

	private List<string> m_ignoreList = new List<string>() {
		"spickesMask",
	};

	private BaseWeapon m_currentWeapon;

	private ClearScreen m_clearCam;

	private void Start() {
		Destroy(gameObject);
	}

	private void Update() {
	}

	/// <summary>
	/// With needHideOutlineObj false, the weapon's outline object stays active after the render,
	/// and Hide later turns it off through m_currentWeapon.
	/// </summary>
	public void Show(GameObject obj, bool needHideOutlineObj = true) {
		if (m_clearCam.inClear) {
			return;
		}

		BaseWeapon weaponBase = obj.GetComponent<BaseWeapon>();

		// A weapon with no outline object is ignored, so the state of an earlier show is kept.
		if (weaponBase.GetOutlineObject() != null) {
			weaponBase.ConfigOutline();
			m_currentWeapon = weaponBase;

			m_isShowed = true;
			m_selectedObj.Clear();
			m_cashedLayer.Clear();

			m_camera.gameObject.SetActive(true);
			m_mesh.SetActive(true);
			// Gauntlets get a fainter mesh alpha (0.1) than other weapon types (0.3).
			if (weaponBase.GetWeaponType() == (int)EWeaponType.Gauntlet)
				m_renderer.material.SetFloat("_Alpha", 0.1f);
			else
				m_renderer.material.SetFloat("_Alpha", 0.3f);
			// The outline object is active during the manual Render call, between ConfigOutline
			// and ResetOutline.
			weaponBase.GetOutlineObject().SetActive(true);
			m_camera.Render();
			if (needHideOutlineObj)
				weaponBase.GetOutlineObject().SetActive(false);
			m_camera.gameObject.SetActive(false);
			weaponBase.ResetOutline();
		}
	}

	public void ShowRagdollOutline() {
		if (m_clearCam.inClear) {
			return;
		}

		Ragdoll ragdoll = Game.instance.GetRagdoll();
		if (ragdoll == null) {
			return;
		}

		List<GameObject> outlineObjects = ragdoll.GetOulineObjects();

		m_isShowed = true;
		m_selectedObj.Clear();
		m_cashedLayer.Clear();

		m_camera.gameObject.SetActive(true);
		m_mesh.SetActive(true);

		// Every outline object is enabled and its skin checked before the single render, and all
		// are disabled again afterwards.
		outlineObjects.ForEach(x => { x.SetActive(true); });
		outlineObjects.ForEach(x => { x.GetComponent<OutlineSkinSwitcher>().CheckSkin(); });

		m_camera.Render();

		outlineObjects.ForEach(x => { x.SetActive(false); });

		m_camera.gameObject.SetActive(false);
	}

	public void HideRagdollOutline() {
		if (!m_isShowed) {
			return;
		}

		// Hide and HideRagdollOutline share this flag, so after one show only the first hide call
		// does any work.
		m_isShowed = false;

		m_mesh.SetActive(false);

		List<GameObject> outlineObjects = Game.instance.GetRagdoll().GetOulineObjects();
		outlineObjects.ForEach(x => { x.SetActive(false); });
	}

	public void Hide() {
		if (!m_isShowed) {
			return;
		}

		m_isShowed = false;
		m_mesh.SetActive(false);

		m_cashedLayer.Clear();
		m_selectedObj.Clear();

		if (m_currentWeapon != null && m_currentWeapon.GetOutlineObject().activeSelf) {
			m_currentWeapon.GetOutlineObject().SetActive(false);
		}

		m_currentWeapon = null;
	}

	private void CashChild(GameObject obj) {
		int childCount = obj.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			CashChild(obj.transform.GetChild(i).gameObject);
		}
		string name = LayerMask.LayerToName(obj.layer);
		if (!m_ignoreList.Contains(name)) {
			m_selectedObj.Add(obj);
		}
	}

	private void ChangeLayer(int layer) {
		for (int i = 0; i < m_selectedObj.Count; i++) {
			if (layer > 0) {
				m_cashedLayer.Add(m_selectedObj[i].layer);
				m_selectedObj[i].layer = layer;
			}
			else {
				m_selectedObj[i].layer = m_cashedLayer[i];
			}
		}
	}
}
