/*
 * Collects distinct MiniganFake instances passed to Progress and completes once five different
 * ones are held; passing the same instance again is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement173 : BaseAchievement
{
	private static List<MiniganFake> m_miniguns = new List<MiniganFake>();

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 5f;
		m_miniguns.Clear();
	}

	public override void Update()
	{
		m_curProgress = m_miniguns.Count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(MiniganFake gun)
	{
		if (!m_miniguns.Contains(gun))
		{
			m_miniguns.Add(gun);
		}
	}
}
