/*
 * Adds nothing to BaseAchievement; all of its behaviour comes from the base class.
 */
using UnityEngine;

public class Achievement178 : BaseAchievement
{
}
