/*
 * Runs a bow character's chained normal attack by playing named animator states. Activation picks
 * the nearest target and faces it, starts step 1 with Play, hides the unit's arrow object and
 * hooks the attack button. A press queues the next step through BtnEventAttack, and under AI
 * UpdateCustom queues it itself. NextBehavior consumes the queue once the clip reaches 0.9,
 * re-aiming first, or returns to IDLE with a short attack cooldown at the clip's end.
 * AI_UpdateCustom is a hash-based variant that re-queues after each step, and StateHit applies
 * incoming damage, UI events and death.
 */
using UnityEngine;
using System.Collections.Generic;

public class PC_State_Attack_Bow_New : PC_AbstractState
{
	/// <summary>
	/// Backing field for currentCombo; every write through the property is logged.
	/// </summary>
	private int combo;	// only for idle state
	private int currentCombo
	{
		get{ return combo;}
		set
		{
			combo = value;
			LogMgr.Log (LogEnum.Default, "currentCombo : " + combo);
		}
	}
	/// <summary>
	/// Step waiting to start, set to currentCombo + 1 by ActivateState, BtnEventAttack and
	/// NextAttack.
	/// </summary>
	int nextCombo;
	
	bool isNext;
	
	/// <summary>
	/// Chosen by SetTarget on activation. When it is null, NormalAttack always launches an arrow
	/// and UpdateAttackDirection leaves the rotation alone.
	/// </summary>
	Transform target;
	
	GameObject obj_arrow;
	Transform arrowStartPos;
	Transform effectPosT;

	public override void Start ()
	{
		base.Start ();

		// Both child paths must exist under this object: NormalAttack reads
		// arrowStartPos.position, and AddEffect parents its effect to effectPosT.
		arrowStartPos = transform.Find("EffectPos/AttackArrow");
		effectPosT = transform.Find("EffectPos");
	}
	
	public override void UpdateCustom()
	{
		AnimatorStateInfo stateInfo = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
		
		CheckPlayingAniMotion(stateInfo.IsName (GetAttackName ()), stateInfo.normalizedTime); // 절대 지우지마
		
		// attack 상태에서 normalizedTime이 0.9보다 크면,
		if ( stateInfo.IsName(GetAttackName()) && stateInfo.normalizedTime >= 0.9f)
		{			
			// Under AI the next step is queued here, just before NextBehavior consumes it, so the
			// chain needs no button input.
			if(con.ai_con.isPlayAI)
			{
				BtnEventAttack(null);
			}

			// Between 0.9 and 1 with nothing queued, NextBehavior does nothing and the clip simply
			// keeps playing until it reaches 1.
			NextBehavior(stateInfo.normalizedTime);
		}
	}
	
	public override void ActivateState()
	{
		// The target is chosen before turning toward it; SetTarget keeps the previous target when
		// weaponArea is missing.
		SetTarget();

		UpdateAttackDirection();

		if(null != con.ai_con)
		{
			con.ai_con.SetStartState(stateMgr.state);
		}

		// Scales the current speed; DeactivateState resets it to 1, so activation and deactivation
		// must stay paired or the scale compounds.
		stateMgr.unit.animator.speed *= unitData.attackSpeed;
		
		if(con.IsControll_AI)
		{
			currentCombo = 1;
		}
		else
		{
			currentCombo = 1;
		}
		
		// currentCombo must be set before Play, because GetAttackHash reads it; here it gives
		// stateAttack01, played from time 0.
		stateMgr.unit.animator.SetInteger (hashData.paramCombo, currentCombo);
		stateMgr.unit.animator.SetInteger (hashData.paramMainState, (int)stateMgr.state);

		stateMgr.unit.animator.Play(GetAttackHash(), 0, 0);

		nextCombo = currentCombo + 1;

		PC_BowController pt = stateMgr.unit as PC_BowController;

		// For units that are not PC_BowController, obj_arrow keeps its previous value, which
		// DeactivateState null-checks.
		if(null != pt)
		{
			obj_arrow = pt.obj_arrow;
			obj_arrow.SetActive(false);
		}

		if(!con.isAutoChar)
		{
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnEventAttack;
		}
	}
	
	public override void DeactivateState()
	{
		base.DeactivateState();
		
		stateMgr.unit.animator.speed = 1;
		
		currentCombo = 0;
		isNext = false;
		
		if(null != obj_arrow)
		{
			obj_arrow.SetActive(true);
		}
		
		if(!con.isAutoChar)
		{
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnEventAttack;
		}
	}
	
	void BtnEventAttack(GameObject btn)
	{
		// Accepts a press at any point of the clip; the queue is consumed only once UpdateCustom
		// sees 0.9. With a max count of 5 and step 5 playing, the press is ignored.
		if (currentCombo >= unitData.GetNormalAttackMaxCount() || isNext)
			return;
		
		nextCombo = currentCombo + 1;
		isNext = true;
	}
	
	void NextBehavior(float normalizedTime)
	{
		if (isNext)
		{
			// If SpAction refuses, the state switches to IDLE right away instead of waiting for
			// the clip to end.
			if (!unitData.SpAction(E_PC_State.ATTACK))
			{
				stateMgr.SetState(E_PC_State.IDLE, false);
				return;
			}
			
			// Re-aims at the target before each new step.
			UpdateAttackDirection();
			
			stateMgr.unit.animator.SetInteger(stateMgr.unit.hashData.paramCombo, nextCombo);
			
			stateMgr.unit.animator.Play(GetAttackHash(), 0, 0);
			
			currentCombo = nextCombo;
			
			isNext = false;
		}
		else if (normalizedTime >= 1)
		{
			// Reached only at the clip's end with nothing queued; a 0.1 attack cooldown is set
			// before leaving for IDLE.
			con.SetAttackCoolTime(0.1f);
		
			stateMgr.SetState(E_PC_State.IDLE, false);
			
			isNext = false;
		}
	}
	
	public void NormalAttack ()
	{
		bool _is_hard = false;

		//딱딱한 대상 체크
		if(null != target)
		{
			// A target counts as hard when its collision edge is within 0.2 units; see
			// CheckHardByTargets.
			_is_hard = CheckHardByTargets(target);
		}

		if(_is_hard)
		{
			// At that range no arrow is spawned; a Hit message carrying the current step as its
			// combo goes straight to the target.
			Hit_Data _hitdata = new Hit_Data(unitData, null, 0);
			_hitdata.combo = currentCombo;
			_hitdata.obj = target.gameObject;

			// The message goes to the target's parent when it has one, otherwise to the target
			// itself.
			if(target.transform.parent != null)
			{
				target.transform.parent.SendMessage("Hit", _hitdata, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				target.SendMessage("Hit", _hitdata, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// Otherwise an arrow launcher effect is fetched at arrowStartPos, given attacker and
			// power, and told to Fire; a receiver without these methods is skipped silently.
			GameObject obj = EffectManager.instance.Fetch(EffectType.ARCHER_NORMAL_ARROW_LAUNCHER, arrowStartPos.position, transform.rotation, true);
			if ( null != obj )
			{			
				obj.SendMessage("SetAttacker", gameObject, SendMessageOptions.DontRequireReceiver);
				obj.SendMessage("SetPower", unitData, SendMessageOptions.DontRequireReceiver);
				obj.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	//어택 모션명 반환
	private string GetAttackName()
	{
		// Animator state names for steps 1 to 5, matched with IsName in UpdateCustom.
		switch (currentCombo)
		{
			case 1: return "Attack1";
			case 2: return "Attack2";
			case 3: return "Attack3";
			case 4: return "Attack4";
			case 5: return "Attack5";
			default: return string.Empty;
		}
	}
	
	#region Effect function
	public void AttackEffects(int combo)
	{
		// Nothing is added while con.IsBTypeAttack is set, and the effect is chosen from
		// currentCombo.
		if(con.IsBTypeAttack)
			return;
		
		AddEffect(currentCombo);
	}
	
	
	private void AddEffect(int _combo)
	{
		// Only step 5 adds an effect, attached under EffectPos half a unit below its origin so
		// that it moves with the character.
		if(_combo == 5) //샷건
		{
			GameObject effect = EffectManager.instance.Fetch(EffectType.ARCHER_ATK002, true); 
			if( null == effect ) return;
			effect.transform.parent = effectPosT;
			effect.transform.localPosition = new Vector3(0, -0.5f, 0);	
		}
	}
	#endregion
	
	int GetAttackHash()
	{
		// Layer-0 state hash for the current step; 0 outside 1 to 5, which AI_UpdateCustom treats
		// as having no attack state to wait for.
		switch (currentCombo)
		{
		case 1: return stateMgr.unit.hashData.stateAttack01;
		case 2: return stateMgr.unit.hashData.stateAttack02;
		case 3: return stateMgr.unit.hashData.stateAttack03;
		case 4: return stateMgr.unit.hashData.stateAttack04;
		case 5: return stateMgr.unit.hashData.stateAttack05;
		default: return 0;
		}
	}

	public bool CheckHardByTargets(Transform _target)
	{
		//타겟과의 실제 거리
		float _dist = Vector3.Distance(transform.position, _target.position);

		// Monsters are found through the parent chain and measured against bodyCol.radius scaled
		// by x. For example, distance 1.1, radius 0.5 and scale 2 give 1.1 - 1.0 = 0.1, which is
		// within 0.2, so the target is hard.
		MonsterController _monster = _target.GetComponentInParent<MonsterController>();
		if(_monster != null)
		{
			//타겟 몬스터와의 경계 거리 구하기
			float _dist2 = _dist - _monster.bodyCol.radius * _monster.transform.localScale.x;

			//몬스터의 거리가 일정 이하일 경우 참
			if(_dist2 <= 0.2f)
				return true;
		}
		else
		{
			// A player must carry PlayerUnitController2 on the target itself and is measured by
			// its CharacterController radius; any other target returns false.
			PlayerUnitController2 _pc = _target.GetComponent<PlayerUnitController2>();
			if(null != _pc)
			{
				float _dist2 = _dist - _pc.GetComponent<CharacterController>().radius * _pc.transform.localScale.x;
				
				if(_dist2 <= 0.2f)
					return true;
			}
		}

		return false;
	}
	
	#region Touch
	private void SetTarget()
	{
		if(weaponArea == null)
			return;
		target = weaponArea.GetShortDistanceTargetTransform(transform, 360.0f);
	}
	
	//타겟 방향으로 공격방향 고정
	private void UpdateAttackDirection()
	{
		if(target == null)
			return;
		
		MonsterStateManager ms = null;
		// A monster found in the parent chain is faced with no death check; the DIE checks below
		// apply only to the child, self and player lookups.
		ms = target.GetComponentInParent<MonsterStateManager>();
		if(null == ms)
		{
			ms = target.GetComponentInChildren<MonsterStateManager>();
			if(null == ms)
				ms = target.GetComponent<MonsterStateManager>();
			
			// 몬스터가 없고 pc 인 것이면
			if(ms != null)
			{
				if(ms.curState == E_MonsterState.DIE)
					return;
			}
			else
			{
				PC_StateManager pc_ms = null;
				pc_ms = target.GetComponentInParent<PC_StateManager>();
				if(null == pc_ms)
				{
					pc_ms = target.GetComponentInChildren<PC_StateManager>();
					if(null == pc_ms)
						pc_ms = target.GetComponent<PC_StateManager>();
				}
				
				
				// A target that is neither monster nor player leaves the rotation unchanged.
				if(null == pc_ms)
					return;
				else
				{
					if(pc_ms.state == E_PC_State.DIE)
					{
						return;
					}
				}
			}
		}
		
		Vector3 moveDir = target.position - transform.position;
		// Zeroing y keeps the turn horizontal.
		moveDir.y = 0;
		transform.rotation = Quaternion.LookRotation(moveDir, Vector3.up);
	}
	#endregion
	
	#region Enemy Hit
	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);

		if (!con.m_EffectHitObj.activeSelf)
			StartCoroutine(_Hiteffect());
		
		// Damage is worked out from the attacker's unit data against this unit and cut to an int.
		// It also drives the damage animator parameter through GetDamageState.
		int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
		animator.SetFloat(hashData.paramDamage, GetDamageState(damage));
		
		//속성 데미지
		List<AttibuteDamage> raceDamageList = hitData.unitData.GetRaceDamage(damage, unitData);
		stateMgr.unit.UIRaceDamage(raceDamageList);
		
		//피담가능하지 
		unitData.HitDamage(damage);
		
		stateMgr.unit.UpdateUIDamage(damage);

		// Player-controlled units always report the HP change; auto characters report it only on
		// story stages, through a separate event.
		if(!con.isAutoChar)
		{
			//나도 맞았다.
			EventManager.instance.CreateEventRegister (EventManager.Event.InGame, 
			                                           (int)InGameManager.InGameEvent.SetUserInfoHP, 
			                                           EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
		}
		else
		{
			//스토리 맵일때 나도 맞았다.
			if(Main.stageType == E_StageEventType.STORY)
				EventManager.instance.CreateEventRegister (EventManager.Event.InGame, 
				                                           (int)InGameManager.InGameEvent.SetUserInfoHP_Sub, 
				                                           EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
		}
		
		// HP is checked after HitDamage, so this same hit can kill; Die runs 2 seconds after
		// entering DIE.
		if (0 >= unitData.hp)
		{
			stateMgr.SetState(E_PC_State.DIE, false);
			Invoke ("Die", 2.0f);
		}
	}
	#endregion

	public override void AI_UpdateCustom ()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		// attack 상태에서 normalizedTime이 0.9보다 크고 nextAttack이 들어 왔을 때,
		if (stateInfo.fullPathHash == GetAttackHash() && stateInfo.normalizedTime >= 0.9f && isNext)
		{			
			// NextBehavior advances the step and NextAttack queues the following one at once, so
			// the AI chain runs up to the max count. If SpAction failed, isNext is still set and
			// NextAttack returns without queuing.
			NextBehavior(stateInfo.normalizedTime);
			
			NextAttack();
		}
		// 공격 상태 이 상태에서 normalizedTime이 1 이상 일 때, 기본공격 멈춤
		else if (stateInfo.fullPathHash == GetAttackHash() || GetAttackHash()==0)
		{
			// A clip at its end with nothing queued, or no valid step hash, clears IsBTypeAttack
			// and returns to IDLE.
			if(stateInfo.normalizedTime >= 1)
			{
				con.IsBTypeAttack = false;
				
				stateMgr.SetState(E_PC_State.IDLE, false);	
			}
		}
	}

	void NextAttack()
	{
		// Same rules as BtnEventAttack.
		if (currentCombo >= unitData.GetNormalAttackMaxCount() || isNext)
			return;
		
		nextCombo = currentCombo + 1;
		isNext = true;
	}
}
