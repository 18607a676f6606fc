using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The common base of the weapons placed on the grid: level, ammo, states, attack and outline.
/// </summary>
public class BaseWeapon : MonoBehaviour
{
    public int m_lvl;
    public int m_ammo;
    public int m_maxAmmo;

    protected GameObject m_weaponObj;
    protected AttackEnded m_attackEnded;
    protected GridElement m_gridElement;
    protected PlacementGrid m_grid;
    protected int m_state;
    protected float m_damage;
    protected float m_baseDamage;
    protected Vector3 m_lastAim;
    protected AudioSource _audioSource;
    protected float m_maxAmmoMultipler;
    protected bool m_needFollowRagdollParts;
    protected Ragdoll m_ragdoll;
    protected List<RagdollPart> m_ragdollParts;
    protected string m_progressorLayer;
    protected int m_progressorOrderInLayer;
    protected bool m_isInMouse;
    protected bool m_isDungeon;
    protected float m_attackDelay;
    protected GameObject m_objForOutline;

    protected const int STATE_ON = 1;
    protected const int STATE_HOLD = 4;

    public bool isDungeon
    {
        get { throw new NotImplementedException("Issue 3"); }
    }

    protected virtual void Start()
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void Update()
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void FixedUpdate()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void InitLevel(int lvl)
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void PlayMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void BuildingMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void FatalityWaitMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void Place()
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void Attack(RagdollPart _part, float distance = 0)
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void OnShot(RagdollPart _part, float distance)
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void ResetForBuildingMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void ResetForPlayMode()
    {
        throw new NotImplementedException("Issue 3");
    }

    protected virtual void HideWeapon()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void SetProgressorColorMoreAmmo()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void SetProgressorColorGreen()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void SetProgressorLayer(string _layerName)
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void ResetProgressorLayer()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void Selected()
    {
        throw new NotImplementedException("Issue 3");
    }

    public virtual void Deselected()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void ChangeState(int state)
    {
        throw new NotImplementedException("Issue 3");
    }

    public void SetCurrAmmo(int ammo)
    {
        throw new NotImplementedException("Issue 3");
    }

    public int GetState()
    {
        throw new NotImplementedException("Issue 3");
    }

    public int GetWeaponType()
    {
        throw new NotImplementedException("Issue 3");
    }

    public GameObject GetOutlineObject()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void ConfigOutline()
    {
        throw new NotImplementedException("Issue 3");
    }

    public void ResetOutline()
    {
        throw new NotImplementedException("Issue 3");
    }

    public static void SetLayerRecursively(GameObject obj, string layer)
    {
        throw new NotImplementedException("Issue 3");
    }
}
