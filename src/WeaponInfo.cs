using UnityEngine;

/// <summary>
/// The weapon info box of the build panel; its Animator blinks when money is short.
/// </summary>
public class WeaponInfo : MonoBehaviour
{
}
