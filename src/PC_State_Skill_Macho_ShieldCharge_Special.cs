/*
 * Activates special shield-charge skill 3316, then resets a five-second timer and the attack flag
 * after the base activation. Each update runs the base, blends the roll parameter by shield-charge
 * input while AniEventAttackStart has set the attack flag, and forces IDLE after five seconds.
 */
using UnityEngine;

public class PC_State_Skill_Macho_ShieldCharge_Special : PC_State_Skill_Character
{
    #region AbstractState

    public override void ActivateState()
    {
        m_skillid = 3316;
        skillState = E_PC_State.SKILL_MACHO_SHIELDCHARGE;

        base.ActivateState();
        remained_time = 5.0f;
        attack = false;
    }

    /// <summary>
    /// Unlike the parameterless activation, this overload leaves the timer and attack flag as they
    /// were.
    /// </summary>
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
        if (attack == true)
        {
            animator.SetFloat(hashData.paramRoll, Mathf.Lerp(animator.GetFloat(hashData.paramRoll), con.MoveInputForMachoShildCharge() ? 1f : 0f, Time.deltaTime * 10f));
        }
        // The timer counts down whether or not the attack flag is on.
        if ((remained_time -= Time.deltaTime) <= 0)
            SetState(E_PC_State.IDLE);
    }

    bool attack = false;
    float remained_time = 5.0f;
    public void AniEventAttackStart()
    {
        attack = true;
    }

    public void AniEvetnAttackEnd()
    {
        attack = false;
    }
    #endregion
}
