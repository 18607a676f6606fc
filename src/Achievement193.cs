/*
 * Counts Progress calls in a float and completes once twenty have been recorded; Init clears the
 * count.
 */
using UnityEngine;

public class Achievement193 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 20f;
		m_count = 0f;
	}

	public override void Update()
	{
		m_curProgress = m_count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress()
	{
		m_count++;
	}

	private static float m_count = 0f;
}
