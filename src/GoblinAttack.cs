/*
 * Attaches the goblin to its target body part when the ATTACK state is entered. The goblin is
 * parented to the part, its Rigidbody2D is removed and the attack animation is triggered, so the
 * damage itself comes from the animation calling Attack on GoblinAttackEvent. The goblin is then
 * placed at a per-part offset and sorted with the part's sprite.
 */
using UnityEngine;


public class GoblinAttack : GoblinBaseState
{
    public GoblinAttack()
    {
        
    }

    public override void Enter(Goblin goblin)
    {
        base.Enter(goblin);
        m_state = GoblinState.ATTACK;
        Attack(goblin);
    }

    public override void Update(Goblin goblin)
    {
        base.Update(goblin);
    }

    public override void Exit(Goblin goblin)
    {
        base.Exit(goblin);
    }

    private void Attack(Goblin goblin)
    {
        // Speed 1 resumes an animation stopped by Freez, so the attack animation runs.
        goblin.animator.speed = 1f;
        goblin.transform.SetParent(goblin.target.transform);
        goblin.animator.SetTrigger("attack");
        // The rigidbody is removed so physics no longer moves the goblin; from here on it only
        // follows its parent part.
        GameObject.Destroy(goblin.GetComponent<Rigidbody2D> ());
        // Aligns the goblin with the part's up axis, reversed when localScale.x is negative.
        goblin.transform.right = goblin.target.transform.up * goblin.transform.localScale.x;

        Vector3 pos = goblin.transform.localPosition;
        RagdollPart part = goblin.target.GetComponent<RagdollPart>();
        switch (part.GetPartType())
        {
            case (int)RagdollPart.PartType.GUT_01:
            case (int)RagdollPart.PartType.GUT_02:
            case (int)RagdollPart.PartType.GUT_03:
            case (int)RagdollPart.PartType.GUT_04:
                // Offsets along the part by type, mirrored below by the scale sign: Breast with
                // scale -1 gives x = 0.2. Part types not listed keep their current x.
                pos.x = -0.15f;
                break;
            case (int)RagdollPart.PartType.Neck:
            case (int)RagdollPart.PartType.Head:
            case (int)RagdollPart.PartType.Fallen_01:
            case (int)RagdollPart.PartType.Fallen_02:
                pos.x = -0.1f;
                break;
            case (int)RagdollPart.PartType.Breast:
                pos.x = -0.2f;
                break;
            case (int)RagdollPart.PartType.R_LEG_03:
            case (int)RagdollPart.PartType.R_LEG_02:
            case (int)RagdollPart.PartType.R_LEG_01:
                pos.x = -0.3f;
                break;
        }
        pos.x *= goblin.transform.localScale.x;
        PolygonCollider2D poly = goblin.target.GetComponent<PolygonCollider2D>();
        // A y outside half the part's world-space bounds height is pulled to a quarter of that
        // height on the same side, e.g. height 1 and y 0.7 give 0.25.
        if (Mathf.Abs(pos.y) > poly.bounds.size.y / 2f)
        {
            if(pos.y > 0)
            {
                pos.y = (poly.bounds.size.y / 2f) * 0.5f;
            } else
            {
                pos.y = -(poly.bounds.size.y / 2f) * 0.5f;
            }
        }
        goblin.transform.localPosition = pos;

        for (int i = 0; i < goblin.spriteToTop.Count; i++)
        {
            goblin.spriteToTop[i].sortingLayerName = "Ragdoll";
            // The target part's order is added to each sprite's order, so the goblin is drawn
            // relative to the part. This runs once per Enter.
            goblin.spriteToTop[i].sortingOrder += goblin.target.GetComponent<SpriteRenderer>().sortingOrder;
        }
        for (int i = 0; i < goblin.spriteToBot.Count; i++)
        {
            goblin.spriteToBot[i].sortingLayerName = "Ragdoll";
            goblin.spriteToBot[i].sortingOrder += goblin.target.GetComponent<SpriteRenderer>().sortingOrder;
        }

    }

}
