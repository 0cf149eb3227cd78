/*
 * Activates special counter skill 3319 in the SKILL_MACHO_COUNTERATTACK state before the base sets
 * up its ready phase; the skill-id overload and other overrides only forward to the counter base.
 */
using UnityEngine;

public class PC_State_Skill_Macho_CounterAttack_Special : PC_State_Skill_Macho_CounterAttackBase
{
    #region AbstractState

    public override void ActivateState()
    {
        m_skillid = 3319;
        skillState = E_PC_State.SKILL_MACHO_COUNTERATTACK;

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
    #endregion
}
