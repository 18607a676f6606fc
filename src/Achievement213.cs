/*
 * Completes once the static Complete call sets the flag; Init clears the flag for the next run.
 */
using UnityEngine;

public class Achievement213 : BaseAchievement
{
	private static bool m_done = false;

	public override void Init()
	{
		m_done = false;
		m_curProgress = 0f;
		m_maxProgress = 1f;
	}

	public override void Update()
	{
		if (m_done)
		{
			m_completed = true;
		}
	}

	public static void Complete()
	{
		m_done = true;
	}
}
