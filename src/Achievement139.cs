using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Completes once three distinct spiders have been passed to Progress.
/// </summary>
public class Achievement139 : BaseAchievement
{
	private static List<Spider> m_spiders = new List<Spider>();

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 3f;
		m_spiders.Clear();
	}

	public override void Update()
	{
		m_curProgress = m_spiders.Count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress(Spider spider)
	{
		// Repeats of the same spider count once.
		if (!m_spiders.Contains(spider))
		{
			m_spiders.Add(spider);
		}
	}
}
