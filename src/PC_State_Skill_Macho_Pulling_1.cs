/*
 * Activates pulling skill 3313 in the SKILL_MACHO_PULLING state; the skill-id overload first
 * clears the shared CommonMethod._temp_occupation_position list, then forwards the id to the base.
 */
using UnityEngine;

public class PC_State_Skill_Macho_Pulling_1 : PC_State_Skill_Character
{
    #region AbstractState

    public override void ActivateState()
    {
        m_skillid = 3313;
        skillState = E_PC_State.SKILL_MACHO_PULLING;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        CommonMethod._temp_occupation_position.Clear();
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
