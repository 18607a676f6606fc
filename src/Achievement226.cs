/*
 * Counts calls to the static Progress method and completes once two have been recorded; Init
 * clears the count.
 */
using UnityEngine;

public class Achievement226 : BaseAchievement
{
	public override void Init()
	{
		m_count = 0;
		m_curProgress = 0f;
		m_maxProgress = 2f;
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

	private static int m_count = 0;
}
