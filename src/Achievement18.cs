/*
 * Completes when a Progress call arrives after a type 6 weapon attack, with only attack types 36
 * or 11 allowed in between.
 */
using UnityEngine;

public class Achievement18 : BaseAchievement
{
	private static int m_progress;

	public override void Init()
	{
		m_progress = 0;
		m_curProgress = 0f;
		m_maxProgress = 2f;
	}

	public override void Update()
	{
		m_curProgress = m_progress;
		if (m_curProgress == m_maxProgress)
		{
			m_completed = true;
			m_curProgress = m_maxProgress;
		}
	}

	public static void Progress()
	{
		if (m_progress == 1)
		{
			m_progress++;
		}
	}

	public static void Reset()
	{
		m_progress = 0;
	}

	public override void OnWeaponAttack(int type, GameObject weapon)
	{
		if (type == 6)
		{
			m_progress = 1;
		}
		else if (type != 36 && type != 11)
		{
			m_progress = 0;
		}
	}
}
