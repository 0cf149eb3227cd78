/*
 * Grab-and-throw state. On entry the monster snaps to one unit from its target and faces it. It
 * also makes its rigidbody non-kinematic and enables the ThrowHit area while disabling its body
 * and check colliders. During the 'Base Layer.Catch' clip it runs area attacks and knockback in a
 * timed window, restores the colliders after that window, and returns to IDLE when the clip ends.
 * Hits taken here use damage code 11 for the first hit and 12 for every later one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterState_BackHold : MonsterState_Abstract
{
	/// <summary>
	/// Becomes true after the first hit taken in this grab, which switches later hits from damage
	/// code 11 to 12.
	/// </summary>
	private bool isStab;

	private ThrowHitArea _area;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		base.ActivateState();
		this.isStab = false;
		// Normalizing the offset places the monster exactly one unit from the target. If both
		// positions coincide, Normalize yields zero and the monster lands on the target.
		Vector3 awayFromTarget = base.transform.position - this.target.transform.position;
		awayFromTarget.Normalize();
		base.transform.position = this.target.transform.position + awayFromTarget;
		base.transform.LookAt(this.target.transform);
		this.stateMgr.unit._rigidbody.isKinematic = false;
		this.stateMgr.unit._rigidbody.constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
		this.unitData.DelStateAttribute(10000);
		// Requires a child named ThrowHit that carries a ThrowHitArea, because the following lines
		// use the result directly.
		this._area = base.transform.Find("ThrowHit").GetComponent<ThrowHitArea>();
		this._area.gameObject.SetActive(true);
		this._area.TargetClear();
		base.transform.Find("BodyCollider").gameObject.SetActive(false);
		base.transform.Find("CheckCollider").gameObject.SetActive(false);
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
		// Exit makes the rigidbody kinematic again and restores the colliders that entry switched
		// off.
		this.stateMgr.unit._rigidbody.isKinematic = true;
		this._area.isThrow = false;
		this._area.gameObject.SetActive(false);
		base.transform.Find("BodyCollider").gameObject.SetActive(true);
		base.transform.Find("CheckCollider").gameObject.SetActive(true);
	}

	public override void StateUpdate()
	{
		AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Base Layer.Catch") && currentAnimatorStateInfo.normalizedTime >= 1f)
		{
			this.ChangeState(E_MonsterState.IDLE);
			return;
		}
		// The window covers normalizedTime from 0.44 to 0.6. Within it, KnockBack gets the target
		// position and deltaTime × 2.5, which is about 0.04 per frame at 60 fps.
		if (currentAnimatorStateInfo.IsName("Base Layer.Catch") && currentAnimatorStateInfo.normalizedTime > 0.44f && currentAnimatorStateInfo.normalizedTime <= 0.6f)
		{
			this._area.CheckAreaAttack();
			float throwSpeed = 2.5f;
			this._area.isThrow = true;
			this.stateMgr.unit.KnockBack(this.target.transform.position, Time.deltaTime * throwSpeed);
		}
		else if (currentAnimatorStateInfo.IsName("Base Layer.Catch") && currentAnimatorStateInfo.normalizedTime > 0.6f)
		{
			// After the window, throwing stops and both colliders return before the clip ends.
			this._area.isThrow = false;
			base.transform.Find("BodyCollider").gameObject.SetActive(true);
			base.transform.Find("CheckCollider").gameObject.SetActive(true);
		}
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);
		// During a tutorial, a stunned unit ignores any hit that is not a back-hold hit.
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() && this.stateMgr.unit.IsTutorialStun && !hitData.isBackHold)
		{
			return;
		}
		float damage = 0f;
		// HP before the hit, so the UI calls below can show the change.
		int num2 = this.unitData.hp;
		float criticalDamage = hitData.unitData.GetCriticalDamage();
		if (this.unitData.m_unitstate_skill.IsStaminabarrier)
		{
			// A stamina barrier cancels critical damage.
			criticalDamage = 0f;
		}
		if (!this.isStab)
		{
			damage = hitData.unitData.GetDamage(11, this.unitData, criticalDamage, hitData.skill_id);
			this.isStab = true;
		}
		else
		{
			damage = hitData.unitData.GetDamage(12, this.unitData, criticalDamage, hitData.skill_id);
		}
		// The race damage list only goes to UIRaceDamage. Only the base damage, truncated to int,
		// is subtracted through HitDamage.
		List<AttibuteDamage> raceDamage = hitData.unitData.GetRaceDamage(damage, this.unitData);
		this.stateMgr.unit.UIRaceDamage(raceDamage);
		this.unitData.HitDamage((int)damage);
		this.stateMgr.unit.UpdateUIDamage((int)damage, criticalDamage);
		if (this.stateMgr.unit.hpBar != null)
		{
			this.stateMgr.unit.hpBar.SetHp(this.unitData.hp, this.unitData.maxHp);
		}
		if (UI_MonsterInfo.instance != null)
		{
			UI_MonsterInfo.instance.SetHp(num2, this.unitData.hp, this.unitData.maxHp, this.unitData.monster_type, 0u, true);
		}
		((UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None).event_param).SetInfo(num2, this.unitData.hp, this.unitData);
		// The hit data is handed to the throw area after the damage and UI updates.
		this._area.SetUnitData(hitData);
	}
}
