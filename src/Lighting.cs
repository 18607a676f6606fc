using UnityEngine;

/// <summary>
/// The lightning drawn between the tesla coils: a jagged line from its own position to its child
/// "B". Each Continue keeps it shown for another flash; without one it goes out.
/// </summary>
public class Lighting : MonoBehaviour
{
	[SerializeField]
	private int m_segments = 8;
	[SerializeField]
	private float m_amplitude = 0.3f;
	[SerializeField]
	private float m_flashTime = 0.2f;

	private LineRenderer m_line;
	private Transform m_end;
	private float m_currentFlashTime = 0f;

	void Awake()
	{
		m_line = GetComponent<LineRenderer>();
		m_end = transform.Find("B");
		m_line.enabled = false;
	}

	void Update()
	{
		if (m_line.enabled)
		{
			m_currentFlashTime += Time.deltaTime;
			if (m_currentFlashTime >= m_flashTime)
			{
				Stop();
			}
		}
	}

	/// <summary>
	/// Shows the lightning for another flash, on a new path when regenerate is set.
	/// </summary>
	public void Continue(bool regenerate)
	{
		if (regenerate)
		{
			Regenerate();
		}
		m_currentFlashTime = 0f;
		m_line.enabled = true;
	}

	public void Stop()
	{
		m_line.enabled = false;
	}

	/// <summary>
	/// A new path from here to B: the ends stay, the points between move across the line by up
	/// to m_amplitude.
	/// </summary>
	public void Regenerate()
	{
		Vector3 a = transform.position;
		Vector3 line = m_end.position - a;
		Vector3 across = LightingSegment.SetAngle(line, LightingSegment.GetAngle(line) + 90f).normalized;

		m_line.positionCount = m_segments + 1;
		for (int i = 0; i <= m_segments; i++)
		{
			Vector3 point = a + line * ((float)i / m_segments);
			if (i > 0 && i < m_segments)
			{
				point += across * Random.Range(-m_amplitude, m_amplitude);
			}
			m_line.SetPosition(i, point);
		}
	}
}
