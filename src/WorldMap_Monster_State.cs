using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 몬스터 State 관리 스크립트
/// </summary>
public class WorldMap_Monster_State : MonoBehaviour
{
	#region "[ Definitions ]"
	/// <summary>
	/// 몬스터 State 이벤트 함수 선언
	/// </summary>
	/// <param name="_state"></param>
	public delegate void MonsterState(WorldMap_MonsterState _state);
	#endregion "[ Definitions ]"

	private float moveSpeedNav = 1.5f; 
	private float moveSpeedExtra = 0.07f;
	private Vector3 moveDestination = Vector3.zero;

	/// <summary>
	/// 몬스터 Controller
	/// </summary>
	public WorldMap_Monster_Controller controller = null;
	/// <summary>
	/// 유닛 데이터
	/// </summary>
	public WorldMap_UnitData unitData = null;
	/// <summary>
	/// 몬스터 Animator
	/// </summary>
	private Animator animator
	{
		get { return controller.animator; }
	}
	/// <summary>
	/// 몬스터 Hash 데이터
	/// </summary>
	private MonsterHashData hashData
	{
		get { return controller.hashData; }
	}
	/// <summary>
	/// 몬스터 컨트롤러Rigidbody
	/// </summary>
	private Rigidbody rigidBody
	{
		get { return controller._rigidbody; }
	}

	/// <summary>
	/// 몬스터 컨트롤러 NavMeshAgent
	/// </summary>
	private UnityEngine.AI.NavMeshAgent navMeshAgent
	{
		get { return controller.navMeshAgent; }
	}

	/// <summary>
	/// 몬스터 컨트롤러Skinned Mesh Renderer
	/// </summary>
	private SkinnedMeshRenderer skinnedRenderer
	{
		get { return controller.skinnedRender; }
	}

	/// <summary>
	/// 캐릭터 전투 속성
	/// </summary>
	public BattleAttribute battleAttribute = null;
	/// <summary>
	/// 기본 이펙트 표출 위치
	/// </summary>
	public Transform effectT = null; 
	/// <summary>
	/// 기본 이펙트 표출 위치(앞)
	/// </summary>
	public Transform preEffectT = null; 
	/// <summary>
	/// 기본 이펙트 표출 위치(뒤)
	/// </summary>
	public Transform afterEffectT = null; 
	/// <summary>
	/// 스킬 이펙트 표출 위치
	/// </summary>
	public Transform skillEffectT = null; 

	/// <summary>
	/// 현재 상태
	/// </summary>
	public E_MonsterState curState = E_MonsterState.IDLE;
	/// <summary>
	/// 이전 상태
	/// </summary>
	public E_MonsterState preState = E_MonsterState.IDLE;

	#region "[ State Data ]"
	/// <summary>
	/// Activate 상태 딕셔너리
	/// </summary>
	public Dictionary<E_MonsterState, MonsterState> dic_Active = new Dictionary<E_MonsterState, MonsterState>(new StatesComparer());
	/// <summary>
	/// Update 상태 딕셔너리
	/// </summary>
	public Dictionary<E_MonsterState, VoidVoidDelegate> dic_Update = new Dictionary<E_MonsterState, VoidVoidDelegate>(new StatesComparer());
	/// <summary>
	/// Deactivate 상태 딕셔너리
	/// </summary>
	public Dictionary<E_MonsterState, MonsterState> dic_Deactive = new Dictionary<E_MonsterState, MonsterState>(new StatesComparer());
	/// <summary>
	/// UpdateInfo 상태 딕셔너리
	/// </summary>
	public Dictionary<E_MonsterState, MonsterState> dic_UpdateStateInfo = new Dictionary<E_MonsterState, MonsterState>(new StatesComparer());

	private int aniState = 0;
	private string aniName = string.Empty;
	// Animation State Speed
	private float animSpeed = 1f;
	private Vector3 currentPos = Vector3.zero;
	private Vector3 destination = Vector3.zero;

	// 이동 형태 (0: 기본, 1: 20미터 이상일때 뛰기, 2:20미터 이상일때 달리기, 3:주변 이동)
	private int moveType = 0;

	// 사망 처리 ( 셰이더 Dissolve 적용 )
	private float dieShaderTime = 0f;
	private bool shaderOff = false;
	/// <summary>
	/// 죽음 처리 타입 ( false : 일반형, true : 드러눕기 )
	/// </summary>
	public bool dieType = false;

	private float skillMoveRate = 0f;
	private bool isMoveStart = false;
	private bool skillToDie = false;

	private bool scaleUp = false;
	private float scaleFacter = 0f;
	private float colorFactor = 0f;
	#endregion "[ State Data ]"

	#region "[ Knock Down ]"
	private int knockDownState = 0;
	#endregion "[ Knock Down ]"

	#region "[ Throw ]"
	/// <summary>
	/// 시작 위치
	/// </summary>
	public Vector3 startPos = Vector3.zero;
	#endregion "[ Throw ]"

	#region "[ Holding ]"
	/// <summary>
	/// 돌진 모션 멈춤 여부
	/// </summary>
	private bool delayMove = false;
	#endregion "[ Holding ]"

	/// <summary>
	/// Enable Process
	/// </summary>
	private void OnEnable()
	{
		StartCoroutine("_Update");
	}

	/// <summary>
	/// 비활성화
	/// </summary>
	private void OnDisable()
	{
		StopCoroutine("_Update");
	}

	/// <summary>
	/// State Update Process
	/// </summary>
	/// <returns></returns>
	private IEnumerator _Update()
	{
		bool checkState = false;
		while(true)
		{
			// States with no Update handler are skipped silently, so a state registered only in
			// dic_Active stays put until something external calls ChangeState.
			checkState = dic_Update.ContainsKey(curState);
			if (checkState == true)
			{
				dic_Update[curState].Invoke();
			}
			yield return null;
		}
	}

	#region "[ Change State ]"
	/// <summary>
	/// State 변경
	/// </summary>
	/// <param name="_state">상태</param>
	public void ChangeState(WorldMap_MonsterState _state)
	{
		// Unregistered target states are ignored without a warning. STATE_BEGIN is rejected even
		// if it were registered.
		if (dic_Active.ContainsKey(_state.nextState) == false){ return; }
		if (_state.nextState == E_MonsterState.STATE_BEGIN){ return; }

		// Re-entering the current state does not run Deactive/Active; it routes to the UpdateInfo
		// table instead. Only IDLE, CHASE and BATTLE_ATTACK have UpdateInfo handlers, and other
		// states log a warning there.
		if (_state.nextState == curState)
		{
			UpdateMonsterState(_state);
		}
		else
		{
			// Deactive runs before Active so that the old state's cleanup cannot undo settings the
			// new state just made. For example, DeactiveState_Move sets isKinematic true, and
			// ActiveState_Idle may then set it back to false.
			preState = curState;

			// dic_Deactive is indexed directly, so curState must have a Deactive handler or this
			// throws KeyNotFoundException. Every key in dic_Active also has one here.
			dic_Deactive[curState].Invoke(_state);
			dic_Active[_state.nextState].Invoke(_state);

			// curState changes only after both handlers return. Inside an Active handler, curState
			// still names the old state, and a nested ChangeState call would be overwritten by
			// this assignment.
			preState = curState;
			curState = _state.nextState;
		}
	}

	/// <summary>
	/// State 변경
	/// </summary>
	/// <param name="_state">상태</param>
	public void ChangeState(E_MonsterState _nextState)
	{
		// Unlike the overload that takes WorldMap_MonsterState, a same-state request here is
		// dropped entirely, and Active handlers receive null. Handlers that read _state without a
		// null check (ActiveState_Move, ActiveState_Pulled) throw if entered this way.
		if (_nextState == curState){ return; }
		if (_nextState == E_MonsterState.STATE_BEGIN){ return; }
		if (dic_Active.ContainsKey(_nextState) == false){ return; }

		preState = curState;

		dic_Deactive[curState].Invoke(null);
		dic_Active[_nextState].Invoke(null);

		preState = curState;
		curState = _nextState;
	}

    /// <summary>
    /// 스테이트 강제 변경
    /// </summary>
    /// <param name="_nextState"></param>
    public void ChangeStateForce(E_MonsterState _nextState)
    {
        // Bypasses the same-state and registration checks, so this re-runs Deactive/Active even
        // when _nextState == curState. An unregistered _nextState throws at the dictionary lookup.
        if (gameObject.activeSelf == false) { return; }
        if (_nextState == E_MonsterState.STATE_BEGIN) { return; }

        dic_Deactive[curState].Invoke(null);
        dic_Active[_nextState].Invoke(null);

        preState = curState;
        curState = _nextState;
    }

	/// <summary>
	/// 현재 상태 정보 갱신
	/// </summary>
	/// <param name="_state">상태</param>
	public void UpdateMonsterState(WorldMap_MonsterState _state)
	{
		// Reached when a WorldMap_MonsterState names the current state. States outside IDLE, CHASE
		// and BATTLE_ATTACK end here with only a warning.
		if (dic_UpdateStateInfo.ContainsKey(curState) == false)
		{
			Debug.LogWarning("Not Found State." + curState + "Next State = " + _state.nextState);
			return;
		}

		dic_UpdateStateInfo[curState].Invoke(_state);
	}
	#endregion "[ Change State ]"

	#region "[ Register And Initialize ]"
	/// <summary>
	/// State 초기화
	/// </summary>
	public void Initialize()
   	{
		controller = GetComponent<WorldMap_Monster_Controller>();
		battleAttribute = GetComponent<BattleAttribute>();
		unitData = GetComponent<WorldMap_UnitData>();

		// transform.Find returns null if the child path is missing. AttackEffect, PreEffect and
		// AfterEffect dereference these fields without checks.
		effectT = transform.Find("EffectPos/AttackEffect");
		preEffectT = transform.Find("EffectPos/AttackPreEffect");
		afterEffectT = transform.Find("EffectPos/AttackAfterEffect");

		skillEffectT = transform.Find("SkillEffectParent");

		// curState is reset without running any Deactive handler, so whatever the previous state
		// set (navMeshAgent, kinematic flag, dissolve keyword) carries over.
		curState = E_MonsterState.IDLE;

		RegisterActivate();
		RegisterUpdate();
		RegisterUpdateInfo();
		RegisterDeactive();
	}

	/// <summary>
	/// Activate 상태 등록
	/// </summary>
	public void RegisterActivate()
   	{
        // Each Register method returns early once filled, so Initialize can be called again on a
        // reused object without duplicate-key exceptions from Add.
        if (dic_Active.Count > 0) { return; }

        dic_Active.Add(E_MonsterState.IDLE, new MonsterState(ActiveState_Idle));
		dic_Active.Add(E_MonsterState.CHASE, new MonsterState(ActiveState_Move));
		dic_Active.Add(E_MonsterState.HIT, new MonsterState(ActiveState_Hit));
		dic_Active.Add(E_MonsterState.DIE, new MonsterState(ActiveState_Die));
		dic_Active.Add(E_MonsterState.HIT_NOMOTION, new MonsterState(ActiveState_HitNoMotion));

		dic_Active.Add(E_MonsterState.BATTLE_ATTACK, new MonsterState(ActiveState_Attack));
		dic_Active.Add(E_MonsterState.BATTLE_LONG_SKILL, new MonsterState(ActiveState_Skill));
		dic_Active.Add(E_MonsterState.BATTLE_SHORT_SKILL, new MonsterState(ActiveState_Skill));
		dic_Active.Add(E_MonsterState.STUN, new MonsterState(ActiveState_Stun));
		dic_Active.Add(E_MonsterState.KNOCKDOWN, new MonsterState(ActiveState_KnockDown));
		dic_Active.Add(E_MonsterState.KNOCKFLOATAIR, new MonsterState(ActiveState_KnockFloatair));
		dic_Active.Add(E_MonsterState.KNOCKOUT, new MonsterState(ActiveState_KnockOut));
		dic_Active.Add(E_MonsterState.BACKHOLD, new MonsterState(ActiveState_Grab));
		dic_Active.Add(E_MonsterState.PULLED, new MonsterState(ActiveState_Pulled));
		dic_Active.Add(E_MonsterState.HOLD_START, new MonsterState(ActiveState_HoldStart));
		dic_Active.Add(E_MonsterState.HOLD, new MonsterState(ActiveState_Hold));
		dic_Active.Add(E_MonsterState.HOLD_END, new MonsterState(ActiveState_HoldEnd));
		dic_Active.Add(E_MonsterState.EXPANSION_SKILL_1, new MonsterState(ActiveState_ExpansionSkill));
		dic_Active.Add(E_MonsterState.EXPANSION_SKILL_2, new MonsterState(ActiveState_ExpansionSkill));
		dic_Active.Add(E_MonsterState.EXPANSION_SKILL_3, new MonsterState(ActiveState_ExpansionSkill));
		dic_Active.Add(E_MonsterState.ANGRY, new MonsterState(ActiveState_Angry));
		dic_Active.Add(E_MonsterState.APPEAR, new MonsterState(ActiveState_Appear));
		dic_Active.Add(E_MonsterState.GROGGY, new MonsterState(ActiveState_Groggy));
		dic_Active.Add(E_MonsterState.FREEZE, new MonsterState(ActiveState_Freeze));
	}
	#region "[ Active Funcion List ]"
	/// <summary>
	/// IDLE 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Idle(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.IDLE);

		// All position axes are frozen while idle, so turning off isKinematic only lets physics
		// resolve contacts; the body cannot drift.
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		// isKinematic is released only when controller.noMove is 0, so monsters flagged noMove
		// stay kinematic.
		if (controller.noMove == 0)
		{
			rigidBody.isKinematic = false;
		}
	}

	/// <summary>
	/// Move 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Move(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.WALK);
		animSpeed = controller.animSpeed_walk;

		// Agent speed is the controller's walk speed plus a small constant, e.g. 1.43 + 0.07 =
		// 1.5.
		moveSpeedNav = controller.m_WalkSpeed + moveSpeedExtra;

		navMeshAgent.enabled = true;
		navMeshAgent.speed = moveSpeedNav;
		navMeshAgent.acceleration = 20.0f;
		
		moveDestination = _state.destnation;
		moveType = _state.moveType;
		// moveType 6 doubles both agent speed and animation speed and flags the controller as
		// returning. DeactiveState_Move clears that flag.
		if (moveType == 6)
		{
			navMeshAgent.speed = (moveSpeedNav * 2.0f);
			animator.speed = 2.0f;

			controller.SetReturnMove(true);
		}
		else
		{
			animator.speed = animSpeed;
		}
		
		// At y >= 50 no destination is set; Update_Move snaps a y of exactly 50 onto the tile
		// height first, and UpdateStateInfo_Move applies the same rule.
		if (transform.position.y < 50.0f)
		{
			navMeshAgent.SetDestination(moveDestination);
		}
	}

	/// <summary>
	/// Hit 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Hit(WorldMap_MonsterState _state)
	{
		if (_state != null){ SetPositionData(_state); }

		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.HIT);
		animator.Play(hashData.stateHit, 0, 0f);

		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		if (controller.noMove == 0)
		{
			rigidBody.isKinematic = false;
		}
	}

	/// <summary>
	/// Die 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Die(WorldMap_MonsterState _state)
	{
		// The dissolve starts at 0.4 rather than 0, so the body is partly burned when the die
		// animation begins. Update_Die then raises the value every frame.
		dieShaderTime = 0.4f;
		if (skinnedRenderer != null)
		{
			skinnedRenderer.materials[0].EnableKeyword("USE_BURN_DISSOLVE");
			skinnedRenderer.materials[0].SetFloat("_DestroyValue", 0);
		}

		shaderOff = false;
		dieType = false;
		unitData.SetHP(0);

		aniState = 0;
		// Random.Range(int, int) excludes the upper bound, so random is 0..99. Without a bleed or
		// poison DoT, the lie-down death (DOWN_DIE, dieType true) has a 30% chance.
		int random = UnityEngine.Random.Range(0, 100);
		if (controller.buffState.CheckBuff(StateAttribute.BLEEDING) == true || controller.buffState.CheckBuff(StateAttribute.POISON_DOT) == true || random >= 30)
		{
			aniState = (int)e_MonsterMainMotion.DIE;
		}
		else
		{
			aniState = (int)e_MonsterMainMotion.DOWN_DIE;
			dieType = true;
		}

		animator.SetInteger(hashData.paramMainState, aniState);

		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		controller.Die(dieType);
	}

	/// <summary>
	/// HitNoMotion 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_HitNoMotion(WorldMap_MonsterState _state)
	{

	}

	/// <summary>
	/// Attack 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Attack(WorldMap_MonsterState _state)
	{		
		if (_state != null)
		{
			SetPositionData(_state);
			TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_state.skillID);
			// If the skill row is missing, the method returns before the animation and physics
			// setup below, so the monster keeps the previous state's animation.
			if (data == null){ return; }

			// The animator state value is the ATTACK base plus the range type, so the enum values
			// must sit next to each other in range order.
			aniState = (int)e_MonsterMainMotion.ATTACK + data.rangeType;
			aniName = (data.rangeType == (int)e_MonsterAttackRange.SHORT_RANGE ? "Short_Attack" : "Long_Attack");
		}
		// With a null _state, aniState and aniName keep the values from the last attack or skill.
		animSpeed = controller.animSpeed_attack;

		animator.SetInteger(hashData.paramMainState, aniState);
		animator.Play(aniName, 0, 0f);
		animator.speed = animSpeed;

		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		if (controller.noMove == 0)
		{
			rigidBody.isKinematic = false;
		}
	}

	/// <summary>
	/// Skill 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Skill(WorldMap_MonsterState _state)
	{
		// Short-range skill is the default when _state is null or the skill row lookup fails.
		aniState = (int)e_MonsterMainMotion.SHORT_SKILL + (int)e_MonsterAttackRange.SHORT_RANGE;
		aniName = "Short_Skill";

		if (_state != null)
		{
			SetPositionData(_state);

			TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_state.skillID);
			if (data == null){ return; }

			// Skill reference 10133 always uses the long-range skill animation, whatever its
			// rangeType.
			if (data.reference_id == 10133) // 단단한 껍질 개미의 원거리 스킬.
			{
				aniState = (int)e_MonsterMainMotion.LONG_SKILL + (int)e_MonsterAttackRange.LONG_RANGE;
				aniName = "Long_Skill";
			}
			else
			{
				aniState = (int)e_MonsterMainMotion.SHORT_SKILL + data.rangeType;
				aniName = (data.rangeType == (int)e_MonsterAttackRange.SHORT_RANGE ? "Short_Skill" : "Long_Skill");
			}
		}

		// A skillMoveRate of 1 marks "movement not started". Update_Skill replaces it with the
		// normalized time at which isSkillMove first becomes true.
		skillMoveRate = 1f;
		isMoveStart = controller.isSkillMove;
		animator.SetInteger(hashData.paramMainState, aniState);
		animator.Play(aniName, 0, 0f);


		// With hp already at 0 and SkillToDie() true, the skill plays through and Update_Skill
		// then moves to DIE while the body swells and tints.
		skillToDie = false;
		if (controller.SkillToDie() == true && unitData.hp <= 0)
		{
			skillToDie = true;
			scaleUp = true;
		}
	}

	/// <summary>
	/// Stun 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Stun(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.STUN);
		animator.Play(hashData.stateStun, 0, 0f);
	}

	/// <summary>
	/// Knock Down 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_KnockDown(WorldMap_MonsterState _state)
	{
		knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKDOWN_START;
		animator.Play(hashData.stateKnockDownStart, 0, 0f);

		// Knockdown overrides stun: an active stun buff is removed so it cannot fight the
		// knockdown animation.
		if (controller.buffState.CheckBuff(StateAttribute.STUN))
		{
			controller.buffState.ReleaseBuffForce(StateAttribute.STUN);
		}

		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		if (controller.noMove == 0)
		{
			rigidBody.isKinematic = false;
		}
	}

	/// <summary>
	/// Knock Floatair 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_KnockFloatair(WorldMap_MonsterState _state)
	{
		animator.Play(hashData.stateKnockFloatairStart, 0, 0f);

		if (controller.buffState.CheckBuff(StateAttribute.STUN))
		{
			controller.buffState.ReleaseBuffForce(StateAttribute.STUN);
		}

		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		if (controller.noMove == 0)
		{
			rigidBody.isKinematic = false;
		}
	}

	/// <summary>
	/// Knock Out 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_KnockOut(WorldMap_MonsterState _state)
	{
		knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKOUT_START;
		animator.SetInteger(hashData.paramMainState, 0);
		animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		animator.Play(hashData.stateKnockOutStart, 0, 0f);

		// startPos is the origin for the knock-out slide driven by
		// controller.KnockBackOut_LerpAnimTime, and DeactiveState_KnockOut clears it.
		startPos = transform.position;
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		if (controller.noMove == 0)
		{
			rigidBody.isKinematic = false;
		}
		navMeshAgent.enabled = true;

		if (controller.buffState.CheckBuff(StateAttribute.STUN))
		{
			controller.buffState.ReleaseBuffForce(StateAttribute.STUN);
		}
	}

	/// <summary>
	/// BACK HOLD 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Grab(WorldMap_MonsterState _state)
	{
		// Being grabbed ends any stun immediately.
		controller.buffState.EndBuff(StateAttribute.STUN, 0);

		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.BACKHOLD);
		animator.Play("Catch", 0, 0f);
		Transform back = null;
		transform.LookAt(back);

		rigidBody.isKinematic = false;
		// Position X/Z are left free while grabbed, unlike other states, so the throw can move the
		// body on the ground plane.
		rigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ |
										  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY;

		// Body and check colliders are turned off during the throw. Every exit path in Update_Grab
		// and DeactiveState_Grab turns them back on.
		transform.Find("BodyCollider").gameObject.SetActive(false);
		transform.Find("CheckCollider").gameObject.SetActive(false);

		// startPos is the origin for controller.KnockBack while thrown.
		startPos = transform.position;

		controller.throwHitArea.gameObject.SetActive(true);
		controller.throwHitArea.TargetClear();
	}

	/// <summary>
	/// Pulled 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Pulled(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.PULLED);
		// Pulled teleports straight to the destination with the agent off; _state must be non-null
		// here.
		destination = _state.destnation;
		navMeshAgent.enabled = false;
		transform.position = destination;
	}

	/// <summary>
	/// Hold Start 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_HoldStart(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.ENFORCEMENT_START);
		animator.Play(hashData.stateHoldStart, 0, 0f);
	}

	/// <summary>
	/// Hold 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Hold(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.ENFORCEMENT_LOOP);
		animator.Play(hashData.stateHold, 0, 0f);
	}

	/// <summary>
	/// Hold End 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_HoldEnd(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.ENFORCEMENT_END);
		animator.Play(hashData.stateHoldEnd, 0, 0f);
	}

	/// <summary>
	/// Expansion Skill 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_ExpansionSkill(WorldMap_MonsterState _state)
	{
		int expansionSkillType = 0;
		delayMove = false;

		if (_state != null)
		{
			SetPositionData(_state);

			TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_state.skillID);

			if (data != null)
			{
				// expansionSkillType is only ever 0 here, so aniState and aniName always pick the
				// first expansion skill ("Expansion_Skill_1") whatever EXPANSION_SKILL_n was
				// requested.
				if (data.type.Equals("monster_targetaoe_chase", System.StringComparison.OrdinalIgnoreCase))
				{
					expansionSkillType = 0;
				}
				if (data.type.Equals("monster_back_jump", System.StringComparison.OrdinalIgnoreCase))
				{
					// Back-jump skills take the delayed path in Update_ExpansionSkill: movement
					// starts when controller.isSkillMove turns true, not at animation start.
					delayMove = true;
					skillMoveRate = 1f;
				}
			}
		}

		aniState = (int)e_MonsterMainMotion.EXPANSION_SKILL_1 + expansionSkillType;
		aniName = string.Format("Expansion_Skill_{0}", (expansionSkillType + 1));

		animator.SetInteger(hashData.paramMainState, aniState);
	}

	/// <summary>
	/// Angry 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Angry(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.ANGRY);
		animator.Play(hashData.stateAngry, 0, 0f);
	}

	/// <summary>
	/// Appear 상태 활성화.
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Appear(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.APPEAR);
		animator.Play(hashData.stateAppear, 0, 0f);
	}

	/// <summary>
	/// Groggy 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Groggy(WorldMap_MonsterState _state)
	{
		animator.SetInteger(hashData.paramMainState, (int)e_MonsterMainMotion.GROGGY);
		animator.Play(hashData.stateGroggy, 0, 0f);
	}

	/// <summary>
	/// Freeze 상태 활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void ActiveState_Freeze(WorldMap_MonsterState _state)
	{
		animator.Play(hashData.stateIdle, 0, 0f);
	}
	#endregion "[ Active Funcion List ]"

	/// <summary>
	/// Update 상태 등록
	 /// </summary>
	public void RegisterUpdate()
   	{
        if (dic_Update.Count > 0) { return; }

        dic_Update.Add(E_MonsterState.IDLE, new VoidVoidDelegate(Update_Idle));
		dic_Update.Add(E_MonsterState.CHASE, new VoidVoidDelegate(Update_Move));
		dic_Update.Add(E_MonsterState.HIT, new VoidVoidDelegate(Update_Hit));
		dic_Update.Add(E_MonsterState.DIE, new VoidVoidDelegate(Update_Die));
		dic_Update.Add(E_MonsterState.HIT_NOMOTION, new VoidVoidDelegate(Update_HitNoMotion));

		dic_Update.Add(E_MonsterState.BATTLE_ATTACK, new VoidVoidDelegate(Update_Attack));
		dic_Update.Add(E_MonsterState.BATTLE_LONG_SKILL, new VoidVoidDelegate(Update_Skill));
		dic_Update.Add(E_MonsterState.BATTLE_SHORT_SKILL, new VoidVoidDelegate(Update_Skill));
		dic_Update.Add(E_MonsterState.STUN, new VoidVoidDelegate(Update_Stun));
		dic_Update.Add(E_MonsterState.KNOCKDOWN, new VoidVoidDelegate(Update_KnockDown));
		dic_Update.Add(E_MonsterState.KNOCKFLOATAIR, new VoidVoidDelegate(Update_KnockFloatair));
		dic_Update.Add(E_MonsterState.KNOCKOUT, new VoidVoidDelegate(Update_KnockOut));
		dic_Update.Add(E_MonsterState.BACKHOLD, new VoidVoidDelegate(Update_Grab));
		dic_Update.Add(E_MonsterState.PULLED, new VoidVoidDelegate(Update_Pulled));
		dic_Update.Add(E_MonsterState.HOLD_START, new VoidVoidDelegate(Update_HoldStart));
		dic_Update.Add(E_MonsterState.HOLD, new VoidVoidDelegate(Update_Hold));
		dic_Update.Add(E_MonsterState.HOLD_END, new VoidVoidDelegate(Update_HoldEnd));
		dic_Update.Add(E_MonsterState.EXPANSION_SKILL_1, new VoidVoidDelegate(Update_ExpansionSkill));
		dic_Update.Add(E_MonsterState.EXPANSION_SKILL_2, new VoidVoidDelegate(Update_ExpansionSkill));
		dic_Update.Add(E_MonsterState.EXPANSION_SKILL_3, new VoidVoidDelegate(Update_ExpansionSkill));
		dic_Update.Add(E_MonsterState.ANGRY, new VoidVoidDelegate(Update_Angry));
		dic_Update.Add(E_MonsterState.APPEAR, new VoidVoidDelegate(Update_Appear));
		dic_Update.Add(E_MonsterState.GROGGY, new VoidVoidDelegate(Update_Groggy));
		dic_Update.Add(E_MonsterState.FREEZE, new VoidVoidDelegate(Update_Freeze));
    }
	#region "[ Update Funcion List ]"
	/// <summary>
	/// Idle 상태 갱신
	/// </summary>
	private void Update_Idle()
	{
		controller.UpdateMoveStateData();

		// y 값이 50이면 월드 좌표에서 타일 y축 좌표로 변경한다.
		if (transform.position.y == 50.0f)
		{
			transform.position = GlobalUtil.GetWorldPosition(transform.position);
		}
	}

	/// <summary>
	/// Move 상태 갱신
	/// </summary>
	private void Update_Move()
	{
		if (navMeshAgent == null){ return; }
		if (controller.gameObject.activeSelf == false){ return; }

		// y 값이 50이면 월드 좌표에서 타일 y축 좌표로 변경한다.
		if (transform.position.y == 50.0f)
		{
			transform.position = GlobalUtil.GetWorldPosition(new MMO.vector2(transform.position.x, transform.position.z));
		}
		// 몬스터 계단 경사도의 Y값이 50.0f 일때는 이동 끝 처리하지 않는다.
		if (transform.position.y >= 50.0f){ return; }

		if (navMeshAgent.enabled == true)
		{
			if (!navMeshAgent.pathPending)
			{
				// Arrival is measured on the XZ plane only, so height differences from stairs or
				// slopes do not block it.
				float distance = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(moveDestination.x, 0, moveDestination.z));

				if (distance < 1f)
				{
					// Both distances are truncated to hundredths before comparing, e.g. stop 0.5
					// vs remaining 0.504 gives 50 >= 50 and arrives.
					if (((int)(navMeshAgent.stoppingDistance * 100) >= (int)(navMeshAgent.remainingDistance * 100)))
					{
						moveType = 0;
						ChangeState(E_MonsterState.IDLE);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hit 상태 갱신
	/// </summary>
	private void Update_Hit()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName("Hit") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}

	/// <summary>
	/// Die 상태 갱신
	/// </summary>
	private void Update_Die()
	{
		// BONGINSEOK monsters never run the dissolve.
		if (controller.monsterType == e_MonsterType.BONGINSEOK) { return; }

		if (shaderOff == true)
		{
			dieShaderTime = 1.0f;
		}
		else
		{
			// Class 4 dissolves at 0.1 per second, so going from 0.4 to 1.0 takes about 6 s.
			// Others use 0.25 per second, about 2.4 s.
			if (controller.monsterClass == 0x4)
			{
				dieShaderTime += (Time.deltaTime * 0.1f);
			}
			else
			{
				dieShaderTime += (Time.deltaTime * 0.25f);
			}
		}
		
		if (skinnedRenderer != null)
		{
			skinnedRenderer.materials[0].SetFloat("_DestroyValue", dieShaderTime);
		}
	}

	/// <summary>
	/// HitNoMotion 상태 갱신
	/// </summary>
	private void Update_HitNoMotion()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);

		// preState is used as a name-hash key, so the animation of the previous state is the one
		// waited on.
		if (aniInfo.IsName(hashData.CheckNameHashToString((int)preState)) == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
		else if (preState == E_MonsterState.BATTLE_ATTACK || 
						preState == E_MonsterState.BATTLE_SHORT_SKILL || preState == E_MonsterState.BATTLE_LONG_SKILL || 
						preState == E_MonsterState.EXPANSION_SKILL_1 || preState == E_MonsterState.EXPANSION_SKILL_2 || preState == E_MonsterState.EXPANSION_SKILL_3)
		{
			if (aniInfo.normalizedTime >= 1.0f)
			{
				ChangeState(E_MonsterState.IDLE);
			}
		}
		
	}

	/// <summary>
	/// Attack 상태 갱신
	/// </summary>
	private void Update_Attack()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);

		// Attack Speed 갱신
		animSpeed = controller.animSpeed_attack;

		// 몬스터 애니메이션이 끝나면 아이들 상태로 변경
		if (aniInfo.IsName(aniName) == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}

		// 전방 공격간에 위치를 변경한다.
		LerpPosition(aniInfo.normalizedTime);
	}

	/// <summary>
	/// Skill 상태 갱신
	/// </summary>
	private void Update_Skill()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);

		float finishAniTime = 1.0f;
		// Monsters with monsterClass > 0 end skills at 80% of the clip.
		if (controller.monsterClass > 0)
		{
			finishAniTime = 0.8f;
		}
		// The death switch waits for the full clip (normalizedTime >= 1) regardless of
		// finishAniTime.
		if (skillToDie == true && aniInfo.IsName(aniName) == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.DIE);
			scaleUp = false;
			scaleFacter = 0f;
			colorFactor = 0f;
			unitData.currentUseSkillID = 0;
			transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			colorFactor = 0;
			UnityEngine.Color colorValue = new UnityEngine.Color(0, 0, 0);
			controller.SkinnedMeshColorChange(colorValue, true);
		}
		else
		{
			bool skillFinished = false;
			if (skillToDie == false)
			{
				if (aniInfo.IsName("Base Layer.Short_Skill") == true || aniInfo.IsName("Base Layer.Long_Skill") == true)
				{
					if (aniInfo.normalizedTime >= finishAniTime)
					{
						ChangeState(E_MonsterState.IDLE);
						unitData.currentUseSkillID = 0;
						skillFinished = true;
					}
				}
			}

			if (skillFinished == false && aniInfo.IsName("Base Layer.Idle") == false && aniInfo.normalizedTime <= 1.0f)
			{
				if (controller.isSkillMove == true)
				{
					if (isMoveStart == false)
					{
						skillMoveRate = aniInfo.normalizedTime;
						isMoveStart = true;
					}

					// Remaps the rest of the clip to 0..1 from the moment movement started, e.g.
					// start 0.4 and time 0.7 give 0.3 / 0.6 = 0.5.
					float playRate = (aniInfo.normalizedTime - skillMoveRate) / ((1f - skillMoveRate));

					LerpPosition(playRate);
				}
				else
				{
					if (isMoveStart == true)
					{
						isMoveStart = false;
					}
				}
			}
		}

		// The swell grows at 0.75 per second; the scale is applied before the cap, so one frame
		// can exceed 1.7 and the next frame clamps it back.
		if (scaleUp == true)
		{
			scaleFacter += Time.deltaTime * 0.75f;
			transform.localScale = new Vector3(1f + scaleFacter, 1f + scaleFacter, 1f + scaleFacter);
			if (scaleFacter > 0.7f)
			{
				scaleFacter = 0.7f;
			}

			colorFactor += Time.deltaTime * 1.5f;
			if (colorFactor > 1f)
			{
				colorFactor = 1f;
			}

			if (controller != null)
			{
				// The tint ramps to full over about 0.67 s (1.5 per second).
				UnityEngine.Color colorValue = new UnityEngine.Color(0.847058833f * colorFactor, 0.298039228f * colorFactor, 0);
				controller.SkinnedMeshColorChange(colorValue, false);

			}
		}
	}

	/// <summary>
	/// Stun 상태 갱신
	/// </summary>
	private void Update_Stun()
	{
	}

	/// <summary>
	/// Knock Down 상태 갱신
	/// </summary>
	private void Update_KnockDown()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);

		// 넉다운 스타트 끝나면 넉다운 방향 및 중심축을 잡고 루프 작동.
		if (aniInfo.IsName("Knock Down.KnockDown_Start") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKDOWN_HITLOOP;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		}
		// 넉다운 루프가 끝나면 넉다운 엔드 재생.
		else if (aniInfo.IsName("Knock Down.KnockDown_Loop") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKDOWN_END;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		}
		// 넉다운 히트 모션이 끝나면 다시 루프 상태로.
		else if (aniInfo.IsName("Knock Down.KnockDown_Hit") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKDOWN_HITLOOP;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		}
		// 넉다운 엔드가 끝나면 기본형으로.
		else if (aniInfo.IsName("Knock Down.KnockDown_End") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}

	/// <summary>
	/// Knock Floatair 상태 갱신
	/// </summary>
	private void Update_KnockFloatair()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);

		// 떨어지기 시작하면서 루프로.
		if (aniInfo.IsName("Knock Floatair.KnockFloatair_Start") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.FLOATAIR_LOOP;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		}
		// 바닥에 떨어지고 엔드 재생하면서 
		else if (aniInfo.IsName("Knock Floatair.KnockFloatair_Loop") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.FLOATAIR_END;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		}
		// 넉다운 엔드가 끝나면 기본형으로.
		else if (aniInfo.IsName("Knock Floatair.KnockFloatair_End") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}

	/// <summary>
	/// Knock Out 상태 갱신
	/// </summary>
	private void Update_KnockOut()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);

		// 넉아웃 스타트 끝나면 넉아웃 방향 및 중심축을 잡고 루프 작동.
		if (aniInfo.IsName("Knock Out.KnockOut_Start") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKOUT_LOOP;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		}
		// 넉아웃 루프가 끝나면 넉아웃 엔드 재생.
		else if (aniInfo.IsName("Knock Out.KnockOut_Loop") == true && aniInfo.normalizedTime >= 1.0f)
		{
			knockDownState = (int)e_MonsterSubMotion_KnockDown.KNOCKOUT_END;
			animator.SetInteger(hashData.paramKnockDownState, knockDownState);
			// This is evaluated only on the frame the loop finishes, so it moves the body to the
			// end of its path once.
			controller.KnockBackOut_LerpAnimTime(startPos, aniInfo.normalizedTime);
		}
		// 넉아웃 엔드가 끝나면 기본형으로.
		else if (aniInfo.IsName("Knock Out.KnockOut_End") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
			return;
		}

		// The knock-out slide runs during the whole start clip, from startPos by normalized time.
		if (aniInfo.IsName("Knock Out.KnockOut_Start") == true && aniInfo.normalizedTime <= 1.0f)
		{
			controller.KnockBackOut_LerpAnimTime(startPos, aniInfo.normalizedTime);
		}
	}

	/// <summary>
	/// Grab 상태 갱신
	/// </summary>
	private void Update_Grab()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName("Base Layer.Catch") == true && aniInfo.normalizedTime >= 1.0f)
		{
			// 날아가다 몬스터를 치고 바로 캐릭터가 죽었을 때 몬스터가 갇히지 않도록 콜라이더를 켜주고 상태변경
			if (controller.receiveDie == true)
			{
				// If the thrower died, cleanup happens here instead of in the >0.6 branch. Both hp
				// cases go to DIE.
				GetComponentInChildren<ThrowHitArea>().isThrow = false;

				transform.Find("BodyCollider").gameObject.SetActive(true);
				transform.Find("CheckCollider").gameObject.SetActive(true);

				if (controller.grabInfo != null)
				{
					WorldMap_FieldManager.instance.CleraGrabInfo(controller.grabInfo);
					controller.grabInfo = null;
				}

				if (controller.unitData.hp == 0)
				{
					ChangeState(E_MonsterState.DIE);
				}
				else
				{
					ChangeState(E_MonsterState.DIE);
				}
			}
			else
			{
				ChangeState(E_MonsterState.IDLE);
			}
			return;
		}
		// 날아가는 동안
		else if (aniInfo.IsName("Base Layer.Catch") == true && aniInfo.normalizedTime > 0.44f && aniInfo.normalizedTime <= 0.6f)
		{
			controller.KnockBack(startPos, (aniInfo.normalizedTime - 0.44f) * 7f);
			// Each flying frame reports possible hits on the grab info.
			WorldMap_FieldManager.instance.MonsterGrabThrowHit(controller.grabInfo);
		}
		// 끝난 직후
		else if (aniInfo.IsName("Base Layer.Catch") == true && aniInfo.normalizedTime > 0.6f)
		{
			controller.throwHitArea.isThrow = false;

			transform.Find("BodyCollider").gameObject.SetActive(true);
			transform.Find("CheckCollider").gameObject.SetActive(true);

			if (controller.grabInfo != null)
			{
				WorldMap_FieldManager.instance.CleraGrabInfo(controller.grabInfo);
				controller.grabInfo = null;
			}

			if (controller.unitData.hp == 0)
			{
				ChangeState(E_MonsterState.DIE);
				return;
			}
		}
		// 강제로 몬스터가 죽을 경우
		else if (controller.receiveDie == true && aniInfo.IsName("Base Layer.Catch") == true && aniInfo.normalizedTime >= 1.0f)
		{
			controller.throwHitArea.isThrow = false;

			transform.Find("BodyCollider").gameObject.SetActive(true);
			transform.Find("CheckCollider").gameObject.SetActive(true);

			if (controller.grabInfo != null)
			{
				WorldMap_FieldManager.instance.CleraGrabInfo(controller.grabInfo);
				controller.grabInfo = null;
			}

			ChangeState(E_MonsterState.DIE);

			return;
		}
	}

	/// <summary>
	/// Pulled 상태 갱신
	/// </summary>
	private void Update_Pulled()
	{
	}

	/// <summary>
	/// Hold Start 상태 갱신
	/// </summary>
	private void Update_HoldStart()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName("Base Layer.Hold_Start") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.HOLD);
		}
	}

	/// <summary>
	/// Hold 상태 갱신
	/// </summary>
	private void Update_Hold()
	{
	}

	/// <summary>
	/// Hold End 상태 갱신
	/// </summary>
	private void Update_HoldEnd()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName("Base Layer.Hold_End") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}

	/// <summary>
	/// Expansion Skill 상태 갱신
	/// </summary>
	private void Update_ExpansionSkill()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName(aniName) == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
		else if (aniInfo.IsName("Base Layer.Idle") == false && aniInfo.normalizedTime <= 1.0f)
		{
			if (delayMove == true)
			{
				DelayMoveUpdate(aniInfo.normalizedTime);
			}
			else
			{
				NormalMoveUpdate(aniInfo.normalizedTime);
			}
		}


		// A monster with receiveDie set leaves the expansion skill on the very next frame, going
		// to DIE only if SkillToDie() allows it.
		if (controller.receiveDie == true)
		{
			if (controller.SkillToDie() == false)
			{
				ChangeState(E_MonsterState.IDLE);
			}
			else
			{
				ChangeState(E_MonsterState.DIE);
			}
		}
	}

	/// <summary>
	/// Angry 상태 갱신.
	/// </summary>
	private void Update_Angry()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName("Base Layer.Angry") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}

	/// <summary>
	/// Appear 상태 갱신.
	/// </summary>
	private void Update_Appear()
	{
		AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (aniInfo.IsName("Base Layer.Appear") == true && aniInfo.normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}

	/// <summary>
	/// Groggy 상태 갱신
	/// </summary>
	private void Update_Groggy()
	{
	}

	/// <summary>
	/// Freeze 상태 갱신
	/// </summary>
	private void Update_Freeze()
	{
	}
	#endregion "[ Update Funcion List ]"

	/// <summary>
	/// UpdateInfo 상태 등록
	/// </summary>
	public void RegisterUpdateInfo()
	{
		// Only these three states accept same-state updates through UpdateMonsterState.
		if (dic_UpdateStateInfo.Count > 0){ return; }

		dic_UpdateStateInfo.Add(E_MonsterState.IDLE, new MonsterState(UpdateStateInfo_Idle));
		dic_UpdateStateInfo.Add(E_MonsterState.CHASE, new MonsterState(UpdateStateInfo_Move));
		dic_UpdateStateInfo.Add(E_MonsterState.BATTLE_ATTACK, new MonsterState(UpdateStateInfo_Attack));
	}
	#region "[ UpdateInfo Funcion List ]"
	/// <summary>
	/// Idle 상태정보 갱신
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void UpdateStateInfo_Idle(WorldMap_MonsterState _state)
	{
		controller.UpdateMoveStateData();
	}

	/// <summary>
	/// Move 상태정보 갱신
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	public void UpdateStateInfo_Move(WorldMap_MonsterState _state)
	{
		// Re-targeting a chase turns the agent back on in case another step disabled it.
		navMeshAgent.enabled = true;

		// y 값이 50이면 월드 좌표에서 타일 y축 좌표로 변경한다.
		if (transform.position.y == 50.0f)
		{
			transform.position = GlobalUtil.GetWorldPosition(transform.position);
		}

		moveDestination = _state.destnation;
		moveType = _state.moveType;

		// 몬스터 계단 경사도의 Y값이 50.0f 일때는 이동 끝 처리하지 않는다.
		if (transform.position.y < 50.0f)
		{
			navMeshAgent.SetDestination(moveDestination);
		}

		if (_state.moveType == 6)
		{
			navMeshAgent.speed = (moveSpeedNav * 2.0f);
			animator.speed = 2.0f;
		}
		else
		{
			animator.speed = animSpeed;
		}
	}

	/// <summary>
	/// Attack 상태정보 갱신
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void UpdateStateInfo_Attack(WorldMap_MonsterState _state)
	{
		animSpeed = controller.animSpeed_attack;

		animator.SetInteger(hashData.paramMainState, aniState);
		animator.Play(aniName, 0, 0f);
		animator.speed = animSpeed;

		// A same-state attack request restarts the current attack clip from frame 0 and fires the
		// controller hit event.
		controller.HitEvent();
	}
	#endregion "[ UpdateInfo Funcion List ]"

	/// <summary>
	/// Deactivate 상태 활성화
	/// </summary>
	public void RegisterDeactive()
   	{
        if (dic_Deactive.Count > 0) { return; }

        dic_Deactive.Add(E_MonsterState.IDLE, new MonsterState(DeactiveState_Idle));
		dic_Deactive.Add(E_MonsterState.CHASE, new MonsterState(DeactiveState_Move));
		dic_Deactive.Add(E_MonsterState.HIT, new MonsterState(DeactiveState_Hit));
		dic_Deactive.Add(E_MonsterState.DIE, new MonsterState(DeactiveState_Die));
		dic_Deactive.Add(E_MonsterState.HIT_NOMOTION, new MonsterState(DeactiveState_HitNoMotion));

		dic_Deactive.Add(E_MonsterState.BATTLE_ATTACK, new MonsterState(DeactiveState_Attack));
		dic_Deactive.Add(E_MonsterState.BATTLE_LONG_SKILL, new MonsterState(DeactiveState_Skill));
		dic_Deactive.Add(E_MonsterState.BATTLE_SHORT_SKILL, new MonsterState(DeactiveState_Skill));
		dic_Deactive.Add(E_MonsterState.STUN, new MonsterState(DeactiveState_Stun));
		dic_Deactive.Add(E_MonsterState.KNOCKDOWN, new MonsterState(DeactiveState_KnockDown));
		dic_Deactive.Add(E_MonsterState.KNOCKFLOATAIR, new MonsterState(DeactiveState_KnockFloatair));
		dic_Deactive.Add(E_MonsterState.KNOCKOUT, new MonsterState(DeactiveState_KnockOut));
		dic_Deactive.Add(E_MonsterState.BACKHOLD, new MonsterState(DeactiveState_Grab));
		dic_Deactive.Add(E_MonsterState.PULLED, new MonsterState(DeactiveState_Pulled));
		dic_Deactive.Add(E_MonsterState.HOLD_START, new MonsterState(DeactiveState_HoldStart));
		dic_Deactive.Add(E_MonsterState.HOLD, new MonsterState(DeactiveState_Hold));
		dic_Deactive.Add(E_MonsterState.HOLD_END, new MonsterState(DeactiveState_HoldEnd));
		dic_Deactive.Add(E_MonsterState.EXPANSION_SKILL_1, new MonsterState(DeactiveState_ExpansionSkill));
		dic_Deactive.Add(E_MonsterState.EXPANSION_SKILL_2, new MonsterState(DeactiveState_ExpansionSkill));
		dic_Deactive.Add(E_MonsterState.EXPANSION_SKILL_3, new MonsterState(DeactiveState_ExpansionSkill));
		dic_Deactive.Add(E_MonsterState.ANGRY, new MonsterState(DeactiveState_Angry));
		dic_Deactive.Add(E_MonsterState.APPEAR, new MonsterState(DeactiveState_Appear));
		dic_Deactive.Add(E_MonsterState.GROGGY, new MonsterState(DeactiveState_Groggy));
		dic_Deactive.Add(E_MonsterState.FREEZE, new MonsterState(DeactiveState_Freeze));

	}
	#region "[ Deactivate Funcion List ]"
	/// <summary>
	/// Idle 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Idle(WorldMap_MonsterState _state)
	{
		rigidBody.isKinematic = true;
	}

	/// <summary>
	/// Move 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Move(WorldMap_MonsterState _state)
	{
		if (navMeshAgent.enabled == true)
		{
			// Speed is reset to the base value so a moveType 6 double speed does not carry into
			// the next chase.
			navMeshAgent.speed = moveSpeedNav;
			navMeshAgent.enabled = false;
		}
		animator.speed = controller.animSpeed_walk;

		navMeshAgent.stoppingDistance = 0f;

		moveDestination = Vector3.zero;

		rigidBody.isKinematic = true;
		controller.SetReturnMove(false);
	}

	/// <summary>
	/// Hit 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Hit(WorldMap_MonsterState _state)
	{
		rigidBody.isKinematic = true;
		ResetPositionData();
	}

	/// <summary>
	/// Die 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Die(WorldMap_MonsterState _state)
	{
		dieShaderTime = 0;
		if (skinnedRenderer != null)
		{
			skinnedRenderer.materials[0].SetFloat("_DestroyValue", 0);
			skinnedRenderer.materials[0].DisableKeyword("USE_BURN_DISSOLVE");
			// Leaving DIE hides the renderer, so a reused monster must be re-enabled elsewhere
			// before it is visible.
			skinnedRenderer.enabled = false;
		}
	}

	/// <summary>
	/// HitNoMotion 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_HitNoMotion(WorldMap_MonsterState _state)
	{

	}

	/// <summary>
	/// Attack 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Attack(WorldMap_MonsterState _state)
	{
		rigidBody.isKinematic = true;
		animSpeed = controller.animSpeed_attack;
		ResetPositionData();
	}

	/// <summary>
	///  Skill 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Skill(WorldMap_MonsterState _state)
	{
		ResetPositionData();
	}

	/// <summary>
	/// Stun 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Stun(WorldMap_MonsterState _state)
	{
	}

	/// <summary>
	/// Knock Down 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_KnockDown(WorldMap_MonsterState _state)
	{
		// 몬스터 서브 모션을 기본으로 되돌린다)
		knockDownState = (int)e_MonsterSubMotion_KnockDown.NONE;
		animator.SetInteger(hashData.paramKnockDownState, 0);
		rigidBody.isKinematic = true;
	}

	/// <summary>
	/// Knock Floatair 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_KnockFloatair(WorldMap_MonsterState _state)
	{
		// 몬스터 서브 모션을 기본으로 되돌린다).
		knockDownState = (int)e_MonsterSubMotion_KnockDown.NONE;
		animator.SetInteger(hashData.paramKnockDownState, 0);
		rigidBody.isKinematic = true;
	}

	/// <summary>
	/// Knock Out 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_KnockOut(WorldMap_MonsterState _state)
	{
		// 몬스터 서브 모션을 기본으로 되돌린다.
		knockDownState = (int)e_MonsterSubMotion_KnockDown.NONE;
		animator.SetInteger(hashData.paramKnockDownState, knockDownState);
		startPos = Vector3.zero;
		rigidBody.isKinematic = true;
	}

	/// <summary>
	///  BACK HOLD 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Grab(WorldMap_MonsterState _state)
	{
		if (rigidBody != null)
		{
			rigidBody.isKinematic = true;
		}

		if (controller != null)
		{
			if (controller.throwHitArea != null)
			{
				// The throw hit area stays active after release and only its targets are cleared.
				controller.throwHitArea.gameObject.SetActive(true);
				controller.throwHitArea.TargetClear();
			}
		}

		Transform bodyCollider = transform.Find("BodyCollider");
		if (bodyCollider != null)
		{
			bodyCollider.gameObject.SetActive(true);
		}

		Transform CheckCollider = transform.Find("CheckCollider");
		if (CheckCollider != null)
		{
			CheckCollider.gameObject.SetActive(true);
		}

		if (controller != null && controller.grabInfo != null
			&& WorldMap_FieldManager.instance != null)
		{
			// Clears the grabbing player's link back to this monster. A player without
			// WorldMap_PC_Controller would throw here.
			Transform objectTransform = WorldMap_FieldManager.instance.GetPlayer(controller.grabInfo.mainInfo.objectID);
			if (objectTransform != null)
			{
				WorldMap_PC_Controller pcController = objectTransform.GetComponent<WorldMap_PC_Controller>();
				pcController.grabInfo = null;
			}
		}
	}

	/// <summary>
	/// Pulled 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Pulled(WorldMap_MonsterState _state)
	{
	}

	/// <summary>
	/// Hold Start 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_HoldStart(WorldMap_MonsterState _state)
	{
	}

	/// <summary>
	/// Hold 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_Hold(WorldMap_MonsterState _state)
	{
	}

	/// <summary>
	/// Hold End 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_HoldEnd(WorldMap_MonsterState _state)
	{
	}

	/// <summary>
	/// Expansion Skill 상태 비활성화
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void DeactiveState_ExpansionSkill(WorldMap_MonsterState _state)
	{
		ResetPositionData();
	}

	/// <summary>
	/// Angry 상태 비활성화
	/// </summary>
	/// <param name="_state"></param>
	private void DeactiveState_Angry(WorldMap_MonsterState _state)
	{

	}

	/// <summary>
	/// Appear 상태 비활성화
	/// </summary>
	/// <param name="_state"></param>
	private void DeactiveState_Appear(WorldMap_MonsterState _state)
	{

	}

	/// <summary>
	/// Groggy 상태 비활성화
	/// </summary>
	/// <param name="_state"></param>
	private void DeactiveState_Groggy(WorldMap_MonsterState _state)
	{
	}

	/// <summary>
	/// Freeze 상태 비활성화
	/// </summary>
	/// <param name="_state"></param>
	private void DeactiveState_Freeze(WorldMap_MonsterState _state)
	{
	}
	#endregion "[ Deactivate Funcion List ]"
	#endregion "[ Register And Initialize ]"

	#region "[ Comparer Structure ]"
	/// <summary>
	/// State Comparer 구조체
	/// </summary>
	public class StatesComparer : IEqualityComparer<E_MonsterState>
	{
		/// <summary>
		/// Equality Process
		/// </summary>
		/// <param name="x">상태 X커맨드</param>
		/// <param name="y">상태 Y커맨드</param>
		/// <returns></returns>
		public bool Equals(E_MonsterState x, E_MonsterState y)
		{
			return x == y;
		}

		/// <summary>
		/// Return Command Hash
		/// </summary>
		/// <param name="obj"> 상태 커맨드</param>
		/// <returns></returns>
		public int GetHashCode(E_MonsterState obj)
		{
			// Casting the enum to int avoids boxing in the default enum comparer, so state lookups
			// allocate nothing.
			return (int)obj;
		}
	}
	#endregion "[ Comparer Structure ]"


	#region "[ External Or Internal Function ]"

	#region "[ Throw]"
	/// <summary>
	/// 백홀드 대상 Transform 처리
	/// </summary>
	/// <param name="_target">대상 Transform</param>
	public void BackHoldTarget(Transform _target)
	{
	}
	#endregion "[ Throw ]"

	#region "[ Effect ]"
	/// <summary>
	/// 일반 공격 이펙트
	/// </summary>
	/// <param name="type">이펙트 타입</param>
	public void AttackEffect(EffectType type)
	{
		controller.FetchEffect(type, effectT.position, effectT.rotation, true);
	}

	/// <summary>
	/// 선딜 이펙트
	/// </summary>
	/// <param name="type"></param>
	public void PreEffect(EffectType type)
	{
		controller.FetchEffect(type, preEffectT.position, preEffectT.rotation, true);
	}

	/// <summary>
	///  후딜 이펙트
	/// </summary>
	/// <param name="type"></param>
	public void AfterEffect(EffectType type)
	{
		controller.FetchEffect(type, afterEffectT.position, afterEffectT.rotation, true);
	}

	/// <summary>
	/// 일반 공격 이펙트.(여러개)
	/// </summary>
	public void NormalAttackEffects(int _normalAtkId, int _skillIndex = 0)
	{
		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_normalAtkId);
		if (skillInfo == null){ return; }

		if (_skillIndex >= skillInfo.prefabs.Count){ return; }
		if (skillInfo.prefabs[_skillIndex] <= 0){ return; }

		TableDataBaseInfoSkillEffect effectInfo = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[_skillIndex]);
		if (effectInfo == null){ return; }

		// Only the last path segment of prefab_path is used as the effect's pool name.
		string[] effectToken = effectInfo.prefab_path.Split('/');
		GameObject effect = controller.FetchEffect(effectToken[effectToken.Length-1]);
		if (effect != null)
		{
			effect.transform.parent = skillEffectT;
			effect.transform.localPosition = effectInfo.position;
			effect.transform.localRotation = Quaternion.Euler(effectInfo.rotation);
			effect.transform.localScale = effectInfo.scale;
			// The effect is renamed to the skill's reference id.
			effect.name = skillInfo.reference_id.ToString();
			effect.SetActive(true);
		}
	}
	#endregion "[ Effect ]"

	#region "[ Movement ]"
	/// <summary>
	/// 상태 이동 데이타 처리.
	/// </summary>
	/// <param name="_state">몬스터 상태</param>
	private void SetPositionData(WorldMap_MonsterState _state)
	{
		currentPos = _state.curPos;
		destination = _state.destnation;
	}

	/// <summary>
	/// 상태 이동 데이타 초기화
	/// </summary>
	private void ResetPositionData()
	{
		currentPos = Vector3.zero;
		destination = Vector3.zero;
	}

	/// <summary>
	/// Lerp 이동
	/// </summary>
	/// <param name="_aniTime">애니메이션 시간</param>
	private void LerpPosition(float _aniTime)
	{
		// When both points are equal, including after ResetPositionData sets both to zero, no move
		// happens. Otherwise the XZ position is lerped and y is taken from the tile height.
		if (Vector3.Distance(currentPos, destination) > 0.0f)
		{
			// Vector3.Lerp clamps its factor to 0..1, so a normalizedTime past 1 or a negative
			// play rate stays at an endpoint.
			Vector3 toPos = Vector3.Lerp(currentPos, destination, _aniTime);
			controller.transform.position = GlobalUtil.GetWorldPosition(new MMO.vector2(toPos.x, toPos.z));
		}
	}

	/// <summary>
	/// 일반 이동 갱신
	/// </summary>
	/// <param name="_aniTime"></param>
	private void NormalMoveUpdate(float _aniTime)
	{
		LerpPosition(_aniTime);
	}

	/// <summary>
	/// 딜레이 이동 갱신
	/// </summary>
	/// <param name="_aniTime"></param>
	private void DelayMoveUpdate(float _aniTime)
	{
		if (controller.isSkillMove == true)
		{
			if (isMoveStart == false)
			{
				skillMoveRate = _aniTime;
				isMoveStart = true;
			}

			// If movement starts at time 1, the divisor is 0, and the lerp receives NaN or
			// infinity.
			float playRate = (_aniTime - skillMoveRate) / ((1f - skillMoveRate));
			LerpPosition(playRate);
		}
		else
		{
			if (isMoveStart == true)
			{
				isMoveStart = false;
			}
		}
	}
	#endregion "[ Movement ]"

	#endregion "[ External Or Internal Function ]"
}
