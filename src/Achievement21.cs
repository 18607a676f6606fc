/*
 * Adds up the damage passed to the static Progress method and completes once the total reaches
 * 1500.
 */
using UnityEngine;

public class Achievement21 : BaseAchievement
{
	private static float m_damage = 0f;

	public override void Init()
	{
		m_damage = 0f;
		m_curProgress = 0f;
		m_maxProgress = 1500f;
	}

	public override void Update()
	{
		m_curProgress = m_damage;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(float damage)
	{
		m_damage += damage;
	}
}
