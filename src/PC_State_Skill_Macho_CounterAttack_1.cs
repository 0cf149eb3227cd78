/*
 * Activates counter skill 3310 in the SKILL_MACHO_COUNTERATTACK state; everything else comes from
 * the counter base.
 */
using UnityEngine;

public class PC_State_Skill_Macho_CounterAttack_1 : PC_State_Skill_Macho_CounterAttackBase
{
    #region AbstractState

    public override void ActivateState()
    {
        m_skillid = 3310;
        skillState = E_PC_State.SKILL_MACHO_COUNTERATTACK;

        base.ActivateState();
    }

    #endregion
}
