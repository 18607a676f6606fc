/*
 * Completes once four separate events have each happened at least once: attacks with weapon types
 * 68, 66 and 62, plus a call to SpringExplotion.
 */
using UnityEngine;

public class Achievement199 : BaseAchievement
{
	private static bool m_sheep = false;

	private static bool m_bomb;

	private static bool m_fish;

	private static bool m_spring;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 4f;
		m_sheep = false;
		m_bomb = false;
		m_fish = false;
		m_spring = false;
	}

	public override void Update()
	{
		// Progress is rebuilt from zero each frame as one point per flag that is set, so it ranges
		// from 0 to 4.
		m_curProgress = 0f;
		if (m_sheep)
		{
			m_curProgress += 1f;
		}
		if (m_bomb)
		{
			m_curProgress += 1f;
		}
		if (m_fish)
		{
			m_curProgress += 1f;
		}
		if (m_spring)
		{
			m_curProgress += 1f;
		}
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public override void OnWeaponAttack(int type, GameObject weapon)
	{
		if (type == 68)
		{
			m_sheep = true;
		}
		else if (type == 66)
		{
			m_fish = true;
		}
		else if (type == 62)
		{
			m_bomb = true;
		}
	}

	public static void SpringExplotion()
	{
		m_spring = true;
	}
}
