/*
 * Runs a bow character's chained normal attack as a state. Activation picks the nearest target,
 * hides the unit's arrow object and hooks the attack button. Each UpdateCustom compares the
 * animator's current layer-0 state and normalized time with per-step thresholds. A press, or AI
 * play, queues the next step through BtnAttack. NextCombo consumes that queue by spending the
 * action through SpAction and writing the combo parameter. The state returns to IDLE when a clip
 * reaches its end with nothing queued, and DeactivateState undoes what activation changed.
 */
using UnityEngine;

public class PC_State_Attack_Bow : PC_AbstractState
{
	/// <summary>
	/// Step now playing, from 1 up to the max count; 0 means no step has started yet, which
	/// GetCurrentCombo maps to hash 0 and GetAttackTime to a threshold of 0.
	/// </summary>
	int currentCombo;	// only for idle state
	/// <summary>
	/// Step waiting to start; whenever it is set it equals currentCombo + 1.
	/// </summary>
	int nextCombo;
	/// <summary>
	/// True while a step is queued and not yet consumed; ActivateState sets it so the first step
	/// starts without any input.
	/// </summary>
	bool isNext;

	/// <summary>
	/// Aim point picked on activation or by TouchEnemy; when it is null, NormalAttack shoots
	/// straight ahead.
	/// </summary>
	Transform target;
	
	GameObject obj_arrow;
	Transform trs_weapon;
	Transform arrowStartPos;

	public override void UpdateCustom()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

		CheckPlayingAniMotion(stateInfo.fullPathHash == GetCurrentCombo(currentCombo), stateInfo.normalizedTime);
		
		// attack 상태에서 normalizedTime이 공격 시간보다 크고 nextAttack이 들어 왔을 때,
		if ((stateInfo.fullPathHash == GetCurrentCombo(currentCombo) || currentCombo == 0) && stateInfo.normalizedTime >= GetAttackTime(currentCombo) && isNext)
		{
			// Right after activation currentCombo is 0, so GetAttackTime gives 0 and this branch
			// fires on the first update, starting step 1. After that, step 3 for example advances
			// only once its clip passes 0.8 of its length with a press queued.
			NextCombo();

			if(con.ai_con.isPlayAI)
			{
				// Under AI the next step is queued again at once, so the chain continues without
				// button input as far as BtnAttack's checks allow.
				BtnAttack(null);
			}
		}
		else
		// 공격 상태 이 상태에서 normalizedTime이 1 이상 일 때, 기본공격 멈춤
		if (((stateInfo.fullPathHash == GetCurrentCombo(currentCombo) || GetCurrentCombo(currentCombo)==0) && stateInfo.normalizedTime >= 1))
		{
			// Reached when a clip plays to its end with nothing queued. While currentCombo is 0,
			// GetCurrentCombo gives 0, so any layer-0 state at or past its end closes the attack.
			con.IsBTypeAttack = false;
			
			stateMgr.SetState(E_PC_State.IDLE, false);			
		}
		else
		// attack 상태에서 normalizedTime이 1보다 크면,
		if (stateInfo.fullPathHash == GetCurrentCombo(currentCombo) && stateInfo.normalizedTime >= 1)
		{
			con.IsBTypeAttack = false;

			stateMgr.SetState(E_PC_State.IDLE, false);
		}
	}

	public override void ActivateState()
	{
		base.ActivateState();

		// Scales the current speed rather than setting it; DeactivateState puts it back to 1, so
		// the two must stay paired or the scale compounds.
		stateMgr.unit.animator.speed *= unitData.attackSpeed;

		isNext = true;
		currentCombo = 0;
			
		nextCombo = currentCombo + 1;

		// Nearest target over a full 360-degree arc.
		target = weaponArea.GetShortDistanceTargetTransform(transform, 360.0f);
		
		PC_BowController pt = stateMgr.unit as PC_BowController;
		
		obj_arrow = pt.obj_arrow;
		// Stays hidden while the state is active and is shown again in DeactivateState.
		obj_arrow.SetActive(false);
		
		trs_weapon = pt.trs_weapon;
		arrowStartPos = pt.arrowStartPos;

		// DeactivateState removes the handler under the same isAutoChar test.
		if(!con.isAutoChar)
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnAttack;
	}

	public override void DeactivateState()
	{
		base.DeactivateState();

		stateMgr.unit.animator.speed = 1;

		currentCombo = 0;
		isNext = false;

		// Restarts the Idle clip on layer 0 from time 0.
		stateMgr.unit.animator.Play("Idle", 0, 0);

		obj_arrow.SetActive(true);

		if(!con.isAutoChar)
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnAttack;
	}

	void BtnAttack(GameObject btn)
	{
		// Ignores the press once the last allowed step is playing or a step is already queued;
		// with a max count of 3, for example, no press is accepted during step 3.
		if (currentCombo >= unitData.GetNormalAttackMaxCount() || isNext)
			return;

		// Presses in the first half of the current clip are dropped rather than kept for later.
		if (stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.5f)
			return;

		nextCombo = currentCombo + 1;
		isNext = true;
	}

	void NextCombo()
	{
		if (isNext)
		{
			// If SpAction refuses, the queue is cleared and currentCombo stays put, which leaves
			// the end-of-clip branch in UpdateCustom to return to IDLE.
			if (!unitData.SpAction(E_PC_State.ATTACK))
			{
				isNext = false;
				return;
			}

			// Step 1 writes 0 to the combo parameter; later steps write their own number, so step
			// 2 writes 2.
			if(nextCombo == 1)
				animator.SetInteger(hashData.paramCombo, 0);
			else
				animator.SetInteger(hashData.paramCombo, nextCombo);
			
			currentCombo = nextCombo;
		}

		isNext = false;
	}

	void NextBehavior(float normalizedTime)
	{
		if (isNext)
		{
			if (!unitData.SpAction(E_PC_State.ATTACK))
			{
				stateMgr.SetState(E_PC_State.IDLE, false);
				return;
			}

			stateMgr.unit.animator.SetInteger(stateMgr.unit.hashData.paramCombo, nextCombo);
			
			currentCombo = nextCombo;
		}
		else if (normalizedTime >= 1)
		{
			stateMgr.SetState(E_PC_State.IDLE, false);
		}

		isNext = false;
	}

	int GetCurrentCombo(int combo)
	{
		switch (combo)
		{
			case 1: return stateMgr.unit.hashData.stateAttack01;
			case 2: return stateMgr.unit.hashData.stateAttack02;
			case 3: return stateMgr.unit.hashData.stateAttack03;
			case 4: return stateMgr.unit.hashData.stateAttack04;
			case 5: return stateMgr.unit.hashData.stateAttack05;
		}
		// Reached whenever currentCombo is 0, as it is right after activation, so this warning is
		// logged on those updates.
		LogMgr.LogWarning(LogEnum.Default, "no hash");
		return 0;
	}
	
	int GetCurrentHash(int combo)
	{
		switch (combo)
		{
			case 1: return stateMgr.unit.hashData.stateAttack01;
			case 2: return stateMgr.unit.hashData.stateAttack02;
			case 3: return stateMgr.unit.hashData.stateAttack03;
			case 4: return stateMgr.unit.hashData.stateAttack04;
			case 5: return stateMgr.unit.hashData.stateAttack05;
		}
		LogMgr.LogWarning(LogEnum.Default, "no hash");
		return 0;
	}

	/// <summary>
	/// Normalized time a step's clip must reach before a queued step may start. Values outside 1 to
	/// 8, including 0, give 0, so the check passes at once.
	/// </summary>
	float GetAttackTime(int combo)
	{
		switch (combo)
		{
			case 1: return 0.6f;
			case 2: return 0.6f;
			case 3: return 0.8f;
			case 4: return 0.7f;
			case 5: return 0.6f;
			case 6: return 0.6f;
			case 7: return 0.8f;
			case 8: return 0.7f;
		}
		return 0.0f;
	}
	
	/// <summary>
	/// attack
	/// </summary>
	public void NormalAttack()
	{
		// Spawns the projectile at arrowStartPos with the character's rotation, then passes it the
		// attacker and unit data by messages that a receiver may ignore.
		GameObject obj = EffectManager.instance.Fetch(EffectType.PROJECTILE, arrowStartPos.position, transform.rotation);
		if (null != obj)
		{			
			obj.SendMessage("SetAttacker", gameObject, SendMessageOptions.DontRequireReceiver);
			obj.SendMessage("SetPower", unitData, SendMessageOptions.DontRequireReceiver);

			Vector3 pos = Vector3.zero;

			if(null != target)
			{
				pos = target.transform.position;
				// Aims half a unit above the target's pivot.
				pos.y += 0.5f;

				obj.transform.LookAt(pos, transform.up);

				// Setting the point to the character's own height turns the character about its
				// vertical axis only.
				pos.y = transform.position.y;

				transform.LookAt(pos, transform.up);
			}
			else
			{
				// With no target, the arrow aims at a point 10 units ahead, level with
				// arrowStartPos.
				pos = transform.position + transform.forward.normalized * 10.0f;
				pos.y = arrowStartPos.position.y;
				obj.transform.LookAt(pos, transform.up);
			}
		}
	}

	public void NormalAttack04()
	{
		GameObject effect = EffectManager.instance.Fetch(EffectType.PLAYER_ARROW_ATTACK_04, arrowStartPos.position,
			transform.rotation, true);
		if (null != effect)
		{
			// Parenting the effect to the weapon makes it follow the bow.
			effect.transform.parent = trs_weapon;
		}
	}

	/// <summary>
	/// TOUCH
	/// </summary>
	public void TouchEnemy(GameObject target)
	{
		// Replaces the target, then queues an attack through the same checks a button press goes
		// through.
		this.target = target.transform;

		BtnAttack(null);
	}
	
	/// <summary>
	/// SFX
	/// </summary>
	public void SoundAttack(int index)
	{
		switch (index)
		{
			case 0:
			break;
			case 1:
			break;
		}
	}
}
