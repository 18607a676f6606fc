/*
 * Counts calls to the static Progress method and completes once three have been recorded; Init
 * clears the count.
 */
using UnityEngine;

public class Achievement192 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 3f;
		m_parts = 0;
	}

	public override void Update()
	{
		m_curProgress = m_parts;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress()
	{
		m_parts++;
	}

	private static int m_parts = 0;
}
