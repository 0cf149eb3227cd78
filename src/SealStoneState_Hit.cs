/*
 * Hit reaction on the normal model. While this state is active, the idle effect runs and the
 * normal animator plays the hit. Each hit applies damage and updates the UI. When the NormalHit
 * clip ends, HP chooses what comes next: above half of maxHp returns to Idle, 0 or less goes to
 * Die, and anything between breaks the stone.
 */
using UnityEngine;

public class SealStoneState_Hit : SealStoneState_Abstract
{
	private GameObject _effect = null;
	
	public override void ActivateState()
	{
		_effect = EffectManager.instance.Fetch( EffectType.SEALSTONE_IDLE, "Prefabs/Effect/FX_Map_ProbeIdle", transform.position, transform.rotation, true );
		
		// animator must be set before base.ActivateState, which writes the state parameter to it.
		animator = stateMgr.unit.GetNormalSealStoneAnimator();
		base.ActivateState();

	}
	
	public override void DeactivateState()
	{
		if( null != _effect ) {
			EffectManager.instance.Release( EffectType.SEALSTONE_IDLE, _effect );
		}
		
		base.DeactivateState();
	}

	public override void CustomUpdate()
	{
		AnimatorStateInfo state_info = animator.GetCurrentAnimatorStateInfo(0);
		
		// The transition waits until the NormalHit clip has fully played.
		if (state_info.fullPathHash == hashdata.normal_hit &&
		    state_info.normalizedTime >= 1.0f)
		{
			// With maxHp 100, HP 50 goes to Breaking, HP 51 goes to Idle and HP 0 goes to Die.
			if (stateMgr.unit.unit_data.hp <= stateMgr.unit.unit_data.maxHp * 0.5f)
			{
				if (stateMgr.unit.unit_data.hp <= 0.0f)
				{
					stateMgr.ChangeState(E_SealStoneState.Die);
				}
				else
				{
					stateMgr.ChangeState(E_SealStoneState.Breaking);
				}
			}
			else
			{
				stateMgr.ChangeState(E_SealStoneState.Idle);
			}
		}

		base.CustomUpdate();
	}

	public override void StateHit(Hit_Data hitData)
	{
		// The base check runs before this hit's damage, so a killing blow is acted on only at the
		// end of the clip.
		base.StateHit(hitData);
		
		int beforeHP = stateMgr.unit.unit_data.hp;
		
		float critical = hitData.unitData.GetCriticalDamage();
		// The cast to int truncates the damage, so 12.9 becomes 12.
		float damage = hitData.unitData.GetDamage(hitData.combo, stateMgr.unit.unit_data, critical, hitData.skill_id);
		
		stateMgr.unit.unit_data.HitDamage((int)damage);
		
		if (UI_MonsterInfo.instance != null) UI_MonsterInfo.instance.SetHp(beforeHP, stateMgr.unit.unit_data.hp, stateMgr.unit.unit_data.maxHp, stateMgr.unit.unit_data.unitId);
		
		//몬스터 유닛 정보 변경
		var inGameSwitchMonsterBaseEvent = EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>((int)EventManager.eEventType.Update,
		                                                                                                                                    (int)EventManager.eUpdateType.UI_MonsterInformation,
		                                                                                                                                    EventManager.eEventDisseminate.None );
		
		// The cast assumes the registered event carries this parameter type.
		UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo inGameSwitchMonsterParam = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)inGameSwitchMonsterBaseEvent.event_param;
		
		inGameSwitchMonsterParam.SetInfo( beforeHP, stateMgr.unit.unit_data.hp, stateMgr.unit.unit_data );
	}
}
