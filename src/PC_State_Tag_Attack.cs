/*
 * Plays the tag attack and, at the end of the CharacterTag.TagAttack clip, hands control to
 * TAG_SWAP when con.tagFlag is set or to IDLE otherwise; the remaining overrides only forward to
 * the base class.
 */
using UnityEngine;

public class PC_State_Tag_Attack : PC_AbstractState
{
    PC_AbstractState skill;

    public PC_State_Tag_Attack()
    {

    }


    /// <summary>
    /// A tag_Attack of 0 leaves skill null; any other value looks up the matching skill component
    /// and gives it this state manager.
    /// </summary>
    public override void Start()
    {
        //=== skill
        if (stateMgr.tag_Attack == 0)
        {
            return;
        }

        skill = stateMgr.GetSkillComponent((int)stateMgr.tag_Attack);
        skill.stateMgr = stateMgr;
    }


    public override void ActivateState()
    {
        base.ActivateState();
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);
        if (currAnimState.IsName("CharacterTag.TagAttack") && currAnimState.normalizedTime >= 1.0f)
        {
            var tagFlag = con.tagFlag;
            if (tagFlag)
            {
                stateMgr.SetState(E_PC_State.TAG_SWAP);
            }
            else
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }

        }
    }

    public override void Move()
    {
        base.Move();
    }

    public override void AI_ActivateState()
    {
        base.AI_ActivateState();
    }
    public override void AI_DeactivateState()
    {
        base.AI_DeactivateState();
    }
    public override void AI_UpdateCustom()
    {
        base.AI_UpdateCustom();
    }
}
