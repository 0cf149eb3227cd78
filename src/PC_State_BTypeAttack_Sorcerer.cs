/*
 * Runs a character's charged combo attack as one state of the player state machine. Activation
 * starts step 1 at once. Charge-button presses queue one further step each, and UpdateCustom
 * advances when the current clip reaches 0.8 of its length. A finished clip with nothing queued
 * saves the cooldown and returns the character to idle. currentCombo, nextCombo and isNext are
 * shared by BtnAttack, NextCombo and UpdateCustom. The effect and sound methods choose their
 * output from currentCombo. BTypeAttackEnemys sends a Hit message straight to each valid target in
 * range, and a hit sound plays when a character was struck.
 */
using UnityEngine;
using System.Collections.Generic;

public class PC_State_BTypeAttack_Sorcerer : PC_AbstractState
{
	/// <summary>
	/// Holds 0 outside the state and 1 to 3 during an attack. It drives the animator name check,
	/// the effect choice and the sound.
	/// </summary>
	private int currentCombo = 0; // 현재 콤보
	private int nextCombo = 0; // 다음 콤보
	private bool isNext = false; // 다음 콤보가 가능한지.

	/// <summary>
	/// AddEffect parents each spawned effect here, so the anchor must exist before any effect is
	/// fetched.
	/// </summary>
	private Transform effectPosT = null;

	public float backHoldAngle = 130.0f;
	public float backHoldDistance = 5.0f;

	public bool autoDirection = true;
	//--------------------------------------------------------------------------

	void Awake()
	{
		// Looks up a direct child by name, and the result is null if there is none.
		effectPosT = this.transform.Find("EffectPos");
	}

	public override void ActivateState()
	{
		base.ActivateState();

		// Seeding a queued step 1 lets NextCombo start the first swing with the same turning and
		// animator update used for later steps.
		currentCombo = 0;
		nextCombo = currentCombo + 1;
		isNext = true;
		NextCombo();

		if (!con.isAutoChar)
		{
			// This subscription pairs with the removal in DeactivateState under the same
			// condition. Changing one condition without the other would leave BtnAttack attached
			// after the state ends.
			UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += BtnAttack;
		}

		if (null != TutorialManager.instance && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
		}

    }

	public override void DeactivateState()
	{
		// Puts animator playback back to normal speed before the base deactivation runs.
		stateMgr.unit.animator.speed = 1.0f;
		base.DeactivateState();

		currentCombo = 0;
		nextCombo = 0;
		// Writes to paramBTypeCombo, the same parameter NextCombo writes.
		animator.SetInteger(hashData.paramBTypeCombo, currentCombo);

		if (!con.isAutoChar)
		{
			UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= BtnAttack;
		}

		if (null != TutorialManager.instance && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.SuccessCheckOff();
        }
    }

	public override void UpdateCustom()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

		// Reports whether the expected clip is the one playing, together with its progress.
		CheckPlayingAniMotion(stateInfo.IsName(GetCurrentComboName(currentCombo)), stateInfo.normalizedTime);

		// Example: a press during step 1 at time 0.5 waits, and at 0.8 step 2 starts. Without a
		// press, this branch is skipped.
		if (stateInfo.IsName(GetCurrentComboName(currentCombo)) && stateInfo.normalizedTime >= GetAttackTime(currentCombo) && isNext)
		{
			NextCombo();
		}

		else if (stateInfo.IsName(GetCurrentComboName(currentCombo)) || GetCurrentCombo(currentCombo) == 0)
		{
			// This check runs only while the current step's clip plays, or while currentCombo has
			// no state hash. The state therefore does not end during the frames when the animator
			// still shows the previous step.
			if (stateInfo.normalizedTime >= 1.0f)
			{
                con.IsBTypeAttack = false;
				// The cooldown is stored with the current time, just before the switch back to
				// idle.
				NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
				stateMgr.SetState(E_PC_State.IDLE);
			}
		}
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);

		// The hit effect restarts only when its object is inactive, which avoids overlapping runs.
		if (!con.m_EffectHitObj.activeSelf)
		{
			StartCoroutine(_Hiteffect());
		}

		// The damage comes from the attacker's own data, with its critical damage and skill id,
		// against this unit, and is cast to int.
		int dmg = (int)hitData.unitData.GetDamage((int)eHitAttribute.DEFFENCE, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
		
		//히트 애니메이션 설정
		animator.SetFloat(hashData.paramDamage, GetDamageState(dmg));

		List<AttibuteDamage> attributeDmg = hitData.unitData.GetRaceDamage(dmg, unitData);
		stateMgr.unit.UIRaceDamage(attributeDmg);

		//체력 감소 처리
		unitData.HitDamage(dmg);

		//데미지 표시
		stateMgr.unit.UpdateUIDamage(dmg);

		// Manual characters register HIT_ENEMY. Auto characters register HIT_ENEMY_AUTO, and only
		// on story stages.
		if (!con.isAutoChar)
        {
			EventManager.instance.CreateEventRegister((int)EVENT_DATA.E_EVENT_MAIN.INGAME, (int)EVENT_DATA.E_EVENT_SUB.INGAME.HIT_ENEMY).event_param.param = gameObject;
        }
		else
        {
			if (Main.stageType == E_StageEventType.STORY)
				EventManager.instance.CreateEventRegister((int)EVENT_DATA.E_EVENT_MAIN.INGAME, (int)EVENT_DATA.E_EVENT_SUB.INGAME.HIT_ENEMY_AUTO).event_param.param = gameObject;
		}

		//캐릭터가 죽었는지 체크
		if (0 >= unitData.hp)
		{
			stateMgr.SetState(E_PC_State.DIE);
			// Schedules the method named Die for 2 seconds later. The return ends the hit handling
			// here.
			Invoke("Die", 2.0f);
			return;
		}
	}

	void BtnAttack(GameObject obj)
	{
		// Example with a maximum of 3: presses during step 3 are ignored, as are further presses
		// while a step is already queued.
		if (currentCombo >= unitData.GetBTypeComboMaxCount() || isNext)
            return;

		nextCombo = currentCombo + 1;
		isNext = true;
	}

	/// <summary>
	/// The names are full layer paths, as IsName requires. Other values return an empty string that
	/// matches no state.
	/// </summary>
	string GetCurrentComboName(int _combo)
	{
        switch (_combo)
		{
			case 1:
                return "Attack.Attack1_1";
			case 2:
                return "Attack.Attack2_1";
            case 3:
                return "Attack.Attack3_1";
            default:
				return string.Empty;
        }
    }

	/// <summary>
	/// Returns 0 with a warning for values outside 1 to 3, and UpdateCustom uses that 0 to allow an
	/// exit.
	/// </summary>
	int GetCurrentCombo(int combo)
	{
		switch (combo)
		{
            case 1:
                return stateMgr.unit.hashData.stateBAttack01;
			case 2:
                return stateMgr.unit.hashData.stateBAttack02;
            case 3:
                return stateMgr.unit.hashData.stateBAttack03;
				
            default:
				LogMgr.LogWarning(LogEnum.Default, "no hash");
				return 0;
        }
	}

	/// <summary>
	/// Turns first, then sets the animator parameter, adopts the step and checks its cooldown.
	/// isNext is cleared on every call.
	/// </summary>
	void NextCombo()
	{
		if (isNext)
		{
			UpdateAttackDirection();
			animator.SetInteger(hashData.paramBTypeCombo, nextCombo);

			currentCombo = nextCombo;

			stateMgr.unit.CheckComboCoolTime(nextCombo);
		}

        isNext = false;
	}

	/// <summary>
	/// Every step, and any other value, uses the 0.8 normalized time threshold.
	/// </summary>
	float GetAttackTime(int combo)
	{
		switch (combo)
		{
			case 1: return 0.8f;
			case 2: return 0.8f;
			case 3: return 0.8f;
			
			default: return 0.8f;
		}
	}

	float GetAttackAngle(int combo)
	{
		switch (combo)
		{
			case 1: return 360.0f;
			case 2: return 360.0f;
			case 3: return 360.0f;

			default: return 160.0f;
		}
	}

	void UpdateAttackDirection()
	{
		if (!autoDirection)
		{
			UpdateAttackDirectionManual();
			return;
		}

		if (weaponArea == null)
			return;

		// Held movement input keeps the player's chosen facing.
		if (con.MoveInput())
			return;

		// The nearest target is requested first with a 180.0f argument, then without it.
		Transform target = weaponArea.GetShortDistanceTargetTransform(transform, 180.0f);
		if (target == null)
		{
			target = weaponArea.GetShortDistanceTargetTransform(transform);
			if (target == null)
				return;
		}

		Vector3 lookAt = target.position - transform.position;
		// Flattening y restricts the turn to the vertical axis.
		lookAt.y = 0;

		transform.rotation = Quaternion.LookRotation(lookAt, Vector3.up);
	}

	void UpdateAttackDirectionManual()
	{
		if (null == weaponArea)
			return;

		Vector2 direction = stateMgr.unit.GetInputDirection();
		if (direction == Vector2.zero)
			return;

		// Maps input x and y to world x and z.
		transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y), Vector3.up);
	}

	Transform GetBackHoldTarget()
	{
		if (weaponArea == null)
			return null;

		weaponArea.UpdateTargets();

		Transform target = weaponArea.GetShortDistanceTargetTransform(transform);
		if (target == null)
			return null;

		// 0 degrees means this unit is in front of the target and 180 means directly behind it.
		float angle = Vector3.Angle(transform.position - target.position, target.forward);
		float dis = Vector3.Distance(transform.position, target.position);

		if (backHoldAngle <= angle && dis < backHoldAngle)
			return target;

		return null;
	}

	public void AttackEffects(int combo)
	{
		if (false == con.IsBTypeAttack)
			return;

		// Passes the step number on, although the effect is chosen from currentCombo further down.
		AddEffect(combo);
	}

	public void AddEffect(int combo)
	{
		// Repeating the flag check gates callers that reach AddEffect directly.
		if (false == con.IsBTypeAttack)
			return;

		AddEffect(EffectType.SORCERER_BTYPEATTACK_1);
	}

	void AddEffect(EffectType type)
	{
		// GetEffectType picks the effect from currentCombo, so the type argument does not decide
		// what is fetched.
		GameObject obj = EffectManager.instance.Fetch(GetEffectType(), true);
		if (null != obj)
		{
			obj.transform.parent = effectPosT.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Step 1 and unlisted values give ATK007, step 2 gives CHARGE_ATTACK and step 3 gives
	/// BTYPEATTACK_1.
	/// </summary>
	EffectType GetEffectType()
    {
		switch (currentCombo)
		{
			case 1: return EffectType.SORCERER_ATK007;
			case 2: return EffectType.SORCERER_CHARGE_ATTACK;
			case 3: return EffectType.SORCERER_BTYPEATTACK_1;
			default: return EffectType.SORCERER_ATK007;
        }
    }

	void EffectRotation(GameObject obj)
	{
		switch (currentCombo)
		{
			case 1:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(-91.43f, 100.0f, 0.0f));
				break;
			case 2:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
				break;
			case 3:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, -20.0f));
				break;
			case 4:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
				break;
			default:
				break;
		}
	}

	public void PlaySoundFx()
	{
		// Step 3 plays ATTACK_4. Other values outside 1 to 3 stay silent.
		if (1 == currentCombo)
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_1));
		else if (2 == currentCombo)
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_2));
		else if (3 == currentCombo)
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_4));
	}

	public void BTypeAttackEnemys()
	{
		if (null == weaponArea)
			return;

		bool isHit = false;
		// Collects targets using a 360.0f argument to GetTargets.
		GameObject[] targets = weaponArea.GetTargets(360.0f);
		// One Hit_Data is shared by all targets, with combo fixed at 1. obj is overwritten before
		// each send, and SendMessage runs synchronously, so each receiver sees its own object
		// during the call.
		Hit_Data hitData = new Hit_Data(unitData, null, 0);
		hitData.combo = 1;

		for (int i = 0; i < targets.Length; ++i)
		{
			if (targets[i].tag == "Enemy")
			{
				// A monster that is dead or whose CheckAvoid returns true is skipped. Otherwise
				// the message goes to the parent transform, not to the target itself.
				MonsterStateManager mon = targets[i].GetComponentInParent<MonsterStateManager>();
				if (mon != null)
				{
					if (mon.curState == E_MonsterState.DIE)
						continue;

					if (mon.unit.unitData.CheckAvoid())
						continue;

					hitData.obj = targets[i];
					targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					// An Enemy-tagged object without a monster manager is handled as a player
					// character. If none is found, a warning is logged and the object is skipped.
					PC_StateManager pc = targets[i].GetComponentInParent<PC_StateManager>();
					if (pc == null)
					{
						LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name);
						continue;
					}

					if (pc.state == E_PC_State.DIE)
						continue;

					if (pc.unit.unitData.CheckAvoid())
						continue;

					hitData.obj = targets[i];
					targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
				}

				// This line is reached only after a Hit was sent in the Enemy branch.
				isHit = true;
			}
			else if (targets[i].tag.CompareTo("Gadget") == 0)
			{
				// Gadgets receive the hit but leave isHit unset, so hitting only gadgets plays no
				// hit sound.
				hitData.obj = targets[i];
				targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
			}
			else if (targets[i].tag == "Player")
			{
				PC_StateManager pc = targets[i].GetComponentInParent<PC_StateManager>();
				if (pc == null)
				{
					// Logs a warning and sends nothing. Reaching the end of the branch has the
					// same effect as skipping.
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name);
				}
				else
				{
					if (pc.state == E_PC_State.DIE)
						continue;

					if (pc.unit.unitData.CheckAvoid())
						continue;

					hitData.obj = targets[i];
					targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
					isHit = true;
				}
			}
		}

		// Plays one sound from the Hit group per call, however many targets were struck.
		if (isHit)
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
	}
}
