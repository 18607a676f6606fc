/*
 * Adds up the damage passed to the static Progress method and completes the achievement once the
 * total reaches 750.
 */
using UnityEngine;

public class Achievement168 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 750f;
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

	public static void Progress(float _damage)
	{
		m_damage += _damage;
	}

	private static float m_damage = 0f;
}
