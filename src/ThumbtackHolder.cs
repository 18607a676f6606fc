/*
 * Drops a batch of thumbtacks from the holder in play mode and clears them in building mode.
 * PlayMode sets a flag, and Update then spawns one tack after each random 0.1 to 0.2 s gap until
 * m_countThumbtack exist. BuildingMode destroys them all and resets the timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ThumbtackHolder : BaseWeapon
{

    [Space(10.0f)]
    [SerializeField] private GameObject m_prefThumbtack;
    [SerializeField] private int m_countThumbtack = 5;
    private bool m_needCreateThumbtacks = false;
    private float m_currentTimeToCreate = 0f;
    private float m_createDaley = 0.2f;

    private List<GameObject> m_arrThumbtack = new List<GameObject>();
    protected override void Start()
    {
        base.Start();

        m_weaponObj = transform.Find("cage").gameObject;   

    }

    protected override void Update()
    {
        base.Update();
        UpdateCreateThumbtack();
    }

    public override void PlayMode()
    {
        base.PlayMode();
        m_needCreateThumbtacks = true;     
    }

    public override void BuildingMode()
    {
        base.BuildingMode();

        for (int i = 0; i < m_arrThumbtack.Count; i++)
        {
            Destroy(m_arrThumbtack[i]);
            m_arrThumbtack[i] = null;
        }

        m_arrThumbtack.Clear();
        m_needCreateThumbtacks = false;
        m_currentTimeToCreate = 0f;
    }

    void UpdateCreateThumbtack()
    {
       if (m_needCreateThumbtacks)
        {
            m_currentTimeToCreate += Time.deltaTime;
            // The count check makes the first tack appear on the first Update after PlayMode.
            if (m_currentTimeToCreate>=m_createDaley || m_arrThumbtack.Count==0)
            {
                m_createDaley = UnityEngine.Random.Range(0.1f, 0.2f);
                m_currentTimeToCreate = 0f;
                CreateThumbtack();
            }

            if (m_arrThumbtack.Count == m_countThumbtack)
            {
                m_needCreateThumbtacks = false;
            }
        }

    }

    void CreateThumbtack()
    {
     
        GameObject obj = null;
        obj = Instantiate(m_prefThumbtack);
        obj.transform.parent = gameObject.transform;
        // Random spot within 0.3 of (0.5, -0.5) in holder space, then a random angle and a random
        // integer spin from -100 to 99 degrees per second.
        obj.transform.localPosition = new Vector3(0.5f +UnityEngine.Random.Range(-0.3f, 0.3f), -0.5f + UnityEngine.Random.Range(-0.3f, 0.3f), 0f);
        obj.transform.eulerAngles = new Vector3(0, 0f, (float)UnityEngine.Random.Range(0, 360));
        obj.GetComponent<Rigidbody2D>().angularVelocity = (float)UnityEngine.Random.Range(-100, 100);
        m_arrThumbtack.Add(obj);
    }
}
