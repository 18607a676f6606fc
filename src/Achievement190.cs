/*
 * Adds up frame time while the hand count is positive and completes after ten seconds.
 */
using UnityEngine;

public class Achievement190 : BaseAchievement
{
	private static int m_hands;

	private static float m_time = 0f;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 10f;
		m_time = 0f;
		m_hands = 0;
	}

	public override void Update()
	{
		if (m_hands > 0)
		{
			m_time += Time.deltaTime;
		}
		m_curProgress = m_time;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void IncHands(int val)
	{
		m_hands += val;
		// When the count falls to zero or below, the timer restarts from zero.
		if (m_hands <= 0)
		{
			m_time = 0f;
		}
	}
}
