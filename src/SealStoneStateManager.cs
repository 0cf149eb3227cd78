/*
 * Runs the seal stone's state machine. Start adds one state component per E_SealStoneState to the
 * same GameObject, gives each a back reference to this manager, and enters Create. Update forwards
 * to the current state's CustomUpdate. ChangeState deactivates the old state, records preState and
 * activates the new one. StateHit uses the controller's Normal or Broken flag to move to Hit or
 * BrokenHit, then hands the hit to whichever state is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class SealStoneStateManager : MonoBehaviour 
{
	public SealStoneHashData hashdata;

	public Transform effectT { get; set; }

	public E_SealStoneState curState;
	public E_SealStoneState preState;

	public Dictionary<E_SealStoneState, SealStoneState_Abstract> dic_State = new	Dictionary<E_SealStoneState, SealStoneState_Abstract>();

	public SealStoneController unit { get; set; }

	void Awake () 
	{

	}
	
	void Start () 
	{
		hashdata = GetComponent<SealStoneHashData>();
		effectT = transform.Find( "EffectPos" );
		
		// The states must be registered before the loop below gives them stateMgr, and before
		// ChangeState looks them up.
		RegisterState();
		unit = GetComponent<SealStoneController>();
		
		//상태에 스테이트 매니저를 전달하여 초기화 해준다
		foreach(var item in dic_State)
		{
			item.Value.stateMgr = this;
		}
		
		ChangeState(E_SealStoneState.Create);
	}

	void Update () 
	{
		dic_State[curState].CustomUpdate();
	}

	/// <summary>
	/// 기본 캐릭터에서 상태타입에 따른 상태 스크립트를 각 상태 오브젝트에 초기화(붙여)준다
	/// </summary>
	void RegisterState()
	{
		dic_State.Add(E_SealStoneState.Create, gameObject.AddComponent<SealStoneState_Create>());
		dic_State.Add(E_SealStoneState.Idle, gameObject.AddComponent<SealStoneState_Idle>());
		dic_State.Add(E_SealStoneState.Hit, gameObject.AddComponent<SealStoneState_Hit>());
		dic_State.Add(E_SealStoneState.Breaking, gameObject.AddComponent<SealStoneState_Breaking>());
		dic_State.Add(E_SealStoneState.BrokenHit, gameObject.AddComponent<SealStoneState_BrokenHit>());
		dic_State.Add(E_SealStoneState.BrokenIdle, gameObject.AddComponent<SealStoneState_BrokenIdle>());
		dic_State.Add(E_SealStoneState.Die, gameObject.AddComponent<SealStoneState_Die>());
	}

	/// <summary>
	/// 상태 변경시 실행
	/// </summary>
	public void ChangeState(E_SealStoneState changeState)
	{
		// Entering the current state again does nothing, so a second hit while in Hit does not run
		// ActivateState again.
		if (changeState == curState) return;
		//상태 딕셔너리에 변경하려는 상태가 존재하지 않을시 리턴
		if (dic_State.ContainsKey(changeState) == false) return;

		// Once in Die, the only way out is Create.
		if (curState == E_SealStoneState.Die && changeState != E_SealStoneState.Create) return;

		//None일때 아직 상태를 실행하지 않았으므로 변경하기 전의 상태의 DeactiveState를 실행하지 않는다
		if (curState != 0)
			dic_State[curState].DeactivateState();
		
		preState = curState;
		curState = changeState;
		
		dic_State[curState].ActivateState();
	}
	public void StateHit(Hit_Data hit_data_)
	{
		switch (unit.state)
		{
		case eSealStoneState.Normal:
			ChangeState(E_SealStoneState.Hit);
			break;
			
		case eSealStoneState.Broken:
			ChangeState(E_SealStoneState.BrokenHit);
			break;
			
		default:
			break;
		}
		
		// The hit goes to whatever state is current after the switch. If ChangeState refused, as
		// it does from Die, the unchanged state receives it.
		dic_State[curState].StateHit(hit_data_);
	}
}
