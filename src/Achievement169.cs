/*
 * Counts calls to the static Progress method and completes once eight have been recorded; Init
 * clears the count.
 */
using UnityEngine;

public class Achievement169 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 8f;
		m_bolts = 0;
	}

	public override void Update()
	{
		m_curProgress = m_bolts;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress()
	{
		m_bolts++;
	}

	private static int m_bolts = 0;
}
