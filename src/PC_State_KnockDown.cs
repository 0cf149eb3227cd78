/*
 * Plays a knocked-down sequence of start, loop and end animator states, advanced through the
 * knock-down integer parameter, and returns to IDLE when the end clip finishes. On entry it clears
 * IsSturn_OK and removes skill attribute 10000; on exit it restores the saved IsSturn_OK value.
 * StateHit applies damage, updates the damage UI, raises a battle event and switches to DIE when
 * hp drops to zero or below.
 */
using System.Collections.Generic;
using UnityEngine;

public class PC_State_KnockDown : PC_AbstractState {

	int knockDownState = 0;
	/// <summary>
	/// Holds IsSturn_OK from the moment of activation, so DeactivateState can write it back.
	/// </summary>
	private bool issturnst = false;

	public override void Start () {
		base.Start();

		knockDownState = 0;
	}

	public override void ActivateState() {
		base.ActivateState();
		
		knockDownState = 1;

		// Restarts the start clip at time 0, so the normalizedTime checks begin from a fresh play.
		animator.Play(hashData.stateKnockDownStart, 0, 0);

		issturnst = unitData.IsSturn_OK;
		unitData.IsSturn_OK = false;

		if (unitData.m_SkillAttribute.ContainsKey(10000)){
			unitData.DelStateAttribute(10000);
		}
	}

	public override void DeactivateState() {
		base.DeactivateState();

		knockDownState = 0;

		unitData.IsSturn_OK = issturnst;

		animator.SetInteger(hashData.paramKnockDownState, knockDownState);
	}
	 
	public override void UpdateCustom() {
		
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);

		CheckPlayingAniMotion(state.fullPathHash == hashData.stateKnockDownStart, state.normalizedTime);

		// Both the start and loop branches write 3; the loop branch does so from just 10% into the
		// loop, not at its end.
		if (state.fullPathHash == hashData.stateKnockDownStart && 1.0f <= state.normalizedTime) {

			knockDownState = 3;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);

		} else if (state.fullPathHash == hashData.stateKnockDownLoop && 0.1f <= state.normalizedTime) {

			knockDownState = 3;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);

		} else if (state.fullPathHash == hashData.stateKnockDownEnd && 1.0f <= state.normalizedTime) {

			stateMgr.SetState(E_PC_State.IDLE);
		}
	}

	public override void StateHit(Hit_Data hitData) {
		base.StateHit(hitData);

		// A hit that arrives while the hit effect object is already active does not start another
		// coroutine.
		if (con.m_EffectHitObj.activeSelf == false)
		{
			StartCoroutine(_Hiteffect());
		}

		int skillid = 0;
		// The skill id reaches GetDamage only when this unit is a player and the hit carries a
		// positive id; otherwise 0 is passed.
		if (unitData.unitType == UnitDataType.PLAYER && hitData.skill_id > 0)
		{
			skillid = hitData.skill_id;
		}
		int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), skillid);
		animator.SetFloat(hashData.paramDamage, GetDamageState(damage));
		
		List<AttibuteDamage> attribute= hitData.unitData.GetRaceDamage(damage, unitData);
		stateMgr.unit.UIRaceDamage(attribute);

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
			// Auto characters raise an event only on story stages; elsewhere their hits raise
			// none.
			if (Main.stageType == E_StageEventType.STORY)
			{
				var ev = EventManager.instance.CreateEventRegister((int)EventType.BATTLE, (int)BattleEvent.PLAYER_HIT_SIDE, EventManager.eEventDisseminate.None);
				ev.event_param.param = this.gameObject;
			}
		}

		if (0 >= unitData.hp) {
			stateMgr.SetState(E_PC_State.DIE);
			// Invoke looks up Die by name on this component and calls it 2 seconds later.
			Invoke("Die", 2f);
		}
	}
}
