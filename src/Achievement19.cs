/*
 * Completes and fills progress to the maximum once the static Complete call has set the flag.
 */
using UnityEngine;

public class Achievement19 : BaseAchievement
{
	private static bool m_done;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1f;
	}

	public override void Update()
	{
		if (m_done)
		{
			m_completed = true;
			m_curProgress = m_maxProgress;
		}
	}

	public static void Complete()
	{
		m_done = true;
	}
}
