/*
 * Entry state that waits for the 'Base Layer.Appear' clip on layer 0 to finish and then switches
 * to IDLE. Without an Animator it switches to IDLE immediately.
 */
using UnityEngine;

public class MonsterState_Appear : MonsterState_Abstract
{
	public override void ActivateState()
	{
		if (this.animator == null)
		{
			return;
		}
		base.ActivateState();
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
		if (this.animator == null)
		{
			this.ChangeState(E_MonsterState.IDLE);
			return;
		}
		AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Base Layer.Appear"))
		{
			if (currentAnimatorStateInfo.normalizedTime >= 1f)
			{
				this.ChangeState(E_MonsterState.IDLE);
			}
		}
	}
}
