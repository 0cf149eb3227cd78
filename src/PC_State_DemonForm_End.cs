/*
 * Ends the demon form. Activation plays the end animation and swaps the shinmu UI from its active
 * effect to its deactive one. UpdateCustom returns to IDLE once the animation reaches 0.3 of its
 * length. DeactivateState then restores the normal parts, turns off the demon effects and the
 * deactive UI effect, and clears isDemonForm.
 */
using UnityEngine;

/// <summary>
/// 변신 해제
/// </summary>
public class PC_State_DemonForm_End : PC_AbstractState
{
    public override void ActivateState()
    {
        base.ActivateState();

        animator.Play(hashData.stateDemonFormEnd);

        if (null != UI_Shinmu.instance)
        {
            UI_Shinmu.instance.EnableActiveEffect(false);
            UI_Shinmu.instance.EnableDeactiveEffect(true);
        }
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        // Parts are restored on leaving the state, after the end animation has played.
        ReleaseDemonForm();

        if (null != con.demonformSc)
        {
            con.demonformSc.EnableChangeEndEffect(false);
        }

        if (null != UI_Shinmu.instance)
        {
            UI_Shinmu.instance.EnableDeactiveEffect(false);
        }

        if (null != con.demonformSc)
        {
            // isDemonForm is cleared only when a demonformSc exists.
            con.isDemonForm = false;
        }
    }

    public override void UpdateCustom()
    {
        var animInfo = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animInfo.IsName("DemonForm.DemonForm_End"), animInfo.normalizedTime);
        // Leaves at 0.3 normalized time, before the end animation finishes.
        if (animInfo.IsName("DemonForm.DemonForm_End") && 0.3f <= animInfo.normalizedTime)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    public void ReleaseDemonForm()
    {
        PlayerParts parts = GetComponent<PlayerParts>();
        if (parts != null)
        {
            parts.EndDemonform();
        }

        if (null != con.demonformSc) { con.demonformSc.EnableDemonEffect(false); }
    }

}
