/*
 * Two-part sword skill state. SkillA_1 plays first; if the SKILL1 button is pressed during it, the
 * state applies move input and changes the animator's main-state parameter from the clip's
 * midpoint, then waits for SkillA_2 to finish. For manual characters, activation hooks the button
 * to SkillCombo and sets the 3105 icon, and deactivation unhooks it and restores the 3104 icon, so
 * the two calls must pair. Animation events call SkillA_Attack and SkillA_Effect. The AI path uses
 * the same timing, but only the button handler ever sets the combo flag.
 */
using UnityEngine;

public class PC_State_Skill_Swing : PC_AbstractState
{
    /// <summary>
    /// Skill IDs used for the first and second clips respectively.
    /// </summary>
    private int m_skillid_first = 3104;
    private int m_skillid_second = 3105;

    private bool skillCombo;
    /// <summary>
    /// Resolved once in Awake; SkillA_Effect uses it for the spawn position and rotation.
    /// </summary>
    private Transform skillEffectParent;

    public PC_State_Skill_Swing() : base()
    {
    }

    void Awake()
    {
        skillEffectParent = this.transform.Find("SkillEffectParent");
    }
    
    public override void ActivateState()
    {
        animator.SetInteger(hashData.paramMainState, (int)stateMgr.state);

        // Reset on every entry, so a press from an earlier cast cannot chain the combo.
        skillCombo = false;

        if (con.isAutoChar == false)
        {
			UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onClick += SkillCombo;
			UI_ButtonIcons.SetButtonIcon(E_BUTTONS.SKILL1, "Skill_Active_3105_Icon");
		}
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        skillCombo = false;

        if (con.isAutoChar == false)
        {
			UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onClick -= SkillCombo;
			UI_ButtonIcons.SetButtonIcon(E_BUTTONS.SKILL1, "Skill_Active_3104_Icon");
		}
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        if (skillCombo == false)
        {
            if (animationState.IsName("SkillA_1") && animationState.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
        else
        {
            // From the midpoint of SkillA_1, move input and the main-state parameter are applied
            // on every frame until the clip changes.
            if (animationState.IsName("SkillA_1") && animationState.normalizedTime >= 0.5f)
            {
                // Skill Move
                con.MoveInput();

                //200922 퍼블리싱 버전에서 검캐 스킬 Action 개선
                animator.SetInteger(hashData.paramMainState, 19);
            }
            else if (animationState.IsName("SkillA_2") && animationState.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    public void SkillA_Attack()
    {
        // A single swing covers 180 degrees; the combo covers a full 360.
        if (skillCombo == false)
        {
            Attack(180);
        }
        else
        {
            Attack(360);
        }
    }

    public void SkillA_Effect(int skillIndex)
    {
        switch (skillIndex)
        {
            case 0:
                Skill_Effect(m_skillid_first, skillEffectParent.transform.position, skillEffectParent.transform.rotation);
                break;
            case 1:
                Skill_Effect(m_skillid_second, skillEffectParent.transform.position, skillEffectParent.transform.rotation);
                break;
        }
    }

    private void SkillCombo(GameObject btn)
    {
        skillCombo = true;
    }

    /// <summary>
    /// Picks the skill ID from the current clip. If neither clip is current, for example during a
    /// transition, no attack is made.
    /// </summary>
    private void Attack(float angle)
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        if (animationState.IsName("SkillA_1"))
        {
            Attack(angle, m_skillid_first);
        }
        else if (animationState.IsName("SkillA_2"))
        {
            Attack(angle, m_skillid_second);
        }
    }


    #region AI
    public override void AI_ActivateState()
    {
        animator.SetInteger(hashData.paramMainState, (int)stateMgr.state);
        skillCombo = false;
    }

    public override void AI_DeactivateState()
    {
        base.AI_DeactivateState();

        skillCombo = false;
    }

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        if (skillCombo == false)
        {
            if (animationState.IsName("SkillA_1") && animationState.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
        else
        {
            if (animationState.IsName("SkillA_1") && animationState.normalizedTime >= 0.5f)
            {
                //200922 퍼블리싱 버전에서 검캐 스킬 Action 개선
                animator.SetInteger(hashData.paramMainState, 19);
            }
            else if (animationState.IsName("SkillA_2") && animationState.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }
    #endregion
}
