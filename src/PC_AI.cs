/*
 * Drives an AI-controlled player character each frame by gating on control flags, the character's
 * state and stage conditions. When nothing blocks it, it picks a target and then moves, chases,
 * grabs from behind or attacks through the NavMeshAgent and state manager on unitCon. Start
 * dereferences unitCon, so InitAI (or the unitCon setter) has to run before Start. The
 * _AttackSequence coroutine owns isAttacking_AI, and Update and DecideAttackType make no new
 * decision while it is set. Skills are tried in the order InitAI registered them, each passing a
 * random roll and a cooldown check before it fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;



public class PC_AI : MonoBehaviour
{

	/// <summary>
	/// Set through SetCompulsionMoveTarget; while non-null, Update walks toward it even if isPlayAI
	/// is false. Once it is reached, isArrive stays true and MoveAction returns at once until this
	/// is cleared.
	/// </summary>
	private GameObject compulsion_Movetarget;
	/// <summary>
	/// Current destination: either the compulsion target or StageManager.destMoveTarget as read by
	/// UpdateMoveTarget.
	/// </summary>
	private GameObject targetMove;

	public bool isPlayAI;
	public bool isUseSkill;

	private GameObject nextMoveTarget;
	/// <summary>
	/// True for the whole life of an _AttackSequence coroutine.
	/// </summary>
	private bool isAttacking_AI;
	private bool isEvent;
	private bool isArrive;
	/// <summary>
	/// Set through SetPlayAniMotion; Update does nothing while this is false.
	/// </summary>
	private bool isPlayAniMotion;
	/// <summary>
	/// Only the _Wait coroutine sets and clears this.
	/// </summary>
	private bool isWaiting;

	/// <summary>
	/// The agent's own stopping distance, recorded in InitNevi. MoveAction uses it as the arrival
	/// threshold and restores it after briefly using moveStopDistance.
	/// </summary>
	private float org_stopDistance;
	private float moveStopDistance = 0.2f;

	/// <summary>
	/// Filled by InitAI; DecideAttackType rolls for the skills in this order, so an earlier skill
	/// gets the first chance to fire.
	/// </summary>
	List<E_PC_State> listPossibleSkill = new List<E_PC_State>(); // 사용가능한 스킬 저장
	/// <summary>
	/// States in which the state manager owns the character: Update makes no decision and only sets
	/// the agent's enabled flag from dicEnableNavState.
	/// </summary>
	List<E_PC_State> listIgnoreState = new List<E_PC_State>();
	/// <summary>
	/// States missing from this table read as false in GetNavState. Among the ignored states,
	/// KNOCKOUT is the only one that keeps the agent enabled.
	/// </summary>
	Dictionary<E_PC_State, bool> dicEnableNavState = new Dictionary<E_PC_State, bool>();

	//스킬 발동 확률
	int SkillRate_A = 50;
	/// <summary>
	/// Each rate is compared with Random.Range(0, 100), which yields 0 to 99, and the skill is
	/// skipped when the roll is greater than the rate. With 50, rolls 0 through 50 pass, which is
	/// 51 of 100.
	/// </summary>
	int SkillRate_B = 50;
	int SkillRate_C = 50;


	/// <summary>
	/// Assigned by InitAI; Start, Update and InitNevi dereference it without a null check.
	/// </summary>
	public PlayerUnitController2 unitCon { get; set; }

	/// <summary>
	/// Registration comes first, then InitNevi so org_stopDistance is recorded before any move.
	/// With no stage destination the character starts idle.
	/// </summary>
	private void Start()
	{
		RegisterIgnoreState();
		RegisterEnableNavState();
		InitNevi();
		UpdateMoveTarget();

		if (targetMove == null)
		{
			StayAction();
		}
	}

	/// <summary>
	/// Gate order matters. Manual input beats everything, a compulsion target beats a stopped AI,
	/// and ignored states beat stage rules, which in turn beat waiting and attacking.
	/// </summary>
	private void Update()
	{
		if (unitCon.IsControll_AI == false)
		{
			return;
		}

		if (isPlayAniMotion == false)
		{
			return;
		}

		if (unitCon.isInputAction)
		{
			ActiveNav(false);
			return;
		}

		//강제 이동할 타겟이 있으면 최우선적으로 이동통한다
		if (compulsion_Movetarget != null)
		{
			MoveAction(compulsion_Movetarget);
			return;
		}

		//AI가 비활성화 일 때는 작동시키지 않는다
		if (isPlayAI == false)
		{
			ActiveNav(false);
			return;
		}

		// The character is in a state the AI must not interrupt; only the agent's enabled flag
		// follows the table.
		if (CheckIgnoreState(unitCon.stateMgr.state))
		{
			bool isActive = GetNavState(unitCon.stateMgr.state);
			ActiveNav(isActive);
			return;
		}

		if (compulsion_Movetarget == null &&
			StageManager.instance != null)
		{
			//보스존이면 AI는 보스존으로 이동하여 정지한다
			if (StageManager.instance.isEndArea)
			{
				// In the end area, the normal decision is replaced by walking to endAreaTarget, or
				// by idling if there is none.
				if (StageManager.instance.endAreaTarget != null)
				{
					MoveAction(StageManager.instance.endAreaTarget.gameObject);
				}
				else
				{
					StayAction();
				}
				return;
			}
			if (isArrive)
			{
				// Cleared whenever no compulsion target is set, so a later compulsion target can
				// be walked to again.
				isArrive = false;

			}

			//이벤트 컷 재생 중이어도 AI는 AI는 비활성 상태가 된다
			isEvent = StageManager.instance.isShowEvent;

			if (isEvent)
			{
				StayAction();
				return;
			}
		}

		//타 캐릭터 스왑 대기 중이면 액션을 하지 않는다
		if (isWaiting)
		{
			return;
		}

		//공격 중이면 다른 액션은 실행 하지 않는다
		if (isAttacking_AI)
		{
			return;
		}

		// Reached only when no gate above returned.
		DecideAction();
	}

	void RegisterIgnoreState()
	{
		listIgnoreState.Add(E_PC_State.BTYPEATTACK);
		listIgnoreState.Add(E_PC_State.CHARGE_ATTACK);
		listIgnoreState.Add(E_PC_State.DIE);
		listIgnoreState.Add(E_PC_State.GUARD);
		listIgnoreState.Add(E_PC_State.JUMP);
		listIgnoreState.Add(E_PC_State.ROLL);
		listIgnoreState.Add(E_PC_State.SKILL_A);
		listIgnoreState.Add(E_PC_State.SKILL_B);
		listIgnoreState.Add(E_PC_State.SKILL_C);
		listIgnoreState.Add(E_PC_State.SWAP);
		listIgnoreState.Add(E_PC_State.BACKHOLD);
		listIgnoreState.Add(E_PC_State.START);
		listIgnoreState.Add(E_PC_State.BOX_OPEN);
		listIgnoreState.Add(E_PC_State.ACTIVATE_GADGET);
		listIgnoreState.Add(E_PC_State.FLYWALK);
		listIgnoreState.Add(E_PC_State.TAG_ATTACK);
		listIgnoreState.Add(E_PC_State.TAG_SWAP);
		listIgnoreState.Add(E_PC_State.DEMONFORM_START);
		listIgnoreState.Add(E_PC_State.DEMONFORM_END);
		listIgnoreState.Add(E_PC_State.VICTORY);
		listIgnoreState.Add(E_PC_State.KNOCKDOWN);
		listIgnoreState.Add(E_PC_State.KNOCKOUT);
		listIgnoreState.Add(E_PC_State.KNOCKFLOATAIR);
		listIgnoreState.Add(E_PC_State.PULLED);
		listIgnoreState.Add(E_PC_State.STUN);
		listIgnoreState.Add(E_PC_State.FREEZE);
		listIgnoreState.Add(E_PC_State.CATCHED);
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this must run once per instance; Start calls it
	/// once.
	/// </summary>
	void RegisterEnableNavState()
	{
		dicEnableNavState.Add(E_PC_State.ATTACK, false);
		dicEnableNavState.Add(E_PC_State.DASH, false);
		dicEnableNavState.Add(E_PC_State.BTYPEATTACK, false);
		dicEnableNavState.Add(E_PC_State.CHARGE_ATTACK, false);
		dicEnableNavState.Add(E_PC_State.DIE, false);
		dicEnableNavState.Add(E_PC_State.GUARD, false);
		dicEnableNavState.Add(E_PC_State.JUMP, false);
		dicEnableNavState.Add(E_PC_State.ROLL, false);
		dicEnableNavState.Add(E_PC_State.SKILL_A, false);
		dicEnableNavState.Add(E_PC_State.SKILL_B, false);
		dicEnableNavState.Add(E_PC_State.SKILL_C, false);
		dicEnableNavState.Add(E_PC_State.SWAP, false);
		dicEnableNavState.Add(E_PC_State.BACKHOLD, false);
		dicEnableNavState.Add(E_PC_State.START, false);
		dicEnableNavState.Add(E_PC_State.BOX_OPEN, false);
		dicEnableNavState.Add(E_PC_State.ACTIVATE_GADGET, false);
		dicEnableNavState.Add(E_PC_State.FLYWALK, false);
		dicEnableNavState.Add(E_PC_State.TAG_ATTACK, false);
		dicEnableNavState.Add(E_PC_State.TAG_SWAP, false);
		dicEnableNavState.Add(E_PC_State.DEMONFORM_START, false);
		dicEnableNavState.Add(E_PC_State.DEMONFORM_END, false);
		dicEnableNavState.Add(E_PC_State.VICTORY, false);
		dicEnableNavState.Add(E_PC_State.KNOCKDOWN, false);
		dicEnableNavState.Add(E_PC_State.KNOCKOUT, true);
		dicEnableNavState.Add(E_PC_State.KNOCKFLOATAIR, false);
		dicEnableNavState.Add(E_PC_State.PULLED, false);
		dicEnableNavState.Add(E_PC_State.STUN, false);
		dicEnableNavState.Add(E_PC_State.FREEZE, false);
		dicEnableNavState.Add(E_PC_State.CATCHED, false);
		dicEnableNavState.Add(E_PC_State.HIT, true);
	}

	bool CheckIgnoreState(E_PC_State _state)
	{
		if (listIgnoreState.Contains(_state))
		{
			//AI 무시 state에 있으면 true 반환
			return true;
		}
		//아니면 false 반환
		return false;
	}

	bool GetNavState(E_PC_State _state)
	{
		// An unknown state disables the agent.
		if (dicEnableNavState.ContainsKey(_state) == false)
		{
			return false;
		}
		return dicEnableNavState[_state];
	}

	public void InitAI(PlayerUnitController2 _con, AI_TYPE _aiType = AI_TYPE.SINGLE)
	{
		// Skill keys "0", "1" and "2" map to SKILL_A, SKILL_B and SKILL_C, and other keys are
		// skipped. For keys {"0","2","5"} the list becomes [SKILL_A, SKILL_C]. Missing unitData or
		// statusData leaves the list empty, and a second call appends duplicates.
		unitCon = _con;

		if (unitCon.unitData == null)
		{
			return;
		}
		if (unitCon.unitData.statusData == null)
		{
			return;
		}

		foreach (var item in unitCon.unitData.statusData.originStatus.SelectSkills)
		{
			E_PC_State emumType = E_PC_State.NONE; //스킬 타입
			if (item.Key == "0")
			{
				emumType = E_PC_State.SKILL_A;
			}
			else if (item.Key == "1")
			{
				emumType = E_PC_State.SKILL_B;
			}
			else if (item.Key == "2")
			{
				emumType = E_PC_State.SKILL_C;
			}

			if (emumType == E_PC_State.NONE)
			{
				continue;
			}
			listPossibleSkill.Add(emumType);
		}
	}

	public void PlayAI()
	{
		// Only enables the AI while the controller is in AI mode; StopAI clears it
		// unconditionally.
		if (unitCon.IsControll_AI)
		{
			isPlayAI = true;
		}
	}

	public void StopAI()
	{
		isPlayAI = false;
		ActiveNav(false);
	}

	public void SetCompulsionMoveTarget(GameObject _target)
	{
		compulsion_Movetarget = _target;
	}

	public void SetStartState(E_PC_State _state)
	{

	}

	public void SetEndState(E_PC_State _state)
	{
		// When a MOVE ends under AI control, the agent is switched off so it stops steering the
		// character.
		if (_state == E_PC_State.MOVE)
		{
			if (unitCon.IsControll_AI)
			{
				ActiveNav(false);
			}
		}
	}

	public void SetPlayAniMotion(bool _isPlay)
	{
		isPlayAniMotion = _isPlay;
	}

	void StayAction()
	{
		ActiveNav(false);
		unitCon.stateMgr.SetState(E_PC_State.IDLE);
	}

	void DashAction()
	{
		// Does not restart a dash or cut into an attack.
		if (unitCon.stateMgr.state == E_PC_State.DASH ||
			unitCon.stateMgr.state == E_PC_State.ATTACK)
		{
			return;
		}
		unitCon.stateMgr.SetState(E_PC_State.DASH);
	}

	void ChaseAction()
	{
		// Re-aims at the target's current position each time it is called, so the path follows a
		// moving target.
		if (unitCon.targetCon.targetEnemy == null)
		{
			return;
		}

		ActiveNav(true);

		SetNavDestPos(unitCon.targetCon.targetEnemy.transform.position);
		unitCon.stateMgr.unit.UpdateForwardDirection();
		unitCon.stateMgr.SetState(E_PC_State.MOVE);
	}

	/// <summary>
	/// Without an argument, the stage destination is re-read every call. The arrival test is dis -
	/// 0.2 &lt;= org_stopDistance, so with org_stopDistance 0.5 a distance of 0.7 counts as arrived
	/// and 0.71 keeps walking.
	/// </summary>
	void MoveAction(GameObject _compulsion_target = null)
	{
		if (isArrive)
		{
			return;
		}

		if (_compulsion_target == null)
		{
			//강제 이동 타겟이 정해지지 않은 경우 GameMgr에서 정해진 타겟을 이동
			UpdateMoveTarget();
		}
		else
		{
			targetMove = _compulsion_target;
		}

		if (targetMove == null)
		{
			StayAction();
			return;
		}

		unitCon.nav.stoppingDistance = moveStopDistance;

		float dis = Vector3.Distance(this.gameObject.transform.position, targetMove.transform.position);
		if (dis - 0.2f <= org_stopDistance)
		{
			StayAction();

			// Only a compulsion target latches arrival; the stage destination is re-measured every
			// frame.
			if (_compulsion_target != null)
			{
				isArrive = true;
			}
		}
		else
		{
			ActiveNav(true);

			SetNavDestPos(targetMove.transform.position);
			unitCon.stateMgr.unit.UpdateForwardDirection();

			unitCon.stateMgr.SetState(E_PC_State.MOVE);
		}

		unitCon.nav.stoppingDistance = org_stopDistance;
	}

	void AttackAction()
	{
		// Starts a new sequence only when none is running.
		if (isAttacking_AI == false)
		{
			StartCoroutine(_AttackSequence(unitCon.targetCon.targetEnemy));
		}
	}

	/// <summary>
	/// 스킬 상태에 따라 스킬을 체크한다 체크 된 스킬이 가능한 상태이며 true 반환
	/// </summary>
	bool SkillAction(E_PC_State _skillState)
	{
		// SKILL_A, SKILL_B and SKILL_C map to index 0, 1 and 2, and any other state uses 0. The
		// skill fires only when both the regular and the special skill cooldowns read exactly 0,
		// through the same button handlers as manual input with a null argument.
		int idx = 0;
		if (_skillState == E_PC_State.SKILL_A)
		{
			idx = 0;
		}
		else if (_skillState == E_PC_State.SKILL_B)
		{
			idx = 1;
		}
		else if (_skillState == E_PC_State.SKILL_C)
		{
			idx = 2;
		}
		float remainCoolTime = unitCon.unitData.GetRemainCoolTime(unitCon.unitData.skill_ID[idx].ToString());
		float remainSpecialCoolTime = unitCon.unitData.GetRemainCoolTime(unitCon.unitData.special_skillID[idx].ToString());

		if (remainCoolTime == 0
			&& remainSpecialCoolTime == 0)
		{
			if (_skillState == E_PC_State.SKILL_A)
			{
				unitCon.BtnEventSkill1(null);
			}
			else if (_skillState == E_PC_State.SKILL_B)
			{
				unitCon.BtnEventSkill2(null);
			}
			else if (_skillState == E_PC_State.SKILL_C)
			{
				unitCon.BtnEventSkill3(null);
			}

			return true;
		}
		return false;
	}



	/// <summary>
	/// Play모드 중 업데이트에서 AI 액티브가 true일때 가장 우선적으로 체크하여 캐릭터의 상태를 결정한다
	/// </summary>
	void DecideAction()
	{
		// Picks the nearest living target in the weapon area. An enemy-tagged object without
		// UnitData is swapped for its parent. Once a non-gadget target is chosen, closer gadgets
		// no longer replace it, while a closer gadget may replace an earlier gadget. For an enemy
		// at 3 followed by a gadget at 1, the enemy is kept.
		if (unitCon.weaponArea.lst_target.Count > 0)
		{
			float nearDis = 0;
			float targetDis = 0;
			bool init = false;
			bool isEnemy = false;
			for (int i = 0; i < unitCon.weaponArea.lst_target.Count; i++)
			{
				GameObject target = unitCon.weaponArea.lst_target[i];
				if (target.tag.ToLower().CompareTo("enemy") == 0)
				{
					UnitData unitData = target.GetComponent<UnitData>();
					if (unitData == null)
					{
						if (target.transform.parent != null)
						{
							target = target.transform.parent.gameObject;
						}
						else
						{
							LogMgr.LogWarning(LogEnum.Default, "weaponArea.lst_target err = {0}",
								unitCon.weaponArea.lst_target[i].name);
							continue;
						}

					}
				}

				// A distance of -1 drops the candidate.
				targetDis = unitCon.targetCon.GetBetweenDistance(target);
				if (targetDis == -1)//잠재적 적 문제(보스류)인데 태그를 달리하는 수단을 찾지 못해서 예외처리
				{
					continue;
				}
				if (init == false)
				{
					if (unitCon.targetCon.CheckDieTarget(target) == false)
					{
						unitCon.targetCon.targetEnemy = target;
						nearDis = targetDis;
						init = true;

						// Judged from the list entry's own tag, not from a parent that was swapped
						// in.
						if (unitCon.weaponArea.lst_target[i].tag.ToLower().CompareTo("gadget") != 0)
						{
							isEnemy = true;
						}

					}
					else
					{
						// init stays false, so the next living candidate can still take the first
						// slot.
						unitCon.targetCon.UpdateTargetEnemy();
					}
				}
				else
				{
					if (nearDis > targetDis)
					{
						if (unitCon.targetCon.CheckDieTarget(target) == false)
						{
							if (isEnemy && target.tag.ToLower().CompareTo("gadget") != 0)
							{
								unitCon.targetCon.targetEnemy = target;
								nearDis = targetDis;
							}
							else if (isEnemy == false)
							{
								if (target.tag.ToLower().CompareTo("gadget") != 0)
								{
									isEnemy = true;
								}
								unitCon.targetCon.targetEnemy = target;
								nearDis = targetDis;
							}
						}
						else
						{
							unitCon.targetCon.UpdateTargetEnemy();
						}
					}
				}
			}
		}
		else
		{
			// With nothing in the weapon area, targetCon chooses the target itself.
			unitCon.targetCon.UpdateTargetEnemy();
		}

		//타겟이 null이면 액션 무브
		if (unitCon.targetCon.targetEnemy == null)
		{
			MoveAction();
			return;
		}//에너미 타겟이 있으면 근거리 체크(이동)
		else if (unitCon.weaponArea.lst_target.Count > 0)
		{
			//direction 문제 미리 방향을 바라보고 행동에 들어가기 때문에 공격 상태가 녹는다
			//공격 중이 아니면 방향 강제 전환
			if (unitCon.targetCon.CheckDieTarget(unitCon.targetCon.targetEnemy))
			{
				// A target that has died is replaced by the nearest enemy, which may be null.
				unitCon.targetCon.targetEnemy = unitCon.targetCon.FindNearEnemy();
			}
			if (unitCon.targetCon.targetEnemy == null)
			{
				MoveAction();
				return;
			}
			unitCon.targetCon.UpdateCharacterDirection();

			// A result of -1 leads to a grab or an attack. A result of 0 attacks only for the
			// listed unit ids and chases otherwise, and any other result chases.
			int result = unitCon.targetCon.CheckEnabledAttack(unitCon.targetCon.targetEnemy,
				unitCon.unitData.dashDis_MIN, unitCon.unitData.dashDis_MAX);
			if (result == -1)
			{
				//타겟이 감지 됐으면 돌진해서 공격한다
				//사정거리 이하면 어택
				//타겟이 유효한가 우선 확인한다
				bool enableCatch = false;
				// A grab needs a MonsterStateManager in the target's parents, skill attribute key
				// 10000 and canBackHold. The game option then decides, but backHoldTarget is set
				// even when the option is off.
				MonsterStateManager targetUnitState = unitCon.targetCon.targetEnemy.GetComponentInParent<MonsterStateManager>();
				if (targetUnitState != null)
				{
					if (targetUnitState.unit.unitData.m_SkillAttribute.ContainsKey(10000) &&
							targetUnitState.battleAttribute.canBackHold)
					{
						enableCatch = GameOption.instance.isBattleCatch;
						unitCon.backHoldTarget = unitCon.targetCon.targetEnemy.transform.Find("BodyCollider");
					}
				}
				else
					//비화이트리스트 남은감옥 크리처 여타 등등 예외처리
				{

				}

				if (enableCatch)
				{
					unitCon.stateMgr.SetState(E_PC_State.BACKHOLD);
				}
				else
				{
					bool isEnemyAttack = true;
					if (unitCon.targetCon.targetEnemy != null)
					{
						// A gadget target gets a plain attack, and no skill is used on it.
						if (unitCon.targetCon.targetEnemy.tag == "Gadget")
						{
							isEnemyAttack = false;
						}
					}

					DecideAttackType(isEnemyAttack, SkillRate_A, SkillRate_B, SkillRate_C);
				}


			}
			else if (result == 0)
			{
				if (unitCon.unitData.unitId == 10103001 ||      // 리오
					unitCon.unitData.unitId == 10104001)        // 자이드
				{
					bool isEnemyAttack = true;
					if (unitCon.targetCon.targetEnemy != null)
					{
						if (unitCon.targetCon.targetEnemy.tag == "Gadget")
						{
							isEnemyAttack = false;
						}
					}

					DecideAttackType(isEnemyAttack, SkillRate_A, SkillRate_B, SkillRate_C);
				}
				else
				{
					ChaseAction();
				}

			}
			else
			{
				ChaseAction();
			}
		}//리오나 자이드나 극단적 원거리 캐릭터는 감지 범위에 몬스터가 있으면 일단 원거리 엑션을 재생한다
		else
		{
			// Nothing is in the weapon area, so a wider search runs. The range is checked against
			// targetCon.targetEnemy, and here only the first listed unit id attacks on result 0.
			if (unitCon.targetCon.SearchEnemy() != null)
			{
				int result = unitCon.targetCon.CheckEnabledAttack(unitCon.targetCon.targetEnemy,
					unitCon.unitData.dashDis_MIN, unitCon.unitData.dashDis_MAX);

				if (result == 0)
				{
					if (unitCon.unitData.unitId == 10103001)
					{
						bool isEnemyAttack = true;
						if (unitCon.targetCon.targetEnemy != null)
						{
							if (unitCon.targetCon.targetEnemy.tag == "Gadget")
							{
								isEnemyAttack = false;
							}
						}

						DecideAttackType(isEnemyAttack, SkillRate_A, SkillRate_B, SkillRate_C);
					}
					else
					{
						ChaseAction();
					}
				}
				else
				{
					ChaseAction();
				}
			}
			else
			{
				MoveAction();
			}
		}
	}

	/// <summary>
	/// 어택 타입을 결정한다
	/// </summary>
	/// <param name="_isActiveSkill">유저블한 스킬이 있는가</param>
	void DecideAttackType(bool _isActiveSkill, int skillA_Rate, int skillB_Rate, int skillC_Rate)
	{
		//공격중이라면 다른 액션은 하지 않는다
		if (isAttacking_AI)
		{
			return;
		}

		// Each registered skill gets its own roll. The first one that passes both its roll and its
		// cooldowns is used and ends the method, and a normal attack follows only if none fired.
		// With rate 50, a roll of 37 tries the skill and a roll of 80 skips it.
		bool isActiveSkillState = false; //스킬 상태가 있는지 체크하는 변수
		int randomVal = 0; //스킬 확률을 체크하기 위한 변수 
		int skillRate = 0; //스킬 확률을 대입할 변수

		//유저블한 스킬이 없을 때
		if (!isUseSkill || !_isActiveSkill)
		{
			// Skills are off through isUseSkill, or the target is a gadget.
			AttackAction();
			return;
		}

		//현재 캐릭터 스킬 체크
		for (int i = 0; i < listPossibleSkill.Count; i++)
		{
			//0~100까지 랜덤한 값 대입
			randomVal = Random.Range(0, 100);

			if (listPossibleSkill[i] == E_PC_State.SKILL_A)
			{
				skillRate = skillA_Rate;
			}
			else if (listPossibleSkill[i] == E_PC_State.SKILL_B)
			{
				skillRate = skillB_Rate;
			}
			else if (listPossibleSkill[i] == E_PC_State.SKILL_C)
			{
				skillRate = skillC_Rate;
			}
			if (randomVal > skillRate)
			{
				continue;
			}

			isActiveSkillState = SkillAction(listPossibleSkill[i]); //스킬 체크
			if (isActiveSkillState)
			{
				break;
			}
		}

		//발동 가능한 스킬이 있으면 종료
		if (isActiveSkillState)
		{
			return;
		}
		AttackAction(); //어택 액션 실행
	}

	/// <summary>
	/// Switches the agent off, sets ATTACK once, then rechecks every 0.2 s. The loop ends on manual
	/// input, a target change (followed by 0.2 s of IDLE), a null target, a state other than
	/// ATTACK, or cnt reaching 4. That makes five passes, roughly 0.8 s, after which isAttacking_AI
	/// is cleared.
	/// </summary>
	IEnumerator _AttackSequence(GameObject _target)
	{
		unitCon.nav.enabled = false;
		int cnt = 0;
		GameObject firstTarget = _target;
		isAttacking_AI = true;
		WaitForSeconds delay = new WaitForSeconds(0.2f);

		while (unitCon.targetCon.targetEnemy != null)
		{
			if (unitCon.isInputAction)
			{
				break;
			}

			if (firstTarget != unitCon.targetCon.targetEnemy)
			{
				StartCoroutine(_WaitEvent(0.2f, E_PC_State.IDLE));
				break;
			}

			if (cnt == 0)
			{
				unitCon.stateMgr.SetState(E_PC_State.ATTACK);
			}
			else
			{

				if (unitCon.stateMgr.state != E_PC_State.ATTACK)
				{
					break;
				}
				unitCon.targetCon.UpdateCharacterDirection();
			}
			if (cnt >= 4)
			{
				//공격 콤보 제한은 4번 총 5연속 어택
				break;
			}

			cnt++;
			yield return delay;
		}

		isAttacking_AI = false;
	}

	/// <summary>
	/// Public, and also called from ActiveNav to recover an agent reference that went null.
	/// Movement speeds are copied from unitData on each call.
	/// </summary>
	public void InitNevi()
	{
		if (unitCon.nav == null)
		{
			unitCon.nav = GetComponent<NavMeshAgent>();
		}
		if (unitCon.nav != null)
		{
			unitCon.nav.speed = unitCon.unitData.walkSpeed;
			unitCon.nav.acceleration = unitCon.unitData.walkAccel;
			unitCon.nav.angularSpeed = unitCon.unitData.rotationSpeed;
		}

		org_stopDistance = unitCon.nav.stoppingDistance;
	}

	void UpdateMoveTarget()
	{
		// With no stage manager or destination, targetMove becomes null, which MoveAction turns
		// into idling.
		if (StageManager.instance == null)
		{
			targetMove = null;
			return;
		}
		if (StageManager.instance.destMoveTarget != null)
		{
			targetMove = StageManager.instance.destMoveTarget.gameObject;
		}
		else
		{
			targetMove = null;
		}

	}

	IEnumerator _Wait(float _waitTime)
	{
		isWaiting = true;
		yield return new WaitForSeconds(_waitTime);
		isWaiting = false;
	}

	IEnumerator _WaitEvent(float _waitTime, E_PC_State _state = E_PC_State.NONE)
	{
		// A negative wait time leaves isEvent set after the coroutine ends.
		isEvent = true;

		if (_state != E_PC_State.NONE)
		{
			unitCon.stateMgr.SetState(_state);
		}

		yield return new WaitForSeconds(_waitTime);
		if (_waitTime >= 0)
		{
			isEvent = false;
		}
	}

	/// <summary>
	/// Stop is only called on an enabled agent placed on a NavMesh, which NavMeshAgent requires.
	/// The agent is disabled afterwards either way.
	/// </summary>
	void ActiveNav(bool isActive)
	{
		if (unitCon.nav == null)
		{
			//비활성화된 AI에서 Nav 꺼내오기
			//기존 AI기능 비활성화 시 Nav컴포넌트가 빠지는 현상 확인.
			InitNevi();
		}

		if (isActive)
		{
			unitCon.nav.enabled = true;
		}
		else
		{
			//비활성화 전 Nav 비활성화 위치로 캐릭터 강제 이동 방지.2020.04.13
			if (unitCon.nav.enabled)
			{
				if (unitCon.nav.isOnNavMesh)
				{
					unitCon.nav.Stop();
				}
			}

			unitCon.nav.enabled = false;
		}
	}

	void SetNavDestPos(Vector3 _pos)
	{
		// The agent is enabled briefly because SetDestination needs an active agent on a NavMesh.
		// The previous enabled flag is then restored.
		bool enabled = unitCon.nav.enabled;
		unitCon.nav.enabled = true;

		if (unitCon.nav.isOnNavMesh)
		{
			unitCon.nav.SetDestination(_pos);
		}

		unitCon.nav.enabled = enabled;
	}

	private void OnDrawGizmos()
	{
	}
}
