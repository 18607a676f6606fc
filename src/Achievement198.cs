/*
 * Adds up the distances passed to Progress and completes once the total reaches 30; Init clears
 * the running distance.
 */
using UnityEngine;

public class Achievement198 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 30f;
		m_distance = 0f;
	}

	public override void Update()
	{
		m_curProgress = m_distance;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(float dst)
	{
		m_distance += dst;
	}

	private static float m_distance = 0f;
}
