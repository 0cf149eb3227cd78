/*
 * A state base class whose activate, deactivate and update steps defer to MonsterState_Abstract
 * and which adds damage handling. StateHit records HP before the hit, computes damage from the
 * attacker's data and critical value, and applies it. It then refreshes the damage popup, the HP
 * bar, the monster info panel and a switch-info event, passing the before and after HP.
 */
using UnityEngine;

public class MonsterState_TowerAbstract : MonsterState_Abstract
{
	public MonsterState_TowerAbstract()
	{
	}

	public override void ActivateState()
	{
		base.ActivateState();
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);
		// Captured before HitDamage so the info panel and event can show the change.
		int nPreHP = unitData.hp;
		float _critical = hitData.unitData.GetCriticalDamage();
		if (unitData.m_unitstate_skill.IsStaminabarrier)
		{
			// A stamina barrier zeroes the critical value used for both the damage and the popup.
			_critical = 0;
		}
		float reduceDmaegTemp = hitData.unitData.GetDamage(hitData.combo, unitData, _critical, hitData.skill_id);
		// Damage is truncated to int before it is applied, so 12.9 becomes 12.
		unitData.HitDamage((int)reduceDmaegTemp);
		stateMgr.unit.UpdateUIDamage((int)reduceDmaegTemp, _critical);

		if (stateMgr.unit.hpBar != null)
			stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

		if (UI_MonsterInfo.instance != null)
			UI_MonsterInfo.instance.SetHp(nPreHP, unitData.hp, unitData.maxHp, unitData.monster_type, 0);

		UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo _param = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)
				   EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(
				   EventManager.eEventType.UI_OBJECT,
				   (int)UI_InGameSwtichMonsterInfo.eSubType.UPDATE_INFO,
				   EventManager.eEventDisseminate.None).event_param;
		_param.SetInfo(nPreHP, unitData.hp, unitData);
	}

}
