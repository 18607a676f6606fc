/*
 * Adds up the values passed to Progress and completes once the total reaches 1000; Init clears the
 * running sum.
 */
using UnityEngine;

public class Achievement228 : BaseAchievement
{
	private static float m_progress = 0f;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1000f;
		m_progress = 0f;
	}

	public override void Update()
	{
		m_curProgress = m_progress;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(float dmg)
	{
		m_progress += dmg;
	}
}
