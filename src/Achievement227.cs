/*
 * Counts Progress calls made while a type 42 weapon is being tracked and completes at 90.
 */
using UnityEngine;

public class Achievement227 : BaseAchievement
{
	private static GameObject m_wheel = null;

	private static float m_count = 0f;

	public override void Init()
	{
		m_wheel = null;
		m_curProgress = 0f;
		m_maxProgress = 90f;
		m_count = 0f;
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
		if (m_wheel != null)
		{
			m_count++;
		}
	}

	public override void OnWeaponAttack(int type, GameObject weapon)
	{
		// A different type 42 weapon takes over tracking and restarts the count, so all 90 calls
		// must come from one weapon.
		if (type == 42 && m_wheel != weapon)
		{
			m_wheel = weapon;
			m_count = 0f;
		}
	}

	public static void Reset()
	{
		m_wheel = null;
		m_count = 0f;
	}
}
