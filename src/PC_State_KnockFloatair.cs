/*
 * Plays a float-in-the-air sequence of start, loop and end animator states, writing 9 to the
 * knock-down parameter after a full start or loop cycle. It returns to IDLE when the end clip
 * finishes. On entry it clears IsSturn_OK and removes skill attribute 10000; on exit it restores
 * the saved flag and resets the parameter. The first hit after activation turns the unit to face
 * its attacker, and every hit applies damage, updates the UI and raises a battle event.
 */
using System.Collections.Generic;
using UnityEngine;

public class PC_State_KnockFloatair : PC_AbstractState {

	int knockDownState = 0;
	private bool issturnst = false;

	private Vector3 targetpos;
	/// <summary>
	/// Cleared on each activation, so only the first hit of each float turns the unit.
	/// </summary>
	private bool first = false;

	public override void Start () {
		base.Start();
		knockDownState = 0;
	}

	public override void ActivateState() {
		// Reset before base.ActivateState, so the flag is already cleared for anything the base
		// call triggers.
		first = false;
		base.ActivateState();

		animator.Play(hashData.stateKnockFloatairStart,0, 0);

		issturnst = unitData.IsSturn_OK;
		unitData.IsSturn_OK = false;

		if (unitData.m_SkillAttribute.ContainsKey(10000))
		{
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

		CheckPlayingAniMotion(state.fullPathHash == hashData.stateKnockFloatairStart, state.normalizedTime);

		// This code never plays the end state itself; it only writes 9 after the start clip or
		// each loop cycle completes.
		if (state.fullPathHash == hashData.stateKnockFloatairStart && 1.0f <= state.normalizedTime) {

			knockDownState = 9;
			animator.SetInteger (hashData.paramKnockDownState, knockDownState);

		} else if (state.fullPathHash == hashData.stateKnockFloatairLoop && 1.0f <= state.normalizedTime) {

			knockDownState = 9;
			animator.SetInteger (hashData.paramKnockDownState, knockDownState);

		}else if (state.fullPathHash == hashData.stateKnockFloatairEnd && 1.0f <= state.normalizedTime) {

			stateMgr.SetState(E_PC_State.IDLE);
		}
	}

	public override void StateHit(Hit_Data hitData) {
		base.StateHit(hitData);

		if(!first)
		{
			first = true;
			// Faces the attacker along the normalized vector from this unit to the attacker's
			// position.
			transform.rotation = Quaternion.LookRotation(Vector3.Normalize(hitData.unitData.transform.position - transform.position));
		}

		if (con.m_EffectHitObj.activeSelf == false)
		{
			StartCoroutine(_Hiteffect());
		}

		int skillid = 0;
		// A positive skill id is passed only when this unit is a player; all other hits use 0.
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
			// Auto characters raise the side-hit event only on story stages.
			if (Main.stageType == E_StageEventType.STORY)
			{
				var ev = EventManager.instance.CreateEventRegister((int)EventType.BATTLE, (int)BattleEvent.PLAYER_HIT_SIDE, EventManager.eEventDisseminate.None);
				ev.event_param.param = this.gameObject;
			}
		}

		if (0 >= unitData.hp) {
			stateMgr.SetState(E_PC_State.DIE);
			// Die is called by name 2 seconds after the switch to DIE.
			Invoke("Die", 2f);
		}
	}
}
