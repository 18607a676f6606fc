using UnityEngine;

/// <summary>
/// One-off: completes on the next Update after a saw first attacks.
/// </summary>
public class Achievement25 : BaseAchievement
{
	private static bool m_started = false;

	public override void Init()
	{
		m_started = false;
		m_curProgress = 0f;
		m_maxProgress = 1f;
	}

	public override void Update()
	{
		if (m_started)
		{
			m_completed = true;
			m_curProgress = m_maxProgress;
		}
	}

	public static void Start()
	{
		m_started = true;
	}
}
