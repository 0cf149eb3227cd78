/*
 * Runs a character's charged combo attack as one state of the player state machine. Activation
 * starts step 1 at once. Each charge-button press queues one further step, and UpdateCustom starts
 * the queued step when the current clip passes that step's timing threshold. When a clip finishes
 * with nothing queued, the state saves the charge cooldown and returns to idle. currentCombo,
 * nextCombo and isNext are shared by BtnAttack, NextCombo and UpdateCustom, and the public effect,
 * sound and hit methods read currentCombo to choose their output. Hits taken during the state
 * apply damage and can switch to DIE.
 */
using UnityEngine;
using System.Collections.Generic;

public class PC_State_BTypeAttack_Macho : PC_AbstractState
{
	/// <summary>
	/// Holds 0 while the state is inactive and 1 to 3 during an attack. It selects the animator
	/// state name, timing threshold, effect, sound and knockback.
	/// </summary>
	private int currentCombo = 0; // 현재 콤보
	private int nextCombo = 0; // 다음 콤보
	/// <summary>
	/// Set by BtnAttack and cleared by NextCombo, so at most one step can be queued at a time.
	/// </summary>
	private bool isNext = false; // 다음 콤보가 가능한지.

	/// <summary>
	/// NextCombo and AddEffect parent spawned effects to this anchor, so it must be found before
	/// any effect spawns.
	/// </summary>
	private Transform effectPosT = null;

	public float backHoldAngle = 130.0f;
	public float backHoldDistance = 5.0f;

	public bool autoDirection = true;
	//--------------------------------------------------------------------------

	void Awake()
	{
		// Without a slash in the name, Transform.Find searches only direct children and returns
		// null when no child matches.
		effectPosT = this.transform.Find("EffectPos");
	}

	public override void ActivateState()
	{
		base.ActivateState();

		// Seeding nextCombo as 1 with isNext set lets NextCombo start step 1 through the same path
		// later steps use, so the character turns and the animator parameter becomes 1.
		currentCombo = 0;
		nextCombo = currentCombo + 1;
		isNext = true;
		NextCombo();

		if (!con.isAutoChar)
		{
			// DeactivateState unsubscribes under the same condition, and the two must stay matched
			// so the handler is not left attached after the state ends.
			UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += BtnAttack;
		}

		if (null != TutorialManager.instance && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
		}
    }

	public override void DeactivateState()
	{
		// Restores normal playback speed before leaving, whatever speed was set during the attack.
		stateMgr.unit.animator.speed = 1.0f;
		base.DeactivateState();

		currentCombo = 0;
		nextCombo = 0;
		// Resetting the combo parameter to 0 keeps the animator from replaying a step on the next
		// entry.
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

		CheckPlayingAniMotion(stateInfo.IsName(GetCurrentComboName(currentCombo)), stateInfo.normalizedTime);

		// Example: step 1 plays with a press queued, and at normalizedTime 0.6 NextCombo switches
		// to step 2. With nothing queued, this branch never fires.
		if (stateInfo.IsName(GetCurrentComboName(currentCombo)) && stateInfo.normalizedTime >= GetAttackTime(currentCombo) && isNext)
		{
			NextCombo();
		}

		else if (stateInfo.IsName(GetCurrentComboName(currentCombo)) || GetCurrentCombo(currentCombo) == 0)
		{
			// Right after a switch, the animator still plays the previous clip, so IsName fails
			// and the step's hash is nonzero, and the state waits until the new clip starts. A
			// combo outside 1 to 3 has hash 0, which lets the state exit when the clip ends.
			if (stateInfo.normalizedTime >= 1.0f)
			{
                con.IsBTypeAttack = false;
				// Saves the cooldown start as the current game time before the switch to idle.
				NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
				stateMgr.SetState(E_PC_State.IDLE);
			}
		}
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);

		// The coroutine starts only while the hit-effect object is inactive, so rapid hits do not
		// stack effects.
		if (!con.m_EffectHitObj.activeSelf)
		{
			StartCoroutine(_Hiteffect());
		}
        

		// The attacker's data computes the damage against this unit using the attacker's critical
		// damage and skill id, and the result is truncated to an int.
		int dmg = (int)hitData.unitData.GetDamage((int)eHitAttribute.DEFFENCE, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
		
		//히트 애니메이션 설정
		animator.SetFloat(hashData.paramDamage, GetDamageState(dmg));

		List<AttibuteDamage> attributeDmg = hitData.unitData.GetRaceDamage(dmg, unitData);
		stateMgr.unit.UIRaceDamage(attributeDmg);

		//체력 감소 처리
		unitData.HitDamage(dmg);

		//데미지 표시
		stateMgr.unit.UpdateUIDamage(dmg);

		//이벤트 체크
		if (!con.isAutoChar)
        {
			// Manual characters always register HIT_ENEMY. Auto characters register HIT_ENEMY_AUTO
			// only on story stages.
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
			// Invoke calls a method named Die on this component by name after 2 seconds.
			Invoke("Die", 2.0f);
			return;
		}
	}

	void BtnAttack(GameObject obj)
	{
		// Ignores presses once the last combo is playing or while a step is already queued, so
		// repeated taps within one swing queue only one step; with a max count of 3, combo 3 is
		// the last one that can queue.
		if (currentCombo >= unitData.GetBTypeComboMaxCount() || isNext)
            return;

		nextCombo = currentCombo + 1;
		isNext = true;
	}

	/// <summary>
	/// Returns full "Layer.State" paths for use with IsName. Any other value returns an empty
	/// string, which matches no state.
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
	/// Any value outside 1 to 3 logs a warning and returns 0, which UpdateCustom treats as
	/// permission to end the state.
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
	/// The order is turn, set the animator parameter, adopt the step, then check the step's
	/// cooldown. isNext is cleared even when nothing was queued.
	/// </summary>
	void NextCombo()
	{
		if (isNext)
		{
			UpdateAttackDirection();
			animator.SetInteger(hashData.paramBTypeCombo, nextCombo);

			currentCombo = nextCombo;

			stateMgr.unit.CheckComboCoolTime(nextCombo);

			if (null != TutorialManager.instance && TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
            }
        }

        isNext = false;
	}

	/// <summary>
	/// These thresholds are normalized clip times after which a queued step may start. Any other
	/// value gives 0.0.
	/// </summary>
	float GetAttackTime(int combo)
	{
		switch (combo)
		{
			case 1: return 0.6f;
			case 2: return 0.7f;
			case 3: return 0.5f;

			default:
				return 0.0f;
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

		// While movement input is held, the character keeps its current facing.
		if (con.MoveInput())
			return;

		// The query runs first with a 180.0f argument and falls back to the call without it.
		Transform target = weaponArea.GetShortDistanceTargetTransform(transform, 180.0f);
		if (target == null)
		{
			target = weaponArea.GetShortDistanceTargetTransform(transform);
			if (target == null)
				return;
		}

		Vector3 lookAt = target.position - transform.position;
		// Zeroing y restricts the turn to the vertical axis.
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

		// Input x and y map to world x and z.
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

		// The angle is 0 when this unit stands in front of the target and 180 when it stands
		// directly behind, so the default 130 selects positions behind the target.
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

		// The argument is ignored and currentCombo chooses the effect. Nothing spawns once
		// IsBTypeAttack has been cleared.
		AddEffect(currentCombo);
	}

	public void AddEffect(int combo)
	{
		// Example with a maximum of 3: steps 1 and 2 spawn PLAYER_ATTACK and step 3 spawns
		// PLAYER_ATTACK_04.
		if (combo >= unitData.GetBTypeComboMaxCount())
		{
			AddEffect(EffectType.PLAYER_ATTACK_04);
			return;
        }

		AddEffect(EffectType.PLAYER_ATTACK);
	}

	void AddEffect(EffectType type)
	{
		GameObject obj = EffectManager.instance.Fetch(type, true);
		if (null != obj)
		{
			// Parenting to the anchor and resetting the local pose places the pooled effect
			// exactly at the anchor.
			obj.transform.parent = effectPosT.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
		}
	}

	void EffectRotation(GameObject obj)
	{
		// Steps without a case leave the rotation unchanged.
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
		// Step 3 plays ATTACK_4. Steps outside 1 to 3 play nothing.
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

		Hit_Data hitData = new Hit_Data(unitData, gameObject, 0);
		hitData.combo = currentCombo;

		// Steps 0 and 1 carry knockback 0, and steps 2 and higher carry knockback 3.
		if (2 > currentCombo)
			hitData.isKnock = 0;
		else
			hitData.isKnock = 3;

		Vector3 rotate_v = ChargeAttackDirection(0.0f, 3.0f);
		// A zero vector from ChargeAttackDirection places the hit one unit ahead, raised 0.05.
		// Otherwise the hit lands on the targeted enemy's position, raised 0.02.
		if (0.0f == rotate_v.x && 0.0f == rotate_v.y && 0.0f == rotate_v.z)
		{
			rotate_v = transform.position + gameObject.transform.forward.normalized;
			rotate_v.y += 0.05f;
		}
		else
		{
			rotate_v = con.targetCon.targetEnemy.transform.position;
			rotate_v.y += 0.02f;
		}
		AddEffectCollider(EffectType.MACHO_BTYPEATTACK_1, hitData, rotate_v, Quaternion.identity, 0.1f, true);
	}
}
