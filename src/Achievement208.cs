/*
 * Scores 1 while the ragdoll touches a block; after Check is called, it also adds contact time as
 * a fraction of ten seconds and completes at 2.
 */
using UnityEngine;

public class Achievement208 : BaseAchievement
{
	private const float MAX_TIME = 10f;

	private static int m_blockCollisions = 0;

	private static int m_obstacles;

	private static bool m_check;

	private float m_time = 0f;

	public override void Init()
	{
		m_obstacles = 0;
		m_blockCollisions = 0;
		m_curProgress = 0f;
		m_maxProgress = 2f;
		m_check = false;
	}

	public override void Update()
	{
		m_curProgress = 0f;
		if ((bool)Game.instance.GetRagdoll() && Game.instance.GetRagdoll().CollisionWithBlock())
		{
			m_curProgress = 1f;
		}
		if (m_check)
		{
			if (m_curProgress == 1f)
			{
				m_time += Time.deltaTime;
				// After five seconds of contact this adds 0.5, giving 1.5; ten seconds reach the
				// target of 2.
				float timePart = m_time / MAX_TIME;
				m_curProgress += timePart;
			}
			else
			{
				m_time = 0f;
			}
		}
		if (m_curProgress >= m_maxProgress)
		{
			m_completed = true;
		}
	}

	public static void IncObstacles(int val)
	{
	}

	public static void IncBlockCollision(int val)
	{
		m_blockCollisions += val;
	}

	public static void Check()
	{
		m_check = true;
	}

	public override void OnWeaponAttack(int type, GameObject weapon)
	{
		// Any attack other than type 57 restarts the timer, so the contact must not be interrupted
		// by such attacks.
		if (type != 57)
		{
			m_time = 0f;
		}
	}
}
