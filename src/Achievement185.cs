/*
 * Adds the value passed to Progress to a counter and completes once it reaches eight; a negative
 * value lowers the counter.
 */
using UnityEngine;

public class Achievement185 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 8f;
		m_count = 0;
	}

	public override void Update()
	{
		m_curProgress = m_count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(int val)
	{
		m_count += val;
	}

	private static int m_count = 0;
}
