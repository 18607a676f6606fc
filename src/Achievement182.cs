/*
 * Completes once every weapon type in a fixed list of eight has attacked at least once; each type
 * counts only once, however often it attacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement182 : BaseAchievement
{
	private List<int> m_neededTypes = new List<int>();

	private List<int> m_haveTypes = new List<int>();

	public override void Init()
	{
		m_neededTypes.Clear();
		m_neededTypes.Add(48);
		m_neededTypes.Add(50);
		m_neededTypes.Add(56);
		m_neededTypes.Add(43);
		m_neededTypes.Add(65);
		m_neededTypes.Add(61);
		m_neededTypes.Add(42);
		m_neededTypes.Add(39);
		m_curProgress = 0f;
		// The goal follows the list length, so adding or removing a type changes the target to
		// match.
		m_maxProgress = m_neededTypes.Count;
		m_haveTypes.Clear();
	}

	public override void Update()
	{
		m_curProgress = m_haveTypes.Count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public override void OnWeaponAttack(int type, GameObject weapon)
	{
		if (m_neededTypes.Contains(type) && !m_haveTypes.Contains(type))
		{
			m_haveTypes.Add(type);
		}
	}
}
