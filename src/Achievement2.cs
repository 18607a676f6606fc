/*
 * Completes and fills progress to the maximum once MineExploded has been called; Init clears the
 * flag for the next run.
 */
using UnityEngine;

public class Achievement2 : BaseAchievement
{
	private static bool m_mineExploded = false;

	public override void Init()
	{
		m_mineExploded = false;
		m_curProgress = 0f;
		m_maxProgress = 1f;
	}

	public override void Update()
	{
		if (m_mineExploded)
		{
			m_completed = true;
			m_curProgress = m_maxProgress;
		}
	}

	public static void MineExploded()
	{
		m_mineExploded = true;
	}
}
