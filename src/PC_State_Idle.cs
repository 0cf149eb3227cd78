/*
 * Idle state that adds nothing to the base behaviour except reporting each frame, through
 * CheckPlayingAniMotion, whether "Idle" is playing.
 */
using UnityEngine;

public class PC_State_Idle : PC_AbstractState
{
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
        base.UpdateCustom();

        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        CheckPlayingAniMotion(info.IsName("Idle"), info.normalizedTime);
    }
}
