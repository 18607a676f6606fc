using UnityEngine;

/// <summary>
/// Counts the spiders and goblins on the ragdoll at once; completes when together they reach 5.
/// </summary>
public class Achievement165 : BaseAchievement
{
	private static int m_spiders = 0;

	private static int m_goblins = 0;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 5f;
		m_spiders = 0;
		m_goblins = 0;
	}

	public override void Update()
	{
		m_curProgress = m_spiders + m_goblins;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	/// <summary>
	/// Takes +1 when a spider lands on the ragdoll and -1 when it fades out.
	/// </summary>
	public static void IncSpider(int val)
	{
		m_spiders += val;
	}

	/// <summary>
	/// Takes +1 when a goblin first hits the ragdoll and -1 when it disappears.
	/// </summary>
	public static void IncGoblin(int val)
	{
		m_goblins += val;
	}
}
