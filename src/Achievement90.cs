using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Completes once three distinct stakes have been passed to Progress.
/// </summary>
public class Achievement90 : BaseAchievement
{
	private static List<GameObject> m_stakes = new List<GameObject>();

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 3f;
		m_stakes.Clear();
	}

	public override void Update()
	{
		m_curProgress = m_stakes.Count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(GameObject stake)
	{
		// Repeats of the same stake count once.
		if (!m_stakes.Contains(stake))
		{
			m_stakes.Add(stake);
		}
	}
}
