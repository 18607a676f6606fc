/*
 * Declares empty Start and Update methods, so it tracks no progress.
 */
using UnityEngine;

public class Achievement195 : BaseAchievement
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
