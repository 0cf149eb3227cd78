using UnityEngine;

/// <summary>
/// 다른 오브젝트와 달리 상태 마다 스크립트를 붙여 상태에 따라 Add/Get 컴포넌트 해준다
/// </summary>
public class SealStoneState_Abstract : MonoBehaviour 
{
	public SealStoneStateManager stateMgr { get; set; }
	public Animator animator;

	public SealStoneHashData hashdata
	{
		get
		{
			return stateMgr.hashdata;
		}
	}

	/// <summary>
	/// Subclasses must set animator before calling this, because the main-state integer is written
	/// to whichever animator is current.
	/// </summary>
	public virtual void ActivateState()
	{
		animator.SetInteger(hashdata.paramMainState, (int)stateMgr.curState);
	}

	public virtual void DeactivateState()
	{
	}

	public virtual void CustomUpdate()
	{
	}

	public virtual void Die()
	{
	}

	/// <summary>
	/// Runs before the subclasses apply damage, so it only sees HP from earlier hits.
	/// </summary>
	public virtual void StateHit(Hit_Data hitData)
	{
		if (stateMgr.unit.unit_data.hp <= 0)
		{
			stateMgr.ChangeState(E_SealStoneState.Die);
		}
	}
}
