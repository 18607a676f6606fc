using UnityEngine;

/// <summary>
/// Counts Progress calls; completes once the count reaches 5.
/// </summary>
public class Achievement71 : BaseAchievement
{
	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 5f;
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
