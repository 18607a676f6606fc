/*
 * Weapon holding the spider: forwards building and play mode switches so the spider resets and
 * picks its damage multiplier, and plays the web's move animation when the sensor calls MoveWeb.
 */
using UnityEngine;

public class SpiderWeb : BaseWeapon 
{
    private Spider m_spider;

    private Animator m_anim;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        m_spider = transform.Find("spider").GetComponent<Spider>();
        m_anim = transform.Find("art/anim").GetComponent<Animator>();
    }

    // Update is called once per frame
    protected override void Update ()
    {
        base.Update();
    }

    public override void BuildingMode()
    {
        base.BuildingMode();
        m_spider.BuildingMode();
    }

    public override void PlayMode()
    {
        base.PlayMode();
        m_spider.PlayMode();
    }

    public void MoveWeb()
    {
        m_anim.SetTrigger("move");
    }
}
