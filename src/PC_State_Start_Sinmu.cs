/*
 * Entry state that plays the "Start" clip from its beginning. When its animation event fires, it
 * knocks down every target in a full circle, and it switches to IDLE once the clip has played
 * through. The manual and AI paths behave the same.
 */
using UnityEngine;

public class PC_State_Start_Sinmu : PC_AbstractState
{
    public PC_State_Start_Sinmu() 
        : base()
    {
	}

    public override void ActivateState()
    {
		animator.SetInteger("State", 20);
		animator.Play("Start", 0, 0);
    }

	public override void DeactivateState()
	{
	}

    public override void UpdateCustom()
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        // Until the animator has entered "Start", normalizedTime may still belong to the previous
        // clip, so the end check is skipped.
        if (animationState.IsName("Start") == false)
        {
            return;
        }

        if (animationState.normalizedTime >= 1.0f)
        {
			stateMgr.SetState(E_PC_State.IDLE);
		}
    }

    /// <summary>
    /// Animation event that builds a knock-down hit from this unit, with knock-back on, and sends
    /// it to each target's parent object.
    /// </summary>
    void AniEventStartState()
    {
        GameObject[] targets = weaponArea.GetTargets(360.0f);
        Hit_Data hitData;
        hitData = new Hit_Data();
        hitData.unitData = unitData;
        hitData.obj = this.gameObject;
        hitData.isKnock = 1;

        for (int i = 0, max = targets.Length; i < max; ++i)
        {
            targets[i].transform.parent.SendMessage("KnockDownHit", hitData, SendMessageOptions.DontRequireReceiver);
        }
    }

    #region AI
    public override void AI_ActivateState()
    {
        animator.SetInteger("State", 20);
        animator.Play("Start", 0, 0);
    }

    public override void AI_DeactivateState()
    {
    }

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        if (animationState.IsName("Start") == false)
        {
            return;
        }

        if (animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }
    #endregion

}
