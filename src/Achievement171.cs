/*
 * Completes once the static Complete call sets the flag; that call also opens Steam achievement 59
 * unless the save already marks it as opened.
 */
using UnityEngine;

public class Achievement171 : BaseAchievement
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
		if (!GameSave.IsSteamAchievementOpened(59))
		{
			GameSave.OpenSteamAchievement(59, 0, 0, true);
		}
	}
}
