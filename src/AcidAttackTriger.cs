using System;
using UnityEngine;

/// <summary>
/// Set by the poison gun's attack clip when the acid bullet should be spawned.
/// </summary>
public class AcidAttackTriger : MonoBehaviour
{
    public bool NeedAttack()
    {
        throw new NotImplementedException("Issue 6");
    }

    public void Reset()
    {
        throw new NotImplementedException("Issue 6");
    }
}
