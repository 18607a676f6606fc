/*
 * Collects distinct ragdoll parts reported through AddPart and completes once seven different
 * parts are held.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement212 : BaseAchievement
{
	private static List<RagdollPart> m_parts = new List<RagdollPart>();

	private static bool m_active = false;

	public override void Init()
	{
		m_curProgress = 0f;
		m_maxProgress = 7f;
		m_active = false;
		m_parts.Clear();
	}

	public override void Update()
	{
		// Parts reported before the first Update after Init are ignored, because AddPart requires
		// this flag to be set.
		m_active = true;
		m_curProgress = m_parts.Count;
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void AddPart(RagdollPart part)
	{
		if (m_active && !m_parts.Contains(part))
		{
			m_parts.Add(part);
		}
	}
}
