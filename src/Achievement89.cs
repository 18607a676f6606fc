using UnityEngine;

/// <summary>
/// Counts Progress calls; completes on the first call, since the target is 1.
/// </summary>
public class Achievement89 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 1f;
		m_count = 0;
	}

	public override void Update()
	{
		m_curProgress = m_count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void Progress()
	{
		m_count++;
	}

	private static int m_count = 0;
}
