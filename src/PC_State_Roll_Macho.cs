/*
 * Runs a shielded roll that absorbs up to max_hit_count hits. Each hit deals 70% damage and plays
 * a shield-guard effect. The hit that brings the count to zero plays a broken-shield effect and
 * forces HIT. Each frame, the roll blend parameter is eased toward 1 or 0 depending on movement
 * input, and a playing cutscene sends the unit to IDLE. Jump panel handling follows the plain
 * roll, and the dodge button cooldown is zeroed on exit.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PC_State_Roll_Macho : PC_AbstractState {

	private int max_hit_count = 5;
	/// <summary>
	/// Refilled to max_hit_count on every activation, so each roll starts with a full shield.
	/// </summary>
	private int remain_count;
	private bool isInJumpPanel;
	private GameObject obj_jumpPanel;

	public override void ActivateState() {

		LogMgr.Log(LogEnum.Default, "PC_State_Roll_Macho->ActivateState");

		base.ActivateState();
		remain_count = max_hit_count;

		if (isInJumpPanel == false)
		{
			return;
		}

		// A roll that follows a vehicle state goes ahead without turning into a jump.
		if (stateMgr.preState == E_PC_State.VEHICLE_IDLE || stateMgr.preState == E_PC_State.VEHICLE_MOVE)
		{
			return;
		}


		stateMgr.SetState(E_PC_State.JUMP);

		Vector3 pos = obj_jumpPanel.transform.position;
		pos.y += 0.1f;
		EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
	}

	public override void DeactivateState() {

		LogMgr.Log(LogEnum.Default, "PC_State_Roll_Macho->DeactivateState");

		base.DeactivateState();

		// Zeroes the dodge button cooldown on exit.
		con.SetButtonCoolTime(E_BUTTONS.DODGE, 0.0f, 0.0f);
	}
	 
	public override void UpdateCustom() {

		LogMgr.Log(LogEnum.Default, "PC_State_Roll_Macho->UpdateCustom");

		// No return follows, so the blend and motion checks below still run on the same frame.
		if (CutSceneManager.instance != null && CutSceneManager.instance.IsPlaying())
		{
			stateMgr.SetState(E_PC_State.IDLE);
		}

		// Lerp with t equal to deltaTime times 10. At 60 fps t is about 0.167, so from 0 toward 1
		// the value goes 0.167, then 0.306, and so on; Lerp clamps t at 1, so a long frame jumps
		// straight to the target.
		animator.SetFloat(hashData.paramRoll, Mathf.Lerp(animator.GetFloat(hashData.paramRoll), (con.MoveInputForMachoRoll() == true) ? 1.0f : 0.0f, Time.deltaTime * 10f));
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		CheckPlayingAniMotion(state.IsName("RollState"), state.normalizedTime);
	}

	public void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("JumpPanel") == false)
		{
			return;
		}

		isInJumpPanel = true;

		obj_jumpPanel = col.gameObject;

		if (stateMgr.state != E_PC_State.ROLL)
		{
			return;
		}

		stateMgr.SetState(E_PC_State.JUMP);

		Vector3 pos = obj_jumpPanel.transform.position;
		pos.y += 0.05f;
		EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
	}

	public void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("JumpPanel") == false)
		{
			return;
		}

		isInJumpPanel = false;
		obj_jumpPanel = null;
	}

	public override void StateHit(Hit_Data hitData) {
		base.StateHit(hitData);

		// Unlike the knock states, the skill id is passed as is, and the 70% result is truncated;
		// for example, 15 becomes 10.5 and then 10.
		int damage = (int)(hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id) * 0.7f);
        List<AttibuteDamage> attribute = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(attribute);
        unitData.HitDamage(damage);
		stateMgr.unit.UpdateUIDamage(damage, true);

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

		if (0 >= unitData.hp) {
			stateMgr.SetState(E_PC_State.DIE);
			Invoke("Die", 2f);
			// Returning after DIE leaves the shield count and effects untouched.
			return;
		}

		// Pre-decrement: starting from 5, hits one to four leave 4 down to 1 and guard, and the
		// fifth reaches 0 and breaks the shield.
		if (0 >= (--remain_count))
		{
			SetEffect(EffectType.MACHO_SHIELD_BROKEN);
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SHIELD_BROKEN, false));
			stateMgr.SetState(E_PC_State.HIT, true);
		}
		else
		{
			SetEffect(EffectType.MACHO_SHIELD_DEFENCE);
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SHIELD_GUARD, false));
		}
	}

	private void SetEffect(EffectType type_)
	{
		GameObject eff = EffectManager.instance.Fetch(type_, true);

		// If no effect is returned, nothing is placed.
		if (eff == null)
		{
			return;
		}

		// Copies the unit's position, rotation and scale onto the effect.
		eff.transform.position = transform.position;
		eff.transform.rotation = transform.rotation;
		eff.transform.localScale = transform.localScale;
	}
}
