/*
 * Completes once Complete sets the flag; that call also opens Steam achievement 6 if the save does
 * not yet mark it as opened.
 */
using UnityEngine;

public class Achievement20 : BaseAchievement
{
	private static bool m_done;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1f;
		m_done = false;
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
		if (!GameSave.IsSteamAchievementOpened(6))
		{
			GameSave.OpenSteamAchievement(6, 0, 0, true);
		}
	}
}
