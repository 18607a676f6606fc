/*
 * Completes once the value last given to Progress reaches 1; each call replaces the stored value
 * rather than adding to it.
 */
using UnityEngine;

public class Achievement177 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1f;
		m_prc = 0f;
	}

	public override void Update()
	{
		m_curProgress = m_prc;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(float _prc)
	{
		m_prc = _prc;
	}

	private static float m_prc = 0f;
}
