/*
 * Skill state for the first arrow-rain skill: on activation it fixes skill id 3401 and its state
 * enum, and passes everything else through to PC_State_Skill_Character.
 */
using UnityEngine;

public class PC_State_Skill_Archer_ArrowRain_1st : PC_State_Skill_Character
{
    public PC_State_Skill_Archer_ArrowRain_1st()
    {
    }

    public override void ActivateState()
    {
        // These fields are assigned before base.ActivateState() runs, so the base call already
        // sees this skill's id and state.
        m_skillid = 3401;
        skillState = E_PC_State.SKILL_ARCHER_ARROWRAIN;

        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }
}
