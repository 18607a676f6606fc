/*
 * Completes after a two-step sequence: the first Progress call stores the placement, and a later
 * call counts only if it pairs 2 with 3, in either order.
 */
using UnityEngine;

public class Achievement17 : BaseAchievement
{
	private static int m_initialPlacement = 0;

	private static int m_progress;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 2f;
	}

	public override void Update()
	{
		m_curProgress = m_progress;
		if (m_curProgress == m_maxProgress)
		{
			m_completed = true;
			m_curProgress = m_maxProgress;
		}
	}

	public static void Progress(int initialPlacement)
	{
		if (m_progress == 0)
		{
			m_initialPlacement = initialPlacement;
			m_progress++;
		}
		else if ((m_initialPlacement == 2 && initialPlacement == 3) || (m_initialPlacement == 3 && initialPlacement == 2))
		{
			m_progress++;
		}
	}

	public static void Reset()
	{
		m_progress = 0;
	}

	public override void OnWeaponAttack(int type, GameObject weapon)
	{
		// Any attack other than type 6 restarts the sequence from zero.
		if (type != 6)
		{
			m_progress = 0;
		}
	}
}
