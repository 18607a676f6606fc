/*
 * Tracks fire, ice and lightning damage from the static Add methods and completes at a combined
 * 3000.
 */
using UnityEngine;

public class Achievement204 : BaseAchievement
{
	private static float m_fire = 0f;

	private static float m_ice;

	private static float m_lighning;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 3000f;
		m_fire = 0f;
		m_ice = 0f;
		m_lighning = 0f;
	}

	public override void Update()
	{
		// Each element counts for at most 1000, so all three must reach that cap: 2500 fire, 500
		// ice and 500 lightning give 2000.
		m_curProgress = Mathf.Min(m_fire, 1000f) + Mathf.Min(m_ice, 1000f) + Mathf.Min(m_lighning, 1000f);
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void AddFire(float dmg)
	{
		m_fire += dmg;
	}

	public static void AddIce(float dmg)
	{
		m_ice += dmg;
	}

	public static void AddLightning(float dmg)
	{
		m_lighning += dmg;
	}
}
