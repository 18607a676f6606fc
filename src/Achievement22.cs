/*
 * Completes and fills progress to the maximum once the static Progress call has set the flag.
 */
using UnityEngine;

public class Achievement22 : BaseAchievement
{
	private static bool m_done = false;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1f;
	}

	public override void Update()
	{
		if (m_done)
		{
			m_curProgress = m_maxProgress;
			m_completed = true;
		}
	}

	public static void Progress()
	{
		m_done = true;
	}
}
