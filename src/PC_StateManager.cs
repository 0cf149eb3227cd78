/*
 * Runs a player unit's state machine. At Awake it turns the inspector list of state ids into state
 * components on the same GameObject, and it builds fixed tables that say which states allow
 * movement and which targets may interrupt each state. Each frame, and for hits, heals and
 * actions, the work goes to the component that matches the current state, and effects are ticked
 * after it. Transitions go through SetState, which applies a death rule, the cancel bitmask, a
 * FIFO reserve queue that defers the demon-form ending, and a demon-form exit rule, then
 * deactivates the old component and activates the new one. OnEnable and SetStateForce set the
 * state directly and skip those checks. GetSkillComponent builds skill components on request and
 * does not keep them in the state table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a PlayerUnitController2 on the same GameObject. Every state component it creates is added
/// to that GameObject and is given this manager as stateMgr.
/// </summary>
public class PC_StateManager : MonoBehaviour
{
	/// <summary>
	/// Picks the per-character variant for ATTACK, BTYPEATTACK, CHARGE_ATTACK, JUMP and ROLL when
	/// RegistryState runs in Awake, so it must be set before then. Changing it later does not alter
	/// components already created.
	/// </summary>
	public E_CHARACTER characterType;
	public GadgetInfo gadgetObject;
	/// <summary>
	/// The states to build in Awake. NONE entries are skipped. A repeated entry makes
	/// Dictionary.Add throw, because each state id can map to only one component.
	/// </summary>
	public List<E_PC_State> lst_RegisterState = new List<E_PC_State>();

	/// <summary>
	/// The current-state lookup behind every forwarding call. It holds the components returned by
	/// GetRegisterState, keyed by state id, and it is filled once in Awake.
	/// </summary>
	private Dictionary<E_PC_State, PC_AbstractState> dic_state = new Dictionary<E_PC_State, PC_AbstractState>();
	/// <summary>
	/// Filled in RegistryCanMove. Only states listed there may be current when CanMove is called.
	/// </summary>
	private Dictionary<E_PC_State, bool> dic_canMove = new Dictionary<E_PC_State, bool>();
	/// <summary>
	/// For each current state, a bitmask in which bit (1 &lt;&lt; target) set means that target may
	/// interrupt it. Built by SetIgnorState and read by CanCancel.
	/// </summary>
	private Dictionary<E_PC_State, E_PC_State> dic_canCancel = new Dictionary<E_PC_State, E_PC_State>();
	/// <summary>
	/// A FIFO of deferred target states. SetState takes the head on the next call that passes its
	/// cancel check.
	/// </summary>
	private Queue<E_PC_State> queue_ReserveState = new Queue<E_PC_State>();

	/// <summary>
	/// The states in which CheckPossibleDemonform answers true. Filled once in Awake.
	/// </summary>
	private List<E_PC_State> list_possibleState_demonform = new List<E_PC_State>();

	/// <summary>
	/// Within this class it is set by SetState, SetStateForce and OnEnable. Its component must be
	/// in dic_state, because Update and the forwarding calls index the table without checking.
	/// </summary>
	public E_PC_State state { get; set; }
	/// <summary>
	/// The state before the last transition made by SetState or SetStateForce. OnEnable changes
	/// state without updating this.
	/// </summary>
	public E_PC_State preState { get; set; }
	public bool canMove { get; set; }
	/// <summary>
	/// Created in Awake and ticked in Update, after the current state's UpdateCustom.
	/// </summary>
	public EffectObjectList effects;
	/// <summary>
	/// Found on the same GameObject in Awake. StateHit reads its unitData, OnEnable reads its
	/// animator and AI flag, and Destroy removes it.
	/// </summary>
	public PlayerUnitController2 unit { get; set; }

	public E_PC_SKILL tag_Attack;

	/// <summary>
	/// State components are created first, then the tables, and only then does the loop below give
	/// each component its stateMgr. Unity runs a component's Awake while AddComponent is still
	/// executing, so a new state cannot use stateMgr in its own Awake.
	/// </summary>
	void Awake()
	{
		// Must be assigned here, because OnEnable reads unit.animator and Unity calls Awake before
		// OnEnable on the same component.
		unit = GetComponent<PlayerUnitController2>();
		RegistryState();
		RegistryCanMove();
		RegistryCanCancel();
		RegistryPossibleDemonform();

		effects = new EffectObjectList();

		// Runs after every component exists, so each registered state gets the same back-reference
		// to this manager.
		foreach (var state in dic_state.Values)
		{
			state.stateMgr = this;
		}
	}

	void Start()
	{
	}

	void OnEnable()
	{
		// While the unit has no animator, nothing is reset and the state stays as it was before
		// the disable.
		if (unit.animator != null)
		{
			// AI전용 상태값 초기화를 위한 조건
			if (unit.IsControll_AI)
			{
				// An AI unit that is in START or SEAL keeps that state when it is enabled again.
				if (state == E_PC_State.START) return;
				else if (state == E_PC_State.SEAL) return;

				// Without a SWAP component, an AI unit falls back to IDLE. The assignment is
				// direct, and ActivateState is not called on the IDLE component.
				if (!dic_state.ContainsKey(E_PC_State.SWAP))
				{
					state = E_PC_State.IDLE;
					return;
				}

				// Assigned directly instead of through SetState, so no cancel check runs and the
				// component that was current is not deactivated. AI units use AI_ActivateState
				// instead of ActivateState.
				state = E_PC_State.SWAP;

				dic_state[state].AI_ActivateState();

				return;
			}

			// A player-controlled unit with no SWAP component keeps its current state on
			// re-enable.
			if (!dic_state.ContainsKey(E_PC_State.SWAP))
			{
				return;
			}

			// 태그전 액티베이트 상태 변경
			if (CharacterManager.tagFlag)
			{
				// Only the presence of SWAP is checked above, so TAG_SWAP must also be registered
				// whenever CharacterManager.tagFlag can be set, or the lookup below throws.
				state = E_PC_State.TAG_SWAP;
			}
			else
			{
				state = E_PC_State.SWAP;
			}

			// As in the AI branch, preState is left unchanged and the previous component gets no
			// DeactivateState call.
			dic_state[state].ActivateState();
		}
	}

	void Update()
	{
		// Indexes the table without a check. The current state updates first and the effects after
		// it, each frame.
		dic_state[state].UpdateCustom();
		effects.Update();
	}

	//@ 일반 스킬 기능 정의
	public bool Action(Tuple<GameObject, UnitData> tuple)
	{
		// Both Action overloads return whatever the current state's component decides. The manager
		// adds no rule of its own.
		return dic_state[state].Action(tuple);
	}

	public bool Action(Hit_Data hitData)
	{
		return dic_state[state].Action(hitData);
	}

	/// <summary>
	/// Returns true only when the transition happened. Checks run in this order: inactive object,
	/// NONE target, same state, death, cancel table (skipped by force_), reserve queue, demon-form
	/// exit. nextState must be registered, or the lookup of the new component throws after the old
	/// one has already been deactivated.
	/// </summary>
	public bool SetState(E_PC_State nextState, bool force_ = false)
	{
		// An inactive GameObject never changes state through this path.
		if (!gameObject.activeSelf) return false;
		if (nextState == E_PC_State.NONE)
		{
			LogMgr.LogWarning(LogEnum.Default, "state is None");
			return false;
		}

		// Re-entering the current state is refused, so SetState never deactivates and reactivates
		// the same component. SetStateForce does allow that.
		if (state == nextState) return false;

		// 죽었으면 변경 불가능
		if (state == E_PC_State.DIE &&
			nextState != E_PC_State.SWAP &&
			nextState != E_PC_State.VICTORY)
		{
			// The death rule holds even with force_, because it runs before the cancel test that
			// force_ skips.
			return false;
		}

		// CanCancel sees the caller's nextState, not a reserved state swapped in below. Example:
		// ATTACK's mask has the HIT bit cleared, so SetState(HIT) from ATTACK returns false here,
		// while SetState(HIT, true) goes on.
		if (!CanCancel(nextState) && !force_) return false;

		// 예약 상태로 강제로 변경
		// 로딩중 데몬폼으로 들어가서 failswap이 끝나면 데몬폼 연출 바로 시작
		if (CheckReserveState() != E_PC_State.NONE)
		{
			// The head of the queue is dequeued whatever it holds. It replaces nextState only when
			// it is DEMONFORM_END; any other reserved value is dropped. Example: DEMONFORM_END is
			// reserved during SKILL_A, and a later SetState(IDLE) that passes the checks above
			// enters DEMONFORM_END instead of IDLE.
			var reserveState = GetReserveState();
			if (reserveState == E_PC_State.DEMONFORM_END)
			{
				nextState = reserveState;
			}
		}
		// 데몬폼 강제 변화 예약
		else if (nextState == E_PC_State.DEMONFORM_END &&
				 state != E_PC_State.IDLE &&
				 state != E_PC_State.MOVE &&
				 state != E_PC_State.VEHICLE_IDLE &&
				 state != E_PC_State.VEHICLE_MOVE)
		{
			// Entering DEMONFORM_END from any state except IDLE, MOVE, VEHICLE_IDLE or
			// VEHICLE_MOVE is deferred. The target is queued, the call returns false, and a later
			// call applies it through the branch above. This branch runs only when the queue is
			// empty, so this path alone never queues a second entry.
			SetReserveState(E_PC_State.DEMONFORM_END);
			return false;
		}

		// 데몬폼 특수처리
		if (state == E_PC_State.DEMONFORM_START ||
			state == E_PC_State.DEMONFORM_END)
		{
			// Leaving DEMONFORM_START or DEMONFORM_END is allowed only to IDLE or VICTORY. This
			// narrows their cancel masks, which were built from an empty ignore list, and force_
			// does not bypass it.
			if (nextState != E_PC_State.IDLE &&
				nextState != E_PC_State.VICTORY)
			{
				return false;
			}
		}

		// DeactivateState runs while state still names the old component. ActivateState runs after
		// the assignment, so the new component sees state equal to itself and preState equal to
		// the old state.
		dic_state[state].DeactivateState();
		preState = state;
		state = nextState;
		dic_state[state].ActivateState();

		return true;
	}

	public void StateHit(Hit_Data hitData)
	{
		// Read before the current state handles the hit, so the kill check below compares hp
		// before and after this one hit. Example: at hp 30, a hit that leaves -20 fires the event
		// once; a later hit at -20 does not, because wasAlive is false.
		bool wasAlive = unit.unitData.hp > 0;
		dic_state[state].StateHit(hitData);

		// The HP display and the kill event are touched only when a Main instance exists and the
		// stage is PVE. In any other case the hit only reaches the current state.
		if (Main.instance != null)
		{
			if (Main.stageType == E_StageEventType.PVE)
			{
				if (UI_PVE_BattleScore.instance != null)
				{
					UI_PVE_BattleScore.instance.SetHP_PVE(unit.unitData.unitId, unit.isEnemy, unit.unitData.hp, unit.unitData.maxHp);
				}

				// A kill event is created only for enemy units at or below zero hp. It is created
				// only on the hit that takes hp from above zero to zero or below. The killer
				// is taken from hitData.unitData.
				if (unit.isEnemy &&
					wasAlive &&
					unit.unitData.hp <= 0)
				{
					var eventData = EventManager.instance.CreateEventRegister(
						EventManager.Event.InGame,
						(int)InGameManager.InGameEvent.PlayerKiller,
						EventManager.eEventDisseminate.None);

					// The killer id comes from the hitting side's unitData and the victim id from
					// this unit. The parameter is set on the register returned by
					// CreateEventRegister.
					eventData.event_param.param = new PlayerKillerInfo(hitData.unitData.unitId, unit.unitData.unitId);
				}
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
	}

	public void StateAddHP(int _value, bool isskill = false)
	{
		// Unlike the other forwarding calls, this one checks dic_state first. A heal that arrives
		// while the current state has no component is dropped without error.
		if (dic_state.ContainsKey(state))
		{
			dic_state[state].StateAddHP(_value, isskill);
		}
	}

	/// <summary>
	/// Skips SetState's same-state, death, cancel, reserve-queue and demon-form checks. The only
	/// guards are an active object and a current state other than NONE. Re-entering the current
	/// state is allowed and deactivates, then reactivates, the same component. It returns nothing,
	/// so a caller cannot tell whether it was refused.
	/// </summary>
	public void SetStateForce(E_PC_State nextState)
	{
		if (!gameObject.activeSelf) return;
		// This tests the current state, not nextState. NONE is never registered, so a NONE target
		// reaches the lookup below and throws there.
		if (state == E_PC_State.NONE)
		{
			LogMgr.LogWarning(LogEnum.Default, "state is NONE");
			return;
		}

		dic_state[state].DeactivateState();
		preState = state;
		state = nextState;
		dic_state[state].ActivateState();
	}

	public bool CanMove()
	{
		// Answers from the fixed table: only IDLE, MOVE, VEHICLE_IDLE and VEHICLE_MOVE give true.
		// A current state that is absent from the table, such as SEAL or NONE, makes this lookup
		// throw.
		return dic_canMove[state];
	}

	/// <summary>
	/// Reads bit (1 &lt;&lt; nextState) of the current state's mask. A current state with no mask,
	/// such as SEAL, refuses every target, so SetState then goes on only with force_. Example: in
	/// GUARD the mask is MAX with only the HIT bit cleared, so CanCancel(HIT) is false, and any
	/// target whose bit is set in MAX passes.
	/// </summary>
	public bool CanCancel(E_PC_State nextState)
	{
		if (!dic_canCancel.ContainsKey(state)) return false;

		if ((dic_canCancel[state] & (E_PC_State)(1 << (int)nextState)) != 0) return true;

		return false;
	}

	public void ResetAniSpeed()
	{
		dic_state[state].ResetSpeed();
	}

	void RegistryState()
	{
		// Keeps the list's order. A state that GetRegisterState does not handle is stored with
		// whatever that call returns.
		for (int i = 0; i < lst_RegisterState.Count; i++)
		{
			if (lst_RegisterState[i] == E_PC_State.NONE)
				continue;

			dic_state.Add(lst_RegisterState[i], GetRegisterState(lst_RegisterState[i]));
		}
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each state is listed once. A state that can
	/// become current needs a row here for CanMove to answer.
	/// </summary>
	void RegistryCanMove()
	{
		dic_canMove.Add(E_PC_State.IDLE, true);
		dic_canMove.Add(E_PC_State.MOVE, true);
		dic_canMove.Add(E_PC_State.ATTACK, false);
		dic_canMove.Add(E_PC_State.BTYPEATTACK, false);
		dic_canMove.Add(E_PC_State.CHARGE_ATTACK, false);
		dic_canMove.Add(E_PC_State.DIE, false);
		dic_canMove.Add(E_PC_State.GUARD, false);
		dic_canMove.Add(E_PC_State.HIT, false);
		dic_canMove.Add(E_PC_State.JUMP, false);
		dic_canMove.Add(E_PC_State.ROLL, false);
		dic_canMove.Add(E_PC_State.SKILL_A, false);
		dic_canMove.Add(E_PC_State.SKILL_B, false);
		dic_canMove.Add(E_PC_State.SKILL_C, false);
		dic_canMove.Add(E_PC_State.SWAP, false);
		dic_canMove.Add(E_PC_State.BACKHOLD, false);
		dic_canMove.Add(E_PC_State.START, false);
		dic_canMove.Add(E_PC_State.BOX_OPEN, false);
		dic_canMove.Add(E_PC_State.ACTIVATE_GADGET, false);
		dic_canMove.Add(E_PC_State.FLYWALK, false);
		dic_canMove.Add(E_PC_State.TAG_ATTACK, false);
		dic_canMove.Add(E_PC_State.TAG_SWAP, false);
		dic_canMove.Add(E_PC_State.DASH, false);
		dic_canMove.Add(E_PC_State.DEMONFORM_START, false);
		dic_canMove.Add(E_PC_State.DEMONFORM_END, false);
		dic_canMove.Add(E_PC_State.VICTORY, false);
		dic_canMove.Add(E_PC_State.KNOCKDOWN, false);
		dic_canMove.Add(E_PC_State.KNOCKOUT, false);
		dic_canMove.Add(E_PC_State.KNOCKFLOATAIR, false);
		dic_canMove.Add(E_PC_State.PULLED, false);
		dic_canMove.Add(E_PC_State.STUN, false);
		dic_canMove.Add(E_PC_State.FREEZE, false);
		dic_canMove.Add(E_PC_State.CATCHED, false);
		dic_canMove.Add(E_PC_State.VEHICLE_IDLE, true);
		dic_canMove.Add(E_PC_State.VEHICLE_MOVE, true);

	}

	/// <summary>
	/// Each value lists the targets that may not interrupt the key state, and SetIgnorState turns
	/// that list into the complement mask. An empty list leaves MAX as it is. Repeated entries,
	/// such as HIT twice for BACKHOLD or GUARD and CHARGE_ATTACK twice for JUMP, set the same bit
	/// twice and change nothing.
	/// </summary>
	void RegistryCanCancel()
	{
		// 현재 상태, 캔슬가능 상태
		dic_canCancel.Add(E_PC_State.IDLE, SetIgnorState());
		dic_canCancel.Add(E_PC_State.MOVE, SetIgnorState());
		dic_canCancel.Add(E_PC_State.ATTACK, SetIgnorState(E_PC_State.HIT, E_PC_State.GUARD, E_PC_State.BOX_OPEN));
		dic_canCancel.Add(E_PC_State.BTYPEATTACK, SetIgnorState(E_PC_State.ATTACK, E_PC_State.HIT, E_PC_State.GUARD, E_PC_State.BOX_OPEN));
		// HIT does not list itself, so a new hit passes the mask whenever MAX has the HIT bit.
		// SetState still refuses HIT to HIT, because it is the same state.
		dic_canCancel.Add(E_PC_State.HIT, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL));
		dic_canCancel.Add(E_PC_State.DIE, SetIgnorState());
		dic_canCancel.Add(E_PC_State.ROLL, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));
		dic_canCancel.Add(E_PC_State.GUARD, SetIgnorState(E_PC_State.HIT));
		dic_canCancel.Add(E_PC_State.SWAP, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK));
		dic_canCancel.Add(E_PC_State.CHARGE_ATTACK, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.GUARD, E_PC_State.ROLL, E_PC_State.BACKHOLD, E_PC_State.JUMP));
		dic_canCancel.Add(E_PC_State.SKILL_A, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));
		dic_canCancel.Add(E_PC_State.SKILL_B, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));
		dic_canCancel.Add(E_PC_State.SKILL_C, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));
		dic_canCancel.Add(E_PC_State.JUMP, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.BACKHOLD, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.BACKHOLD, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.START, SetIgnorState());
		dic_canCancel.Add(E_PC_State.BOX_OPEN, SetIgnorState());
		dic_canCancel.Add(E_PC_State.ACTIVATE_GADGET, SetIgnorState());
		dic_canCancel.Add(E_PC_State.FLYWALK, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.TAG_ATTACK, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.GUARD, E_PC_State.HIT));
		dic_canCancel.Add(E_PC_State.TAG_SWAP, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK));
		dic_canCancel.Add(E_PC_State.DASH, SetIgnorState());
		dic_canCancel.Add(E_PC_State.DEMONFORM_START, SetIgnorState());
		dic_canCancel.Add(E_PC_State.DEMONFORM_END, SetIgnorState());
		// VICTORY blocks only the hit and knock reactions. Every other target is limited only by
		// the bits in MAX.
		dic_canCancel.Add(E_PC_State.VICTORY, SetIgnorState(E_PC_State.HIT, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));
		dic_canCancel.Add(E_PC_State.KNOCKDOWN, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.KNOCKOUT, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.KNOCKFLOATAIR, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		// PULLED is the only entry that also blocks MOVE.
		dic_canCancel.Add(E_PC_State.PULLED, SetIgnorState(E_PC_State.MOVE, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.STUN, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		// Unlike STUN, CATCHED and the knock states, FREEZE leaves HIT off its list, so a hit can
		// interrupt it if MAX has that bit.
		dic_canCancel.Add(E_PC_State.FREEZE, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.CATCHED, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.HIT, E_PC_State.DASH, E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C));
		dic_canCancel.Add(E_PC_State.VEHICLE_IDLE, SetIgnorState());
		dic_canCancel.Add(E_PC_State.VEHICLE_MOVE, SetIgnorState());
	}

	/// <summary>
	/// The local named state hides the state property, so building masks never touches the current
	/// state. It starts from MAX and clears bit (1 &lt;&lt; s) for each listed s. For example,
	/// passing HIT alone yields MAX with only the HIT bit off. The OR and the final AND run only
	/// when at least one state is passed.
	/// </summary>
	E_PC_State SetIgnorState(params E_PC_State[] ignorState)
	{
		E_PC_State state = E_PC_State.MAX;

		if (ignorState.Length > 0)
		{
			E_PC_State ignorMask = E_PC_State.NONE;

			foreach (var item in ignorState)
			{
				ignorMask |= (E_PC_State)(1 << (int)item);
			}

			state &= ~ignorMask;
		}

		return state;
	}

	PC_AbstractState GetRegisterState(E_PC_State registerState)
	{
		// Each call adds a new component to the GameObject, so asking twice for one state leaves
		// two components. Any id without a case returns null.
		switch (registerState)
		{
			case E_PC_State.IDLE: return gameObject.AddComponent<PC_State_Idle>();
			case E_PC_State.MOVE: return gameObject.AddComponent<PC_State_Move>();
			case E_PC_State.SWAP: return gameObject.AddComponent<PC_State_Swap>();

			case E_PC_State.ATTACK: return GetAttackType();
			case E_PC_State.BTYPEATTACK: return GetBTypeAttackType();

			case E_PC_State.HIT: return gameObject.AddComponent<PC_State_Hit>();
			case E_PC_State.DIE: return gameObject.AddComponent<PC_State_Die>();
			case E_PC_State.ROLL: return GetRollType();
			case E_PC_State.GUARD: return gameObject.AddComponent<PC_State_Guard>();

			case E_PC_State.SKILL_A: return gameObject.AddComponent<PC_State_Skill_A>();
			case E_PC_State.SKILL_B: return gameObject.AddComponent<PC_State_Skill_B>();
			case E_PC_State.SKILL_C: return gameObject.AddComponent<PC_State_Skill_C>();
			case E_PC_State.CHARGE_ATTACK: return GetCharageAttackType();
			case E_PC_State.BACKHOLD: return gameObject.AddComponent<PC_State_BackHold>();
			case E_PC_State.JUMP: return GetJumpType();
			// START gets the same component type for every characterType.
			case E_PC_State.START: return gameObject.AddComponent<PC_State_Start_Sinmu>();
			case E_PC_State.BOX_OPEN: return gameObject.AddComponent<PC_State_BoxOpen>();
			case E_PC_State.ACTIVATE_GADGET: return gameObject.AddComponent<PC_State_Activate_Seal_Ston>();
			case E_PC_State.FLYWALK: return gameObject.AddComponent<PC_State_FlyWalk>();
			case E_PC_State.TAG_ATTACK: return gameObject.AddComponent<PC_State_Tag_Attack>();
			case E_PC_State.TAG_SWAP: return gameObject.AddComponent<PC_State_Tag_Swap>();
			case E_PC_State.DASH: return gameObject.AddComponent<PC_State_Dash>();
			case E_PC_State.DEMONFORM_START: return gameObject.AddComponent<PC_State_DemonForm_Start>();
			case E_PC_State.DEMONFORM_END: return gameObject.AddComponent<PC_State_DemonForm_End>();
			case E_PC_State.VICTORY: return gameObject.AddComponent<PC_State_Victory>();
			case E_PC_State.KNOCKDOWN: return gameObject.AddComponent<PC_State_KnockDown>();
			case E_PC_State.KNOCKOUT: return gameObject.AddComponent<PC_State_KnockOut>();
			case E_PC_State.KNOCKFLOATAIR: return gameObject.AddComponent<PC_State_KnockFloatair>();
			case E_PC_State.PULLED: return gameObject.AddComponent<PC_State_Pulled>();
			case E_PC_State.STUN: return gameObject.AddComponent<PC_State_Stun>();
			case E_PC_State.FREEZE: return gameObject.AddComponent<PC_State_Freeze>();
			case E_PC_State.CATCHED: return gameObject.AddComponent<PC_State_Catched>();
			case E_PC_State.VEHICLE_IDLE: return gameObject.AddComponent<PC_State_Vehicle_Idle>();
			case E_PC_State.VEHICLE_MOVE: return gameObject.AddComponent<PC_State_Vehicle_Move>();
			default: return null;
		}
	}

	/// <summary>
	/// Only this helper has a SHINMU case; the B-type, charge and jump helpers return null for it.
	/// </summary>
	PC_AbstractState GetAttackType()
	{
		switch (characterType)
		{
			case E_CHARACTER.BOW: return gameObject.AddComponent<PC_State_Attack_Bow_New>();
			case E_CHARACTER.LONG_SWARD: return gameObject.AddComponent<PC_State_Attack_Warrior>();
			case E_CHARACTER.SHINMU: return gameObject.AddComponent<PC_State_Attack_Sinmu>();
			case E_CHARACTER.Macho: return gameObject.AddComponent<PC_State_Attack_Macho>();
			case E_CHARACTER.SORCERER: return gameObject.AddComponent<PC_State_Attack_Sorcerer>();
			default: return null;
		}
	}

	PC_AbstractState GetBTypeAttackType()
	{
		switch (characterType)
		{
			case E_CHARACTER.LONG_SWARD: return gameObject.AddComponent<PC_State_BTypeAttack_Warrior>();
			case E_CHARACTER.Macho: return gameObject.AddComponent<PC_State_BTypeAttack_Macho>();
			case E_CHARACTER.BOW: return gameObject.AddComponent<PC_State_BTypeAttack_Archer>();
			case E_CHARACTER.SORCERER: return gameObject.AddComponent<PC_State_BTypeAttack_Sorcerer>();
			default: return null;
		}
	}

	PC_AbstractState GetCharageAttackType()
	{
		switch (characterType)
		{
			case E_CHARACTER.BOW: return gameObject.AddComponent<PC_State_ChargeAttack_Bow>();
			case E_CHARACTER.LONG_SWARD: return gameObject.AddComponent<PC_State_ChargeAttack_Warrior>();
			case E_CHARACTER.Macho: return gameObject.AddComponent<PC_State_ChargeAttack_Macho>();
			case E_CHARACTER.SORCERER: return gameObject.AddComponent<PC_State_ChargeAttack_Sorcerer>();
			default: return null;
		}
	}

	PC_AbstractState GetJumpType()
	{
		switch (characterType)
		{
			case E_CHARACTER.BOW: return gameObject.AddComponent<PC_State_Jump_Archer>();
			case E_CHARACTER.LONG_SWARD: return gameObject.AddComponent<PC_State_Jump_Warrior>();
			case E_CHARACTER.Macho: return gameObject.AddComponent<PC_State_Jump_Macho>();
			case E_CHARACTER.SORCERER: return gameObject.AddComponent<PC_State_Jump_Sorcerer>();
			default: return null;
		}
	}

	PC_AbstractState GetRollType()
	{
		switch (characterType)
		{
			case E_CHARACTER.Macho: return gameObject.AddComponent<PC_State_Roll_Macho>();
			case E_CHARACTER.SORCERER: return gameObject.AddComponent<PC_State_Roll_Sorcerer>();
			// Macho and SORCERER get their own roll. Every other character, including unlisted
			// ones, gets the shared PC_State_Roll, so ROLL never yields null.
			default: return gameObject.AddComponent<PC_State_Roll>();
		}
	}

	/// <summary>
	/// Builds the component for one skill id. The result is not stored in dic_state and gets no
	/// stateMgr here. Plain levels add a fresh component on every call. The three SPECIAL levels of
	/// a skill share one component: GetComponent returns the one already on the GameObject, and a
	/// new one is added only when none exists. Example: asking for SPECIAL1 and then SPECIAL3 of
	/// the same skill returns the same component.
	/// </summary>
	public PC_AbstractState GetSkillComponent(E_PC_SKILL skill)
	{
		switch (skill)
		{
			case E_PC_SKILL.SKILL_TURRET: return gameObject.AddComponent<PC_State_SKill_Turret>();
			case E_PC_SKILL.SKILL_RAIN: return gameObject.AddComponent<PC_State_Skill_Rain>();
			case E_PC_SKILL.SKILL_SWING: return gameObject.AddComponent<PC_State_Skill_Swing>();
			case E_PC_SKILL.SKILL_TYPHOONSHOT: return gameObject.AddComponent<PC_State_Skill_TyphoonShot>();
			case E_PC_SKILL.SKILL_HUNDREDLONGCUT_1: return gameObject.AddComponent<PC_State_Skill_Hundredlongcut_1st>();
			case E_PC_SKILL.SKILL_HUNDREDLONGCUT_2: return gameObject.AddComponent<PC_State_Skill_Hundredlongcut_2nd>();
			case E_PC_SKILL.SKILL_HUNDREDLONGCUT_3: return gameObject.AddComponent<PC_State_Skill_Hundredlongcut_3st>();
			case E_PC_SKILL.SKILL_ONESWORDCUT_1: return gameObject.AddComponent<PC_State_Skill_Oneswordcut_1st>();
			case E_PC_SKILL.SKILL_ONESWORDCUT_2: return gameObject.AddComponent<PC_State_Skill_Oneswordcut_2nd>();
			case E_PC_SKILL.SKILL_ONESWORDCUT_3: return gameObject.AddComponent<PC_State_Skill_Oneswordcut_3st>();
			case E_PC_SKILL.SKILL_SWAYINGATTACK_1: return gameObject.AddComponent<PC_State_Skill_SwayingAttack_1st>();
			case E_PC_SKILL.SKILL_SWAYINGATTACK_2: return gameObject.AddComponent<PC_State_Skill_SwayingAttack_2nd>();
			case E_PC_SKILL.SKILL_SWAYINGATTACK_3: return gameObject.AddComponent<PC_State_Skill_SwayingAttack_3st>();
			case E_PC_SKILL.SKILL_SPIRITTORNADO_1: return gameObject.AddComponent<PC_State_Skill_SpiritTornado_1st>();
			case E_PC_SKILL.SKILL_SPIRITTORNADO_2: return gameObject.AddComponent<PC_State_Skill_SpiritTornado_2nd>();
			case E_PC_SKILL.SKILL_SPIRITTORNADO_3: return gameObject.AddComponent<PC_State_Skill_SpiritTornado_3nd>();
			case E_PC_SKILL.SKILL_BLOODLUST_1: return gameObject.AddComponent<PC_State_Skill_BloodLust_1st>();
			case E_PC_SKILL.SKILL_BLOODLUST_2: return gameObject.AddComponent<PC_State_Skill_BloodLust_2nd>();
			case E_PC_SKILL.SKILL_BLOODLUST_3: return gameObject.AddComponent<PC_State_Skill_BloodLust_3nd>();

			case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL1:
			case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL2:
			case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL3:
				var skill1 = gameObject.GetComponent<PC_State_Skill_Hundredlongcut_Special>();
				if (skill1 != null) return skill1;
				return gameObject.AddComponent<PC_State_Skill_Hundredlongcut_Special>();

			case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL1:
			case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL2:
			case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL3:
				var skill2 = gameObject.GetComponent<PC_State_Skill_Oneswordcut_Special>();
				if (skill2 != null) return skill2;
				return gameObject.AddComponent<PC_State_Skill_Oneswordcut_Special>();

			case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL1:
			case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL2:
			case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL3:
				var skill3 = gameObject.GetComponent<PC_State_Skill_SwayingAttack_Special>();
				if (skill3 != null) return skill3;
				return gameObject.AddComponent<PC_State_Skill_SwayingAttack_Special>();

			case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL1:
			case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL2:
			case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL3:
				var skill4 = gameObject.GetComponent<PC_State_Skill_SpiritTornado_Special>();
				if (skill4 != null) return skill4;
				return gameObject.AddComponent<PC_State_Skill_SpiritTornado_Special>();

			case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL1:
			case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL2:
			case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL3:
				var skill5 = gameObject.GetComponent<PC_State_Skill_BloodLust_Special>();
				if (skill5 != null) return skill5;
				return gameObject.AddComponent<PC_State_Skill_BloodLust_Special>();

			//마초
			case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE1: return gameObject.AddComponent<PC_State_Skill_Macho_ShieldCharge_1>();
			case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE2: return gameObject.AddComponent<PC_State_Skill_Macho_ShieldCharge_2>();
			case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE3: return gameObject.AddComponent<PC_State_Skill_Macho_ShieldCharge_3>();
			case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT1: return gameObject.AddComponent<PC_State_Skill_Macho_BattleShout_1>();
			case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT2: return gameObject.AddComponent<PC_State_Skill_Macho_BattleShout_2>();
			case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT3: return gameObject.AddComponent<PC_State_Skill_Macho_BattleShout_3>();
			case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP1: return gameObject.AddComponent<PC_State_Skill_Macho_ShieldStamp_1>();
			case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP2: return gameObject.AddComponent<PC_State_Skill_Macho_ShieldStamp_2>();
			case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP3: return gameObject.AddComponent<PC_State_Skill_Macho_ShieldStamp_3>();
			case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK1: return gameObject.AddComponent<PC_State_Skill_Macho_CounterAttack_1>();
			case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK2: return gameObject.AddComponent<PC_State_Skill_Macho_CounterAttack_2>();
			case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK3: return gameObject.AddComponent<PC_State_Skill_Macho_CounterAttack_3>();
			case E_PC_SKILL.SKILL_MACHO_PULLING1: return gameObject.AddComponent<PC_State_Skill_Macho_Pulling_1>();
			case E_PC_SKILL.SKILL_MACHO_PULLING2: return gameObject.AddComponent<PC_State_Skill_Macho_Pulling_2>();
			case E_PC_SKILL.SKILL_MACHO_PULLING3: return gameObject.AddComponent<PC_State_Skill_Macho_Pulling_3>();

			case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL1:
			case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL2:
			case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL3:
				var skill6 = gameObject.GetComponent<PC_State_Skill_Macho_ShieldCharge_Special>();
				if (skill6 != null) return skill6;
				return gameObject.AddComponent<PC_State_Skill_Macho_ShieldCharge_Special>();

			case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL1:
			case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL2:
			case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL3:
				var skill7 = gameObject.GetComponent<PC_State_Skill_Macho_BattleShout_Special>();
				if (skill7 != null) return skill7;
				return gameObject.AddComponent<PC_State_Skill_Macho_BattleShout_Special>();

			case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL1:
			case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL2:
			case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL3:
				var skill8 = gameObject.GetComponent<PC_State_Skill_Macho_ShieldStamp_Special>();
				if (skill8 != null) return skill8;
				return gameObject.AddComponent<PC_State_Skill_Macho_ShieldStamp_Special>();

			case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL1:
			case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL2:
			case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL3:
				var skill9 = gameObject.GetComponent<PC_State_Skill_Macho_CounterAttack_Special>();
				if (skill9 != null) return skill9;
				return gameObject.AddComponent<PC_State_Skill_Macho_CounterAttack_Special>();

			case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL1:
			case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL2:
			case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL3:
				var skill10 = gameObject.GetComponent<PC_State_Skill_Macho_Pulling_Special>();
				if (skill10 != null) return skill10;
				return gameObject.AddComponent<PC_State_Skill_Macho_Pulling_Special>();

			//궁수
			case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN1: return gameObject.AddComponent<PC_State_Skill_Archer_ArrowRain_1st>();
			case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN2: return gameObject.AddComponent<PC_State_Skill_Archer_ArrowRain_2nd>();
			case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN3: return gameObject.AddComponent<PC_State_Skill_Archer_ArrowRain_3rd>();
			case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW1: return gameObject.AddComponent<PC_State_Skill_Archer_ExplosionArrow_1st>();
			case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW2: return gameObject.AddComponent<PC_State_Skill_Archer_ExplosionArrow_2nd>();
			case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW3: return gameObject.AddComponent<PC_State_Skill_Archer_ExplosionArrow_3rd>();
			case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE1: return gameObject.AddComponent<PC_State_Skill_Archer_SupportingFire_1st>();
			case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE2: return gameObject.AddComponent<PC_State_Skill_Archer_SupportingFire_2nd>();
			case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE3: return gameObject.AddComponent<PC_State_Skill_Archer_SupportingFire_3rd>();
			case E_PC_SKILL.SKILL_ARCHER_CHAINARROW1: return gameObject.AddComponent<PC_State_Skill_Archer_ChainArrow_1st>();
			case E_PC_SKILL.SKILL_ARCHER_CHAINARROW2: return gameObject.AddComponent<PC_State_Skill_Archer_ChainArrow_2nd>();
			case E_PC_SKILL.SKILL_ARCHER_CHAINARROW3: return gameObject.AddComponent<PC_State_Skill_Archer_ChainArrow_3rd>();
			case E_PC_SKILL.SKILL_ARCHER_CATAPULT1: return gameObject.AddComponent<PC_State_Skill_Archer_Catapult_1st>();
			case E_PC_SKILL.SKILL_ARCHER_CATAPULT2: return gameObject.AddComponent<PC_State_Skill_Archer_Catapult_2nd>();
			case E_PC_SKILL.SKILL_ARCHER_CATAPULT3: return gameObject.AddComponent<PC_State_Skill_Archer_Catapult_3rd>();

			case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL1:
			case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL2:
			case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL3:
				var skill11 = gameObject.GetComponent<PC_State_Skill_Archer_ArrowRain_Special>();
				if (skill11 != null) return skill11;
				return gameObject.AddComponent<PC_State_Skill_Archer_ArrowRain_Special>();

			case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL1:
			case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL2:
			case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL3:
				var skill12 = gameObject.GetComponent<PC_State_Skill_Archer_ExplosionArrow_Special>();
				if (skill12 != null) return skill12;
				return gameObject.AddComponent<PC_State_Skill_Archer_ExplosionArrow_Special>();

			case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL1:
			case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL2:
			case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL3:
				var skill13 = gameObject.GetComponent<PC_State_Skill_Archer_SupportingFire_Special>();
				if (skill13 != null) return skill13;
				return gameObject.AddComponent<PC_State_Skill_Archer_SupportingFire_Special>();

			case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL1:
			case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL2:
			case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL3:
				var skill14 = gameObject.GetComponent<PC_State_Skill_Archer_ChainArrow_Special>();
				if (skill14 != null) return skill14;
				return gameObject.AddComponent<PC_State_Skill_Archer_ChainArrow_Special>();

			case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL1:
			case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL2:
			case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL3:
				var skill15 = gameObject.GetComponent<PC_State_Skill_Archer_Catapult_Special>();
				if (skill15 != null) return skill15;
				return gameObject.AddComponent<PC_State_Skill_Archer_Catapult_Special>();

			//사신
			case E_PC_SKILL.SKILL_SORCERER_HEALBUF1:		return gameObject.AddComponent<PC_State_Skill_Sorcerer_Heal_1>();
			case E_PC_SKILL.SKILL_SORCERER_HEALBUF2:		return gameObject.AddComponent<PC_State_Skill_Sorcerer_Heal_2>();
			case E_PC_SKILL.SKILL_SORCERER_HEALBUF3:		return gameObject.AddComponent<PC_State_Skill_Sorcerer_Heal_3>();
			case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER1:	return gameObject.AddComponent<PC_State_Skill_Sorcerer_IncreasePower_1st>();
			case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER2:	return gameObject.AddComponent<PC_State_Skill_Sorcerer_IncreasePower_2st>();
			case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER3:	return gameObject.AddComponent<PC_State_Skill_Sorcerer_IncreasePower_3st>();
			case E_PC_SKILL.SKILL_SORCERER_ICEFOG1:			return gameObject.AddComponent<PC_State_Skill_Sorcerer_IceFog_1st>();
			case E_PC_SKILL.SKILL_SORCERER_ICEFOG2:			return gameObject.AddComponent<PC_State_Skill_Sorcerer_IceFog_2st>();
			case E_PC_SKILL.SKILL_SORCERER_ICEFOG3:			return gameObject.AddComponent<PC_State_Skill_Sorcerer_IceFog_3st>();
			case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL1:	return gameObject.AddComponent<PC_State_Skill_Sorcerer_ReturnedSoul_1st>();
			case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL2:	return gameObject.AddComponent<PC_State_Skill_Sorcerer_ReturnedSoul_2st>();
			case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL3:	return gameObject.AddComponent<PC_State_Skill_Sorcerer_ReturnedSoul_3st>();
			case E_PC_SKILL.SKILL_SORCERER_JUDGMENT1:		return gameObject.AddComponent<PC_State_Skill_Sorcerer_Judgment_1st>();
			case E_PC_SKILL.SKILL_SORCERER_JUDGMENT2:		return gameObject.AddComponent<PC_State_Skill_Sorcerer_Judgment_2st>();
			case E_PC_SKILL.SKILL_SORCERER_JUDGMENT3:		return gameObject.AddComponent<PC_State_Skill_Sorcerer_Judgment_3st>();

			case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL1:
			case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL2:
			case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL3:
			{
				// The Sorcerer specials sit in braced case blocks but follow the same
				// lookup-then-add rule as the other specials.
				var skill16 = gameObject.GetComponent<PC_State_Skill_Sorcerer_Heal_Special>();
				if (skill16 != null) return skill16;
				return gameObject.AddComponent<PC_State_Skill_Sorcerer_Heal_Special>();
			}

			case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL1:
			case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL2:
			case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL3:
			{
				var skill17 = gameObject.GetComponent<PC_State_Skill_Sorcerer_IncreasePower_Special>();
				if (skill17 != null) return skill17;
				return gameObject.AddComponent<PC_State_Skill_Sorcerer_IncreasePower_Special>();
			}

			case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL1:
			case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL2:
			case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL3:
			{
				var skill18 = gameObject.GetComponent<PC_State_Skill_Sorcerer_IceFog_Special>();
				if (skill18 != null) return skill18;
				return gameObject.AddComponent<PC_State_Skill_Sorcerer_IceFog_Special>();
			}

			case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL1:
			case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL2:
			case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL3:
			{
				var skill19 = gameObject.GetComponent<PC_State_Skill_Sorcerer_ReturnedSoul_Special>();
				if (skill19 != null) return skill19;
				return gameObject.AddComponent<PC_State_Skill_Sorcerer_ReturnedSoul_Special>();
			}

			case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL1:
			case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL2:
			case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL3:
			{
				var skill20 = gameObject.GetComponent<PC_State_Skill_Sorcerer_Judgment_Special>();
				if (skill20 != null) return skill20;
				return gameObject.AddComponent<PC_State_Skill_Sorcerer_Judgment_Special>();
			}
		}

		// Reached for any id without a case, including an int from the other overload that names
		// no member.
		return null;
	}


	/// <summary>
	/// Only IDLE, MOVE and ATTACK count. Within this class the list is filled once and never
	/// changed afterwards.
	/// </summary>
	void RegistryPossibleDemonform()
	{
		list_possibleState_demonform.Add(E_PC_State.IDLE);
		list_possibleState_demonform.Add(E_PC_State.MOVE);
		list_possibleState_demonform.Add(E_PC_State.ATTACK);
	}

	public PC_AbstractState GetSkillComponent(int id)
	{
		// Casts without a range check. An id that matches no E_PC_SKILL case falls through to
		// null.
		return GetSkillComponent((E_PC_SKILL)id);
	}

	//파괴
	public void Destroy()
	{
		// Destroys each state component and the unit controller, but not this manager. Unity's
		// Destroy takes effect after the current update loop, so those components remain for the
		// rest of the frame.
		foreach (var item in dic_state.Values)
		{
			GameObject.Destroy(item);
		}

		GameObject.Destroy(unit);

		// The tables are emptied at once. After this, Update, Action and CanMove lookups throw and
		// CanCancel returns false. The reserve queue and the demon-form list are left as they are.
		dic_state.Clear();
		dic_canCancel.Clear();
		dic_canMove.Clear();
	}

	public void SetReserveState(E_PC_State _reserveState)
	{
		// Entries are kept in arrival order. SetState reads only the head and acts on it only when
		// it is DEMONFORM_END.
		queue_ReserveState.Enqueue(_reserveState);
	}

	public E_PC_State CheckReserveState()
	{
		// Peeks without removing. NONE stands for an empty queue, so a queued NONE cannot be told
		// apart from no entry.
		if (queue_ReserveState.Count > 0)
		{
			return queue_ReserveState.Peek();
		}
		else
		{
			return E_PC_State.NONE;
		}
	}

	public E_PC_State GetReserveState()
	{
		// Removes and returns the head, or NONE when the queue is empty.
		if (queue_ReserveState.Count > 0)
		{
			return queue_ReserveState.Dequeue();
		}
		else return E_PC_State.NONE;
	}

	public void ClearReserveState()
	{
		// Drops every deferred state, including a pending DEMONFORM_END that SetState would
		// otherwise apply on its next successful check.
		queue_ReserveState.Clear();
	}

	public bool CheckPossibleDemonform()
	{
		// The list is created with the object and never replaced in this class, so this test does
		// not fail in practice. The answer is true only while the current state is IDLE, MOVE or
		// ATTACK.
		if (list_possibleState_demonform == null) return false;
		return (list_possibleState_demonform.Contains(state));
	}
}
