/*
 * Box-opening state: it returns to IDLE once the Base Layer.BoxOpen clip reaches normalizedTime 1,
 * and clears stateMgr.gadgetObject.target on exit.
 */
using UnityEngine;

/// <summary>
/// 상자 여는 중
/// </summary>
public class PC_State_BoxOpen : PC_AbstractState
{	
	void OnDisable()
	{
	}

	public override void ActivateState()
	{
		base.ActivateState();
	}
	
	public override void DeactivateState()
	{
		base.DeactivateState();
		stateMgr.gadgetObject.target = null;
	}

	public override void UpdateCustom()
	{
		base.UpdateCustom();
		AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);

		// Marks the motion as started for the AI.
		CheckPlayingAniMotion(aniStateInfo.IsName("Base Layer.BoxOpen"), aniStateInfo.normalizedTime);
		
		if( aniStateInfo.IsName("Base Layer.BoxOpen") && aniStateInfo.normalizedTime >= 1.0f ) 
		{
			stateMgr.SetState(E_PC_State.IDLE);
		}
	}

	public override void Move()
	{
	}
}
