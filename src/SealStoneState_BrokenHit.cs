/*
 * Hit reaction on the broken model. While this state is active, the idle effect runs and the
 * broken animator plays the hit. Each hit applies damage and reports HP to the UI. When the
 * BrokenHit clip ends, the stone goes to Die if HP is 0 or less, and to BrokenIdle otherwise.
 */
using UnityEngine;

public class SealStoneState_BrokenHit : SealStoneState_Abstract
{
	private GameObject _effect = null;
	
	public override void ActivateState()
	{
		_effect = EffectManager.instance.Fetch( EffectType.SEALSTONE_IDLE, "Prefabs/Effect/FX_Map_ProbeIdle", transform.position, transform.rotation, true );
		
		// animator must be set before base.ActivateState, which writes the state parameter to it.
		animator = stateMgr.unit.GetBrokenSealStoneAnimator();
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
		
		// A normalizedTime of 1 or more means the BrokenHit clip has played through once.
		if (state_info.fullPathHash == hashdata.broken_hit &&
		    state_info.normalizedTime >= 1.0f)
		{
			if (stateMgr.unit.unit_data.hp <= 0.0f)
			{
				stateMgr.ChangeState(E_SealStoneState.Die);
			}
			else
			{
				stateMgr.ChangeState(E_SealStoneState.BrokenIdle);
			}
		}

		base.CustomUpdate();
	}

	public override void StateHit(Hit_Data hitData)
	{
		// The base check runs before this hit's damage, so it sees the old HP. A killing blow is
		// handled at the end of the clip in CustomUpdate.
		base.StateHit(hitData);

		int beforeHP = stateMgr.unit.unit_data.hp;
		
		// The attacker's UnitData computes the damage from combo, target, critical value and
		// skill. The cast to int truncates it, so 12.9 becomes 12.
		float critical = hitData.unitData.GetCriticalDamage();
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
