/*
 * Completes after a single Progress call, since one increment brings the float counter to the
 * target of 1.
 */
using UnityEngine;

public class Achievement219 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1f;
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
