using UnityEngine;

/// <summary>
/// The ray between two tesla coils: a live part in it makes the main coil shoot.
/// </summary>
public class TeslaRay : MonoBehaviour
{
	private Tesla m_tesla;

	public void SetTesla(Tesla tesla)
	{
		m_tesla = tesla;
	}

	void OnTriggerStay2D(Collider2D _collider)
	{
		if (_collider.gameObject.tag == "Player" && !_collider.gameObject.GetComponent<RagdollPart>().isDead)
		{
			RagdollPart part = _collider.gameObject.GetComponent<RagdollPart>();
			m_tesla.Shoot(part, Vector3.Distance(part.GetPosition(), m_tesla.transform.position));
		}
	}
}
