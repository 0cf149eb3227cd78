/*
 * Plays a knock-out sequence of start, loop and end animator states with a knock back. The
 * navigation agent is enabled on entry and disabled on exit. During the first half of the start
 * clip, KnockBack runs with a step of deltaTime times 2; during the second half the multiplier
 * drops to 0.7. targetpos is set from the attacker's position only while knockDownState is still
 * 5. That value lasts until the start clip ends and 6 is written.
 */
using System.Collections.Generic;
using UnityEngine;

public class PC_State_KnockOut : PC_AbstractState {

	int knockDownState = 0;
	private Vector3 targetpos;
	private bool issturnst = false;
	private bool first = false;

	public override void Start () {
		base.Start();

		knockDownState = 0;
	}

	public override void ActivateState() {
		base.ActivateState();

		first = false;
		// 5 marks the start phase; StateHit reads it to decide whether to take the attacker's
		// position.
		knockDownState = 5;

		// Enabled here and disabled in DeactivateState, so the agent is active only for the length
		// of this state.
		stateMgr.unit.nav.enabled = true;

		animator.Play(hashData.stateKnockOutStart,0, 0);

		issturnst = unitData.IsSturn_OK;
		unitData.IsSturn_OK = false;

		if (unitData.m_SkillAttribute.ContainsKey(10000)){
			unitData.DelStateAttribute(10000);
		}
	}

	public override void DeactivateState() {
		base.DeactivateState();

		stateMgr.unit.nav.enabled = false;

		knockDownState = 0;

		unitData.IsSturn_OK = issturnst;

		animator.SetInteger(hashData.paramKnockDownState, knockDownState);
	}
	 
	public override void UpdateCustom() {
		
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);

		CheckPlayingAniMotion(state.fullPathHash == hashData.stateKnockOutStart, state.normalizedTime);

		if (state.fullPathHash == hashData.stateKnockOutStart && 1.0f <= state.normalizedTime) {

			knockDownState = 6;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);

		} else if (state.fullPathHash == hashData.stateKnockOutLoop && 1.0f <= state.normalizedTime) {

			knockDownState = 6;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);

		} else if (state.fullPathHash == hashData.stateKnockOutEnd && 1.0f <= state.normalizedTime) {

			stateMgr.SetState(E_PC_State.IDLE);
			// Returning stops the knock-back code below from running on the frame the state is
			// left.
			return;
		}

		// For example, at normalizedTime 0.3 and 60 fps the step is 0.0167 times 2, about 0.033.
		// At 0.6 it is 0.0167 times 0.7, about 0.0117.
		if (state.fullPathHash == hashData.stateKnockOutStart && state.normalizedTime < 1.0f)
		{
			float speed = 2.0f;
			if (state.normalizedTime > 0.5f)
			{
				speed = 0.7f;
			}
			stateMgr.unit.KnockBack(targetpos, Time.deltaTime * speed);
		}
	}

	public override void StateHit(Hit_Data hitData) {
		base.StateHit(hitData);

		if (first == false)
		{
			first = true;
			transform.rotation = Quaternion.LookRotation(Vector3.Normalize(hitData.unitData.transform.position - transform.position));

		}

		// Once the start clip ends and 6 is written, later hits no longer change the knock-back
		// target.
		if (knockDownState == 5)
		{
			targetpos = hitData.unitData.transform.position;
		}

		if (con.m_EffectHitObj.activeSelf == false)
		{
			StartCoroutine(_Hiteffect());
		}
		int skillid = 0;
		// A positive skill id is used only for player units; otherwise 0 is passed.
		if (unitData.unitType == UnitDataType.PLAYER && hitData.skill_id > 0)
		{
			skillid = hitData.skill_id;
		}
		int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), skillid);
		animator.SetFloat(hashData.paramDamage,GetDamageState(damage));
		
        List<AttibuteDamage> attribute = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage( attribute);
        unitData.HitDamage(damage);

		stateMgr.unit.UpdateUIDamage(damage, false);

		/// EVENT ::: PlayerHit
		if (con.isAutoChar == false)
		{
			var ev = EventManager.instance.CreateEventRegister((int)EventType.BATTLE, (int)BattleEvent.PLAYER_HIT, EventManager.eEventDisseminate.None);
			ev.event_param.param = this.gameObject;
		}
		else
		{
			if (Main.stageType == E_StageEventType.STORY)
			{
				var ev = EventManager.instance.CreateEventRegister((int)EventType.BATTLE, (int)BattleEvent.PLAYER_HIT_SIDE, EventManager.eEventDisseminate.None);
				ev.event_param.param = this.gameObject;
			}
		}

		// Death is checked after damage, so a lethal hit still shows its UI number before DIE.
		if (0 >= unitData.hp) {
			stateMgr.SetState(E_PC_State.DIE);
			Invoke("Die", 2f);
		}
	}
}
