using System;
using UnityEngine;

/// <summary>
/// A bullet of the poison gun that damages the part it hits.
/// </summary>
public class AcidBullet : MonoBehaviour
{
    public void Init(GameObject owner, float damage)
    {
        throw new NotImplementedException("Issue 6");
    }
}
