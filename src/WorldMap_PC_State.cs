/*
 * Runs the state machine for one player character on the world map, covering movement, combo
 * attacks, charge and B-type attacks, grabs, gadgets, knockbacks, skills, death and victory.
 * Initialize fills four handler tables keyed by E_PC_State: enter (Active), exit (Deactive),
 * per-frame (Update) and same-state refresh (UpdateInfo). It also builds bitmask cancel rules, so
 * no state change works before it runs. ChangeState checks the cancel mask, runs the old state's
 * exit handler and then the new state's enter handler, and Unity's Update calls the current
 * state's per-frame handler. Most per-frame handlers watch the animator's normalized time and go
 * back to IDLE when their clip ends. For the local player, handlers hook UI buttons and send
 * request packets, while remote players replay WorldMap_PlayerState entries that arrive from the
 * network.
 */
using MMO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Sibling controller component, set in Initialize; several enter handlers fetch it again when
    /// it is still null, and the hashData, animator and IsLocalPlayer properties all read through
    /// it.
    /// </summary>
    private WorldMap_PC_Controller controller;
    /// <summary>
    /// Sibling unit data, read for unit ID, speeds, skill ID bases and combo limits; the unit ID
    /// chooses which handlers are registered.
    /// </summary>
    private WorldMap_UnitData unitData;
    /// <summary>
    /// Tool object found under the right-hand bone chain; hidden at start and shown only while a
    /// "Mining_Progress" gadget action runs.
    /// </summary>
    private Transform mining;

    // 상태가 시작될때 Action Check
    private Dictionary<E_PC_State, State> dic_Active = new Dictionary<E_PC_State, State>(new StatesComparer());

    // 상태가 종료될때의 Action Check
    private Dictionary<E_PC_State, State> dic_Deactive = new Dictionary<E_PC_State, State>(new StatesComparer());

    // 상태가 갱신될때 Action Check
    private Dictionary<E_PC_State, Action> dic_Update = new Dictionary<E_PC_State, Action>(new StatesComparer());

    // 상태정보가 갱신될 때 Action Check
    private Dictionary<E_PC_State, State> dic_UpdateInfo = new Dictionary<E_PC_State, State>(new StatesComparer());

    // 상태가 갱신될 수 있는 정보
    private Dictionary<E_PC_State, E_PC_State> dic_canCancel = new Dictionary<E_PC_State, E_PC_State>(new StatesComparer());

    // 이동 가능한 정보
    private Dictionary<E_PC_State, bool> dic_CanMove = new Dictionary<E_PC_State, bool>(new StatesComparer());

    // 배틀 상태로 넘어갈 수 있는 정보
    private List<E_PC_State> lst_battleState = new List<E_PC_State>();

    // 변신을 할 수 있는 상황의 상태 리스트
    private List<E_PC_State> list_possibleState_demonform = new List<E_PC_State>();

    /// <summary>
    /// Pending attack steps, each a WorldMap_PlayerState carrying a skill ID, position and
    /// direction; ActiveAttack, ActiveLongAttack, ActiveBTypeAttack and the matching UpdateInfo
    /// handlers enqueue, and NextCombo or NextBTypeCombo dequeue one per combo step.
    /// </summary>
    private Queue<WorldMap_PlayerState> que_combo = new Queue<WorldMap_PlayerState>();

    /// <summary>
    /// State left by the most recent successful transition; set together with curState by
    /// ChangeState and ChangeStateForce.
    /// </summary>
    public E_PC_State preState { get; private set; }
    /// <summary>
    /// State whose Update handler runs each frame; ChangeState updates it before calling handlers,
    /// while ChangeStateForce updates it after them.
    /// </summary>
    public E_PC_State curState { get; private set; }

    /// <summary>
    /// Last main-state integer written by ChangeAnimation, kept only so a log line appears when the
    /// animation leaves BACKHOLD.
    /// </summary>
    private int prevState;

    /// <summary>
    /// Last direction reported for a remote player, as x and world z; Vector2.zero means it
    /// stopped, which makes NetworkMove steer to netPos and then go idle.
    /// </summary>
    private Vector2 netDir;

    /// <summary>
    /// Position a remote player is steered toward; UpdateInfo_Move puts it half a second of travel
    /// ahead of the reported position.
    /// </summary>
    private Vector3 netPos;

    /// <summary>
    /// Position stored when a remote player enters MOVE; UpdateMove passes this field to
    /// controller.SetPrePosition on the local-player branch.
    /// </summary>
    private Vector3 prePos;

    // current Combo
    private int currentCombo = 0;

    // next Combo
    public int nextCombo;

    /// <summary>
    /// Index of the effect within the current combo step; AttackEffects reads it for per-sub
    /// lookups (the macho tables have up to three per step), then increments it, and a new combo
    /// step resets it to 0.
    /// </summary>
    private int subComboForEffect = 0;

    /// <summary>
    /// True while a queued combo step is waiting to play or a request was just sent; the attack
    /// buttons refuse to send while it is set, and the Update handlers recompute it from the queue.
    /// </summary>
    private bool isNext = false;
    private bool forced = false;

    /// <summary>
    /// Set after an attack request is sent and cleared when the server's state for it arrives
    /// through an Active or UpdateInfo handler, so each button press produces one request until the
    /// reply comes back.
    /// </summary>
    private bool watingAttackPacket = false;

    /// <summary>
    /// Time passed to StartChargeAttack; Charging subtracts it from the current time to get how
    /// long the button has been held.
    /// </summary>
    private float startChargeTime;
    /// <summary>
    /// Pooled effects for the charge build-up, the full-charge notice and its loop; each is
    /// released to EffectManager under its own EffectType and nulled, so a second release is
    /// skipped.
    /// </summary>
    private GameObject fx_charge;
    private GameObject fx_chargeNotify;
    private GameObject fx_chargeLoop;

    /// <summary>
    /// Set when the charge button is used again late in the charge clip; lets UpdateChargeAttack
    /// leave at 0.9 of the clip rather than 1.0 for units other than the bow.
    /// </summary>
    private bool isNextState = false;

    /// <summary>
    /// Makes the charge sound play once per charge; StartChargeAttack clears it and Charging sets
    /// it.
    /// </summary>
    private bool isSFX = false;

    // isBTypeAttack - Btype Attack Active
    public bool isBTypeAttack;

    // isBTypeChargeCoolTime 
    private bool isBTypeChargeCoolTime = false;

    /// <summary>
    /// Skill driver component, initialised with the unit ID in Initialize; the SKILL_A/B/C handlers
    /// forward start, update and exit to it.
    /// </summary>
    public Worldmap_PC_AllSkill allSkill { get; private set; }

    /// <summary>
    /// The next three properties read through controller, so they throw if used before controller
    /// is assigned.
    /// </summary>
    private PlayerHashData hashData { get { return controller.hashData; } }
    private Animator animator { get { return controller.animator; } }
    private bool IsLocalPlayer { get { return controller.IsLocalPlayer(); } }

    /// <summary>
    /// When true, the idle and move handlers use the vehicle animations and tell the controller to
    /// update the vehicle animation.
    /// </summary>
    public bool IsRide { get; set; }

    /// <summary>
    /// Compares and hashes E_PC_State by its integer value; every state dictionary in this class is
    /// built with it.
    /// </summary>
    private class StatesComparer : IEqualityComparer<E_PC_State>
    {
        public bool Equals(E_PC_State x, E_PC_State y)
        {
            return x == y;
        }

        public int GetHashCode(E_PC_State obj)
        {
            return (int)obj;
        }
    }

    /// <summary>
    /// Signature of enter, exit and refresh handlers; the argument is null when a change is
    /// requested with a bare E_PC_State, so any handler that reads it needs the
    /// WorldMap_PlayerState overloads.
    /// </summary>
    private delegate void State(WorldMap_PlayerState state);

    // Use This to initialize
    public void Initialize()
    {
        // Order matters: controller and unitData must be set before the Registry methods, because
        // those read unitData.unitId to choose bow and macho variants.
        controller = GetComponent<WorldMap_PC_Controller>();
        unitData = GetComponent<WorldMap_UnitData>();

        allSkill = GetComponent<Worldmap_PC_AllSkill>();
        allSkill.Initialize(unitData.unitId);

        // Clearing first lets Initialize run again, since Dictionary.Add throws on a key that is
        // already present.
        ResetRegist();
        RegistryActivate();
        RegistryDeactive();
        RegistryUpdate();
        RegistryUpdateInfo();
        RegisterCanCancel();
        RegisterCanMove();
        RegistryPossibleDemonform();
        RegisttyBattleState();

        // The mining tool is looked up by a fixed bone path; renaming any bone in the rig breaks
        // this lookup.
        mining = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Mining");
        // A missing tool logs an error and returns before curState is set to IDLE, so curState
        // keeps whatever value it had.
        if (mining == null)
        {
            LogMgr.LogError(LogEnum.Default, "Not Found Mining Game Object");
            return;
        }

        mining.gameObject.SetActive(false);
        curState = E_PC_State.IDLE;
    }

    // Use This to Reset Regist
    private void ResetRegist()
    {
        dic_Active.Clear();
        dic_Deactive.Clear();
        dic_Update.Clear();
        dic_UpdateInfo.Clear();
        dic_canCancel.Clear();
        dic_CanMove.Clear();
        list_possibleState_demonform.Clear();
        lst_battleState.Clear();
    }

    // Use This to Registry Action(c#)
    public void RegistryActivate()
    {
        // Bow units get the long-range attack handlers for ATTACK, and MACHO units get the guard
        // handlers for ROLL; the same two unit checks appear in all four Registry methods so that
        // a state's enter, exit, update and refresh handlers always belong together.
        dic_Active.Add(E_PC_State.IDLE, ActiveIdle);
        dic_Active.Add(E_PC_State.MOVE, ActiveMove);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.BOW_ID)
        {
            dic_Active.Add(E_PC_State.ATTACK, ActiveLongAttack);
        }
        else
        {
            dic_Active.Add(E_PC_State.ATTACK, ActiveAttack);
        }

        dic_Active.Add(E_PC_State.CHARGE_ATTACK, ActiveChargeAttack);
        dic_Active.Add(E_PC_State.BTYPEATTACK, ActiveBTypeAttack);
        dic_Active.Add(E_PC_State.BACKHOLD, ActiveGrab);
        dic_Active.Add(E_PC_State.BOX_OPEN, ActiveBoxOpen);
        dic_Active.Add(E_PC_State.DEMONFORM_START, ActiveDemonformStart);
        dic_Active.Add(E_PC_State.DEMONFORM_END, ActiveDemonFormEnd);
        dic_Active.Add(E_PC_State.DIE, ActiveDie);
        dic_Active.Add(E_PC_State.FREEZE, ActiveFreez);

        dic_Active.Add(E_PC_State.ACTIVATE_GADGET, ActiveGadgetRun);
        if (unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            dic_Active.Add(E_PC_State.ROLL, ActiveGuard);
        }
        else
        {
            dic_Active.Add(E_PC_State.ROLL, ActiveRoll);
        }

        dic_Active.Add(E_PC_State.HIT, ActiveHit);
        dic_Active.Add(E_PC_State.KNOCKDOWN, ActiveKnockDown);
        dic_Active.Add(E_PC_State.KNOCKFLOATAIR, ActiveKnockFloatair);
        dic_Active.Add(E_PC_State.KNOCKOUT, ActiveKnockOut);
        dic_Active.Add(E_PC_State.STUN, ActiveStun);
        dic_Active.Add(E_PC_State.SKILL_A, ActiveSkillA);
        dic_Active.Add(E_PC_State.SKILL_B, ActiveSkillB);
        dic_Active.Add(E_PC_State.SKILL_C, ActiveSkillC);
        dic_Active.Add(E_PC_State.VICTORY, ActiveVictory);
    }

    // Use This to Registry Deactive
    public void RegistryDeactive()
    {
        // Exit handlers, chosen by the same unit checks as RegistryActivate so each state's exit
        // matches its enter.
        dic_Deactive.Add(E_PC_State.IDLE, DeactiveIdle);
        dic_Deactive.Add(E_PC_State.MOVE, DeactiveMove);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.BOW_ID)
        {
            dic_Deactive.Add(E_PC_State.ATTACK, DeactiveLongAttack);
        }
        else
        {
            dic_Deactive.Add(E_PC_State.ATTACK, DeactiveAttack);
        }

        dic_Deactive.Add(E_PC_State.CHARGE_ATTACK, DeactiveChargeAttack);
        dic_Deactive.Add(E_PC_State.BTYPEATTACK, DeactiveBTypeAttack);
        dic_Deactive.Add(E_PC_State.BACKHOLD, DeactiveGrab);
        dic_Deactive.Add(E_PC_State.BOX_OPEN, DeactiveBoxOpen);
        dic_Deactive.Add(E_PC_State.DEMONFORM_START, DeactiveDemonformStart);
        dic_Deactive.Add(E_PC_State.DEMONFORM_END, DeactiveDemonFormEnd);
        dic_Deactive.Add(E_PC_State.DIE, DeactiveDie);
        dic_Deactive.Add(E_PC_State.FREEZE, DeactiveFreez);
        dic_Deactive.Add(E_PC_State.ACTIVATE_GADGET, DeactiveGadgetRun);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            dic_Deactive.Add(E_PC_State.ROLL, DeactiveGuard);
        }
        else
        {
            dic_Deactive.Add(E_PC_State.ROLL, DeactiveRoll);
        }

        dic_Deactive.Add(E_PC_State.HIT, DeactiveHit);
        dic_Deactive.Add(E_PC_State.KNOCKDOWN, DeactiveKnockDown);
        dic_Deactive.Add(E_PC_State.KNOCKFLOATAIR, DeactiveKnockFloatair);
        dic_Deactive.Add(E_PC_State.KNOCKOUT, DeactiveKnockOut);
        dic_Deactive.Add(E_PC_State.STUN, DeactiveStun);
        dic_Deactive.Add(E_PC_State.SKILL_A, DeactiveSkillA);
        dic_Deactive.Add(E_PC_State.SKILL_B, DeactiveSkillB);
        dic_Deactive.Add(E_PC_State.SKILL_C, DeactiveSkillC);
        dic_Deactive.Add(E_PC_State.VICTORY, DeactiveVictory);
    }

    // Use This to Registry Update
    public void RegistryUpdate()
    {
        // Per-frame handlers; Update skips states with no entry here.
        dic_Update.Add(E_PC_State.IDLE, UpdateIdle);
        dic_Update.Add(E_PC_State.MOVE, UpdateMove);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.BOW_ID)
        {
            dic_Update.Add(E_PC_State.ATTACK, UpdateLongAttack);
        }
        else
        {
            dic_Update.Add(E_PC_State.ATTACK, UpdateAttack);
        }

        dic_Update.Add(E_PC_State.CHARGE_ATTACK, UpdateChargeAttack);
        dic_Update.Add(E_PC_State.BTYPEATTACK, UpdateBTypeAttack);
        dic_Update.Add(E_PC_State.BACKHOLD, UpdateGrab);
        dic_Update.Add(E_PC_State.BOX_OPEN, UpdateBoxOpen);
        dic_Update.Add(E_PC_State.DEMONFORM_START, UpdateDemonformStart);
        dic_Update.Add(E_PC_State.DEMONFORM_END, UpdateDemonFormEnd);
        dic_Update.Add(E_PC_State.DIE, UpdateDie);
        dic_Update.Add(E_PC_State.FREEZE, UpdateFreez);
        dic_Update.Add(E_PC_State.ACTIVATE_GADGET, UpdateGadgetRun);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            dic_Update.Add(E_PC_State.ROLL, UpdateGuard);
        }
        else
        {
            dic_Update.Add(E_PC_State.ROLL, UpdateRoll);
        }

        dic_Update.Add(E_PC_State.HIT, UpdateHit);
        dic_Update.Add(E_PC_State.KNOCKDOWN, UpdateKnockDown);
        dic_Update.Add(E_PC_State.KNOCKFLOATAIR, UpdateKnockFloatair);
        dic_Update.Add(E_PC_State.KNOCKOUT, UpdateKnockOut);
        dic_Update.Add(E_PC_State.STUN, UpdateStun);
        dic_Update.Add(E_PC_State.SKILL_A, UpdateSkillA);
        dic_Update.Add(E_PC_State.SKILL_B, UpdateSkillB);
        dic_Update.Add(E_PC_State.SKILL_C, UpdateSkillC);
        dic_Update.Add(E_PC_State.VICTORY, UpdateVictory);
    }

    // Use This to Registry UpdateInfo
    public void RegistryUpdateInfo()
    {
        // Refresh handlers called when a packet arrives for the state already running; VICTORY has
        // none, so UpdateInfo and UpdatePlayerState skip it.
        dic_UpdateInfo.Add(E_PC_State.IDLE, UpdateInfo_Idle);
        dic_UpdateInfo.Add(E_PC_State.MOVE, UpdateInfo_Move);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.BOW_ID)
        {
            dic_UpdateInfo.Add(E_PC_State.ATTACK, UpdateInfo_LongAttack);
        }
        else
        {
            dic_UpdateInfo.Add(E_PC_State.ATTACK, UpdateInfo_Attack);
        }

        dic_UpdateInfo.Add(E_PC_State.CHARGE_ATTACK, UpdateInfo_ChargeAttack);
        dic_UpdateInfo.Add(E_PC_State.BTYPEATTACK, UpdateInfo_BTypeAttack);
        dic_UpdateInfo.Add(E_PC_State.BACKHOLD, UpdateInfo_Grab);
        dic_UpdateInfo.Add(E_PC_State.BOX_OPEN, UpdateInfo_BoxOpen);
        dic_UpdateInfo.Add(E_PC_State.DEMONFORM_START, UpdateInfo_DemonformStart);
        dic_UpdateInfo.Add(E_PC_State.DEMONFORM_END, UpdateInfo_DemonFormEnd);
        dic_UpdateInfo.Add(E_PC_State.DIE, UpdateInfo_Die);
        dic_UpdateInfo.Add(E_PC_State.FREEZE, UpdateInfo_Freez);
        dic_UpdateInfo.Add(E_PC_State.ACTIVATE_GADGET, UpdateInfo_GadgetRun);

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            dic_UpdateInfo.Add(E_PC_State.ROLL, UpdateInfo_Guard);
        }
        else
        {
            dic_UpdateInfo.Add(E_PC_State.ROLL, UpdateInfo_Roll);
        }

        dic_UpdateInfo.Add(E_PC_State.HIT, UpdateInfo_Hit);
        dic_UpdateInfo.Add(E_PC_State.KNOCKDOWN, UpdateInfo_KnockDown);
        dic_UpdateInfo.Add(E_PC_State.KNOCKFLOATAIR, UpdateInfo_KnockFloatair);
        dic_UpdateInfo.Add(E_PC_State.KNOCKOUT, UpdateInfo_KnockOut);
        dic_UpdateInfo.Add(E_PC_State.STUN, UpdateInfo_Stun);
        dic_UpdateInfo.Add(E_PC_State.SKILL_A, UpdateInfo_SkillA);
        dic_UpdateInfo.Add(E_PC_State.SKILL_B, UpdateInfo_SkillB);
        dic_UpdateInfo.Add(E_PC_State.SKILL_C, UpdateInfo_SkillC);
    }

    /// <summary>
    /// Read by CanMove, which indexes the table without a ContainsKey check, so any state curState
    /// can hold needs an entry or CanMove throws KeyNotFoundException.
    /// </summary>
    public void RegisterCanMove()
    {
        dic_CanMove.Add(E_PC_State.IDLE, true);
        dic_CanMove.Add(E_PC_State.MOVE, true);
        dic_CanMove.Add(E_PC_State.ATTACK, false);
        dic_CanMove.Add(E_PC_State.BTYPEATTACK, false);
        dic_CanMove.Add(E_PC_State.CHARGE_ATTACK, false);
        dic_CanMove.Add(E_PC_State.BACKHOLD, false);
        dic_CanMove.Add(E_PC_State.SKILL_A, false);
        dic_CanMove.Add(E_PC_State.SKILL_B, false);
        dic_CanMove.Add(E_PC_State.SKILL_C, false);
        dic_CanMove.Add(E_PC_State.BOX_OPEN, false);
        dic_CanMove.Add(E_PC_State.HIT, false);
        dic_CanMove.Add(E_PC_State.ROLL, false);
        dic_CanMove.Add(E_PC_State.DIE, false);
        dic_CanMove.Add(E_PC_State.STUN, false);
        dic_CanMove.Add(E_PC_State.KNOCKDOWN, false);
        dic_CanMove.Add(E_PC_State.KNOCKFLOATAIR, false);
        dic_CanMove.Add(E_PC_State.KNOCKOUT, false);
        dic_CanMove.Add(E_PC_State.ACTIVATE_GADGET, true);
        dic_CanMove.Add(E_PC_State.DEMONFORM_START, false);
        dic_CanMove.Add(E_PC_State.DEMONFORM_END, false);
        dic_CanMove.Add(E_PC_State.FREEZE, false);
        dic_CanMove.Add(E_PC_State.VICTORY, false);
        dic_CanMove.Add(E_PC_State.VEHICLE_IDLE, false);
        dic_CanMove.Add(E_PC_State.VEHICLE_MOVE, true);
    }

    // Use This to RegisrerCanCancel
    public void RegisterCanCancel()
    {
        // IDLE
        dic_canCancel.Add(E_PC_State.IDLE, SetIgnorState());

        // MOVE
        dic_canCancel.Add(E_PC_State.MOVE, SetIgnorState());

        // ATTACK
        dic_canCancel.Add(E_PC_State.ATTACK, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT));

        // BTYPEATTACK
        dic_canCancel.Add(E_PC_State.BTYPEATTACK, SetIgnorState(E_PC_State.MOVE, E_PC_State.ATTACK, E_PC_State.HIT, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BOX_OPEN, E_PC_State.BACKHOLD, E_PC_State.ATTACK));

        // CHARGE_ATTACK
        dic_canCancel.Add(E_PC_State.CHARGE_ATTACK, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BOX_OPEN, E_PC_State.BACKHOLD, E_PC_State.ATTACK));

        // BACKHOLD
        dic_canCancel.Add(E_PC_State.BACKHOLD, SetIgnorState(E_PC_State.ATTACK, E_PC_State.HIT, E_PC_State.SKILL_A,
            E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.BACKHOLD, E_PC_State.CHARGE_ATTACK, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.BTYPEATTACK));

        // SKILL_A
        dic_canCancel.Add(E_PC_State.SKILL_A, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));

        // SKILL_B
        dic_canCancel.Add(E_PC_State.SKILL_B, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));

        // SKILL_C
        dic_canCancel.Add(E_PC_State.SKILL_C, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));

        // BOX_OPEN
        dic_canCancel.Add(E_PC_State.BOX_OPEN, SetIgnorState(E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH));

        // HIT
        dic_canCancel.Add(E_PC_State.HIT, SetIgnorState(E_PC_State.BTYPEATTACK));

        // ROLL
        dic_canCancel.Add(E_PC_State.ROLL, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH));

        // DIE
        dic_canCancel.Add(E_PC_State.DIE, SetIgnorState());

        // STUN
        dic_canCancel.Add(E_PC_State.STUN, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH));

        // KNOKCDOWN
        dic_canCancel.Add(E_PC_State.KNOCKDOWN, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.PULLED, E_PC_State.KNOCKFLOATAIR, E_PC_State.KNOCKOUT));

        // KNOCKFLOTAIR
        dic_canCancel.Add(E_PC_State.KNOCKFLOATAIR, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.PULLED, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT));

        // KNOCKOUT
        dic_canCancel.Add(E_PC_State.KNOCKOUT, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.PULLED, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKFLOATAIR));

        // ACTIVATE_GADGET
        dic_canCancel.Add(E_PC_State.ACTIVATE_GADGET, SetIgnorState());

        // DEMONFROM_START
        dic_canCancel.Add(E_PC_State.DEMONFORM_START, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH));

        // DEMONFROM_END
        dic_canCancel.Add(E_PC_State.DEMONFORM_END, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH));

        // FREEZ
        dic_canCancel.Add(E_PC_State.FREEZE, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH));

        // VICTORY
        dic_canCancel.Add(E_PC_State.VICTORY, SetIgnorState(E_PC_State.MOVE, E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.BACKHOLD, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKOUT, E_PC_State.KNOCKFLOATAIR));

        // PULLED
        dic_canCancel.Add(E_PC_State.PULLED, SetIgnorState(E_PC_State.HIT, E_PC_State.ATTACK, E_PC_State.BTYPEATTACK,
            E_PC_State.SKILL_A, E_PC_State.SKILL_B, E_PC_State.SKILL_C, E_PC_State.ROLL, E_PC_State.GUARD, E_PC_State.CHARGE_ATTACK, E_PC_State.JUMP, E_PC_State.DASH, E_PC_State.KNOCKDOWN, E_PC_State.KNOCKFLOATAIR, E_PC_State.KNOCKOUT));

        // VEHICLE_IDLE
        dic_canCancel.Add(E_PC_State.VEHICLE_IDLE, SetIgnorState());

        // VEHICLE_MOVE
        dic_canCancel.Add(E_PC_State.VEHICLE_MOVE, SetIgnorState());
    }

    /// <summary>
    /// States that count as combat; UpdateBattleState checks the state being left against this
    /// list.
    /// </summary>
    private void RegisttyBattleState()
    {
        // ATTACK
        lst_battleState.Add(E_PC_State.ATTACK);

        // CHARGE_ATTACK
        lst_battleState.Add(E_PC_State.CHARGE_ATTACK);

        // BTYPEATTACK
        lst_battleState.Add(E_PC_State.BTYPEATTACK);

        // SKILL_A
        lst_battleState.Add(E_PC_State.SKILL_A);

        // SKILL_B
        lst_battleState.Add(E_PC_State.SKILL_B);

        // SKILL_C
        lst_battleState.Add(E_PC_State.SKILL_C);

        // HIT
        lst_battleState.Add(E_PC_State.HIT);

        // KNOKCDOWN
        lst_battleState.Add(E_PC_State.KNOCKDOWN);

        // KNOCKOUT
        lst_battleState.Add(E_PC_State.KNOCKOUT);

        // KNOCKFLOTAIR
        lst_battleState.Add(E_PC_State.KNOCKFLOATAIR);
    }

    /// <summary>
    /// States from which CheckPossibleDemonform allows the demon-form change.
    /// </summary>
    private void RegistryPossibleDemonform()
    {
        // Idle
        list_possibleState_demonform.Add(E_PC_State.IDLE);

        // Move
        list_possibleState_demonform.Add(E_PC_State.MOVE);

        // Attack
        list_possibleState_demonform.Add(E_PC_State.ATTACK);

        // ChargeAttack
        list_possibleState_demonform.Add(E_PC_State.CHARGE_ATTACK);

        // Hit
        list_possibleState_demonform.Add(E_PC_State.HIT);

        // BTypeAttack
        list_possibleState_demonform.Add(E_PC_State.BTYPEATTACK);

        // ActivateGadget
        list_possibleState_demonform.Add(E_PC_State.ACTIVATE_GADGET);
    }

    // Use This To Set IgnorState
    private E_PC_State SetIgnorState(params object[] ignorState)
    {
        // Builds a cancel mask starting from MAX's bit pattern and clears one bit for each state
        // listed, so the listed states are the ones that may not interrupt the owner state. A call
        // with no arguments, as for IDLE, MOVE, DIE, ACTIVATE_GADGET and the vehicle states,
        // leaves MAX unchanged. For example, ATTACK lists MOVE and HIT, so CanCancel(MOVE) while
        // attacking fails, while any state whose bit MAX carries passes.
        E_PC_State value = E_PC_State.MAX;
        if (ignorState.Length > 0)
        {
            E_PC_State ignor = E_PC_State.NONE;
            foreach (E_PC_State ignorPC_state in ignorState)
            {
                // Each state's bit is 1 shifted by its value, computed in int; C# uses only the
                // low five bits of an int shift count, so state values must stay below 32 for each
                // to get its own bit. Listing a state twice is harmless because OR-ing a bit again
                // changes nothing.
                ignor |= ((E_PC_State)(1 << (int)ignorPC_state));
            }

            // Clearing with the inverse keeps every MAX bit that was not listed.
            value &= ~ignor;
        }

        return value;
    }

    // Use This to CanCancel State
    public bool CanCancel(E_PC_State state)
    {
        // Both the target and the current state must have a mask; a missing entry on either side
        // refuses the change.
        if (dic_canCancel.ContainsKey(state) == false)
        {
            return false;
        }

        if (dic_canCancel.ContainsKey(curState) == false)
        {
            return false;
        }

        // Tests the target's bit in the current state's mask; a set bit means the target may
        // interrupt. Example: current HIT, whose mask clears only BTYPEATTACK, so a B-type attack
        // is refused during a hit.
        if ((dic_canCancel[curState] & ((E_PC_State)(1 << (int)state))) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when a transition happened. The checks run in order: a forced first death
    /// from NONE, then an inactive object, a NONE target, the same state, leaving DIE for anything
    /// but SWAP, and the cancel mask. curState is updated before the handlers run, so the exit
    /// handler already sees the new state. Both handlers get null.
    /// </summary>
    public bool ChangeState(E_PC_State _nextState)
    {
        // 현재 상태가 NONE이고 Die로 바꾸고 싶을 경우 강제로 Active를 실행
        if (curState == E_PC_State.NONE && _nextState == E_PC_State.DIE)
        {
            // The NONE-to-DIE path runs only the DIE enter handler, because there is no exit
            // handler for NONE, and it bypasses the active-object and cancel checks.
            dic_Active[_nextState](null);
            preState = curState;
            curState = _nextState;
            return true;
        }

        if (gameObject.activeSelf == false)
        {
            return false;
        }

        if (_nextState == E_PC_State.NONE)
        {
            return false;
        }

        if (curState == _nextState)
        {
            return false;
        }

        if (curState == E_PC_State.DIE && _nextState != E_PC_State.SWAP)
        {
            return false;
        }

        if (CanCancel(_nextState) == false)
        {
            return false;
        }

        // Called with the state being left, so ending an attack, skill, hit or knock flags the
        // controller as in battle.
        UpdateBattleState(curState);

        preState = curState;
        curState = _nextState;

        dic_Deactive[preState](null);
        dic_Active[curState](null);

        return true;
    }

    /// <summary>
    /// Same checks and order as the enum overload, but the enter handler receives the packet state
    /// and a repeat of the current state refreshes it through UpdateInfo, for example the next
    /// combo step arriving while ATTACK runs. _state must not be null, since its nextState is read
    /// first.
    /// </summary>
    public bool ChangeState(WorldMap_PlayerState _state)
    {
        // 현재 상태가 NONE이고 Die로 바꾸고 싶을 경우 강제로 Active를 실행
        if (curState == E_PC_State.NONE && _state.nextState == E_PC_State.DIE)
        {
            dic_Active[_state.nextState](_state);
            preState = curState;
            curState = _state.nextState;
            return true;
        }

        if (gameObject.activeSelf == false)
        {
            return false;
        }

        if (_state.nextState == E_PC_State.NONE)
        {
            return false;
        }

        // 같은 상태일 경우
        // 상태 정보를 갱신해 주도록 로직을 변경
        if (curState == _state.nextState)
        {
            // Returns false even though the refresh ran, so callers cannot tell a refresh from a
            // refusal.
            UpdateInfo(_state);
            return false;
        }

        if (curState == E_PC_State.DIE && _state.nextState != E_PC_State.SWAP)
        {
            return false;
        }

        if (CanCancel(_state.nextState) == false)
        {
            return false;
        }

        UpdateBattleState(curState);

        preState = curState;
        curState = _state.nextState;

        dic_Deactive[preState](null);
        dic_Active[curState](_state);

        return true;
    }

    // Use This to ChangeStateForce
    public void ChangeStateForce(WorldMap_PlayerState _state)
    {
        // Skips the cancel mask, the same-state check and the DIE guard, but still refuses an
        // inactive object or a NONE current state. The exit and enter handlers run before curState
        // and preState change, so inside them curState is still the old state. Forcing the current
        // state runs its exit and enter again as a restart.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        if (curState == E_PC_State.NONE)
        {
            return;
        }

        UpdateBattleState(curState);

        dic_Deactive[curState](_state);
        dic_Active[_state.nextState](_state);

        preState = curState;
        curState = _state.nextState;
    }

    // Use This to ChangeStateForce
    public void ChangeStateForce(E_PC_State _nextState)
    {
        // Enum form of the forced change; both handlers receive null, so it only suits states
        // whose enter handler does not read the argument.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        if (curState == E_PC_State.NONE)
        {
            return;
        }

        UpdateBattleState(curState);

        dic_Deactive[curState](null);
        dic_Active[_nextState](null);

        preState = curState;
        curState = _nextState;
    }

    // Use This to Check Cancle State
    public bool CheckCancelState()
    {
        // True when the current state has a cancel mask; it does not check whether any particular
        // target is allowed.
        if (dic_canCancel.ContainsKey(curState) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Dispatches on the packet's own nextState; ChangeState calls it only when that equals
    /// curState, so it refreshes the running state.
    /// </summary>
    private void UpdateInfo(WorldMap_PlayerState _state)
    {
        // As in UpdatePlayerState, a missing handler is skipped silently.
        if (dic_UpdateInfo.ContainsKey(_state.nextState) == false)
        {
            return;
        }

        dic_UpdateInfo[_state.nextState](_state);
    }

    /// <summary>
    /// Writes the animator's main-state integer through the hashed parameter and remembers it in
    /// prevState; the log fires only when leaving the BACKHOLD value, and the casts to E_PC_State
    /// only give the log readable names.
    /// </summary>
    private void ChangeAnimation(int _state)
    {
        if (prevState == GlobalDefine.AnimatorState.ANI_BACKHOLD && _state != GlobalDefine.AnimatorState.ANI_BACKHOLD)
        {
            LogMgr.Log(LogEnum.Default, "ChangeAnimation " + (E_PC_State)(prevState) + " " + (E_PC_State)_state);
        }

        prevState = _state;
        animator.SetInteger(hashData.paramMainState, _state);
    }

    /// <summary>
    /// Unlike UpdateInfo, this dispatches on curState rather than on the packet's state, so a
    /// packet for another state is handed to the current state's refresh handler.
    /// </summary>
    public void UpdatePlayerState(WorldMap_PlayerState state)
    {
        // VICTORY, VEHICLE_IDLE, VEHICLE_MOVE and PULLED have no UpdateInfo entry, so a call while
        // in one of them is skipped, as in UpdateInfo.
        if (dic_UpdateInfo.ContainsKey(curState) == false)
        {
            return;
        }

        dic_UpdateInfo[curState](state);
    }

    // Use This to CheckPossibleDemonform
    public bool CheckPossibleDemonform()
    {
        // True only for the seven states registered in RegistryPossibleDemonform.
        if (list_possibleState_demonform == null)
        {
            return false;
        }

        return list_possibleState_demonform.Contains(curState);
    }

    /// <summary>
    /// Unity calls this every frame; NONE and states with no per-frame handler do nothing.
    /// </summary>
    private void Update()
    {

        if (curState == E_PC_State.NONE)
        {
            return;
        }

        if (dic_Update.ContainsKey(curState) == false)
        {
            return;
        }

        dic_Update[curState]();
    }


    /// <summary>
    /// Only ever sets the battle flag to true; clearing it happens outside this class.
    /// </summary>
    public void UpdateBattleState(E_PC_State _state)
    {
        if (lst_battleState.Contains(_state) == false)
        {
            return;
        }

        controller.SetBattleState(true);
    }

    ////////////////////////////////////
    // Start Function
    ////////////////////////////////////

    public void ResetAttack()
    {
        // Returns the attack sequence to a clean start: empties the combo queue, zeroes combo and
        // charge counters, and clears every pending-request flag here and on the controller, along
        // with the guard flag, the charge flag and the grab target. Because it clears
        // backHoldTarget, calling it during BACKHOLD drops the grab target that DeactiveGrab would
        // otherwise clear.
        que_combo.Clear();
        nextCombo = 0;
        chargeLevel = 0;
        currentCombo = 0;
        subComboForEffect = 0;
        isNext = false;
        isBTypeAttack = false;
        watingAttackPacket = false;
        
        controller.sendNormalAttackPacket = false;
        controller.sendBackholdPacket = false;
        controller.sendChargePacket = false;
        controller.sendSkillPacket = false;
        controller.isGuard = false;
        unitData.isChargeOn = false;
        controller.backHoldTarget = null;
    }

    // Use This to This>> Target Direction;
    private void UpdateAttackDirection()
    {
        // Turns the character to face the controller's target on the horizontal plane; the target
        // marker is refreshed only for the local player, even when there is no target, and with no
        // target the rotation is left unchanged.
        Transform target = controller.GetTargetMonster();

        if (IsLocalPlayer == true)
        {
            controller.UpdateTargetEffect(target);
        }

        if (target == null)
        {
            return;
        }

        Vector3 dir = target.position - transform.position;
        dir.y = 0f;
        transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
    }

    // Use This to Get Next Position
    // _ID : 스킬 혹은 공격ID
    // _index : partIndex
    public vector2 GetSkillNextPosition(int _ID, int _index)
    {
        // Returns the x/z point a skill or attack step dashes to. A missing skill row returns the
        // current x/z, meaning no movement.
        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_ID);

        if (skillInfo == null)
        {
            return new vector2(transform.position.x, transform.position.z);
        }

        // 스킬 정보를 통해서 skill_grade에 5를 곱한 후 해당 index에서 moveDistance를 가져온 후
        // 해당위치로 이동한다. 현재는 레벨은 1로 통일한 상태이기 때문에.. skill_grade값을 이용한다.
        int level = (skillInfo.skill_grade == 0) ? 1 : ((skillInfo.skill_grade - 1) * GlobalDefine.GameDefine.DISPLAY_SKILL_LV_MAX) + 1;
        // The level row is looked up with a level derived from skill_grade: grade 0 or 1 gives
        // level 1, grade 2 gives DISPLAY_SKILL_LV_MAX + 1, and each further grade adds another
        // DISPLAY_SKILL_LV_MAX. The row must exist for any part index below that maximum.
        TableDataSkillLevelUp<int> skillLevelInfo = TableManager.instance.tableSkillLevelUp.GetData(_ID, level);
        // Part indexes at or past DISPLAY_SKILL_LV_MAX keep this default of one unit forward.
        float moveDis = 1f;

        if (_index < GlobalDefine.GameDefine.DISPLAY_SKILL_LV_MAX)
        {
            // Table distances are scaled by 0.005, so a stored 200 moves 1.0 unit and 400 moves
            // 2.0.
            moveDis = skillLevelInfo.moveDistance[_index] * 0.005f;
        }

        // The step is along the current facing, so the rotation must be set before this is called.
        Vector3 dir = transform.forward * moveDis;
        Vector3 nextPos = transform.position + dir;

        return new vector2(nextPos.x, nextPos.z);
    }

    // Use This to Update SkillPartIndex
    public void UpdateSkillPartIndex(int _skillID)
    {
        // Counts consecutive sends of the same skill ID: sending 101, 101, 101 and then 202 leaves
        // the index at 0, 1, 2 and then 0. The index feeds GetSkillNextPosition, and callers
        // differ on whether they update before or after reading it.
        if (skillID == _skillID)
        {
            skillPartIndex++;
        }
        else
        {
            skillPartIndex = 0;
        }

        skillID = _skillID; // 이전에 사용한 스킬 ID를 넣어주기 위해서..
    }

    // Use This to InitSkillPartIndex
    public void InitSkillPartIndex()
    {
        // Zeroes both the part counter and the remembered skill ID, so the next send of any skill
        // starts at part 0.
        skillPartIndex = 0;
        skillID = 0;
    }

    // Use This to CanMove
    public bool CanMove()
    {
        // Throws KeyNotFoundException for a state missing from RegisterCanMove.
        return dic_CanMove[curState];
    }
}
#region Actions
public partial class Worldmap_PC_State : MonoBehaviour
{
    ////////////////////////////////////
    // Idle
    ////////////////////////////////////
    private void ActiveIdle(WorldMap_PlayerState _state = null)
    {
        // Idle only switches animation; the riding flag picks the vehicle idle and tells the
        // controller the vehicle is not moving.
        if (IsRide == false)
        {
            ChangeAnimation(GlobalDefine.AnimatorState.ANI_IDLE);
        }
        else
        {
            ChangeAnimation(GlobalDefine.AnimatorState.VEHICLE_IDLE);
            controller.UpdateVehicleAnimation(false);
        }
    }

    /// <summary>
    /// Idle needs no exit, refresh or per-frame work.
    /// </summary>
    private void DeactiveIdle(WorldMap_PlayerState _state = null)
    {
    }

    private void UpdateIdle()
    {
    }

    private void UpdateInfo_Idle(WorldMap_PlayerState _state)
    {
    }
    ////////////////////////////////////
    // Move
    ////////////////////////////////////
    private void ActiveMove(WorldMap_PlayerState _state = null)
    {
        // Remote players read the packet's direction and position, so a remote move needs a
        // non-null state; the local player may enter MOVE with null.
        if (IsLocalPlayer == false)
        {
            netDir = _state.dir;
            netPos = _state.curPos;
            prePos = transform.position;
        }

        // The controller's movement component is enabled here; NetworkMove does nothing while it
        // is disabled.
        controller.controller.enabled = true;
        if (IsRide == false)
        {
            ChangeAnimation(GlobalDefine.AnimatorState.ANI_MOVE);
            animator.Play("Move", 0, 0f);
            // Playback speed is walkSpeed divided by moveSpeed, so with walk 3 and move 6 the clip
            // plays at half speed; a moveSpeed of 0 would divide by zero.
            animator.speed = unitData.walkSpeed / unitData.moveSpeed;
        }
        else
        {
            ChangeAnimation(GlobalDefine.AnimatorState.VEHICLE_MOVE);
            controller.UpdateVehicleAnimation(true);
            animator.Play("Vehicle_Move", 0, 0f);
            animator.speed = 1f;
        }

        controller.SendMovePacket(WorldMap_CM_Protocol.FIELD_CM_MOVE_START);
    }

    /// <summary>
    /// Restores animator speed, clears the network direction, pins netPos to the current position,
    /// and sends a move-end packet with the current facing.
    /// </summary>
    private void DeactiveMove(WorldMap_PlayerState _state = null)
    {
        animator.speed = 1f;

        netDir = Vector2.zero;
        netPos = transform.position;
        controller.SendEndMovePacket(WorldMap_CM_Protocol.FIELD_CM_MOVE_END, transform.forward.normalized);
    }

    /// <summary>
    /// Refreshes a move that is already running when a newer movement packet arrives.
    /// </summary>
    private void UpdateInfo_Move(WorldMap_PlayerState _state)
    {
        // If another clip has taken over, the move clip is restarted; the walking branch writes
        // the parameter directly instead of through ChangeAnimation, so prevState is not updated
        // there.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Move") == false)
        {
            if (IsRide == false)
            {
                animator.speed = unitData.walkSpeed / unitData.moveSpeed;
                animator.SetInteger(hashData.paramMainState, hashData.stateMove);
                animator.Play("Move", 0, 0f);
            }
            else
            {
                animator.speed = 1f;
                ChangeAnimation(GlobalDefine.AnimatorState.VEHICLE_MOVE);
                controller.UpdateVehicleAnimation(true);
                animator.Play("Vehicle_Move", 0, 0f);
            }
        }

        // Copying this character's own height into the reported position keeps later steering on
        // the horizontal plane.
        _state.curPos.y = transform.position.y;
        netDir = _state.dir;
        // Extrapolates half a second ahead along the reported direction: reported position (10, y,
        // 10), direction (1, 0) and move speed 4 give netPos (12, y, 10).
        netPos = _state.curPos + new Vector3(netDir.x, 0f, netDir.y) * unitData.moveSpeed * 0.5f;
    }

    /// <summary>
    /// Local players report movement to the server each frame, and remote players are steered
    /// toward the network data.
    /// </summary>
    private void UpdateMove()
    {
        if (IsLocalPlayer == true)
        {
            controller.SendContinuousMovePacket();
            controller.SetPrePosition(prePos);
        }
        else
        {
            NetworkMove();
        }
    }

    /// <summary>
    /// Steers a remote player from netDir and netPos each frame.
    /// </summary>
    private void NetworkMove()
    {
        if (controller.controller.enabled == false)
        {
            return;
        }

        // With no direction the player walks to netPos and switches to IDLE once within 0.1 units
        // horizontally.
        if (netDir == Vector2.zero)
        {
            float distance = Vector3.Distance(new Vector3(netPos.x, 0f, netPos.z), new Vector3(transform.position.x, 0f, transform.position.z));
            if (distance < 0.1f)
            {
                ChangeState(E_PC_State.IDLE);
                return;
            }

            Vector3 targetDir = (netPos - transform.position).normalized;

            // Speed times the unit direction times the frame time, plus gravity for the frame to
            // keep the character pressed to the ground.
            Vector3 velocity = (unitData.moveSpeed * targetDir) * Time.deltaTime;
            velocity += Physics.gravity * Time.deltaTime;

            Quaternion targetRot = Quaternion.LookRotation(targetDir, Vector3.up);

            // Rotation eases toward the target facing at rotationSpeed per second rather than
            // snapping.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, unitData.rotationSpeed * Time.deltaTime);
            controller.controller.Move(velocity);
        }
        else
        {
            Vector3 dir = new Vector3(netDir.x, 0f, netDir.y);
            Quaternion targetRot = Quaternion.LookRotation(dir, Vector3.up);
            Quaternion rot = Quaternion.Lerp(transform.rotation, targetRot, unitData.rotationSpeed * Time.deltaTime);
            transform.rotation = rot;
            Vector3 moveDir = GetNextNetworkDir(netPos);
            controller.controller.Move(moveDir);
        }
    }
    /// <summary>
    /// Within 0.5 units of the target (full 3D distance) the reported direction is used as is;
    /// farther away the player heads straight for the target to catch up.
    /// </summary>
    private Vector3 GetNextNetworkDir(Vector3 _pos)
    {
        Vector3 dir = Vector3.zero;
        if (Vector3.Distance(_pos, transform.position) < 0.5f)
        {
            dir = new Vector3(netDir.x, 0f, netDir.y);
        }
        else
        {
            dir = (_pos - transform.position).normalized;
        }

        Vector3 velocity = dir.normalized * unitData.moveSpeed * Time.deltaTime;
        velocity += Physics.gravity * Time.deltaTime;
        // The vertical part is zeroed after gravity is added, so the returned step is purely
        // horizontal.
        velocity.y = 0f;
        return velocity;
    }
    ////////////////////////////////////
    // Attack
    ////////////////////////////////////
    private void ActiveAttack(WorldMap_PlayerState _state)
    {
        // Melee combo entry. Speed is multiplied by the attack-speed factor, so the result depends
        // on the speed the previous state's exit handler left behind. The incoming step is queued
        // and isNext is set so that NextCombo plays it immediately.
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_ATK);

        // Use this to apply attack Speed
        animator.speed *= (controller.magnification.attackSpeed);

        // A null state here is dequeued by NextCombo, which logs a warning and plays nothing.
        que_combo.Enqueue(_state);
        subComboForEffect = 0;
        isNext = true;
        watingAttackPacket = false;
        NextCombo();

        // Only the local player's attack button feeds further steps, and DeactiveAttack removes
        // this handler again.
        if (IsLocalPlayer == true)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnAttack;
        }

        controller.sendBackholdPacket = false;
        controller.sendChargePacket = false;
        controller.backHoldTarget = null;
    }

    /// <summary>
    /// Removing the handler is unconditional, which is harmless for remote players because removing
    /// a handler that was never added changes nothing.
    /// </summary>
    private void DeactiveAttack(WorldMap_PlayerState _state)
    {
        UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnAttack;

        animator.SetInteger(hashData.paramCombo, 0);
        animator.speed = 1f;

        if (IsLocalPlayer == true)
        {
            ResetAttack();
        }

        // Syncs the final position with the server before any remaining strikes are forced.
        SendUpdatePosition();

        controller.sendNormalAttackPacket = false;
        // The request flag is cleared first, then strikes still queued on the controller are
        // forced through NormalAttackStrike_Force, and ObjectHitForce always runs.
        if (controller.que_normalAttack.Count > 0)
        {
            controller.NormalAttackStrike_Force();
        }
        controller.ObjectHitForce();

    }

    /// <summary>
    /// A server-confirmed step queued while ATTACK already runs; clearing the wait flag lets the
    /// button request the following step.
    /// </summary>
    private void UpdateInfo_Attack(WorldMap_PlayerState _state)
    {
        que_combo.Enqueue(_state);
        isNext = true;
        watingAttackPacket = false;
    }

    /// <summary> Use this to Update Attack </summary>
    private void UpdateAttack()
    {
        // isNext is set from the queue for every player a few lines below, so a step queued by
        // UpdateInfo_Attack plays at the next chaining window.
        if (IsLocalPlayer == false)
        {
            isNext = (que_combo.Count == 0) ? false : true;
        }

        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        isNext = (que_combo.Count == 0) ? false : true;

        // Chains to the next step once the current combo clip passes its cancel point, for example
        // 0.6 of the clip for warrior combo 1.
        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime >= GetAttackTime(currentCombo) && isNext)
        {
            NextCombo();
        }
        else if (animState.IsName(GetCurrentComboName(currentCombo)) || (GetCurrentComboName(currentCombo) == string.Empty))
        {
            // Without a queued step, a finished clip (normalized time 1 or more) returns to IDLE;
            // when the combo has no clip name, the check uses whatever state the animator is in.
            if (animState.normalizedTime >= 1)
            {
                // Use This to CallIdle
                ChangeState(E_PC_State.IDLE);
            }
        }
    }
    /// <summary> Use this to Next combo </summary>
    private void NextCombo()
    {
        // Plays one queued step; isNext must only be true when the queue has an entry, because
        // Dequeue throws on an empty queue.
        if (isNext == true)
        {
            var playerState = que_combo.Dequeue();

            if (playerState == null)
            {
                Debug.LogWarning("Queue Is Null");
            }

            if (unitData == null)
            {
                Debug.LogWarning("Unit Data Is Null");
            }

            if (playerState == null || unitData == null)
            {
                return;
            }

            // Combo number is the skill ID's offset from the unit's first attack ID plus one:
            // first ID 1000 and skill 1002 give combo 3.
            int currentCombo = playerState.skillID - unitData.attackStartID + 1;

            // Moves a fraction of the way toward the server position (frame time times two), faces
            // the server direction, and restarts the combo clip from its first frame.
            transform.position = Vector3.Lerp(transform.position, playerState.curPos, Time.deltaTime * 2f);
            transform.rotation = Quaternion.LookRotation(new Vector3(playerState.dir.x, 0f, playerState.dir.y), Vector3.up);
            animator.SetInteger(hashData.paramMainState, GlobalDefine.AnimatorState.ANI_ATK);
            animator.SetInteger(hashData.paramCombo, currentCombo);
            animator.Play(GetCurrentComboName(currentCombo), 0, 0f);

            this.currentCombo = currentCombo;
            subComboForEffect = 0;
        }

        isNext = false;
    }
    /// <summary> Use this to Next Click Attack Button </summary>
    public void BtnAttack(GameObject obj = null)
    {
        // Use This to Check ChargePacket
        if (watingAttackPacket == true)
        {
            // A step is requested only when no reply is pending, no charge request is pending, the
            // combo limit is not reached and no step is already queued.
            return;
        }

        if (controller.sendChargePacket == true)
        {
            return;
        }

        if (currentCombo >= unitData.GetNormalAttackMaxCount())
        {
            return;
        }

        if (isNext == true)
        {
            return;
        }

        
        // Past 0.7 of the current combo clip the press comes too late: the sequence resets and
        // nothing is sent.
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        // Use This To Check Finish CurrentAnim 
        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime > 0.7f)
        {
            ResetAttack();
            return;
        }


        // Marks the step as queued before the reply arrives, so further presses are refused until
        // UpdateAttack sees the queue.
        isNext = true;
        nextCombo = currentCombo + 1;

        if (IsLocalPlayer)
        {
            UpdateAttackDirection();
        }

        // Sends the first attack ID plus currentCombo: at combo 2 with first ID 1000 it sends
        // 1002, which NextCombo turns back into combo 3.
        SendAttackPacket(nextCombo - 1 + unitData.attackStartID);
        watingAttackPacket = true;
		
        controller.sendNormalAttackPacket = true;
    }
    /// <summary> Use This to Attack Enemys </summary>
    public void AttackEnemys()
    {
        // Forwards to the controller's strike.
        controller.NormalAttackStrike();
    }

    /// <summary>
    /// Spawns and places the effect for a combo hit; it does nothing before the first combo step,
    /// and B-type attacks use AddEffect instead.
    /// </summary>
    private void AttackEffects(int combo)
    {
        if (currentCombo == 0)
        {
            return;
        }
        if (isBTypeAttack == true)
        {
            AddEffect(combo);
            return;
        }

        EffectType effectType = EffectType.NONE;

        // For the three normal-attack action IDs the lookup uses the passed value; otherwise it
        // uses the current combo number.
        if (combo == GlobalDefine.ActionID.PC_NORMAL_ATTACK_01 || combo == GlobalDefine.ActionID.PC_NORMAL_ATTACK_02 || combo == GlobalDefine.ActionID.PC_NORMAL_ATTACK_03)
        {
            effectType = GetEffectType(combo, subComboForEffect);
        }
        else
        {
            effectType = GetEffectType(currentCombo, subComboForEffect);
        }

        GameObject attackEffect = controller.FetchEffect(effectType);
        if (attackEffect == null)
        {
            return;
        }

        Transform effectTransform = attackEffect.transform;

        // Non-sorcerer effects and sorcerer combos 4 and 5 are placed relative to the EffectPos
        // child.
        if (unitData.unitId != GlobalDefine.GameDefine.Unit.SORCERER_ID)
        {
            // 워리어처럼 바운딩 박스가 다리쪽에 있기 때문에 캐릭터를 바라보면서 이펙트 OutData가 흔들림..
            // 그래서 부모 Transform을 EffectPos로 해줘야 괜찮음.
            effectTransform.parent = transform.Find("EffectPos");
        }
        else if (unitData.unitId == GlobalDefine.GameDefine.Unit.SORCERER_ID)
        {
            if (currentCombo == 4 || currentCombo == 5)
            {
                effectTransform.parent = transform.Find("EffectPos");
            }
        }

        if (unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            effectTransform.localRotation = Quaternion.identity;
        }

        effectTransform.position = Vector3.zero;
        effectTransform.localPosition = GetEffectPosition(currentCombo, subComboForEffect);
        effectTransform.localRotation = GetEffectRotation(currentCombo, subComboForEffect);
        effectTransform.localScale = GetEffectScale(currentCombo, subComboForEffect);

        // Non-sorcerer effects are detached after placement so they stay where they spawned
        // instead of following the character; sorcerer combos 4 and 5 stay attached.
        if (unitData.unitId != GlobalDefine.GameDefine.Unit.SORCERER_ID)
        {
            attackEffect.transform.parent = null;
        }

        // The next effect in the same combo step uses the next per-sub entry, as in macho combo
        // 3's three placements.
        subComboForEffect++;
    }

    // Use This to When Has Special PlaySFX Play
    public void PlaySoundFx()
    {
        // The sound is chosen by the current combo; the bow and sorcerer tables return an empty
        // name.
        SoundManager.instance.PlaySFX(
        SoundManager.instance.Load(
        GetNormalAttackPlaySoundFX(currentCombo)), 0f);
    }
}
#region LongAttack
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Bow combo entry: queues the step and plays it immediately like ActiveAttack, but reads the
    /// state's direction, so it needs a non-null state.
    /// </summary>
    private void ActiveLongAttack(WorldMap_PlayerState _state)
    {
        // 활 캐릭인 경우 Bow상태값으로 변경한다.
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_ATK);
        que_combo.Enqueue(_state);
        isNext = true;
        watingAttackPacket = false;

        NextCombo();
        if (IsLocalPlayer)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnLongAttack;
        }

        // Unlike melee, speed is set to the unit's attack speed, with 0 treated as 1.
        animator.speed = (unitData.attackSpeed == 0f) ? 1f : unitData.attackSpeed;

        // Aims at the long-attack target when there is one, else along the packet direction.
        LookTarget(new Vector3(_state.dir.x, 0f, _state.dir.y));

        // Use Force Attack
        // 사전 처리 -> 혹시 이동 도중이나 다른 문제로 패킷이 도착하지 못했을 경우 대비
        if (controller.que_longAttackNormal.Count > 1)
        {
            // When more than one arrow is queued on the controller, ArcherNormalAttack is called
            // once per queued arrow except the newest.
            int count = controller.que_longAttackNormal.Count;
            for (int i = 0; i < count - 1; i++)
            {
                controller.ArcherNormalAttack();
            }
        }
    }

    /// <summary>
    /// Clears combo and request flags, unhooks the button and resets local attack state.
    /// </summary>
    private void DeactiveLongAttack(WorldMap_PlayerState _state)
    {
        animator.speed = 1f;
        currentCombo = 0;
        isNext = false;
        controller.sendNormalAttackPacket = false;
        watingAttackPacket = false;
        if (IsLocalPlayer)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnLongAttack;
        }

        if (IsLocalPlayer)
        {
            ResetAttack();
        }

        // Use Last Arrow Attack
        if (controller.que_longAttackNormal.Count > 0)
        {
            // Every arrow still queued is fired here.
            int count = controller.que_longAttackNormal.Count;
            for (int i = 0; i < count; i++)
            {
                controller.ArcherNormalAttack();
            }
        }
    }

    /// <summary>
    /// Queues a confirmed bow step while the bow attack runs, as in UpdateInfo_Attack.
    /// </summary>
    private void UpdateInfo_LongAttack(WorldMap_PlayerState _state)
    {
        que_combo.Enqueue(_state);
        isNext = true;
        watingAttackPacket = false;
    }
    /// <summary>
    /// Same chaining and exit rules as UpdateAttack, with the bow's cancel point coming from
    /// GetAttackTime.
    /// </summary>
    private void UpdateLongAttack()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        isNext = (que_combo.Count == 0) ? false : true;

        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime >= GetAttackTime(currentCombo) && isNext)
        {
            NextCombo();
        }
        else if (animState.IsName(GetCurrentComboName(currentCombo)) || (GetCurrentComboName(currentCombo) == string.Empty))
        {
            if (animState.normalizedTime >= 1)
            {
                // Use This to CallIdle
                ChangeState(E_PC_State.IDLE);
            }
        }
    }
    // Use This to Get Target ObjectID
    private uint GetTargetObjectID(Transform _target)
    {
        // Returns 0 when there is no target, the monster is dead or the player is dead.
        uint targetObjectID = 0;

        if (_target != null)
        {
            // A monster is found on the target or any parent; when one is found but dead, the
            // player check is skipped and 0 is returned.
            WorldMap_Monster_Controller targetMonster = _target.GetComponentInParent<WorldMap_Monster_Controller>();
            if (targetMonster != null && targetMonster.state.curState != E_MonsterState.DIE)
            {
                targetObjectID = targetMonster.objectID;
            }

            // A player is looked up only on the target transform itself.
            if (targetMonster == null)
            {
                WorldMap_PC_Controller targetPlayer = _target.GetComponent<WorldMap_PC_Controller>();

                // 타겟이 있을경우..
                if (targetPlayer != null && targetPlayer.IsDieState() == false)
                {
                    targetObjectID = targetPlayer.objectID;
                }
            }
        }

        return targetObjectID;
    }
    /// <summary> Use this to Next Click Attack Button </summary>
    public void BtnLongAttack(GameObject obj = null)
    {
        // Use This to Check ChargePacket
        if (watingAttackPacket == true)
        {
            // Same guards and timing cutoff as BtnAttack.
            return;
        }

        if (controller.sendChargePacket == true)
        {
            return;
        }

        if (currentCombo >= unitData.GetNormalAttackMaxCount())
        {
            return;
        }

        if (isNext == true)
        {
            return;
        }
        
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        // Use This To Check Finish CurrentAnim 
        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime > 0.7f)
        {
            ResetAttack();
            return;
        }

        isNext = true;
        nextCombo = currentCombo + 1;

        if (IsLocalPlayer)
        {
            UpdateAttackDirection();
        }

        // The chosen target is stored on the controller and its object ID goes into the request.
        Transform target = controller.GetTargetMonster();
        controller.target = target;
        // Sends the first attack ID plus currentCombo, the same value BtnAttack sends.
        SendLongAttackPacket(unitData.attackStartID + currentCombo, GetTargetObjectID(target));
        watingAttackPacket = true;
        controller.sendNormalAttackPacket = true;
    }
    // Use This to Look Target
    private void LookTarget(Vector3 _dir)
    {
        // The long-attack target, when present, overrides the given direction with the flat vector
        // to it; the target marker is refreshed only for the local player.
        Transform target = controller.GetLongAttackTarget();
        if (target != null)
        {
            _dir = target.position - transform.position;
            _dir.y = 0f;
        }

        transform.rotation = Quaternion.LookRotation(_dir, Vector3.up);

        if (controller.IsLocalPlayer() == true)
        {
            controller.UpdateTargetEffect(target);
        }
    }
}
#endregion

#region ChargeAttack
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// 0 means no charge; set to 1 on entering the charge attack or when Charging reaches full
    /// charge, and UpdateChargeAttack leaves the state when it reaches 0.
    /// </summary>
    public int chargeLevel { get; private set; }

    /// <summary>
    /// Starts the released charge attack; the state's direction is read, so it needs a non-null
    /// state.
    /// </summary>
    private void ActiveChargeAttack(WorldMap_PlayerState _state)
    {
        if (controller == null)
        {
            controller = GetComponent<WorldMap_PC_Controller>();
        }

        SoundManager.instance.StopSFX();
        animator.speed = 1f;

        // Effects left from the charging phase are released before the attack clip starts.
        if (fx_charge != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }

        isNextState = false;
        animator.SetInteger(hashData.paramMainState, GlobalDefine.AnimatorState.ACTIVE_CHARGE_ATTACK);
        animator.Play("ChargeAttack", 0, 0f);
        // Level 1 keeps UpdateChargeAttack from leaving at once.
        chargeLevel = 1;
        transform.rotation = Quaternion.LookRotation(new Vector3(_state.dir.x, 0f, _state.dir.y), Vector3.up);

        controller.sendNormalAttackPacket = false;

        controller.sendChargePacket = false;

        // For the local player the charge flag, which GetAttackState reads, is set and the charge
        // gauge on the UI is closed.
        if (IsLocalPlayer == true)
        {
            unitData.isChargeOn = true;
            UI_Buttons.instance.EndChargeTime();
        }
    }
    /// <summary>
    /// Releases charge effects, zeroes the level, and forces out any queued strikes: normal strikes
    /// if any, otherwise long-range ones.
    /// </summary>
    private void DeactiveChargeAttack(WorldMap_PlayerState _state)
    {
        animator.speed = 1f;

        if (fx_charge != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }
        chargeLevel = 0;
        isNextState = false;

        
        if (controller.que_normalAttack.Count > 0)
        {
            controller.NormalAttackStrike_Force();
        }
        else if (controller.que_longAttackNormal.Count > 0)
        {
            controller.SetAttack_Long_Strike_Force();
        }

        // ObjectHitForce runs only when no B-type attack was in progress.
        if (isBTypeAttack == false)
        {
            controller.ObjectHitForce();
        }
        SendUpdatePosition();
    }
    private void UpdateInfo_ChargeAttack(WorldMap_PlayerState _state)
    {
    }
    /// <summary>
    /// Ends the charge attack from the clip's progress; only the local player starts the charge
    /// cooldown.
    /// </summary>
    private void UpdateChargeAttack()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (IsLocalPlayer == true)
        {
            // A level of 0 ends the state immediately.
            if (chargeLevel <= 0)
            {
                ChangeState(E_PC_State.IDLE);
                ResetAttack();
                return;
            }

            if (animState.IsName("Skill.ChargeAttack"))
            {
                // Non-bow units that asked for a follow-up leave at 0.9 of the clip, and all
                // others at 1.0.
                if (controller.unitData.unitId != GlobalDefine.GameDefine.Unit.BOW_ID && isNextState == true && animState.normalizedTime >= 0.9f)
                {
                    isBTypeAttack = false;
                    unitData.isChargeOn = false;
                    ChangeState(E_PC_State.IDLE);
                    ResetAttack();
                    SetChargeCoolTime();
                    return;
                }

                // Either exit clears the B-type and charge flags, resets attack state and starts
                // the charge cooldown once.
                if (animState.normalizedTime >= 1f)
                {
                    isBTypeAttack = false;
                    unitData.isChargeOn = false;
                    ChangeState(E_PC_State.IDLE);
                    ResetAttack();
                    SetChargeCoolTime();
                }
            }
        }
        else
        {
            // Remote players leave at the end of the clip and start no cooldown.
            if (animState.IsName("Skill.ChargeAttack") == true && animState.normalizedTime >= 1f)
            {
                ChangeState(E_PC_State.IDLE);
                ResetAttack();
                unitData.isChargeOn = false;
            }
        }
    }
    /// <summary>
    /// 차지 어택 - Hold
    /// </summary>
    private void BtnChargeAttack(GameObject _obj)
    {
        // A press after 0.7 of the charge clip queues a B-type follow-up, unless a normal attack
        // request is pending.
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
        if (animState.IsName("Skill.ChargeAttack") && animState.normalizedTime >= 0.7f)
        {
            if (controller.sendNormalAttackPacket == true)
            {
                return;
            }

            // currentCombo is zeroed so BtnBTypeAttack sends the first B-type ID.
            isNextState = true;
            currentCombo = 0;
            BtnBTypeAttack(null);
        }
    }
    /// <summary>
    /// 차지어텍 - Release
    /// </summary>
    public bool PossibleBTypeAttack()
    {
        // Charge Attack에서 일반공격으로 갈 수 없도록...
        if (CanCancel(E_PC_State.BTYPEATTACK) == false)
        {
            return false;
        }
        // B-type is allowed when the cancel mask permits it and either the charge clip or the
        // current combo clip is past 0.7.
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
        if (animState.IsName("Skill.ChargeAttack") && animState.normalizedTime >= 0.7f)
        {
            return true;
        }

        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime > 0.7f)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Plays the charge-attack effect for warrior and sorcerer only, and does nothing while the
    /// object is inactive.
    /// </summary>
    public void ChargeAttack_Effect()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        // The warrior's effect spawns at EffectPos with the character's rotation.
        if (controller.unitData.unitId == GlobalDefine.GameDefine.Unit.WARRIOR_ID)
        {
            Transform effectPosition = transform.Find("EffectPos");
            if (effectPosition != null)
            {
                controller.FetchEffect(EffectType.WARRIOR_CHARGE_ATTACK, effectPosition.position, transform.rotation, false);
            }

            return;
        }
        else if (controller.unitData.unitId == GlobalDefine.GameDefine.Unit.SORCERER_ID)
        {
            // The sorcerer's effect is attached to the controller's effect point, half a unit
            // below it.
            GameObject fx_current = controller.FetchEffect(EffectType.SORCERER_ATK006);
            if (fx_current == null)
            {
                return;
            }

            fx_current.transform.parent = controller.effectPos;
            fx_current.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            fx_current.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }
    /// <summary>
    /// Records when the charge button went down and re-arms the one-time charge sound.
    /// </summary>
    public void StartChargeAttack(float startTime)
    {
        startChargeTime = startTime;
        isSFX = false;
    }
    /// <summary>
    /// Called while the button is held.
    /// </summary>
    public void Charging(float currentTime)
    {
        // Holds up to GlobalDefine.Time.BUTTON_CLICK are treated as a tap and show nothing.
        float currentCharge = currentTime - startChargeTime;
        if (currentCharge <= GlobalDefine.Time.BUTTON_CLICK)
        {
            return;
        }

        UI_Buttons.instance.StartChargeTime();
        UI_Buttons.instance.AccumChargeTime(currentCharge, controller.unitData.chargeAttackTime);

        // The sound plays once per charge.
        if (isSFX == false)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE));
            isSFX = true;
        }
        // The build-up effect is created once per charge and parented to the character.
        if (fx_charge == null)
        {
            Transform effectPosition = transform.Find("EffectPos");
            if (effectPosition != null)
            {
                fx_charge = controller.FetchEffect(EffectType.CHARGE, effectPosition.position, transform.rotation, false);
                if (null != fx_charge)
                {
                    fx_charge.transform.parent = transform;
                }
            }
        }

        // Full charge is reached within 0.01 s of chargeAttackTime, so with 1.5 s it fires once
        // the hold reaches 1.49 s.
        if (currentCharge >= controller.unitData.chargeAttackTime - 0.01f)
        {
            chargeLevel = 1;
            // The swap to notice and loop effects happens once per charge, guarded by
            // fx_chargeNotify; the build-up effect is hidden.
            if (fx_chargeNotify == null)
            {
                Transform effectPosition = transform.Find("EffectPos");
                if (effectPosition != null)
                {
                    fx_chargeNotify = controller.FetchEffect(EffectType.CHARGE_NOTIFY, effectPosition.position, transform.rotation, false);
                    if (null != fx_chargeNotify)
                    {
                        fx_chargeNotify.transform.parent = transform;
                    }
                    if (null != fx_charge)
                    {
                        fx_charge.SetActive(false);
                    }
                    fx_chargeLoop = controller.FetchEffect(EffectType.CHARGE_LOOP, effectPosition.position, transform.rotation, false);
                    if (null != fx_chargeLoop)
                    {
                        fx_chargeLoop.transform.parent = transform;
                    }
                }
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE_NOTIFY));
            }
        }
    }
    /// <summary> Use this to Charge Init </summary>
    public void StopCharging()
    {
        // Cancels a charge: resets it on the controller, stops sounds, releases all three effects,
        // closes the UI gauge and zeroes the level; each release checks for null, so it can run
        // when nothing was charging.
        if (controller == null)
        {
            controller = GetComponent<WorldMap_PC_Controller>();
        }
        controller.ResetCharge();
        SoundManager.instance.StopSFX();

        if (fx_charge != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }
        UI_Buttons.instance.EndChargeTime();
        chargeLevel = 0;
        SoundManager.instance.StopSFX(SoundDefine.FX.CHARGE);
    }
    /// <summary> Use this to Charge </summary>
    public void ChargeAttack()
    {
        // Strikes on release of a full charge and marks the attack as B-type.
        SoundManager.instance.StopSFX(SoundDefine.FX.CHARGE);
        isBTypeAttack = true;

        // Use This to Macho ChargeAttack
        if (controller.unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            // Macho places a collider effect one unit ahead and 0.05 up with a 0.1 delay; other
            // units use the controller's normal strike.
            Vector3 pos = transform.position + transform.forward.normalized;
            pos.y += 0.05f;
            AddEffectCollider(EffectType.MACHO_BTYPEATTACK_1, pos, Quaternion.identity, 0.1f);
            return;
        }

        controller.NormalAttackStrike();
    }
    /// <summary>
    /// Fetches a pooled effect, which must carry a NormalAttackCollider, and initialises it to hit
    /// the "Enemy" layer after the delay, with the knock type and this player's object ID.
    /// </summary>
    private void AddEffectCollider(EffectType _effectType, Vector3 _pos, Quaternion _rot, float _delayTime, int _isKnock = 0)
    {
        var go = EffectManager.instance.Fetch(_effectType, _pos, _rot, true);
        if (go == null)
        {
            Debug.LogWarning(string.Format("[WorldMap_PC_State_Abstract : AddEffectCollider] EffectType : {0} Not Fild", _effectType));
            return;
        }

        // Each missing piece is logged and the method returns without initialising anything.
        NormalAttackCollider _normalCol = go.GetComponent<NormalAttackCollider>();
        if(_normalCol == null)
        {
            Debug.LogWarning("[WorldMap_PC_State_Abstract : AddEffectCollider] Not Found NormalAttackCollider Script");
            return;
        }

        WorldMap_PC_Controller pcController = GetComponent<WorldMap_PC_Controller>();
        uint targetID = 0;

        if(pcController != null)
        {
            targetID = pcController.objectID;
        }
        else
        {
            Debug.LogWarning("[WorldMap_Pc_State_Abstract] Not Found WorldMap PC Controller");
        }

        // Without a controller the ID passed is 0.
        _normalCol.Initalize_MMO("Enemy", _delayTime, _isKnock, targetID);
    }
    /// <summary> Use This to Shoot </summary>
    public void AniEventArcherChargeAttack()
    {
        // Fires the bow's charge projectile from EffectPos/AttackArrow; that child and the fetched
        // effect must exist, since both are used without checks.
        Transform transAttackArrow = transform.Find("EffectPos/AttackArrow");
        var go = controller.FetchEffectOptionIgnore(EffectType.PROJECTILE_CHARGE_ATTACK, transAttackArrow.position, transform.rotation, true);

        Charge_Shot_World ShotWorld = go.GetComponent<Charge_Shot_World>();
        ShotWorld.SetData(this.gameObject, controller.unitData);

        controller.ObjectHit(false);
    }

    /// <summary>
    /// Stores the charge cooldown only when no cooldown entry exists for the charge button, so the
    /// several callers in one sequence start it once.
    /// </summary>
    private void SetChargeCoolTime()
    {
        if(NetworkData.UserInfo.instance.dic_buttonCoolInfo.ContainsKey(E_BUTTONS.CHARGE) == false)
            NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
    }
}
#endregion

#region BTypeAttack
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Starts a B-type combo: the local player's charge button feeds further steps until
    /// DeactiveBTypeAttack unhooks it.
    /// </summary>
    private void ActiveBTypeAttack(WorldMap_PlayerState _state)
    {
        if (IsLocalPlayer == true)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += BtnBTypeAttack;
        }

        if (controller == null)
        {
            controller = GetComponent<WorldMap_PC_Controller>();
        }
        // Set before NextBTypeCombo so the name and hash lookups switch to the B-type tables.
        isBTypeAttack = true;

        animator.SetInteger(hashData.paramMainState, GlobalDefine.AnimatorState.BT_TYPE_ATTACK);
        currentCombo = 0;
        que_combo.Enqueue(_state);
        isNext = true;
        isBTypeChargeCoolTime = false;
        NextBTypeCombo();
        watingAttackPacket = false;
        // A pending charge request makes BtnAttack and BtnLongAttack refuse presses during the
        // B-type combo.
        controller.sendChargePacket = true;
        // Use This to Archer
        if (unitData.unitId == GlobalDefine.GameDefine.Unit.BOW_ID)
        {
            // The bow aims and fires all queued arrows except the newest, as in ActiveLongAttack.
            LookTarget(new Vector3(_state.dir.x, 0f, _state.dir.y));

            // Use Force Attack
            // 사전 처리 -> 혹시 이동 도중이나 다른 문제로 패킷이 도착하지 못했을 경우 대비
            if (controller.que_longAttackNormal.Count > 1)
            {
                int count = controller.que_longAttackNormal.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    controller.ArcherNormalAttack();
                }
            }
        }
    }

    /// <summary>
    /// Clears the B-type flag and starts the cooldown unless the last step already did.
    /// </summary>
    private void DeactiveBTypeAttack(WorldMap_PlayerState _state)
    {
        isBTypeAttack = false;
        animator.speed = 1f;
        currentCombo = 0;
        animator.SetInteger(hashData.paramCombo, 0);

        if (isBTypeChargeCoolTime == false)
        {
            SetChargeCoolTime();
        }

        ResetAttack();
        if (IsLocalPlayer == true)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= BtnBTypeAttack;
        }

        // Use This To Attack Force
        if (controller.que_normalAttack.Count > 0)
        {
            // Forces remaining queued strikes, normal first, then long-range.
            controller.NormalAttackStrike_Force();
        }
        else if (controller.que_longAttackNormal.Count > 0)
        {
            controller.SetAttack_Long_Strike_Force();
        }

        controller.ObjectHitForce();
    }

    /// <summary>
    /// Queues a confirmed B-type step while the B-type combo runs.
    /// </summary>
    private void UpdateInfo_BTypeAttack(WorldMap_PlayerState _state)
    {
        que_combo.Enqueue(_state);
        isNext = true;
        watingAttackPacket = false;
    }

    /// <summary>
    /// Chains at the B-type cancel point and leaves slightly after the clip ends, at 1.1.
    /// </summary>
    private void UpdateBTypeAttack()
    {
        // Only remote players recompute isNext from the queue here; for the local player it comes
        // from BtnBTypeAttack and UpdateInfo_BTypeAttack.
        if (IsLocalPlayer == false)
        {
            isNext = (que_combo.Count == 0) ? false : true;
        }

        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        // The queue count check keeps Dequeue from running on an empty queue.
        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime >= GetAttackTime(currentCombo) && isNext)
        {
            if (que_combo.Count > 0)
            {
                NextBTypeCombo();
            }
        }
        else if (animState.IsName(GetCurrentComboName(currentCombo)) || GetCurrentComboName(currentCombo) == string.Empty)
        {
            // Clears the charge flag before going back to IDLE.
            if (animState.normalizedTime >= 1.1f)
            {
                unitData.isChargeOn = false;
                // Use This to CallIdle
                ChangeState(E_PC_State.IDLE);
            }
        }
    }
    /// <summary> Use this to Next combo </summary>
    private void NextBTypeCombo()
    {
        // Plays one queued B-type step; it needs a non-empty queue and a non-null entry.
        if (isNext == true)
        {
            var playerState = que_combo.Dequeue();
            // Offset from the unit's first B-type ID plus one: first ID 2000 and skill 2001 give
            // combo 2.
            int currentCombo = playerState.skillID - unitData.btypeAttackStartID + 1;

            transform.position = Vector3.Lerp(transform.position, playerState.curPos, Time.deltaTime * 2f);
            transform.rotation = Quaternion.LookRotation(new Vector3(playerState.dir.x, 0f, playerState.dir.y), Vector3.up);

            // With a maximum count of 3, BtnBTypeAttack allows steps 1 and 2 only, and step 2, the
            // last one it can reach, starts the cooldown here.
            if ((currentCombo + 1) == unitData.GetBTypeComboMaxCount())
            {
                SetChargeCoolTime();
                isBTypeChargeCoolTime = true;
            }

            animator.SetInteger(hashData.paramMainState, GlobalDefine.AnimatorState.BT_TYPE_ATTACK);
            animator.SetInteger(hashData.paramBTypeCombo, currentCombo);

            // Played by hash, which resolves to the B-type clips while isBTypeAttack is set.
            animator.Play(GetCurrentComboHash(currentCombo), 0, 0f);

            this.currentCombo = currentCombo;
        }

        isNext = false;
    }
    /// <summary> Use this to Next Click Attack Button </summary>
    public void BtnBTypeAttack(GameObject _obj = null)
    {
        // Use This to Check ChargePacket
        if (watingAttackPacket == true)
        {
            return;
        }

        // Refuses once currentCombo + 1 reaches the maximum, which bounds the sequence traced in
        // NextBTypeCombo.
        if ((currentCombo + 1) >= unitData.GetBTypeComboMaxCount())
        {
            return;
        }

        if (isNext == true)
        {
            return;
        }

        // The too-late cutoff is 0.5 of the clip here, earlier than the 0.7 used for normal
        // attacks.
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        // Use This To Check Finish CurrentAnim 
        if (animState.IsName(GetCurrentComboName(currentCombo)) && animState.normalizedTime > 0.5f)
        {
            ResetAttack();
            return;
        }

        // Sends the first B-type ID plus currentCombo, which NextBTypeCombo maps to combo
        // currentCombo + 1.
        int nextSkillID = unitData.btypeAttackStartID + currentCombo;

        SendAttackPacket(nextSkillID);

        isNext = true;
        watingAttackPacket = true;
        isBTypeAttack = true;

        controller.sendNormalAttackPacket = true;
    }

    /// <summary>
    /// Places a B-type attack effect; apart from the three normal-attack action IDs, lookups use
    /// the current combo with sub-index 0.
    /// </summary>
    public void AddEffect(int _combo)
    {
        EffectType effectType = EffectType.NONE;

        if (_combo == GlobalDefine.ActionID.PC_NORMAL_ATTACK_01 || _combo == GlobalDefine.ActionID.PC_NORMAL_ATTACK_02 || _combo == GlobalDefine.ActionID.PC_NORMAL_ATTACK_03)
        {
            effectType = GetEffectType(_combo, subComboForEffect);
        }
        else
        {
            effectType = GetEffectType(currentCombo, 0);
        }

        GameObject attackEffect = controller.FetchEffect(effectType);
        if (attackEffect == null)
        {
            return;
        }

        Transform effectTransform = attackEffect.transform;

        // Most effects are parented to EffectPos at zero offset; WARRIOR_BTYPEATTACK_3 takes the
        // character's world position and rotation as local values and is not reparented here.
        if (effectType != EffectType.WARRIOR_BTYPEATTACK_3)
        {
            Transform parent = transform.Find("EffectPos");
            attackEffect.transform.parent = parent.transform;
            attackEffect.transform.localPosition = Vector3.zero;
            attackEffect.transform.localRotation = Quaternion.identity;
        }
        else
        {
            attackEffect.transform.localPosition = gameObject.transform.position;
            attackEffect.transform.localRotation = gameObject.transform.rotation;
        }
        
        // The per-combo offset is added on top, and the rotation is then replaced by the table
        // value.
        attackEffect.transform.localPosition += GetEffectPosition(currentCombo, 0);
        attackEffect.transform.localRotation = GetEffectRotation(currentCombo, 0);
    }

    /// <summary> Use This to Attack Enemys </summary>
    public void BTypeAttackEnemys()
    {
        // Same macho and non-macho split as ChargeAttack, without touching the B-type flag.
        if (controller.unitData.unitId == GlobalDefine.GameDefine.Unit.MACHO)
        {
            Vector3 pos = transform.position + transform.forward.normalized;
            pos.y += 0.05f;
            AddEffectCollider(EffectType.MACHO_BTYPEATTACK_1, pos, Quaternion.identity, 0.1f);
        }
        else
        {
            controller.NormalAttackStrike();
        }
    }
}
#endregion

#region Backhold
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Monster held during BACKHOLD; cleared by DeactiveGrab.
    /// </summary>
    private WorldMap_Monster_Controller grabTargetMonster;

    /// <summary>
    /// Grab entry: the target comes from the controller, or else from the packet; a null state is
    /// only read when the controller has no target.
    /// </summary>
    private void ActiveGrab(WorldMap_PlayerState _state)
    {
        // With no target, or when the target is not a monster or its hit type is HIT_PASS, the
        // state is forced to ATTACK with a null state.
        if (controller.backHoldTarget == null)
        {
            if (_state.targetObject == null)
            {
                ChangeStateForce(E_PC_State.ATTACK);
                return;
            }

            controller.backHoldTarget = _state.targetObject;
        }

        // The grab animation is set before the checks, so a fallback to ATTACK overrides it.
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_BACKHOLD);

        grabTargetMonster = controller.backHoldTarget.GetComponent<WorldMap_Monster_Controller>();
        if (grabTargetMonster == null)
        {
            ChangeStateForce(E_PC_State.ATTACK);
            return;
        }

        if (grabTargetMonster.battleAttribute.hitType == E_Monster_Hit_Type.HIT_PASS)
        {
            ChangeStateForce(E_PC_State.ATTACK);
            return;
        }

        // The monster is told it is grabbed by this transform, and the character then faces it.
        grabTargetMonster.Grab(transform);

        // Use This to Lock On Target;
        transform.LookAt(grabTargetMonster.transform.position);
    }

    /// <summary>
    /// Clears grab flags and the target, and asks the field manager to clear the monster's grab
    /// info when it has any.
    /// </summary>
    private void DeactiveGrab(WorldMap_PlayerState _state)
    {
        controller.sendBackholdPacket = false;

        controller.backHoldTarget = null;

        if (grabTargetMonster != null && grabTargetMonster.grabInfo != null)
        {
            WorldMap_FieldManager.instance.CleraGrabInfo(grabTargetMonster.grabInfo);
        }

        grabTargetMonster = null;
    }

    private void UpdateInfo_Grab(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Ends the grab when the monster is gone or dead, or when the "Attack.BackHold" clip finishes.
    /// </summary>
    private void UpdateGrab()
    {
        if (grabTargetMonster == null)
        {
            ChangeState(E_PC_State.IDLE);
            return;
        }

        if (grabTargetMonster.state.curState == E_MonsterState.DIE)
        {
            ChangeState(E_PC_State.IDLE);
            return;
        }

        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("Attack.BackHold") && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }

    /// <summary>
    /// Adds to the combo counter for this player, sends the grab hit using the controller's stored
    /// grab info, and plays a sound from the "Hit" group.
    /// </summary>
    public void BackHoldHit()
    {
        UI_Combo.instance.AddCombo(controller.objectID);
        // Use This to BackHoldHit; -> Target Data 바뀔 수 있으므로 변수에 저장한 후 앞에서..
        WorldMap_FieldManager.instance.MonsterGrabHit(controller.grabInfo);

        // BackHold Hit
        SoundManager.instance.PlaySFX(
            SoundManager.instance.LoadFromGroup("Hit"));
    }

}
#endregion

#region BoxOpen
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Plays the box-open clip and, when the field manager has a gadget triggered for this player,
    /// runs it and turns its trigger off for this player.
    /// </summary>
    private void ActiveBoxOpen(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_BOXOPEN);

        animator.Play("BoxOpen", 0, 0f);

        WorldMap_Gadget gadget = WorldMap_FieldManager.instance.GetTriggerOnGadget(controller.objectID);
        if (gadget != null)
        {
            gadget.GadgetRun(transform);
            WorldMap_FieldManager.instance.GadgetTriggerOff(gadget.objectID, controller.objectID);
        }
    }

    /// <summary>
    /// Only clears attack state on exit.
    /// </summary>
    private void DeactiveBoxOpen(WorldMap_PlayerState _state)
    {
        ResetAttack();
    }

    private void UpdateInfo_BoxOpen(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Returns to IDLE when "Base Layer.BoxOpen" finishes.
    /// </summary>
    private void UpdateBoxOpen()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("Base Layer.BoxOpen") && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }
}
#endregion

#region DemonformStart
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Plays the demon-form start clip by hash and clears any attack in progress.
    /// </summary>
    private void ActiveDemonformStart(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ACTIVE_DEMONFORM_START);
        animator.Play(hashData.stateDemonFormStart, 0, 0f);
        ResetAttack();
    }

    /// <summary>
    /// Turns off the start effect on the DemonForm child, if there is one.
    /// </summary>
    private void DeactiveDemonformStart(WorldMap_PlayerState _state)
    {
        DemonForm demonForm = GetComponentInChildren<DemonForm>();
        if (demonForm != null)
        {
            demonForm.EnableChangeStartEffect(false);
        }
    }

    private void UpdateInfo_DemonformStart(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Returns to IDLE when "DemonForm.DemonForm_Start" finishes.
    /// </summary>
    private void UpdateDemonformStart()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("DemonForm.DemonForm_Start") && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }

    // Use This to ChangeDemonForm
    public void ChangeDemonForm()
    {
        // Applies the transformation only when both PlayerParts on this object and a DemonForm
        // child exist; otherwise nothing happens.
        PlayerParts playerParts = GetComponent<PlayerParts>();
        if (playerParts == null)
        {
            return;
        }

        DemonForm demonForm = GetComponentInChildren<DemonForm>();
        if (demonForm == null)
        {
            return;
        }

        playerParts.ChangeDemonform();
        demonForm.EnableDemonEffect(true);
    }
}
#endregion

#region DemonformEnd
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Plays the end clip and swaps the UI_Shinmu active effect for the deactive one when that UI
    /// exists.
    /// </summary>
    private void ActiveDemonFormEnd(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ACTIVE_DEMONFORM_END);
        animator.Play(hashData.stateDemonFormEnd, 0, 0f);
        // UI_Shinmu.instance may be null, so both UI calls are guarded.
        if (UI_Shinmu.instance != null)
        {
            UI_Shinmu.instance.EnableActiveEffect(false);
            UI_Shinmu.instance.EnableDeactiveEffect(true);
        }

        ResetAttack();
    }

    /// <summary>
    /// Turns off the UI deactive effect and the DemonForm child's end effect.
    /// </summary>
    private void DeactiveDemonFormEnd(WorldMap_PlayerState _state)
    {
        if (UI_Shinmu.instance != null)
        {
            UI_Shinmu.instance.EnableDeactiveEffect(false);
        }

        DemonForm demonForm = GetComponentInChildren<DemonForm>();
        if (demonForm != null)
        {
            demonForm.EnableChangeEndEffect(false);
        }
    }

    private void UpdateInfo_DemonFormEnd(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Leaves early, at 0.3 of the "DemonForm.DemonForm_End" clip.
    /// </summary>
    private void UpdateDemonFormEnd()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("DemonForm.DemonForm_End") && animState.normalizedTime >= 0.3f)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }

    // Use This to ReleaseDemonForm
    public void ReleaseDemonForm()
    {
        // Mirror of ChangeDemonForm: both components must exist, then parts revert and the demon
        // effect turns off.
        PlayerParts playerParts = GetComponent<PlayerParts>();
        if (playerParts == null)
        {
            return;
        }

        DemonForm demonForm = GetComponentInChildren<DemonForm>();
        if (demonForm == null)
        {
            return;
        }

        playerParts.EndDemonform();

        demonForm.EnableDemonEffect(false);
    }
}
#endregion

#region Die
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// One-time latch so the death handling in UpdateDie runs once per death.
    /// </summary>
    private bool isDie;

    /// <summary>
    /// Death entry; the controller is fetched if still null, since this can run through the
    /// NONE-to-DIE path of ChangeState.
    /// </summary>
    private void ActiveDie(WorldMap_PlayerState _state)
    {
        if (controller == null)
        {
            controller = gameObject.GetComponent<WorldMap_PC_Controller>();
        }

        ChangeAnimation(GlobalDefine.AnimatorState.ANI_DIE);
        animator.Play(hashData.stateDie, 0, 0f);

        // Local-only cleanup: clears quick slot 2's cooldown, stops navigation and quest guidance,
        // and vibrates.
        if (controller != null && IsLocalPlayer)
        {
            UI_Buttons.instance.ClearQuickSlotCoolTime(E_BUTTONS.ITEM_QUICK_SLOT2);
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_DIE);
            if (QuestGuideManager.instance != null)
            {
                QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
            }
            CommonMethod.CallVibrate();
        }

        // Both death flags are cleared here and set only when the death clip finishes in
        // UpdateDie.
        isDie = false;
        controller.IsDie = false;

        if (controller.IsLocalPlayer() == true)
        {
            UI_Gadget_ActionButton.instance.Release();
        }

        // Stops automatic quick-slot use, empties the controller's state queue so queued changes
        // do not run after death, and forces pending hits through.
        controller.StopQuickSlotAuto();

        controller.que_State.Clear();
        controller.ObjectHitForce();
    }

    private void DeactiveDie(WorldMap_PlayerState _state)
    {
    }

    private void UpdateInfo_Die(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Marks the death complete at the end of the clip and, for the local player, opens the
    /// matching death UI.
    /// </summary>
    private void UpdateDie()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (IsLocalPlayer == true)
        {
            // The local player waits for the clip named "Die" specifically.
            if (animState.IsName("Die") && animState.normalizedTime >= 1f && isDie == false)
            {
                isDie = true;
                controller.IsDie = true;

                WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
                if (pc != null && IsLocalPlayer == true)
                {
                    if (WorldMap_FieldManager.instance != null)
                    {
                        // In the open field the default death UI opens behind a black screen,
                        // except in PVP, where nothing opens.
                        if (WorldMap_FieldManager.instance.IsDungeon == false)
                        {
                            if (GlobalUtil.GetApplicationLoaded_SubSceneType() != E_FIELDSCENE_SUBTYPE.PVP)
                            {
                                UI_BlackScreen.enabled = true;
                                UI_WorldDie.instance.Activate(pc.objectID, WorldMap_UI_DIE_STATE.DEFAULT);
                            }
                        }
                        else
                        {
                            // In a dungeon the revival UI opens only while the dungeon is not
                            // cleared, and without the black screen.
                            if(null != UI_DungeonManager.instance && false == UI_DungeonManager.instance.isDungeonClear)
                                UI_WorldDie.instance.Activate(pc.objectID, WorldMap_UI_DIE_STATE.REVIVAL);
                        }
                    }
                    else
                    {
                        // With no field manager the default UI opens behind a black screen.
                        UI_BlackScreen.enabled = true;
                        UI_WorldDie.instance.Activate(pc.objectID, WorldMap_UI_DIE_STATE.DEFAULT);
                    }
                }
            }
        }
        else
        {
            // Remote players set the flag once any current clip reaches its end; no clip name is
            // checked.
            if (animState.normalizedTime >= 1f && isDie == false)
            {
                isDie = true;
                controller.IsDie = true;
            }
        }
    }
}
#endregion

#region Freez
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Sets the freeze parameter but plays the idle clip by hash; freeze has no timeout here and
    /// ends only when another change is made.
    /// </summary>
    private void ActiveFreez(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_FREEZ);
        animator.Play(hashData.stateIdle, 0, 0f);
    }

    private void DeactiveFreez(WorldMap_PlayerState _state)
    {
    }

    private void UpdateInfo_Freez(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Freeze needs no per-frame work.
    /// </summary>
    private void UpdateFreez()
    {
    }
}
#endregion

#region Gadget
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Interaction type read from the gimmick table; only IMMEDIATELY makes UpdateGadgetRun end the
    /// state by itself.
    /// </summary>
    public E_GADGET_INTERACT_TYPE gadgetInteractType;
    /// <summary>
    /// Table animation name kept for the duration of the interaction and cleared on exit.
    /// </summary>
    private string gadgetAnimationName;

    /// <summary>
    /// Starts a gadget interaction from the gimmick row of the controller's current gadget.
    /// </summary>
    private void ActiveGadgetRun(WorldMap_PlayerState _state)
    {
        WorldMap_Gaget_Controller gadgetController = controller.gadgetController;

        // With no gadget or no table row the state switches straight to IDLE from inside its own
        // enter handler.
        if (gadgetController == null)
        {
            ChangeState(E_PC_State.IDLE);
            return;
        }

        TableDataWorld_Gimmick data = TableManager.instance.tableDataWorldGimmick.GetData((int)gadgetController.gimmickID);
        if (data == null)
        {
            ChangeState(E_PC_State.IDLE);
            return;
        }

        // Numeric table value cast to the interact enum.
        gadgetInteractType = (E_GADGET_INTERACT_TYPE)(data.interactType);

        gadgetAnimationName = data.animationName;
        // Marks the gadget in use; DeactiveGadgetRun clears it.
        gadgetController.used = true;

        // Use This to Play Gadget Action
        float animationNumber = GetGadgetAnimation(gadgetAnimationName);
        // The animation name picks a float parameter for the "Gadget_Action" blend.
        animator.SetInteger(hashData.paramMainState, GlobalDefine.AnimatorState.ACTIVE_GADGET);
        animator.SetFloat("GadgetState", animationNumber);
        animator.Play("Gadget_Action");

        // Use This to Play Percussion
        if (data.animationName == "Mining_Progress" && mining != null)
        {
            // The mining tool is shown only for "Mining_Progress" and hidden again on exit.
            mining.gameObject.SetActive(true);
        }

        // Faces the gadget with a full 3D LookAt, so height differences tilt the character.
        transform.LookAt(gadgetController.transform.position, Vector3.up);
    }
    /**
     * 동작이 끝났을 때 해당 오브젝트가 IDLE상태일 경우에는 GadgetCancel을 호출해줘서 초기화 해준다.
     */
    private void DeactiveGadgetRun(WorldMap_PlayerState _state)
    {
        // Without a gadget there is nothing to undo.
        WorldMap_Gaget_Controller gadgetController = controller.gadgetController;
        if (gadgetController == null)
        {
            return;
        }

        // If the gadget is still in its own IDLE state, its interaction is cancelled.
        if (gadgetController.stateMgr.curState == e_StateWorldGadget.IDLE)
        {
            gadgetController.gadgetWorldObject.GadgetCancel();
        }

        mining.gameObject.SetActive(false);

        gadgetController.used = false;

        gadgetInteractType = E_GADGET_INTERACT_TYPE.NONE;
        gadgetAnimationName = string.Empty;
    }

    /// <summary>
    /// A repeat packet re-marks the gadget as in use.
    /// </summary>
    private void UpdateInfo_GadgetRun(WorldMap_PlayerState _state)
    {
        controller.gadgetController.used = true;
    }

    /// <summary>
    /// Only IMMEDIATELY gadgets end by themselves when the clip finishes; others wait for another
    /// state change.
    /// </summary>
    private void UpdateGadgetRun()
    {
        if (gadgetInteractType == E_GADGET_INTERACT_TYPE.IMMEDIATELY)
        {
            AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

            if (animState.IsName("Gadget_Action") && animState.normalizedTime >= 1f)
            {
                ChangeState(E_PC_State.IDLE);
            }
        }
    }

    /// <summary>
    /// Maps the table's animation name to the blend value: "Capture_Progress" 1, "Box_Open" 2,
    /// "Mining_Progress" 3, anything else 1.
    /// </summary>
    private float GetGadgetAnimation(string _gadgetName)
    {
        switch (_gadgetName)
        {
            case "Capture_Progress": return 1f;
            case "Box_Open": return 2;
            case "Mining_Progress": return 3;
            default: return 1f;
        }
    }
}
#endregion

#region Roll
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Dodge roll for units other than MACHO; during the roll the Player layer stops colliding with
    /// Enemy, Unit_Body and Default.
    /// </summary>
    private void ActiveRoll(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_ROLLING);

        // Physics.IgnoreLayerCollision changes the global layer matrix, so it affects every object
        // on these layers until DeactiveRoll restores it.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), true);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Unit_Body"), true);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Default"), true);

        // Any running navigation is stopped so the roll is not overridden.
        if (controller.IsNavigation() == true)
        {
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK);
        }

        // The sorcerer also leaves a decoy collider at the start point with its own attack delay
        // and knock type, but only if the roll effect could be fetched.
        if (unitData.unitId == GlobalDefine.GameDefine.Unit.SORCERER_ID)
        {
            GameObject rollEffect = controller.FetchEffect(EffectType.SORCERER_ROLL, transform.position, transform.rotation, _isAutoRelease: true);
            if (rollEffect != null)
            {
                AddEffectCollider(EffectType.SORCERER_ROLL_DECOY, 
                    transform.position, transform.rotation, GlobalDefine.Time.SORCERER_DECOY_ATTACK_TIME, GlobalDefine.GameDefine.KNOCK_STATE.DECOY);
            }
        }
    }

    /// <summary>
    /// Resets attack state, syncs position, restores the three layer collisions and forces pending
    /// hits.
    /// </summary>
    private void DeactiveRoll(WorldMap_PlayerState _state)
    {
        ResetAttack();
        SendUpdatePosition();

        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), false);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Unit_Body"), false);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Default"), false);

        controller.ObjectHitForce();
    }

    private void UpdateInfo_Roll(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Returns to IDLE when "Base Layer.Roll" finishes.
    /// </summary>
    private void UpdateRoll()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
        if (animState.IsName("Base Layer.Roll") && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }
}
#endregion

#region Guard
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// True while the guard is moving, either from local input or from packets for a remote player.
    /// </summary>
    private bool isGuardMoving;
    /// <summary>
    /// Input value from the previous frame, 0 or 1, used to detect when movement starts and stops.
    /// </summary>
    private float guardMovingValue;
    /// <summary>
    /// Seconds since the last position update sent while guard-moving.
    /// </summary>
    private float sendUpdate = 0f;
    /// <summary>
    /// Remote guard movement built from packets, with the packet's x and z in the vector's first
    /// two components; zero means stopped.
    /// </summary>
    private Vector3 guardMovingDirection = Vector3.zero;

    /// <summary>
    /// MACHO's ROLL: guard animation with the roll blend at 0, the controller's guard flag on, and
    /// a snap to the server position and facing when a state is given.
    /// </summary>
    private void ActiveGuard(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_ROLLING);
        animator.SetFloat(hashData.paramRoll, 0f);

        controller.isGuard = true;
        isGuardMoving = false;

        // Enum-based changes pass null, which skips the snap.
        if (_state != null)
        {
            transform.position = GlobalUtil.GetWorldPosition(_state.curPos);
            transform.rotation = Quaternion.LookRotation(new Vector3(_state.dir.x, 0f, _state.dir.y), Vector3.up);
        }
    }

    /// <summary>
    /// The local player starts the dodge-button cooldown from the special action's level-1 row,
    /// falling back to the level-0 row.
    /// </summary>
    private void DeactiveGuard(WorldMap_PlayerState _state)
    {
        if (IsLocalPlayer == true)
        {
            // A missing row at both levels only logs a warning, and no cooldown starts.
            TableDataSkillLevelUp<int> skillLevelData = TableManager.instance.tableSkillLevelUp.GetData(unitData.specialActionID, 1);
            if (skillLevelData == null)
            {
                skillLevelData = TableManager.instance.tableSkillLevelUp.GetData(unitData.specialActionID, 0);
                if (skillLevelData == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, string.Format("[Worldmap_PC_State : DeactiveGuard] Not Found Skill Data. ID {0}", unitData.specialActionID));
                }
            }

            if (skillLevelData != null)
            {
                WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
                // The cooldown coroutine comes from the controller but runs on this component, so
                // it stops if this component is disabled.
                StartCoroutine(pc._EtcActionCoolTime(E_BUTTONS.DODGE, skillLevelData.coolTime));
            }
        }
        // ResetAttack also clears the controller's guard flag.
        ResetAttack();
        isGuardMoving = false;
    }

    private void UpdateInfo_Guard(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Local guard sends move start, update and end packets as input begins, continues and stops;
    /// remote guard replays packet direction.
    /// </summary>
    private void UpdateGuard()
    {
        if (IsLocalPlayer == true)
        {
            // Input is read as on or off, not as an analog amount.
            float moveValue = (controller.MoveInputForMachoRoll() == true) ? 1f : 0f;

            // Blends the animation parameter toward the input at ten times the frame time per
            // frame, so it settles in about a tenth of a second.
            animator.SetFloat(hashData.paramRoll,
                Mathf.Lerp(animator.GetFloat(hashData.paramRoll), moveValue, Time.deltaTime * 10f));

            // Movement starts on the first frame with input after a frame without it.
            if (guardMovingValue == 0f && moveValue > 0f && isGuardMoving == false)
            {
                isGuardMoving = true;

                Vector2 dir = controller.GetInputDirection();
                vector2 pos = new vector2(transform.position.x, transform.position.z);
                vector2 v2Dir = new vector2(dir.x, dir.y);

                WorldMap_PacketManager.instance.SendPacket(
                    new Request_MoveStart(WorldMap_CM_Protocol.FIELD_CM_MOVE_START, pos.x, pos.z, v2Dir.x, v2Dir.z));
            }
            else if (isGuardMoving == true && moveValue > 0f && guardMovingValue > 0f)
            {
                // While input stays held, a position update is sent about five times a second;
                // frames in between return early, before guardMovingValue is written, but it is
                // already 1 then.
                sendUpdate += Time.deltaTime;
                if (sendUpdate <= 0.2f)
                {
                    return;
                }
                sendUpdate = 0f;

                Vector2 dir = controller.GetInputDirection();
                vector2 pos = new vector2(transform.position.x, transform.position.z);
                vector2 v2Dir = new vector2(dir.x, dir.y);

                WorldMap_PacketManager.instance.SendPacket(
                    new Request_UpdateMove(WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION, pos.x, pos.z, v2Dir.x, v2Dir.z));
            }
            else if (isGuardMoving == true && guardMovingValue > 0f && moveValue == 0f)
            {
                // When input stops after movement, a move-end is sent with a zero direction.
                isGuardMoving = false;

                Vector2 dir = controller.GetInputDirection();
                vector2 pos = new vector2(transform.position.x, transform.position.z);
                vector2 v2Dir = new vector2(dir.x, dir.y);

                if (moveValue == 0f)
                {
                    v2Dir.x = v2Dir.z = 0f;
                }

                WorldMap_PacketManager.instance.SendPacket(
                    new Request_MoveEnd(WorldMap_CM_Protocol.FIELD_CM_MOVE_END, pos.x, pos.z, v2Dir.x, v2Dir.z));
            }

            // Remembered for edge detection on the next frame.
            guardMovingValue = moveValue;
        }
        else
        {
            // Remote players keep feeding the packet direction to the controller until a move-end
            // zeroes it.
            if (isGuardMoving == true)
            {
                controller.MoveInputForMachoRoll(guardMovingDirection);

                if (guardMovingDirection == Vector3.zero)
                {
                    isGuardMoving = false;
                }
            }
        }
    }

    /// <summary> Use this to Update Guard Move Packet </summary>
    public void GuardMoveUpdate(ReceivePacket _packet)
    {
        // Applies guard movement packets from the server for a remote macho; packets of an
        // unexpected type are ignored.
        switch (_packet.protocol)
        {
            case WorldMap_SM_Protocol.FIELD_SM_MOVE_START:
                Receive_MoveStart temp1 = _packet as Receive_MoveStart;
                if (temp1 == null)
                {
                    return;
                }

                isGuardMoving = true;

                animator.SetFloat(hashData.paramRoll, 1f);

                // The packet's x and z go into the vector's first two components.
                guardMovingDirection = new Vector3(temp1.move.dir.x, temp1.move.dir.z, 0f);
                break;

            case WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION:
                Receive_UpdateMove temp2 = _packet as Receive_UpdateMove;
                if (temp2 == null)
                {
                    return;
                }

                isGuardMoving = true;
                guardMovingDirection = new Vector3(temp2.move.dir.x, temp2.move.dir.z, 0f);
                break;

            case WorldMap_SM_Protocol.FIELD_SM_MOVE_END:
                Receive_MoveEnd temp3 = _packet as Receive_MoveEnd;
                if (temp3 == null)
                {
                    return;
                }

                // Move end zeroes the blend and the direction, and UpdateGuard clears
                // isGuardMoving on the next frame.
                animator.SetFloat(hashData.paramRoll, 0f);
                guardMovingDirection = Vector3.zero;
                break;
        }
    }

    /// <summary>
    /// A positive hit count means the guard held; zero or less means it broke, which plays the
    /// broken effect and returns to IDLE.
    /// </summary>
    public void GuardHitEffect(int _hitCount)
    {
        if (_hitCount > 0)
        {
            SetEffect(EffectType.MACHO_SHIELD_DEFENCE);
            SoundManager.instance.PlaySFX(
                SoundManager.instance.Load(SoundDefine.FX.SHIELD_GUARD));
        }
        else
        {
            SetEffect(EffectType.MACHO_SHIELD_BROKEN);
            SoundManager.instance.PlaySFX(
                SoundManager.instance.Load(SoundDefine.FX.SHIELD_BROKEN));
            ChangeState(E_PC_State.IDLE);
        }
    }

    /// <summary>
    /// Places a pooled effect at the character's position, rotation and scale; a missing effect is
    /// ignored.
    /// </summary>
    private void SetEffect(EffectType _type)
    {
        if (controller == null)
        {
            controller = GetComponent<WorldMap_PC_Controller>();
        }

        GameObject go = controller.FetchEffect(_type);
        if(go == null)
        {
            return;
        }

        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
        go.transform.localScale = transform.localScale;
    }

}
#endregion

#region Hit
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Speed is multiplied by the attack-speed factor before the hit animation, and attack state is
    /// reset.
    /// </summary>
    private void ActiveHit(WorldMap_PlayerState _state)
    {
        animator.speed *= controller.magnification.attackSpeed;
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_HIT);
        ResetAttack();

        // Navigation is stopped only when it was not started by auto-play.
        if (controller.IsNavigation() == true && controller.IsAuto() == false)
        {
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_HIT, true);
        }
    }

    /// <summary>
    /// Restores speed and, when neither navigation nor auto-play is running, asks the controller to
    /// resume its autopilot; a paused auto-play restarts.
    /// </summary>
    private void DeactiveHit(WorldMap_PlayerState _state)
    {
        animator.speed = 1f;
        if(controller.IsNavigation() == false && controller.IsAuto() == false)
        {
            controller.RetureAutoPilot();
        }
        if(controller.IsAutoPause() == true)
        {
            controller.AutoRestart();
        }
    }

    private void UpdateInfo_Hit(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Returns to IDLE when "Base Layer.Hit" finishes.
    /// </summary>
    private void UpdateHit()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("Base Layer.Hit") && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }
}
#endregion

#region KnockOut
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Knock animation phase written to the animator; the start phase is set on enter, the end
    /// phase on the Update step, and KNOCK_NONE on exit.
    /// </summary>
    private int knockState;
    private Vector3 knockStartPos;
    private Vector3 knockEndPos;

    /// <summary>
    /// Knock-out: the character slides backward along the nav mesh during the start clip.
    /// </summary>
    private void ActiveKnockOut(WorldMap_PlayerState _state)
    {
        knockState = GlobalDefine.AnimatorState.KNOCKOUT_START;
        // The nav-mesh agent is enabled only while the start clip plays.
        controller.navMeshAgent.enabled = true;

        // An active stun is removed so the knock takes over.
        controller.buffState.ReleaseBuffForce(StateAttribute.STUN);

        ChangeAnimation(GlobalDefine.AnimatorState.KNOCKOUT);
        animator.SetInteger(hashData.paramKnockDownState, knockState);
        animator.Play(hashData.stateKnockOutStart, 0, 0f);

        // Start and end points are fixed here; UpdateKnockOut interpolates between them.
        knockStartPos = transform.position;
        SetKnockOutEndPosition();

        if (controller.IsNavigation() == true && controller.IsAuto() == false)
        {
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_HIT);
        }

        controller.ObjectHitForce();
    }

    /// <summary>
    /// Disables the agent, clears the knock phase, resets attack, syncs position and restarts
    /// paused auto-play.
    /// </summary>
    private void DeactiveKnockOut(WorldMap_PlayerState _state)
    {
        controller.navMeshAgent.enabled = false;

        knockState = GlobalDefine.AnimatorState.KNOCK_NONE;
        animator.SetInteger(hashData.paramKnockDownState, knockState);
        ResetAttack();
        SendUpdatePosition();
        controller.ObjectHitForce();

        if (controller.IsAutoPause() == true)
        {
            controller.AutoRestart();
        }
    }

    private void UpdateInfo_KnockOut(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Advances start to end to loop to end by clip hash, returning to IDLE when the end clip
    /// finishes.
    /// </summary>
    private void UpdateKnockOut()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        // Once the start clip finishes, the end phase is requested and the agent is disabled
        // again.
        if (animState.fullPathHash == hashData.stateKnockOutStart && animState.normalizedTime >= 1)
        {
            knockState = GlobalDefine.AnimatorState.KNOCKOUT_END;
            animator.SetInteger(hashData.paramKnockDownState, knockState);
            controller.navMeshAgent.enabled = false;
        }
        else if (animState.fullPathHash == hashData.stateKnockOutLoop && animState.normalizedTime >= 1)
        {
            knockState = GlobalDefine.AnimatorState.KNOCKOUT_END;
            animator.SetInteger(hashData.paramKnockDownState, knockState);
        }
        else if (animState.fullPathHash == hashData.stateKnockOutEnd && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
            return;    
        }

        // While the start clip plays, the controller places the character between the two points
        // at the clip's progress, so half the clip gives half the distance.
        if (animState.fullPathHash == hashData.stateKnockOutStart && animState.normalizedTime < 1 && controller != null)
        {
            controller.KnockOut(knockStartPos, knockEndPos, animState.normalizedTime);
        }
    }

    /// <summary>
    /// Picks where the knock-out slide ends.
    /// </summary>
    private void SetKnockOutEndPosition()
    {
        // The goal is 2.5 units straight behind on the horizontal plane.
        Vector3 beforeTargetPos = transform.forward * -2.5f;
        beforeTargetPos.y = 0;
        beforeTargetPos = transform.position + beforeTargetPos;

        NavMeshHit navMeshHit = new NavMeshHit();
        // NavMesh.Raycast stops at the first nav-mesh edge, or reports the goal when nothing
        // blocks it. The result is then pulled 0.5 units back toward the start, so an open
        // 2.5-unit path ends 2.0 units behind; a hit at the start point gives a zero direction and
        // no pull-back.
        NavMesh.Raycast(transform.position, beforeTargetPos, out navMeshHit, NavMesh.AllAreas);

        // 0.5f은 navMESH 조절용 추가함. 네비제외 지역에 꼈을 때 처리.
        knockEndPos = navMeshHit.position + (navMeshHit.position - transform.position).normalized * -0.5f;
    }
}
#endregion

#region KnockFloatair
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Knock into the air, using the same phase scheme as knock-out but without moving the
    /// character or using the nav-mesh agent.
    /// </summary>
    private void ActiveKnockFloatair(WorldMap_PlayerState _state)
    {
        knockState = GlobalDefine.AnimatorState.KNOCKFLOATAIR_START;

        controller.buffState.ReleaseBuffForce(StateAttribute.STUN);

        ChangeAnimation(GlobalDefine.AnimatorState.KNOCKFLOATAIR);
        animator.SetInteger(hashData.paramKnockDownState, knockState);
        animator.Play(hashData.stateKnockFloatairStart, 0, 0f);

        // Stops non-auto navigation; an active auto-play is paused and then restarted on exit.
        if (controller.IsNavigation() == true && controller.IsAuto() == false)
        {
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_HIT);
        }
        else if (controller.IsAuto() == true)
        {
            controller.AutoPause();
        }

        controller.ObjectHitForce();
    }

    /// <summary>
    /// Clears the phase, resets attack, forces hits and restarts paused auto-play.
    /// </summary>
    private void DeactiveKnockFloatair(WorldMap_PlayerState _state)
    {
        knockState = GlobalDefine.AnimatorState.KNOCK_NONE;
        animator.SetInteger(hashData.paramKnockDownState, knockState);
        ResetAttack();
        controller.ObjectHitForce();
        if (controller.IsAutoPause() == true)
        {
            controller.AutoRestart();
        }
    }

    private void UpdateInfo_KnockFloatair(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Advances phases by clip hash and returns to IDLE when the end clip finishes.
    /// </summary>
    private void UpdateKnockFloatair()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.fullPathHash == hashData.stateKnockFloatairStart && animState.normalizedTime >= 1)
        {
            knockState = GlobalDefine.AnimatorState.KNOCKFLOATAIR_END;
            animator.SetInteger(hashData.paramKnockDownState, knockState);
        }
        else if (animState.fullPathHash == hashData.stateKnockFloatairLoop && animState.normalizedTime >= 1)
        {
            knockState = GlobalDefine.AnimatorState.KNOCKFLOATAIR_END;
            animator.SetInteger(hashData.paramKnockDownState, knockState);
        }
        else if (animState.fullPathHash == hashData.stateKnockFloatairEnd && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }
}
#endregion

#region KnockDown
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Knock-down, the same pattern as the air knock with its own clips.
    /// </summary>
    private void ActiveKnockDown(WorldMap_PlayerState _state)
    {
        knockState = GlobalDefine.AnimatorState.KNOCKDOWN_START;

        controller.buffState.ReleaseBuffForce(StateAttribute.STUN);

        ChangeAnimation(GlobalDefine.AnimatorState.KNOCKDOWN);
        animator.SetInteger(hashData.paramKnockDownState, knockState);
        animator.Play(hashData.stateKnockDownStart, 0, 0f);

        if (controller.IsNavigation() == true && controller.IsAuto() == false)
        {
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_HIT);
        }
        else if (controller.IsAuto() == true)
        {
            controller.AutoPause();
        }

        controller.ObjectHitForce();
    }

    /// <summary>
    /// Clears the phase, resets attack, forces hits and restarts paused auto-play.
    /// </summary>
    private void DeactiveKnockDown(WorldMap_PlayerState _state)
    {
        knockState = GlobalDefine.AnimatorState.KNOCK_NONE;
        animator.SetInteger(hashData.paramKnockDownState, knockState);
        ResetAttack();
        controller.ObjectHitForce();
        if(controller.IsAutoPause() == true)
        {
            controller.AutoRestart();
        }
    }

    private void UpdateInfo_KnockDown(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Advances phases by clip hash and returns to IDLE when the end clip finishes.
    /// </summary>
    private void UpdateKnockDown()
    {
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.fullPathHash == hashData.stateKnockDownStart && animState.normalizedTime >= 1)
        {
            knockState = GlobalDefine.AnimatorState.KNOCKDOWN_END;
            animator.SetInteger(hashData.paramKnockDownState, knockState);
        }
        else if (animState.fullPathHash == hashData.stateKnockDownLoop && animState.normalizedTime >= 1)
        {
            knockState = GlobalDefine.AnimatorState.KNOCKDOWN_END;
            animator.SetInteger(hashData.paramKnockDownState, knockState);
        }
        else if (animState.fullPathHash == hashData.stateKnockDownEnd && animState.normalizedTime >= 1)
        {
            ChangeState(E_PC_State.IDLE);
        }
    }
}
#endregion

#region Stun
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Plays the stun clip and stops navigation; stun has no timeout here and ends only when
    /// another change is made.
    /// </summary>
    private void ActiveStun(WorldMap_PlayerState _state)
    {
        ChangeAnimation(GlobalDefine.AnimatorState.ANI_STUN);
        animator.Play(hashData.stateStun, 0, 0f);
        if(controller.IsNavigation() == true)
        {
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_ABNORMAL_BEHAVIOR);
        }
    }

    /// <summary>
    /// Resumes the autopilot when idle and restarts paused auto-play, as DeactiveHit does.
    /// </summary>
    private void DeactiveStun(WorldMap_PlayerState _state)
    {
        if (controller.IsNavigation() == false && controller.IsAuto() == false)
        {
            controller.RetureAutoPilot();
        }
        if (controller.IsAutoPause() == true)
        {
            controller.AutoRestart();
        }
    }

    private void UpdateInfo_Stun(WorldMap_PlayerState _state)
    {
    }

    /// <summary>
    /// Stun needs no per-frame work.
    /// </summary>
    private void UpdateStun()
    {
    }
}
#endregion

#region Skill
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Part counter and last skill ID maintained by UpdateSkillPartIndex for multi-part skills.
    /// </summary>
    private int skillPartIndex;
    private int skillID;

    /// <summary>
    /// Skill slot A: snaps to the server position and hands the skill to allSkill; needs a non-null
    /// state.
    /// </summary>
    private void ActiveSkillA(WorldMap_PlayerState _state)
    {
        transform.position = _state.curPos;
        animator.speed = 1f;
        bool isSpecial = false;
        // The skill is special when it matches slot 0's special skill ID.
        if (_state.skillID == unitData.special_skillID[0])
        {
            isSpecial = true;
        }
        // The local player stores the server cooldown for slot 0 and spends the special charge.
        if (IsLocalPlayer == true)
        {
            controller.SetSkillCooltimeToServerData(0, _state.skillID, _state.coolTime);
            if (isSpecial == true)
            {
                unitData.ClearSpecialSkillCharge(0);
            }
        }

        // allSkill runs the skill from here on, and its update and exit are forwarded below.
        allSkill.SkillStart(_state.skillID, isSpecial);

    }
    /// <summary>
    /// allSkill receives the exit argument: null from ChangeState, or the incoming state from
    /// ChangeStateForce.
    /// </summary>
    private void DeactiveSkillA(WorldMap_PlayerState _state)
    {
        animator.speed = 1f;
        allSkill.SkillDeactive(_state);
        controller.sendSkillPacket = false;
    }
    private void UpdateInfo_SkillA(WorldMap_PlayerState _state)
    {
    }
    private void UpdateSkillA()
    {
        allSkill.SkillUpdate();
    }

    /// <summary>
    /// Slot B, the same as slot A using index 1.
    /// </summary>
    private void ActiveSkillB(WorldMap_PlayerState _state)
    {
        transform.position = _state.curPos;
        animator.speed = 1f;
        bool isSpecial = false;
        if (_state.skillID == unitData.special_skillID[1])
        {
            isSpecial = true;
        }
        if (IsLocalPlayer == true)
        {
            controller.SetSkillCooltimeToServerData(1, _state.skillID, _state.coolTime);
            if (isSpecial == true)
            {
                unitData.ClearSpecialSkillCharge(1);
            }
        }
            
        allSkill.SkillStart(_state.skillID, isSpecial);
    }
    private void DeactiveSkillB(WorldMap_PlayerState _state)
    {
        animator.speed = 1f;
        allSkill.SkillDeactive(_state);
        controller.sendSkillPacket = false;
    }
    private void UpdateInfo_SkillB(WorldMap_PlayerState _state)
    {
    }
    private void UpdateSkillB()
    {
        allSkill.SkillUpdate();
    }

    /// <summary>
    /// Slot C, the same as slot A using index 2.
    /// </summary>
    private void ActiveSkillC(WorldMap_PlayerState _state)
    {
        transform.position = _state.curPos;
        animator.speed = 1f;

        bool isSpecial = false;
        if (_state.skillID == unitData.special_skillID[2])
        {
            isSpecial = true;
        }

        if (IsLocalPlayer == true)
        {
            controller.SetSkillCooltimeToServerData(2, _state.skillID, _state.coolTime);
            if (isSpecial == true)
            {
                unitData.ClearSpecialSkillCharge(2);
            }
        }

        allSkill.SkillStart(_state.skillID, isSpecial);
    }
    private void DeactiveSkillC(WorldMap_PlayerState _state)
    {
        animator.speed = 1f;
        allSkill.SkillDeactive(_state);
        controller.sendSkillPacket = false;
    }
    private void UpdateInfo_SkillC(WorldMap_PlayerState _state)
    {
    }
    private void UpdateSkillC()
    {
        allSkill.SkillUpdate();
    }
}
#endregion

#region Victory
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Latched once the ceremony clip reaches 0.8; cleared on exit.
    /// </summary>
    private bool isShowUI = false;
    /// <summary>
    /// Latched when the ceremony ends, so the switch to victory idle happens once.
    /// </summary>
    private bool isVictoryIdle = false;

    // Use This to Active Victory
    public void ActiveVictory(WorldMap_PlayerState _state)
    {
        // Sets the victory main state and plays the idle clip by hash; the animator moves on to
        // the ceremony clip from there.
        ChangeAnimation(GlobalDefine.AnimatorState.ACTIVE_VICTORY);
        animator.Play(hashData.stateIdle, 0, 0f);
    }

    // Use This to Deactive Victory
    public void DeactiveVictory(WorldMap_PlayerState _state)
    {
        isShowUI = false;
        isVictoryIdle = false;
    }

    // Use This to Update Victory
    public void UpdateVictory()
    {
        // Victory never returns to IDLE by itself; at the end of the ceremony it switches to
        // victory idle and zeroes the main-state parameter.
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("Victory.VictoryCeremony") && animState.normalizedTime >= 0.8f && isShowUI == false)
        {
            isShowUI = true;
        }

        if (animState.IsName("Victory.VictoryCeremony") && animState.normalizedTime >= 1.0f && isVictoryIdle == false)
        {
            isVictoryIdle = true;
            animator.SetInteger(hashData.paramVictory, GlobalDefine.AnimatorState.VICTORY_IDLE);
            // Use This to Set Idle State
            animator.SetInteger(hashData.paramMainState, 0);
        }
    }
}
#endregion
#endregion
#region GetData
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// 애니메이터 상태를 구해온다.
    private string GetCurrentComboName(int _currentCombo)
    {
        // B-type attacks use fixed clip names for steps 1 to 3; any other step gives an empty
        // name, which the Update handlers treat as finished.
        if(isBTypeAttack == true)
        {
            switch (_currentCombo)
            {
                case 1: return "Attack1_1";
                case 2: return "Attack2_1";
                case 3: return "Attack3_1";
                default: return string.Empty;
            }
        }
        // Units other than the four listed get an empty name.
        switch (unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetAttackNameToWarrior(_currentCombo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetAttackNameToMacho(_currentCombo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return GetAttackNameToBow(_currentCombo);
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return GetAttackNameToSorcerer(_currentCombo);
            default: return string.Empty;
        }
    }
    /// 애니메이터 해시 코드를 구해온다.
    private int GetCurrentComboHash(int _combo)
    {
        // Same B-type branch as the name lookup, with 0 for unknown steps.
        if (isBTypeAttack == true)
        {
            switch (_combo)
            {
                case 1: return hashData.stateBAttack01;
                case 2: return hashData.stateBAttack02;
                case 3: return hashData.stateBAttack03;
                default: return 0;

            }
        }

        // The unit ID comes from the controller's unit data here rather than the unitData field.
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return AttackHashToWarrior(_combo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return AttackHashToMacho(_combo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return AttackHashToBow(_combo);
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return AttackHashSorcerer(_combo);
            default: return 0;
        }
    }
    
    /// 애니메이션 딜레이를 구해온다.
    private float GetAttackTime(int _combo)
    {
        // Returns the normalized time after which the next combo step may start; every B-type step
        // uses one shared value.
        if (isBTypeAttack == true)
        {
            return GlobalDefine.Time.BTypeNormalAttackCancel;
        }

        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorAttackTime(_combo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoAttackTime(_combo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return GlobalDefine.Time.NormalAttackCancel;
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return GetSorcererAttackTime(_combo);
            default: return 0f;
        }
    }

    /// <summary>
    /// Hit arc in degrees for a combo step, from fixed per-unit tables.
    /// </summary>
    protected float GetAttackAngle(int _combo)
    {
        if(isBTypeAttack == true)
        {
            switch(_combo)
            {
                case 1: return GlobalDefine.Angle.NormalAttack_01;
                case 2: return GlobalDefine.Angle.NormalAttack_02;
                case 3: return GlobalDefine.Angle.NormalAttack_03;
                default: return 0f;
            }
        }
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorAttackAngle(_combo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoAttackAngle(_combo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return 0f; // BOW_ID는 활이 원거리 활 개채가 판단하므로 사각형 이펙트는 0f로 설정.
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return GetSorcererAttackAngle(_combo);
            default: return 0f;
        }
    
    }

    /// 이펙트 포지션
    protected Vector3 GetEffectPosition(int _combo, int _subCombo)
    {
        // Returns the effect's local offset for a combo step; unknown units get zero.
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorEffectPosition(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoEffectPosition(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return GetArcherEffectPosition(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID):
            // Sorcerer B-type steps and combos 4 and 5 sit half a unit below their parent.
            if (isBTypeAttack == true)
            {
                return new Vector3(0.0f, -0.5f, 0.0f);
            }
            // Other sorcerer combos get the world position of EffectPos/AttackPos, which
            // AttackEffects assigns as the local position of an effect it leaves without an
            // EffectPos parent.
            Transform tempEffectPos = transform.Find("EffectPos/AttackPos");
            if (_combo == 4)
            {
                return new Vector3(0.0f, -0.5f, 0.0f);
            }
            if (_combo == 5)
            {
                return new Vector3(0.0f, -0.5f, 0.0f);
            }
            return tempEffectPos.position;

            default: return Vector3.zero;
        }
    }

    /// <summary>
    /// Bow gets identity and the sorcerer gets the character's rotation.
    /// </summary>
    protected Quaternion GetEffectRotation(int _combo, int _subCombo)
    {
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorEffectRotation(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoEffectRotation(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return Quaternion.identity;
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return transform.rotation;
            default: return Quaternion.identity;
        }
    }

    /// <summary>
    /// Unknown units get a zero scale.
    /// </summary>
    protected Vector3 GetEffectScale(int _combo, int _subCombo)
    {
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorEffectScale(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoEffectScale(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return new Vector3(1f, 1f, 1f);
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return new Vector3(1.0f, 1.0f, 1.0f);
            default: return Vector3.zero;
        }
    }

    /// <summary>
    /// Unknown units fall back to PLAYER_ATTACK.
    /// </summary>
    protected EffectType GetEffectType(int _combo, int _subCombo)
    {
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorEffectType(_combo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoEffectType(_combo, _subCombo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return GetArcherEffectType(_combo);
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return GetSorcererEffectType(_combo);
            default: return EffectType.PLAYER_ATTACK;
        }
    }

    /// <summary>
    /// Only warrior and macho have attack sounds; the rest return an empty name.
    /// </summary>
    protected string GetNormalAttackPlaySoundFX(int _combo)
    {
        WorldMap_PC_Controller wmpController = GetComponent<WorldMap_PC_Controller>();
        switch (wmpController.unitData.unitId)
        {
            case (GlobalDefine.GameDefine.Unit.WARRIOR_ID): return GetWarriorNormalAttackSound(_combo);
            case (GlobalDefine.GameDefine.Unit.MACHO): return GetMachoNormalAttackSound(_combo);
            case (GlobalDefine.GameDefine.Unit.BOW_ID): return string.Empty;
            case (GlobalDefine.GameDefine.Unit.MAGICIAN_ID): return string.Empty;
            default: return string.Empty;
        }
    }
    /// 애니메이터 상태를 구해온다.
    public string GetAttackNameToWarrior(int _combo)
    {
        // Combos 1 to 5 map to the shared attack clip names; others are empty.
        switch(_combo)
        {
            case 1: return GlobalDefine.AnimatorState.ATK_01;
            case 2: return GlobalDefine.AnimatorState.ATK_02;
            case 3: return GlobalDefine.AnimatorState.ATK_03;
            case 4: return GlobalDefine.AnimatorState.ATK_04;
            case 5: return GlobalDefine.AnimatorState.ATK_05;
            default: return string.Empty;
        }
    }
    /// 애니메이터 상태를 구해온다.
    public string GetAttackNameToMacho(int _combo)
    {
        switch (_combo)
        {
            case 1: return GlobalDefine.AnimatorState.ATK_01;
            case 2: return GlobalDefine.AnimatorState.ATK_02;
            case 3: return GlobalDefine.AnimatorState.ATK_03;
            case 4: return GlobalDefine.AnimatorState.ATK_04;
            case 5: return GlobalDefine.AnimatorState.ATK_05;
            default: return string.Empty;
        }
    }
    /// 애니메이터 상태를 구해온다.
    public string GetAttackNameToBow(int _combo)
    {
        switch (_combo)
        {
            case 1: return GlobalDefine.AnimatorState.BATK_01;
            case 2: return GlobalDefine.AnimatorState.BATK_02;
            case 3: return GlobalDefine.AnimatorState.BATK_03;
            case 4: return GlobalDefine.AnimatorState.BATK_04;
            case 5: return GlobalDefine.AnimatorState.BATK_05;
            default: return string.Empty;
        }
    }
    /// 애니메이터 상태를 구해온다.
    public string GetAttackNameToSorcerer(int _combo)
    {
        switch (_combo)
        {
            case 1: return GlobalDefine.AnimatorState.ATK_01;
            case 2: return GlobalDefine.AnimatorState.ATK_02;
            case 3: return GlobalDefine.AnimatorState.ATK_03;
            case 4: return GlobalDefine.AnimatorState.ATK_04;
            case 5: return GlobalDefine.AnimatorState.ATK_05;
            default: return string.Empty;
        }
    }
    /// 애니메이터 해시 코드를 구해온다.
    public int AttackHashToWarrior(int _combo)
    {
        // Combos 5 to 7 reuse the B-type clip hashes; others give 0.
        switch (_combo)
        {
            case 1: return hashData.stateAttack01;
            case 2: return hashData.stateAttack02;
            case 3: return hashData.stateAttack03;
            case 4: return hashData.stateAttack04;
            case 5: return hashData.stateBAttack01;
            case 6: return hashData.stateBAttack02;
            case 7: return hashData.stateBAttack03;
            default: return 0;

        }
    }
    /// 애니메이터 해시 코드를 구해온다.
    public int AttackHashToMacho(int _combo)
    {

        switch (_combo)
        {
            case 1: return hashData.stateAttack01;
            case 2: return hashData.stateAttack02;
            case 3: return hashData.stateAttack03;
            case 4: return hashData.stateAttack04;
            case 5: return hashData.stateBAttack01;
            case 6: return hashData.stateBAttack02;
            case 7: return hashData.stateBAttack03;
            default: return 0;
        }
    }
    /// 애니메이터 해시 코드를 구해온다.
    public int AttackHashToBow(int _combo)
    {
        // Every bow combo from 1 to 4 plays the same attack clip.
        switch (_combo)
        {
            case 1: return hashData.stateAttack;
            case 2: return hashData.stateAttack;
            case 3: return hashData.stateAttack;
            case 4: return hashData.stateAttack;
            default: return 0;
        }
    }
    /// 애니메이터 해시 코드를 구해온다.
    public int AttackHashSorcerer(int _combo)
    {
        switch (_combo)
        {
            case 1: return hashData.stateAttack01;
            case 2: return hashData.stateAttack02;
            case 3: return hashData.stateAttack03;
            case 5: return hashData.stateBAttack01; // 워프스탭은 5(컴보넘버) -> 1(모션값)으로 스킬 이벤트 실행되어짐
            default: return 0;
        }
    }
    // Warrior AttackTime
    private float GetWarriorAttackTime(int _combo)
    {
        // Chaining points as a fraction of the clip: combos 1 and 2 at 0.6, combo 3 at 0.8, and
        // 0.9 otherwise.
        switch (_combo)
        {
            case (1): return 0.6f;
            case (2): return 0.6f;
            case (3): return 0.8f;
            case (4): return 0.9f;
            case (5): return 0.9f;
            case (6): return 0.9f;
            case (7): return 0.9f;
            default: return 0.9f;
        }
    }
    // Macho AttackTime
    private float GetMachoAttackTime(int _combo)
    {
        switch (_combo)
        {
            case (1): return 0.9f;
            case (2): return 0.9f;
            case (3): return 0.9f;
            case (4): return 0.9f;
            case (5): return 0.9f;
            case (6): return 0.9f;
            case (7): return 0.9f;
            default: return 0.9f;
        }
    }
    // Bow AttackTime
    private float GetBowAttackTime(int _combo)
    {
        return 0.9f;
    }
    // Sorcerer AttackTime
    private float GetSorcererAttackTime(int _combo)
    {
        switch (_combo)
        {
            case (1): return 0.9f;
            case (2): return 0.9f;
            case (3): return 0.9f;
            default: return 0.9f;
        }
    }
    /// <summary>
    /// Warrior arcs in degrees; combo 7 hits all around.
    /// </summary>
    private float GetWarriorAttackAngle(int _combo)
    {
        switch (_combo)
        {
            case 1: return 180.0f;
            case 2: return 180.0f;
            case 3: return 120.0f;
            case 4: return 240.0f;
            case 5: return 140.0f;
            case 6: return 140.0f;
            case 7: return 360.0f;
            default: return 180.0f;
        }
    }
    private float GetMachoAttackAngle(int _combo)
    {
        switch (_combo)
        {
            case 1: return 150.0f;
            case 2: return 360.0f;
            case 3: return 360.0f;
            case 4: return 180.0f;
            case 5: return 360.0f;
            case 6: return 360.0f;
            case 7: return 360.0f;
            default: return 160.0f;
        }
    }
    private float GetSorcererAttackAngle(int _combo)
    {
        switch (_combo)
        {
            case 1: return 90f;
            case 2: return 90f;
            case 3: return 160f;
            default: return 120f;
        }
    }

    // Warrior EffectPosition
    private Vector3 GetWarriorEffectPosition(int _combo, int _subCombo)
    {
        // Warrior B-type offsets by step; normal combos use their own table.
        if (isBTypeAttack == true)
        {
            switch (_combo)
            {
                case 1: return new Vector3(0f, 0f, 0f);
                case 2: return new Vector3(0f, -0.5f, 0f);
                case 3: return new Vector3(0f, 1.2f, 0f);
                default: return Vector3.zero;
            }
        }
        switch (_combo)
        {
			case 1: return new Vector3(0f, -0.07f, 0f);
            case 2: return new Vector3(0.15f, 0.1f, 0.2f);
			case 3: return new Vector3(0f, 0.13f, 0.1f);
			case 4: return new Vector3(0f, 0.13f, 0.1f);
            case 5: return new Vector3(0f, 0.25f, 0.1f);
            default: return Vector3.zero;
        }
    }
    // Macho EffectPosition
    private Vector3 GetMachoEffectPosition(int _combo, int _subCombo)
    {
        // Macho combos 3 to 5 have per-sub offsets; an unlisted sub-index falls through to zero.
        switch (_combo)
        {
            case 1: return new Vector3(0.01f, 0.09f, 0.07f);
            case 2: return new Vector3(-0.006f, 0.344f, 0.021f);
            case 3:
                {
                    if (_subCombo == 0) return new Vector3(-0.14f, 0.02f, 0.02f);
                    if (_subCombo == 1) return new Vector3(-0.02f, 0.75f, -0.0054f);
                    if (_subCombo == 2) return new Vector3(0f, 0f, 0.7f);
                    break;
                }
            case 4:
                {
                    if (_subCombo == 0) return new Vector3(0.007f, 0.412f, -0.48f);
                    if (_subCombo == 1) return new Vector3(0f, 0f, 0.6f);
                    break;
                }
            case 5:
                {
                    if (_subCombo == 1) return new Vector3(0f, 0.5f, 1.13f);
                    break;
                }
            default: return Vector3.zero;
        }
        return Vector3.zero;
    }
    // Archer EffectPosition
    private Vector3 GetArcherEffectPosition(int _combo, int _subCombo)
    {
        // Unlisted bow combos give Vector3.one rather than zero.
        if (isBTypeAttack == true)
        {
            switch (_combo)
            {
                case 1: return new Vector3(0f, -0.5f, 0f);
                case 2: return new Vector3(0f, -0.5f, 0f);
                default: return Vector3.one;
            }
        }
        switch (_combo)
        {
            case 5: return new Vector3(0f, -0.5f, 0f);
        }
        return Vector3.one;
    }
    // Warrior EffectRotation
    private Quaternion GetWarriorEffectRotation(int _combo, int _subCombo)
    {
        if (isBTypeAttack == true)
        {
            switch (_combo)
            {
                case 1: return Quaternion.Euler(new Vector3(19.2f, -148f, -177.5f));
                case 2: return Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                case 3: return Quaternion.Euler(new Vector3(90f, -90f, 0f));
                default: return Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            }
        }
        switch (_combo)
        {
			case 1: return Quaternion.Euler(new Vector3(-76.9f, -120.6f, 156.2f));
            case 2: return Quaternion.Euler(new Vector3(88.5f, 108f, 69f));
            case 3: return Quaternion.Euler(new Vector3(1.6f, -92.5f, -60f));
			case 4: return Quaternion.Euler(new Vector3(0f, 0f, 0f));
            case 5: return Quaternion.Euler(new Vector3(0f, -93.4f, 0f));
            case 6: return Quaternion.Euler(new Vector3(0f, 0f, 0f));
            case 7: return Quaternion.Euler(new Vector3(90f, -90f, 0f));
            default: return Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }
    }
    // Macho EffectRotation
    private Quaternion GetMachoEffectRotation(int _combo, int _subCombo)
    {
        switch (_combo)
        {
            case 1: return Quaternion.Euler(new Vector3(14.9f, 26.4f, 168));
            case 2: return Quaternion.Euler(new Vector3(-43.6f, 25.8f, 30.4f));
            case 3:
                {
                    if (_subCombo == 0) return Quaternion.Euler(new Vector3(0.147f, -242f, 178.1f));
                    if (_subCombo == 1) return Quaternion.Euler(new Vector3(38.5f, 0.36f, 90.6f));
                    if (_subCombo == 2) return Quaternion.identity;
                    break;
                }
            case 4:
                {
                    if (_subCombo == 0) return Quaternion.Euler(new Vector3(38.5f, 0.36f, 90.6f));
                    if (_subCombo == 1) return Quaternion.identity;
                    break;
                }
            default: return Quaternion.identity;
        }
        return Quaternion.identity;
    }
    // Sorcerer EffectRotation
    private Quaternion GetSorcererEffectRotation(int _combo, int _subCombo)
    {
        switch(_combo)
        {
            case 1: return Quaternion.Euler(new Vector3(transform.rotation.x, 0f, 0f));
            case 2: return Quaternion.Euler(new Vector3(transform.rotation.x, 0f, 0f));
            case 3: return Quaternion.Euler(new Vector3(0f, -90f, -20f));
            default: return Quaternion.identity;
        }
    }
    // Warrior EffectScal
    private Vector3 GetWarriorEffectScale(int _combo, int _subCombo)
    {
        switch (_combo)
        {
            case 1: return new Vector3(1.5f, 1.5f, 1.5f);
            case 2: return new Vector3(1.6f, 1.6f, 1.6f);
            case 3: return new Vector3(1.6f, 1.6f, 1.6f);
            default: return Vector3.one;
        }
    }
    /// <summary>
    /// The negative y components mirror the macho effects vertically; unlisted combos and
    /// sub-indexes give a zero scale.
    /// </summary>
    private Vector3 GetMachoEffectScale(int _combo, int _subCombo)
    {
        switch (_combo)
        {
            case 1: return new Vector3(2.2f, -4.0f, 3.0f);
            case 2: return new Vector3(2.0f, -3.5f, 2.0f);
            case 3:
                {
                    if (_subCombo == 0) return new Vector3(2.0f, -3.5f, 2.0f);
                    if (_subCombo == 1) return new Vector3(3.0f, -4.0f, 3.0f);
                    if (_subCombo == 2) return Vector3.one;
                    break;
                }
            case 4:
                {
                    if (_subCombo == 0) return new Vector3(3.0f, -5.1f, 5.0f);
                    if (_subCombo == 1) return Vector3.one;
                    break;
                }
            case 5:
                {
                    return Vector3.one;
                }
            default: return Vector3.zero;
        }
        return Vector3.zero;
    }
    // Warrior EffectType
    private EffectType GetWarriorEffectType(int _combo)
    {
        // Warrior B-type steps 1 to 3 use the B-type effects; normal combos 6 to 8 reuse them too.
        if (isBTypeAttack == true)
        {
            switch (_combo)
            {
                case 1: return EffectType.WARRIOR_BTYPEATTACK_1;
                case 2: return EffectType.WARRIOR_BTYPEATTACK_2;
                case 3: return EffectType.WARRIOR_BTYPEATTACK_3;
                default: return EffectType.PLAYER_ATTACK;
            }
        }
        switch (_combo)
        {
            case 1: return EffectType.PLAYER_ATTACK;
            case 2: return EffectType.PLAYER_ATTACK;
            case 3: return EffectType.PLAYER_ATTACK;
            case 4: return EffectType.PLAYER_ATTACK_04;
            case 5: return EffectType.WARRIOR_ATTACK_5;
            case 6: return EffectType.WARRIOR_BTYPEATTACK_1;
            case 7: return EffectType.WARRIOR_BTYPEATTACK_2;
            case 8: return EffectType.WARRIOR_BTYPEATTACK_3;
            default: return EffectType.PLAYER_ATTACK;
        }
    }
    // Macho EffectType
    private EffectType GetMachoEffectType(int _combo, int _subCombo)
    {
        // Any macho B-type step uses the first attack effect; normal lookups accept both small
        // combo numbers and the larger IDs listed.
        if (isBTypeAttack == true)
        {
            return EffectType.MACHO_ATTACK_01;
        }
        switch (_combo)
        {
            case 200: return EffectType.MACHO_ATTACK_01;
            case 201: return EffectType.MACHO_ATTACK_02;
            case 202: return EffectType.CH_SMOKEATK001;
            case 5:
                {
                    if (_subCombo == 0) return EffectType.MACHO_ATK_3;
                    if (_subCombo == 1) return EffectType.MACHO_ATK_3_SMOKE;
                    break;
                }
            default: return EffectType.MACHO_ATTACK_01;
        }
        return EffectType.MACHO_ATTACK_01;
    }

    /// <summary>
    /// Bow B-type steps 1 and 2 have their own effects; normal combo 5 has one, and the rest use
    /// PLAYER_ATTACK.
    /// </summary>
    private EffectType GetArcherEffectType(int _combo)
    {
        if (isBTypeAttack == true)
        {
            switch (_combo)
            {
                case 1: return EffectType.ARCHER_ATK003;
                case 2: return EffectType.ARCHER_ATK004;
                default: return EffectType.PLAYER_ATTACK;
            }
        }
        switch (_combo)
        {
            case 5: return EffectType.ARCHER_ATK002;
            default: return EffectType.PLAYER_ATTACK;
        }
    }

    /// <summary>
    /// Sorcerer B-type steps 1 to 3 have dedicated effects; normal lookups also accept combo 0.
    /// </summary>
    private EffectType GetSorcererEffectType(int _combo)
    {
        if(isBTypeAttack == true)
        {
            switch(_combo)
            {
                case 1: return EffectType.SORCERER_ATK007;
                case 2: return EffectType.SORCERER_CHARGE_ATTACK;
                case 3: return EffectType.SORCERER_BTYPEATTACK_1;
            }
            return EffectType.SORCERER_ATTACK_1;
        }
        switch(_combo)
        {
            case 0: return EffectType.SORCERER_ATTACK_1; 
            case 1: return EffectType.SORCERER_ATTACK_2;
            case 2: return EffectType.SORCERER_ATTACK_3;
            case 4: return EffectType.SORCERER_ATK004;
            case 5: return EffectType.SORCERER_ATK005;
            default: return EffectType.SORCERER_ATTACK_1;
        }
    }

    // Warrior NormalAttackSound
    private string GetWarriorNormalAttackSound(int _combo)
    {
        // Warrior combos 5 to 7 reuse the sounds of combos 1 to 3.
        switch (_combo)
        {
            case 1: return SoundDefine.FX.ATTACK_1;
            case 2: return SoundDefine.FX.ATTACK_2;
            case 3: return SoundDefine.FX.ATTACK_4;
            case 4: return SoundDefine.FX.ATTACK_5;
            case 5: return SoundDefine.FX.ATTACK_1;
            case 6: return SoundDefine.FX.ATTACK_2;
            case 7: return SoundDefine.FX.ATTACK_4;
            default: return SoundDefine.FX.ATTACK_1;
        }
    }
    // Macho NormalAttackSound
    private string GetMachoNormalAttackSound(int _combo)
    {
        switch (_combo)
        {
            case 1: return SoundDefine.FX.MACHO_ATTACK_1;
            case 2: return SoundDefine.FX.MACHO_ATTACK_2;
            case 3: return SoundDefine.FX.MACHO_ATTACK_3_1;
            case 4: return SoundDefine.FX.MACHO_ATTACK_4;
            case 5: return SoundDefine.FX.ATTACK_1;
            case 6: return SoundDefine.FX.ATTACK_2;
            case 7: return SoundDefine.FX.ATTACK_4;
            default: return SoundDefine.FX.MACHO_ATTACK_1;
        }
    }
}
#endregion
#region ProtocolFunction
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary>
    /// Sends the local player's x/z position and facing so the server matches; skipped for remote
    /// players and while the controller reports a warp.
    /// </summary>
    public void SendUpdatePosition()
    {
        if (IsLocalPlayer == false)
        {
            return;
        }

        if(controller.GetIsWarp() == true)
        {
            return;
        }

        vector2 pos = new vector2(transform.position.x, transform.position.z);
        vector2 dir = new vector2(transform.forward.x, transform.forward.z);

        Request_PositionUpdate temp = new Request_PositionUpdate(WorldMap_CM_Protocol.FIELD_CM_ADJUST_POSITION, pos, dir);
        WorldMap_PacketManager.instance.SendPacket(temp);
    }
    /// <summary> Use this to Attack Protocol </summary>
    public void SendAttackPacket(int _comboID)
    {
        // Sends a melee or B-type step request for the local player only.
        if (IsLocalPlayer == false)
        {
            return;
        }

        // The position is synced before the request so the server starts the step from the current
        // spot.
        SendUpdatePosition();

        Transform target = controller.GetTargetMonster();
        // Direction points at the target when there is one (not normalised) and otherwise along
        // the facing.
        Vector3 dir = transform.forward;
        if (target != null)
        {
            dir = target.position - transform.position;
        }

        vector2 pos = new vector2(transform.position.x, transform.position.z);
        // The rush point uses the part index from before UpdateSkillPartIndex runs below; the bow
        // sends its own position instead.
        vector2 nextRushPos = (unitData.unitId == GlobalDefine.GameDefine.Unit.BOW_ID) ? pos : GetSkillNextPosition(_comboID, skillPartIndex);
        vector2 cDir = new vector2(dir.x, dir.z);
        // The cast keeps the low 16 bits, so 70000 would be sent as 4464.
        ushort skillID = (ushort)_comboID;

        Request_NormalAttack tempPack = new Request_NormalAttack(WorldMap_CM_Protocol.FIELD_CM_NORMALATTACK, pos, nextRushPos, cDir, skillID);
        WorldMap_PacketManager.instance.SendPacket(tempPack);

        // Counts this send for later multi-part lookups.
        UpdateSkillPartIndex(_comboID);
        controller.sendNormalAttackPacket = true;
    }

    /// <summary> Use this to Attack Protocol </summary>
    public void SendLongAttackPacket(int _attackID, uint _targetObjectID)
    {
        // Bow step request carrying the target's object ID, or 0 when there is none.
        if (IsLocalPlayer == false)
        {
            return;
        }

        vector2 pos = new vector2(transform.position.x, transform.position.z);
        vector2 cDir = new vector2(transform.forward.x, transform.forward.z);
        ushort skillID = (ushort)_attackID;

        // The packet is built before the position sync, but both read the same transform in the
        // same call.
        Request_Archer_NormalAttack tempPack = new Request_Archer_NormalAttack(WorldMap_CM_Protocol.FIELD_CM_ARCHER_NORMALATTACK, pos, cDir, skillID, _targetObjectID);

        SendUpdatePosition();
        WorldMap_PacketManager.instance.SendPacket(tempPack);

        UpdateSkillPartIndex(_attackID);
        controller.sendNormalAttackPacket = true;
    }

    /// <summary> Use this to Request GrabAttack Packet </summary>
    public void SendGrabAttackPacket(uint _targetID)
    {
        // Grab request for the local player: faces the monster, then sends the current position
        // and a point 0.2 units ahead.
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            return;
        }

        // Reads unit data again as a local variable, which hides the unitData field inside this
        // method.
        WorldMap_UnitData unitData = GetComponent<WorldMap_UnitData>();
        if (unitData == null)
        {
            Debug.LogWarning("[WorldMap_PC_StateManager : SendGrabAttackPacket] Not Found WorldMap_UnitData Component");
            return;
        }

        TableDataCommonSkill commonSkill = TableManager.instance.tableDataCommonSkill.GetData(unitData.grabAttackID);
        if (commonSkill == null)
        {
            Debug.LogWarning("[WorldMap_PC_StateManager : SendGrabAttackPacket] Not Found Table Data");
            return;
        }

        Transform my = transform;
        Transform target = WorldMap_FieldManager.instance.GetMonster(_targetID);
        // The monster must exist in the field manager, because its position is read without a
        // check; only the horizontal direction to it is used.
        Vector3 lookPos = new Vector3(target.position.x, transform.position.y, target.position.z);
        transform.LookAt(lookPos);

        // The new position is computed after LookAt, so it lies toward the monster.
        float distance = 0.2f;
        Vector3 newPos = my.position + my.forward * distance;

        Request_GrabAttack pack = new Request_GrabAttack();
        pack.protocol = WorldMap_CM_Protocol.FIELD_CM_GRABATTACK;
        pack.pos = new vector2(my.position.x, my.position.z);
        pack.newPos = new vector2(newPos.x, newPos.z);
        pack.dir = new vector2(my.forward.x, my.forward.z);
        pack.targetID = _targetID;
        pack.skillID = (ushort)unitData.grabAttackID;

        WorldMap_PacketManager.instance.SendPacket(pack);

        controller.sendBackholdPacket = true;
    }

    /// <summary> Use this to Request Skill Attack Packet </summary>
    public void SendSkillAttackPacket(int _skillID)
    {
        // Skill-start request, with the rush point taken from the part index before the update.
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            return;
        }

        SendUpdatePosition();

        vector2 pos = new vector2(transform.position.x, transform.position.z);
        // Part index before the update: after a fresh start, the first attack packet uses part 0.
        vector2 nextMove = GetSkillNextPosition(_skillID, skillPartIndex);
        vector2 dir = new vector2(transform.forward.x, transform.forward.z);
        ushort skillID = (ushort)_skillID;

        Request_SkillAttack pack = new Request_SkillAttack(WorldMap_CM_Protocol.FIELD_CM_SKILLATTACK, pos, nextMove, dir, skillID);
        WorldMap_PacketManager.instance.SendPacket(pack);

        UpdateSkillPartIndex(_skillID);
        controller.sendSkillPacket = true;
    }

    /// <summary> Use this to Request Skill Strike Packet </summary>
    public void SendSkillStrikePacket(int _skillID)
    {
        // Skill-strike request; the part index is advanced first, so strikes following the start
        // of the same skill use parts 1, 2 and so on.
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            return;
        }

        // A first send of skill 301 followed by strikes of 301 leaves the index at 0, then 1, then
        // 2.
        UpdateSkillPartIndex(_skillID);

        vector2 pos = new vector2(transform.position.x, transform.position.z);
        vector2 nextMove = GetSkillNextPosition(_skillID, skillPartIndex);
        vector2 dir = new vector2(transform.forward.x, transform.forward.z);
        ushort skillID = (ushort)_skillID;

        Request_SkillStrike pack = new Request_SkillStrike(WorldMap_CM_Protocol.FIELD_CM_SKILLSTRIKE, pos, nextMove, dir, skillID);

        SendUpdatePosition();
        WorldMap_PacketManager.instance.SendPacket(pack);
    }

    /// <summary> Use this to Request Skill Strike Packet </summary>
    public void SendTargetSkillStrikePacket(int _skillID)
    {
        // Like SendSkillStrikePacket, but the reported position is the target's x/z, or this
        // player's when there is no target.
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            return;
        }

        UpdateSkillPartIndex(_skillID);

        vector2 pos = new vector2();
        // The fallback to this transform keeps the position from being read off a missing target.
        Transform tItemObj = controller.GetTargetMonster();
        if (tItemObj == null)
        {
            tItemObj = transform;
        }

        pos = new vector2(tItemObj.position.x, tItemObj.position.z);
        vector2 nextMove = GetSkillNextPosition(_skillID, skillPartIndex);
        vector2 dir = new vector2(transform.forward.x, transform.forward.z);
        ushort skillID = (ushort)_skillID;

        Request_SkillStrike pack = new Request_SkillStrike(WorldMap_CM_Protocol.FIELD_CM_SKILLSTRIKE, pos, nextMove, dir, skillID);

        SendUpdatePosition();
        WorldMap_PacketManager.instance.SendPacket(pack);
    }

    /// <summary> Use this to Request Skill Strike Packet </summary>
    public void SendSkill_Target(int _skillID, uint _targetObjectID)
    {
        // Targeted bow skill request; it does not advance the part index.
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            return;
        }

        SendUpdatePosition();

        vector2 pos = new vector2(transform.position.x, transform.position.z);
        vector2 dir = new vector2(transform.forward.x, transform.forward.z);
        ushort skillID = (ushort)_skillID;

        Request_SkillArcher_Target pack = new Request_SkillArcher_Target(WorldMap_CM_Protocol.FIELD_CM_SKILL_ARCHER_TARGET, pos, dir, skillID, _targetObjectID);
        WorldMap_PacketManager.instance.SendPacket(pack);
        controller.sendSkillPacket = true;
    }

    /// <summary> Use this to Request Skill Strike Packet </summary>
    public void SendSkill_NoneTarget(int _skillID)
    {
        // Untargeted bow skill request; it does not advance the part index.
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            return;
        }

        SendUpdatePosition();
        vector2 pos = new vector2(transform.position.x, transform.position.z);
        vector2 dir = new vector2(transform.forward.x, transform.forward.z);
        ushort skillID = (ushort)_skillID;

        Request_SkillArcher_NonTarget pack = new Request_SkillArcher_NonTarget(WorldMap_CM_Protocol.FIELD_CM_SKILL_ARCHER, pos, dir, skillID);
        WorldMap_PacketManager.instance.SendPacket(pack);
        controller.sendSkillPacket = true;
    }
}
#endregion
#region Etc
public partial class Worldmap_PC_State : MonoBehaviour
{
    /// <summary> 소환한테 공격을 받을 때 스킬카운트 쿨타임을 기본공격 쿨타임으로 변경해주기 위함 종류 체크 </summary>
    public E_PC_State GetAttackState(int _skillID)
    {
        // Maps a skill ID to the state it belongs to: the special action gives ROLL, the charge
        // attack gives CHARGE_ATTACK, anything sent while the charge flag is on gives BTYPEATTACK,
        // and everything else gives ATTACK.
        E_PC_State state = E_PC_State.ATTACK;

        if (_skillID == unitData.specialActionID)
        {
            state = E_PC_State.ROLL;
        }
        else if (_skillID == unitData.chargetAttackID)
        {
            state = E_PC_State.CHARGE_ATTACK;
        }
        else if (unitData.isChargeOn == true)
        {
            state = E_PC_State.BTYPEATTACK;
        }

        return state;
    }
}
#endregion
