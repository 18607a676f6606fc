/*
 * Adds up the damage passed to the static Progress method and completes once the total reaches
 * 3000.
 */
using UnityEngine;

public class Achievement188 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 3000f;
		m_damage = 0f;
	}

	public override void Update()
	{
		m_curProgress = m_damage;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(float dmg)
	{
		m_damage += dmg;
	}

	private static float m_damage = 0f;
}
