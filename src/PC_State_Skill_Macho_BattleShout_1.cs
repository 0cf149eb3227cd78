/*
 * Activates Macho battle-shout skill 3304 with the SKILL_MACHO_BATTLESHOUT state, set before the
 * base activation; the skill-id overload and other overrides only forward to the base.
 */
using UnityEngine;

public class PC_State_Skill_Macho_BattleShout_1 : PC_State_Skill_Character
{
    #region AbstractState

    public override void ActivateState()
    {
        m_skillid = 3304;
        skillState = E_PC_State.SKILL_MACHO_BATTLESHOUT;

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
