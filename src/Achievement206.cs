/*
 * A MonoBehaviour with empty Start and Update methods and no achievement logic.
 */
using UnityEngine;

public class Achievement206 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
