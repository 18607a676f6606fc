/*
 * Counts teleportations, one for each Progress call or any amount through Inc, and completes once
 * the total reaches twenty.
 */
using UnityEngine;

public class Achievement211 : BaseAchievement
{
	private static int m_teleportations = 0;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 20f;
		m_teleportations = 0;
	}

	public override void Update()
	{
		m_curProgress = m_teleportations;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress()
	{
		m_teleportations++;
	}

	public static void Inc(int val)
	{
		m_teleportations += val;
	}
}
