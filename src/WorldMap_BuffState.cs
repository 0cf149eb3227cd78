/*
 * Tracks and plays out the status effects on one world-map unit, whether player, monster or boss.
 * Server buff packets enter through AddBuff, where DivideBuff uses the world-buff table to split
 * them into per-state BuffInfo entries. ApplyBuff then activates each entry through an apply,
 * release and update callback trio looked up per StateAttribute. Active states live in
 * dic_ActiveBuff and share the BuffFunction objects that InitBuffList registers, so the time and
 * value written on apply are what the tick coroutines and HealDot later read and count down.
 * Server ticks arrive through BuffStrike and end packets through EndBuff, and in lobby-type scenes
 * a per-buff LobbyRelease timer, polled once a second by _LobbyRelease, ends buffs locally.
 * Initialize must run first, because every callback reads the unit data it fetches.
 */
using MMO;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// 스킬을 적용 받는 객체가 사용한다.
/// 스킬의 버프 등과 같은 효과는 이 컴포넌트를 통해 진행된다.
/// 무기등에 의한 애니메이션등에는 적용되지 않는다.
/// </summary>
public class WorldMap_BuffState : MonoBehaviour
{
    /// <summary> 버프 종류가 값 증가인지 비율 증가인지 판단 </summary>
    public enum E_BUFF_VALUE_TYPE : int
    {
        /// <summary>
        /// Default for any buff whose table row does not say "value"; the message and value helpers
        /// scale RATE numbers by 0.01, so a stored 1500 is shown as 15.
        /// </summary>
        RATE = 0,       /// 비율
        VALUE = 1,      /// 수치
    }

    /// <summary> 패킷 error로 해당ID가 안올 경우에 서버없이 해당 버프 타입으로 바로 들어감 </summary>
    public enum E_SPECIAL_BUFF : int
    {
        /// <summary>
        /// These numbers are compared both with raw buff IDs (DivideBuff, through Enum.IsDefined)
        /// and with a table row's reference_id (the zone-map ApplyBuff), and ChangeStateAttribute
        /// turns them into the StateAttribute actually applied.
        /// </summary>
        DEMONFORM = 1,          /// 신무
        /// <summary>
        /// All three rage variants collapse into the single ANGRY state, and since active states
        /// are keyed by state, a unit holds at most one of them at a time.
        /// </summary>
        RAGE_MODE_1 = 20001,    /// 분노모드
        RAGE_MODE_2 = 20002,    /// 분노모드
        RAGE_MODE_3 = 20004,    /// 분노모드
        BARRIER = 20003,        /// 체력보호막
        /// <summary>
        /// Mapped to StateAttribute.AGGRO, whose apply callback starts the once-a-second Aggro
        /// countdown coroutine.
        /// </summary>
        AGGRO = 10021,          /// 무조건 공격하기
    }

    /// <summary> 버프 정보 구조체 </summary>
    public struct BuffInfo
    {
        /// <summary>
        /// One entry per applied state: a single server buff can yield several of these, one per
        /// status slot in its table row, all carrying the same buffID.
        /// </summary>
        public int buffID;                                  // 버프 ID
        public StateAttribute buffType;                     // 버프 종류
        public E_BUFF_VALUE_TYPE buffValueType;             // 버프 값 타입
        /// <summary>
        /// Built from the packet's x and z with y forced to 0, or taken from the unit's own
        /// transform for strike and zone-map entries.
        /// </summary>
        public Vector3 pos;                                 // 범위 버프 일경우 생성될 위치
        /// <summary>
        /// Packed from the packet direction's x and z; ApplyAllDamageReduce passes it to the guard
        /// pose together with pos.
        /// </summary>
        public Vector2 dir;                                 // 범위 버프 일경우 공격 각도
        /// <summary>
        /// Remaining seconds; ApplyBuff copies this into the float BuffFunction.durationTime, which
        /// the tick coroutines and HealDot count down.
        /// </summary>
        public uint durationTime;                           // 버프지속 시간
        /// <summary>
        /// For strike entries this is the damage of the tick, for packet entries the element of the
        /// packet's value array that matches the status slot; callbacks and icon events receive it
        /// unchanged.
        /// </summary>
        public float value;                                 // 버프 적용 값
        /// <summary>
        /// Text handed to the message helpers; GetBuffValue and GetBuffMessage only scale value
        /// when this is non-empty.
        /// </summary>
        public string message;                              // 설명 메세지

        public bool showMessage;                            // 버프 해세지를 보여줘야 하는지 여부

        /// <summary>
        /// Leaves message empty and showMessage on; call sites that use the parameterless
        /// constructor set showMessage themselves, since a bool field would otherwise default to
        /// false.
        /// </summary>
        public BuffInfo(int _buffID, StateAttribute _buffType, E_BUFF_VALUE_TYPE _valueType, uint _durationTime, float _value, Vector3 _pos, Vector2 _dir)
        {
            buffID = _buffID;
            buffType = _buffType;
            buffValueType = _valueType;
            durationTime = _durationTime;
            value = _value;
            pos = _pos;
            dir = _dir;

            message = string.Empty;
            showMessage = true;
        }
    }

    /// <summary>
    /// Shared by apply and update callbacks, which both receive the full BuffInfo; release
    /// callbacks only get the state being removed.
    /// </summary>
    public delegate void BuffApplyFuncion(BuffInfo _buffInfo);
    public delegate void BuffReleaseFunction(StateAttribute _buffType);
    
    /// <summary>
    /// Callback trio for one StateAttribute plus the mutable remaining time and value of its active
    /// instance. ApplyBuff writes both fields, and UpdateBuffTime and HealDot decrement
    /// durationTime in place.
    /// </summary>
    public class BuffFunction
    {
        public BuffApplyFuncion applyFunc;         // 버프 적용
        public BuffReleaseFunction releaseFunc;    // 버프 삭제
        /// <summary>
        /// Called from BuffStrike for server ticks on a state that is already active; many entries
        /// are empty or just resend the icon event.
        /// </summary>
        public BuffApplyFuncion updateFunc;        // 버프 갱신 -> 있는 버프에 다시 적용 가능 할 경우 사용

        /// <summary>
        /// Remaining seconds; zero or below is what CheckBuffEnd and SetHealDotEffect treat as the
        /// end of the buff.
        /// </summary>
        public float durationTime;
        public float value;
        
        public BuffFunction(BuffApplyFuncion _apply, BuffReleaseFunction _release, BuffApplyFuncion _updateFunc)
        {
            applyFunc = _apply;
            releaseFunc = _release;
            updateFunc = _updateFunc;
        }
    }

    /// <summary>
    /// Local expiry timer for one buff ID, polled once a second by _LobbyRelease in lobby-type
    /// scenes; it only flags buffEnd and leaves ending the buff to that coroutine.
    /// </summary>
    public class LobbyRelease
    {
        public BuffReleaseFunction releaseFunc;

        public float buffID;
        public float durationTime;
        public float startTime;
        public bool buffEnd;

        public LobbyRelease()
        {
        }

        /// <summary>
        /// Restarts the timer from the current Time.time, so reapplying a buff in a lobby scene
        /// gives it a full new duration instead of adding to the old one.
        /// </summary>
        public void Init(BuffInfo _info, BuffReleaseFunction _buffRelease)
        {
            releaseFunc = _buffRelease;
            buffID = _info.buffID;
            durationTime = _info.durationTime;
            startTime = Time.time;
            buffEnd = false;
        }

        /// <summary>
        /// Example: started at 100.0 with durationTime 30, the first call at Time.time 130.0 or
        /// later sets buffEnd; once set it stays set until Init runs again.
        /// </summary>
        public void Update()
        {
            if (buffEnd)
                return;

            if(Time.time - startTime >= durationTime)
            {
                buffEnd = true;
            }
        }

    }

    /// <summary>
    /// Event group and event IDs handed to EventManager when registering or unregistering a buff
    /// icon; every icon event in the callbacks below uses this group with one of the two event IDs.
    /// </summary>
    const int USERINFO_EVENT_GROUP = 11;
    const int REGISTER_BUFF_EVENT = 26;
    const int UNREGISTER_BUFF_EVENT = 27;

    /// <summary>
    /// States currently in effect. The values are the same BuffFunction objects held in
    /// dic_buffList, so writes to durationTime and value land in the registry entry too.
    /// </summary>
    Dictionary<StateAttribute, BuffFunction> dic_ActiveBuff = new Dictionary<StateAttribute, BuffFunction>();
    /// <summary>
    /// Lobby expiry timers keyed by buff ID; ApplyBuff reuses an existing entry and _LobbyRelease
    /// drops it when it fires.
    /// </summary>
    Dictionary<int, LobbyRelease> dic_lobbyRelease = new Dictionary<int, LobbyRelease>();
    /// <summary>
    /// Buff IDs accepted by DivideBuff, each with the duration of its first arrival; a repeated ID
    /// keeps the first duration. AllBuffClear and CheckGroupBuffID read it, and EndBuff removes
    /// from it.
    /// </summary>
    Dictionary<int, float> dic_UsedBuffList = new Dictionary<int, float>();
    /// <summary>
    /// Registry of callbacks per state, filled by InitBuffList; ApplyBuff adds a default icon-only
    /// trio for any state missing here the first time that state is applied.
    /// </summary>
    Dictionary<StateAttribute, BuffFunction> dic_buffList = new Dictionary<StateAttribute, BuffFunction>();
    /// <summary>
    /// Filled by DivideBuff and drained by AddBuff in the same call; within a packet, immediate
    /// entries are applied before waiting ones.
    /// </summary>
    Queue<BuffInfo> que_ImedietlyBuff = new Queue<BuffInfo>();
    Queue<BuffInfo> que_waitBuff = new Queue<BuffInfo>();
    /// <summary>
    /// Every packet passed to AddBuff is kept here until AllBuffClear empties it.
    /// </summary>
    Queue<CSPACKET_BUFFINFO> que_BuffInfo = new Queue<CSPACKET_BUFFINFO>();

    int lateBuffApply = 0;
    /// <summary>
    /// Found once in Awake; SetEffect searches for effects under this child and parents pooled
    /// effects to it.
    /// </summary>
    Transform skillEffectParent;
    WorldMap_UnitData unitData;
    /// <summary>
    /// Set by Initialize; gates character-status registration, UI icons, map-buff UI and the lobby
    /// timer coroutine.
    /// </summary>
    bool isLocalPlayer;

    /// <summary>
    /// Single talisman effect instance shared by all talisman states; SetTarlismanEffect fetches it
    /// lazily and ReleaseTarlismanEffect returns it to the pool.
    /// </summary>
    GameObject tarlismanEffect;

    private void Awake()
    {
        // Transform.Find with a plain name looks only at direct children, so SkillEffectParent
        // must be an immediate child of this object.
        skillEffectParent = transform.Find("SkillEffectParent");
    }

    /// <summary>
    /// Must run before any buff arrives, because the callbacks dereference unitData and read
    /// isLocalPlayer. It clears active states but keeps the lobby timers and the list of used IDs.
    /// </summary>
    public void Initialize(Transform _myTransform, bool _isLocalPlayer)
    {
        dic_ActiveBuff.Clear();

        unitData = GetComponent<WorldMap_UnitData>();
        isLocalPlayer = _isLocalPlayer;
       
        // Rebuilds the registry from scratch; InitBuffList clears it first, so a second Initialize
        // does not hit duplicate-key exceptions from Dictionary.Add.
        InitBuffList();

        // 자신이 로컬 플레이어일 경우 만 업데이트
        if(isLocalPlayer)
        {
            var e_type = GlobalUtil.GetApplicationLoaded_SceneType();
            switch (e_type)
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                case E_SceneType.GUILD:
                case E_SceneType.GUILDLOBBY:
                    {
                        // Started by name, so it can also be stopped by name; once started it
                        // loops for the life of the component, polling dic_lobbyRelease once a
                        // second.
                        StartCoroutine(nameof(_LobbyRelease));
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Entry point for a server buff packet. DivideBuff turns the packet into zero or more BuffInfo
    /// entries in the two queues, and both queues are then drained here in the same call.
    /// </summary>
    public void AddBuff(CSPACKET_BUFFINFO _buffInfo, bool _showMessage = true)
    {
        que_BuffInfo.Enqueue(_buffInfo);

        DivideBuff(_buffInfo, _showMessage);

        /// 바로적용되는 버프
        int count = que_ImedietlyBuff.Count;
        // The count is taken before the loop so it runs exactly once per queued entry; ApplyBuff
        // does not enqueue, so both queues are empty when AddBuff returns.
        for (int i = 0; i < count; i++)
        {
            ApplyBuff(que_ImedietlyBuff.Dequeue());
        }
        /// 몬스터, 유저 충돌판정이 끝난 후 적용되는 버프(Wait)
        count = que_waitBuff.Count;
        // Waiting entries are applied only after every immediate entry of the same packet, still
        // within this call.
        for (int i = 0; i < count; i++)
        {
            ApplyBuff(que_waitBuff.Dequeue());
        }
    }

    /// <summary>
    /// Applies a zone-map buff. The row's reference_id may first select a special state, and then
    /// every status slot of the row is applied as well, so one row can start several states.
    /// </summary>
    public void ApplyBuff(Receive_ZoneMapBuff _buffInfo, Vector3 _pos)
    {
        WorldMap_BuffState.BuffInfo buffInfo;
       
        var buffData = TableManager.instance.tableDataWorldBuff.GetData(_buffInfo.buffID);
        if(buffData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : ApplyBuff] Not Found Table Data. Buff ID = {0}", _buffInfo.buffID);
            return;
        }

        buffInfo = new BuffInfo();

        // Compared against reference_id here, while DivideBuff compares the special numbers with
        // the buff ID itself.
        if(buffData.reference_id == (int)E_SPECIAL_BUFF.DEMONFORM)
        {
            buffInfo = CreateBuffInfo(StateAttribute.DEMONFORM, _buffInfo, buffData.messageLocalize);

            ApplyBuff(buffInfo);
        }
        else if (buffData.reference_id == (int)E_SPECIAL_BUFF.RAGE_MODE_1 ||
                buffData.reference_id == (int)E_SPECIAL_BUFF.RAGE_MODE_2 ||
                buffData.reference_id == (int)E_SPECIAL_BUFF.RAGE_MODE_3)
        {
            buffInfo = CreateBuffInfo(StateAttribute.ANGRY, _buffInfo, buffData.messageLocalize);

            ApplyBuff(buffInfo);
        }
        else if(buffData.reference_id == (int)E_SPECIAL_BUFF.BARRIER)
        {
            buffInfo = CreateBuffInfo(StateAttribute.STAMINA_BARRIER, _buffInfo, buffData.messageLocalize);
            ApplyBuff(buffInfo);
        }
        // Status slots are read until the first 0; an undefined ID is logged and skipped without
        // stopping the loop.
        for (int i = 0; i < buffData.statusID.Length; ++i)
        {
            if(buffData.statusID[i]  == 0)
            {
                break;
            }

            StateAttribute state = GetBuffState(buffData.statusID[i]);

            if(state == StateAttribute.NONE)
            {
                LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : ApplyBuff] Not Defined Buff ID = {0}", buffData.statusID[i]);
                continue;
            }

            // Each status gets its own entry with the row's message; the value comes from the zone
            // packet and is the same for every slot.
            buffInfo = CreateBuffInfo(state, _buffInfo, buffData.messageLocalize);
            ApplyBuff(buffInfo);
        }
    }

    /// <summary>
    /// Splits a packet into per-state entries. It returns early for IDs in BuffException and for
    /// rows flagged mapBuff, which only the local player's UI tracks. Otherwise it records the ID
    /// and routes the buff either as one special state or as one entry per status slot.
    /// </summary>
    void DivideBuff(CSPACKET_BUFFINFO _buff, bool _showMessage)
    {
        // 버프 예외처리 
        if (BuffException(_buff.buffID))
        {
            return;
        }

        // Unknown buff IDs are dropped without a log here, unlike the zone-map path, which logs a
        // warning.
        var buffData = TableManager.instance.tableDataWorldBuff.GetData(_buff.buffID);
        if (buffData == null)
        {
            return;
        }
        if (buffData.mapBuff == 1)
        {
            // 맵버프 타입은 자기 자신(로컬플레이어)만 신경쓰면 된다.
            if (isLocalPlayer)
            {
                UI_UserInfo_mmo.instance.SetMapBuff(buffData, _buff.value);
            }
            return;
        }

        WorldMap_BuffState.BuffInfo buffInfo;
        buffInfo = new BuffInfo();
        buffInfo.buffID                 = _buff.buffID;
        // Only x and z are used: pos is put on the ground plane and dir becomes a 2D direction in
        // the x-z plane.
        buffInfo.dir                    = new Vector2(_buff.dir.x, _buff.dir.z);
        buffInfo.pos                    = new Vector3(_buff.pos.x, 0, _buff.pos.z);
        // Starts as the first element; for non-special buffs the status loop below overwrites it
        // per slot with value[i].
        buffInfo.value                  = _buff.value[0];
        buffInfo.durationTime           = _buff.durationTime;
        
        buffInfo.showMessage = true;

        // The ContainsKey guard keeps the first duration for a repeated ID instead of letting
        // Dictionary.Add throw.
        if (!dic_UsedBuffList.ContainsKey(_buff.buffID))
        {
            dic_UsedBuffList.Add(_buff.buffID, buffInfo.durationTime);
        }

        // 신무에 걸리는 버프의 경우 예외처리
        if (Enum.IsDefined(typeof(E_SPECIAL_BUFF), (int)_buff.buffID))
        {
            // Tested against the raw buff ID. For example, ID 20002 matches RAGE_MODE_2, so the
            // entry gets ANGRY and skips the icon, message and status-slot handling below.
            StateAttribute buffState = ChangeStateAttribute(_buff.buffID);
            buffInfo.buffType = buffState;
            que_ImedietlyBuff.Enqueue(buffInfo);
        }
        else
        {
            // Icons and notices are only for the local player; remote units still get their states
            // applied through the loop below.
            if (isLocalPlayer)
            {
                if(UI_UserInfo_mmo.instance != null)
                {
                    // IDs listed in BuffIconExeception get no icon here; the ADD_EXP and ADD_GOLD
                    // callbacks use the same list the other way round.
                    if(BuffIconExeception(buffData.reference_id) == false)
                        UI_UserInfo_mmo.instance.RegisterBuff(buffData, buffInfo.durationTime, _buff.value);
                }
                
                
                if (_showMessage)
                {
                    
                    string message = CommonMethod.GetBuffMessage(_buff.buffID, _buff.value);
                    // <버프 메세지 넣어주는 부분>
                    if (string.IsNullOrEmpty(message) == false)
                    {
                        // Table text may mark line breaks with the two characters "/n". These are
                        // turned into real newlines, and each resulting line becomes its own
                        // system notice.
                        message = message.Replace("/n", "\n");
                        string[] messages = message.Split('\n');

                        for (int i = 0; i < messages.Length; ++i)
                        {
                            CommonMethod.CreateEventOpenSystemNotice(messages[i]);
                        }
                    }
                }
            }


            // statusID, value and messageValue are parallel arrays indexed by slot, so value[i]
            // and messageValue[i] must exist for every status slot. Slots whose ID is not a
            // defined state are skipped, and this loop does not stop at the first 0.
            for (int i = 0; i < buffData.statusID.Length; ++i)
            {
                // buffType, value and message are overwritten per slot, and the struct is copied
                // when enqueued, so each queued entry keeps its own slot's data. ImmeditelyBuff
                // then chooses the queue per status ID, so one packet can feed both queues.
                buffInfo.buffType = GetBuffState(buffData.statusID[i]);

                if (buffInfo.buffType == StateAttribute.NONE)
                {
                    continue;
                }

                buffInfo.value = _buff.value[i];
                // The message stored here is the already formatted status description returned by
                // GetStatusIDDesc.
                buffInfo.message = GetStatusIDDesc(buffData.statusID[i]
                                                  , _buff.value[i], buffData.messageValue[i]);

                /// 바로 적용되어야 하는 버프
                /// 예외. 체력 디버프 일경우 타격 후 적용
                if (ImmeditelyBuff(buffData.statusID[i]))
                    que_ImedietlyBuff.Enqueue(buffInfo);
                else
                    que_waitBuff.Enqueue(buffInfo);
            }
        }
    }

    /// <summary>
    /// Maps a special buff number to the state it applies; any other number is cast straight to
    /// StateAttribute. Example: 20004 (RAGE_MODE_3) gives ANGRY, and 20003 (BARRIER) gives
    /// STAMINA_BARRIER.
    /// </summary>
    StateAttribute ChangeStateAttribute(ushort _buff)
    {
        switch ((E_SPECIAL_BUFF)_buff)
        {
            case E_SPECIAL_BUFF.DEMONFORM:          return StateAttribute.DEMONFORM;
            case E_SPECIAL_BUFF.RAGE_MODE_1:
            case E_SPECIAL_BUFF.RAGE_MODE_2:
            case E_SPECIAL_BUFF.RAGE_MODE_3:        return StateAttribute.ANGRY;
            case E_SPECIAL_BUFF.BARRIER:            return StateAttribute.STAMINA_BARRIER;

            case E_SPECIAL_BUFF.AGGRO:              return StateAttribute.AGGRO;

            default: return (StateAttribute)_buff;
        }
    }

    /// <summary>
    /// Takes a status ID and casts it directly to StateAttribute. The listed states go to the
    /// immediate queue; every other state waits until the immediate ones of the same packet are
    /// applied.
    /// </summary>
    bool ImmeditelyBuff(int _statusID)
    {
        switch ((StateAttribute)_statusID)
        {
            case StateAttribute.HEAL:                           // 체력 UP(즉시 회복)
            case StateAttribute.HEAL_DOT:                       // 체력 회복
            case StateAttribute.INCREASE_DEF:                   // 방어력 UP
            case StateAttribute.INCREASE_ATTACK_SPD:            // 공격 속도 UP
            case StateAttribute.ATK_DAM_BUFF:                   // 공격 대미지 증가
            case StateAttribute.RETURNSOUL_BUFF:                // 일반몬스터 처치 시 경험치 추가획득
            case StateAttribute.GROGGY:                         // 그로기 상태
            case StateAttribute.TARISMAN_INCREASE_MOVESPEED:    // 부적(이동속도 상승)
            case StateAttribute.TARISMAN_INCREASE_DAMAGE:       // 부적(대미지 상승)
            case StateAttribute.TARISMAN_INCREASE_HP:           // 부적(생명력 상승)
            case StateAttribute.TARISMAN_INCREASE_ATK_SPD:      // 부적(공격력 상승)
            case StateAttribute.TARISMAN_INCREASE_DEF:          // 부적(방어력 상승)
            case StateAttribute.ATTACKDAMAGE:                   // 신사 - 공격기
            case StateAttribute.CRITICALATTACK:                 // 신사 - 치명타
            case StateAttribute.ADD_EXP:
            case StateAttribute.ADD_GOLD:
            case StateAttribute.ALL_DAMAGE_REDUCE:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Activates one state. A state that is not yet active gets its registry trio, or a default
    /// icon-only trio created on first use. An already active state keeps its entry, and its apply
    /// callback simply runs again with the new time and value.
    /// </summary>
    public void ApplyBuff(BuffInfo _info)
    {
        if(_info.buffType == StateAttribute.NONE)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : ApplyBuff] Not Defined Buff.");
            return;
        }
        
        // 해당 버프가 ACTIVE 되어 있지 않을 경우 버프 함수들 가져옴
        if (dic_ActiveBuff.ContainsKey(_info.buffType) == false)
        {
            // 버프 함수들을 못가져 오게 될 경우 STAT DATA 에서 가져오는
            // 값을 적용 하도록 함
            if (dic_buffList.ContainsKey(_info.buffType) == false)
            {
                // The default trio is cached in dic_buffList, so later applications of the same
                // state reuse it.
                dic_buffList.Add(_info.buffType, new BuffFunction(ApplyDefaultBuff, ReleaseDefaultBuff, UpdateDefaultBuff));
            }

            // The active map holds the registry's object, not a copy; since BuffFunction is a
            // class, the writes below update the registry entry as well.
            dic_ActiveBuff.Add(_info.buffType, dic_buffList[_info.buffType]);
        }
        
        {
            // Overwritten on every apply, so a repeated buff resets the remaining time to the new
            // duration rather than adding to it.
            dic_ActiveBuff[_info.buffType].durationTime = _info.durationTime;
            dic_ActiveBuff[_info.buffType].value = _info.value;

            if (isLocalPlayer)
            {
                // Registers the state and value in the character's buff status before the callback
                // runs, then refreshes the status panel only when it is open on the status tab.
                NetworkData.UserInfo.instance.GetCurrentCharacterBuffStatus().RegisterBuff_MMO(_info.buffType, _info.value);

                if (UI_CharManagement.instance != null &&
                    UI_CharManagement.instance.IsInventory &&
                    UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO)
                {
                    UI_CharManagement.instance.statusPanel.UpdateBuff();
                }
            }
        }

        // applyFunc runs even when the state was already active, so callbacks that start
        // coroutines or repeating invokes start them again on reapply.
        dic_ActiveBuff[_info.buffType].applyFunc(_info);

        // In lobby-type scenes each buff ID gets a local timer, and re-initialising an existing
        // timer restarts its countdown.
        var isEType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (isEType)
        {
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
            case E_SceneType.GUILD:
            case E_SceneType.GUILDLOBBY:
                {
                    if (dic_lobbyRelease.ContainsKey(_info.buffID) == false)
                        dic_lobbyRelease.Add(_info.buffID, new LobbyRelease());

                    // The timer is keyed by buff ID and stores this state's release callback, but
                    // when it fires, _LobbyRelease ends the whole buff through LobbyEndBuff.
                    dic_lobbyRelease[_info.buffID].Init(_info, dic_ActiveBuff[_info.buffType].releaseFunc);
                }
                break;
        }
    }

    /// <summary>
    /// Applies a state directly, without a packet or a table lookup for the state itself.
    /// </summary>
    public void ApplyBuffForce(int _buffID, StateAttribute _buffType
                                      , Vector3 _pos, Vector3 _dir, uint _durationTime
                                      , float _value)
    {
        if (_buffType == StateAttribute.NONE)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : ApplyBuff] Not Defined Buff.");
            return;
        }

        // The Vector3 direction is converted implicitly to the constructor's Vector2 parameter,
        // which keeps only x and y.
        BuffInfo info = new BuffInfo(_buffID, _buffType, GetBuffValueType(_buffID), _durationTime, _value, _pos, _dir);

        // Dictionary.Add and the direct dic_buffList index require the state to be registered in
        // InitBuffList and not already active; otherwise the call throws.
        dic_ActiveBuff.Add(info.buffType, dic_buffList[info.buffType]);

        dic_ActiveBuff[info.buffType].durationTime = _durationTime;
        dic_ActiveBuff[info.buffType].value = _value;
        // Unlike ApplyBuff, this does no character-status registration and sets no lobby timer;
        // only the callback runs.
        dic_ActiveBuff[info.buffType].applyFunc(info);
    }

    /// <summary>
    /// Dispatches an end packet. Map buffs only clear their UI, and the known special IDs each end
    /// one fixed state. Every other buff removes its icon and ends each active state from its
    /// status slots.
    /// </summary>
    public void EndBuff(CSPACKET_BUFFENDINFO _endBuffInfo)
    {
        // 버프가 종료될 때 클라이언트에서 걸려있다고 판단 한  버프 리스트에서 버프를 삭제 한다.
        // 1. 서버의 데이터와 클라이언트의 버프가 종료되는 시간이 달라 충돌이 날 수 있기 때문에 클라가 판단
        // 2. 서버의 요청에 의해 발생할 수 있다.

        var buffData = TableManager.instance.tableDataWorldBuff.GetData(_endBuffInfo.buffID);
        if (buffData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : ApplyBuff] Not Found Table Data. Buff ID = {0}", _endBuffInfo.buffID);
            return;
        }

        if(buffData.mapBuff == 1)
        {
            if (isLocalPlayer)
            {
                UI_UserInfo_mmo.instance.EndMapBuff(buffData);
            }

            return;
        }

        // Dropping the ID lets CheckGroupBuffID and AllBuffClear forget the buff even when none of
        // its states were active.
        if (dic_UsedBuffList.ContainsKey(_endBuffInfo.buffID))
        {
            dic_UsedBuffList.Remove(_endBuffInfo.buffID);
        }

        // Ended with the default buff ID 0, so the EndBuff overload skips unregistering this state
        // from the character buff status.
        if (_endBuffInfo.buffID == 1)
        {
            EndBuff(StateAttribute.DEMONFORM);
        }
        else if (_endBuffInfo.buffID == 2001)
        {
            // 2001 and 2003 are the IDs BuffException keeps out of DivideBuff; their states are
            // ended here by ID.
            EndBuff(StateAttribute.ALL_DAMAGE_REDUCE, _endBuffInfo.buffID);
        }
        else if (_endBuffInfo.buffID == 2003)
        {
            EndBuff(StateAttribute.MACHO_GUARD_SKILL, _endBuffInfo.buffID);
        }
        else if (_endBuffInfo.buffID == 20000)
        {
            EndBuff(StateAttribute.GROGGY, _endBuffInfo.buffID);
        }
        else if (_endBuffInfo.buffID == 20001 ||
                 _endBuffInfo.buffID == 20002 ||
                 buffData.reference_id == 20004)
        {
            // Two rage IDs are matched on the buff ID and the third on the table's reference_id;
            // all of them end the single ANGRY state.
            EndBuff(StateAttribute.ANGRY, _endBuffInfo.buffID);
        }
        else if (_endBuffInfo.buffID == 20003)
        {
            EndBuff(StateAttribute.STAMINA_BARRIER, _endBuffInfo.buffID);
        }
        else
        {
            if ((UI_UserInfo_mmo.instance != null) && isLocalPlayer)
            {
              
                // The icon is removed once, by buff ID, before the per-status loop.
                UI_UserInfo_mmo.instance.UnRegisterBuff(_endBuffInfo.buffID);
            }

            // Stops at the first empty slot and skips states that are not active, so a buff whose
            // states were never applied only loses its icon and recorded ID.
            for (int i = 0; i < buffData.statusID.Length; ++i)
            {
                if (buffData.statusID[i] == 0)
                {
                    break;
                }

                StateAttribute buffState = GetBuffState(buffData.statusID[i]);

                if (!dic_ActiveBuff.ContainsKey(buffState))
                {
                    continue;
                }

                EndBuff(buffState, _endBuffInfo.buffID);
            }
        }
    }

    /// <summary>
    /// Zone-map counterpart of the end packet. It ends the special state selected by reference_id,
    /// then every active state from the row's status slots, mirroring the zone-map ApplyBuff.
    /// </summary>
    public void EndBuff(Receive_ZoneMapBuff _endBuffInfo)
    {
        var buffData = TableManager.instance.tableDataWorldBuff.GetData(_endBuffInfo.buffID);
        if (buffData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : ApplyBuff] Not Found Table Data. Buff ID = {0}", _endBuffInfo.buffID);
            return;
        }

        if (buffData.reference_id == (int)E_SPECIAL_BUFF.DEMONFORM)
        {
            EndBuff(StateAttribute.DEMONFORM, _endBuffInfo.buffID);
        }
        else if(buffData.reference_id == (int)E_SPECIAL_BUFF.RAGE_MODE_1 || 
                buffData.reference_id == (int)E_SPECIAL_BUFF.RAGE_MODE_2 ||
                buffData.reference_id == (int)E_SPECIAL_BUFF.RAGE_MODE_3)
        {
            EndBuff(StateAttribute.ANGRY, _endBuffInfo.buffID);
        }

        for (int i = 0; i < buffData.statusID.Length; ++i)
        {
            if (buffData.statusID[i] == 0)
            {
                break;
            }
           
            StateAttribute buffState = GetBuffState(buffData.statusID[i]);

            if (!dic_ActiveBuff.ContainsKey(buffState))
            {
                continue;
            }
            EndBuff(buffState, _endBuffInfo.buffID);
        }
    }

    // 몬스터나 유저는 _buffID를 기본값으로 사용하는데 맵버프는 0으로 들어옴
    // 그렇기 때문에 _buffID를 0으로 구분하여 호출을 막았음.
    public void EndBuff(StateAttribute _buffState, int _buffID = 0)
    {
        // Returns with no side effects when the state is not active, so a second call for the same
        // state does nothing.
        if (!dic_ActiveBuff.ContainsKey(_buffState))
            return;

        LogMgr.Log(LogEnum.Default, "EndBuff ============================== {0}", _buffID);

        if(isLocalPlayer && _buffID != 0)
        {

            
            NetworkData.UserInfo.instance.GetCurrentCharacterBuffStatus().UnRegisterBuff_MMO(_buffState);

            if (UI_CharManagement.instance != null &&
                UI_CharManagement.instance.IsInventory &&
                UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO)
            {
                UI_CharManagement.instance.statusPanel.UpdateBuff();
            }
        }

        // Release runs while the entry is still in dic_ActiveBuff, which callbacks such as
        // ReleaseHeal rely on. Dictionary.Remove afterwards simply returns false if the callback
        // has already removed the entry.
        dic_ActiveBuff[_buffState].releaseFunc(_buffState);
        dic_ActiveBuff.Remove(_buffState);
    }

    /// <summary>
    /// Wraps the ID in an end packet so that lobby expiry takes the same path as a server end; the
    /// ushort cast keeps only the low 16 bits of larger IDs.
    /// </summary>
    public void LobbyEndBuff(int _buffID)
    {
        CSPACKET_BUFFENDINFO buffEnd = new CSPACKET_BUFFENDINFO();
        buffEnd.buffID = (ushort)_buffID;
        EndBuff(buffEnd);
    }

    /// <summary>
    /// Handles a server tick of an active buff. For each active state among the buff's status
    /// slots, it builds a strike entry and calls that state's update callback; for poison,
    /// bleeding, freeze and electric, that callback deals the damage.
    /// </summary>
    public void BuffStrike(CSPACKET_BUFFSTRUCK _buffStrike)
    {
        // 버프 테이블에서 걸린 버프가 어떤 버프인지 확인하고 
        // 해당 버프의 리소스 정보만 가져옴
        TableDataWorldBuff buffTableData = TableManager.instance.tableDataWorldBuff.GetData(_buffStrike.buffID);
        if(buffTableData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_BuffState : BuffStrike] Not Found Buff ID. ID = {0}", _buffStrike.buffID);
            return;
        }
        
        // A non-positive damage value is only logged, and processing continues with it.
        if(_buffStrike.damage <= 0)
        {
            Debug.LogWarning("Buff Strike Damage Is Zero. Damage =" + _buffStrike.damage);
        }

        // 버프 테이블에 등록 되어 있는 상태 이상 아이디가 있을 경우
        // 어떤 상태이상 아이디 인지 판단 후 그에따른 처리
        StateAttribute buffState = StateAttribute.NONE;
        BuffInfo buffInfo;
        bool firstApply = false;
        for (int i = 0; i < buffTableData.statusID.Length; ++i)
        {
            // Unlike the end paths, an empty slot is skipped with continue, so slots after a 0 are
            // still checked.
            if(buffTableData.statusID[i] == 0)
            {
                continue;
            }
            
            buffState = GetBuffState(buffTableData.statusID[i]);
            if(buffState == StateAttribute.NONE)
            {
                continue;
            }

            // Ticks for states that are not active are ignored, so a tick arriving after EndBuff
            // does nothing.
            if(dic_ActiveBuff.ContainsKey(buffState) == false)
            {
                continue;
            }

            // 여러 개의 버프가 있을 경우 첫 버프 에만 메세지를 적용 
            buffInfo = CreateBuffInfo(buffState, _buffStrike);
            // Only the first matching state produces a system notice; firstApply stays true for
            // the rest of the loop.
            if(firstApply == false)
            {
                string valueString = CommonMethod.GetLocalText(buffInfo.message, GetBuffMessage(buffInfo));
                
                CommonMethod.CreateEventOpenSystemNotice(valueString);
                buffInfo.message = valueString;
                firstApply = true;
            }

            // 버프 타입이 HP상승 혹은 HP 상승 DOT 의 경우 전투 상태로 설정
            if(buffState == StateAttribute.HEAL ||
                buffState == StateAttribute.HEAL_DOT)
            {
                // Heal ticks put the player controller into battle state before the update
                // callback runs.
                var pc_Controller = GetComponent<WorldMap_PC_Controller>();
                if(pc_Controller != null)
                {
                    pc_Controller.SetBattleState(true);
                }
                
            }
            // updateFunc receives the strike entry, whose value is the tick damage and whose
            // durationTime is 1.
            dic_ActiveBuff[buffState].updateFunc(buffInfo);
        }
    }
    
    /// <summary>
    /// Ends every recorded buff, then wipes all bookkeeping. The keys are copied to a list first
    /// because EndBuff(int) removes from dic_UsedBuffList, and changing a Dictionary while
    /// enumerating it throws InvalidOperationException.
    /// </summary>
    public void AllBuffClear()
    {
        List<int> buffList = new List<int>();
        foreach (var iter in dic_UsedBuffList)
        {
            buffList.Add(iter.Key);
        }
        for(int i = 0; i < buffList.Count; i++)
        {
            EndBuff(buffList[i]);
        }

        // 전체 버프중 로컬플레이어가 갖고 있는 버프가 이함수를 통해서 적용되는데 이 버프들을 클리어 시켜줘야 함
        dic_ActiveBuff.Clear();
        que_BuffInfo.Clear();
        dic_lobbyRelease.Clear();
            
        dic_UsedBuffList.Clear();

        if (isLocalPlayer)
        {
            // The local player's character buff status is emptied in one call rather than state by
            // state.
            NetworkData.UserInfo.instance.GetCurrentCharacterBuffStatus().ClearBuff();

            if (UI_CharManagement.instance != null &&
                    UI_CharManagement.instance.IsInventory &&
                    UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO)
            {
                UI_CharManagement.instance.statusPanel.UpdateBuff();
            }
        }
    }

    /// <summary>
    /// Strike entry: value is the tick damage, durationTime is fixed at 1, position and facing come
    /// from this unit, and message starts empty.
    /// </summary>
    public BuffInfo CreateBuffInfo(StateAttribute _buffType, CSPACKET_BUFFSTRUCK _buffStruck)
    {
        BuffInfo buffInfo;
        buffInfo.buffID = _buffStruck.buffID;
        buffInfo.buffType = _buffType;
        buffInfo.buffValueType = GetBuffValueType(_buffStruck.buffID);
        buffInfo.durationTime = 1;
        buffInfo.pos = transform.position;
        // transform.forward is a Vector3 assigned to a Vector2 field, so only its x and y are
        // kept.
        buffInfo.dir = transform.forward;
        buffInfo.value = _buffStruck.damage;
        buffInfo.message = string.Empty;
        buffInfo.showMessage = true;

        return buffInfo;
    }

    /// <summary>
    /// Packet-based entry: the position is flattened to y 0, and the direction keeps the packet's x
    /// and z.
    /// </summary>
    public BuffInfo CreateBuffInfo(StateAttribute _buffType, CSPACKET_BUFFINFO _info, string _message)
    {
        BuffInfo buffInfo;
        buffInfo = new BuffInfo();
        buffInfo.buffID         = _info.buffID;
        buffInfo.buffType       = _buffType;
        buffInfo.durationTime   = _info.durationTime;
        buffInfo.buffValueType  = GetBuffValueType(buffInfo.buffID);
        buffInfo.pos            = new Vector3(_info.pos.x, 0, _info.pos.z);
        // new Vector3(x, z) leaves z at 0, and the implicit conversion to Vector2 keeps the
        // packet's x and z as the 2D direction.
        buffInfo.dir            = new Vector3(_info.dir.x, _info.dir.z);
        buffInfo.message        = _message;
        buffInfo.showMessage    = true;
        return buffInfo;
    }

    /// <summary>
    /// Zone-map entry: remainTime becomes the duration, and the packet's single value is used for
    /// every state of the row.
    /// </summary>
    public BuffInfo CreateBuffInfo(StateAttribute _buffType, Receive_ZoneMapBuff _info, string _message)
    {
        BuffInfo buffInfo = new BuffInfo();
        buffInfo.buffID = _info.buffID;
        buffInfo.buffType = _buffType;
        buffInfo.buffValueType = GetBuffValueType(_info.buffID);
        buffInfo.durationTime = _info.remainTime;
        buffInfo.pos = transform.position;
        buffInfo.dir = transform.forward;
        buffInfo.value = (float)_info.value;
        buffInfo.message = _message;
        buffInfo.showMessage = true;
        return buffInfo;
    }

    /// <summary>
    /// Counts a state's remaining time down by the given step and ignores states that are not
    /// active; the tick coroutines pair it with CheckBuffEnd.
    /// </summary>
    public void UpdateBuffTime(StateAttribute _type, float _deltaTime)
    {
        if(dic_ActiveBuff.ContainsKey(_type) == false)
        {
            return;
        }

        dic_ActiveBuff[_type].durationTime -= _deltaTime;
    }

    /// <summary>
    /// Reports whether a state is over. An inactive state counts as over. A state at or below zero
    /// runs its release callback but stays in dic_ActiveBuff, so the caller must remove it.
    /// Example: with duration 3 and 1-second ticks, it returns false at 3, 2 and 1, and true at 0.
    /// </summary>
    public bool CheckBuffEnd(StateAttribute _type)
    {
        if (dic_ActiveBuff.ContainsKey(_type) == false)
        {
            return true;
        }
        if (dic_ActiveBuff[_type].durationTime <= 0.0f)
        {
            dic_ActiveBuff[_type].releaseFunc(_type);

            return true;
        }
        return false;
    }

    /// <summary>
    /// 해당 버프가 이미 등록 되어 있는지
    /// </summary>
    /// <param name="_buffType"></param>
    /// <returns></returns>
    public bool CheckBuff(StateAttribute _buffType)
    {
        if (dic_ActiveBuff.ContainsKey(_buffType) == false)
            return false;

        return true;
    }

    /// <summary>
    /// True when this exact buff ID is recorded, or when any recorded buff's table row has the same
    /// non-zero group. A group of 0 means no group and is skipped.
    /// </summary>
    public bool CheckGroupBuffID(int _buffID, int _groupID)
    {
        if (dic_UsedBuffList.ContainsKey(_buffID))
            return true;

        List<int> lstBuff = new List<int>();
        foreach (var iter in dic_UsedBuffList)
        {
            lstBuff.Add(iter.Key);
        }

        TableDataWorldBuff data = null;
        for (int i = 0; i < lstBuff.Count; ++i)
        {
            data = TableManager.instance.tableDataWorldBuff.GetData(lstBuff[i]);

            if (data == null)
                continue;

            if (data.groupID == 0)
                continue;

            if (_groupID == data.groupID)
                return true;
        }

        return false;
    }

    /// <summary>
    /// The remaining time comes from the user info UI, not from dic_ActiveBuff; it is 0 when that
    /// UI does not exist.
    /// </summary>
    public float GetBuffTime(int _buffID)
    {
        if (UI_UserInfo_mmo.instance == null)
            return 0.0f;

        return UI_UserInfo_mmo.instance.GetBuffTime(_buffID);
    }

    /// <summary>
    /// Like EndBuff on a state, but without touching the character buff status or the status panel.
    /// </summary>
    public void ReleaseBuffForce(StateAttribute _buffType)
    {
        if (dic_ActiveBuff.ContainsKey(_buffType) == false)
            return;

        dic_ActiveBuff[_buffType].releaseFunc(_buffType);
        dic_ActiveBuff.Remove(_buffType);
    }

    /// <summary>
    /// Sets the "_Emit" color on every material of the first skinned mesh found among this object
    /// and its children.
    /// </summary>
    void SkinnedMeshColorChange(Color _col, float _power)
    {
        SkinnedMeshRenderer _skinnedMesh = GetComponentInChildren<SkinnedMeshRenderer>();

        if (_skinnedMesh == null)
            return;

        for (int k = 0; k < _skinnedMesh.materials.Length; ++k)
        {
            _skinnedMesh.materials[k].SetColor("_Emit", _col);
        }
    }

    /// <summary>
    /// Turns a status ID into a state only when StateAttribute defines that number; anything else
    /// becomes NONE, which callers skip or log.
    /// </summary>
    StateAttribute GetBuffState(int _buffID)
    {
        StateAttribute state = StateAttribute.NONE;
        if(Enum.IsDefined(typeof(StateAttribute), _buffID))
        {
            state = (StateAttribute)_buffID;
        }

        return state;
    }

    /// <summary>
    /// Several states share one set of callbacks: DEFENCE_VALUE and INCREASE_DEF use IncreaseDEF,
    /// ATTACK_DAMAGE_VALUE, ATK_DAM_BUFF and ATTACKDAMAGE use AttackDamage, and HP_UP_VALUE and
    /// HEALTH use Health. Each still gets its own BuffFunction instance, so remaining time and
    /// value stay separate per state.
    /// </summary>
    void InitBuffList()
    {
        dic_buffList.Clear();
        dic_buffList.Add(StateAttribute.ATTACK_DAMAGE_VALUE, new BuffFunction(ApplyAttackDamage, ReleaseAttackDamage, UpdateAttackDamage));
        dic_buffList.Add(StateAttribute.DEFENCE_VALUE, new BuffFunction(ApplyIncreaseDEF, ReleaseIncreaseDEF, UpdateIncreaseDEF));
        dic_buffList.Add(StateAttribute.HP_UP_VALUE, new BuffFunction(ApplyHealth, ReleaseHealth, UpdateHealth));
        dic_buffList.Add(StateAttribute.STUN, new BuffFunction(ApplyStun, ReleaseStun, UpdateStun));
        dic_buffList.Add(StateAttribute.HEAL, new BuffFunction(ApplyHeal, ReleaseHeal, UpdateHeal));
        dic_buffList.Add(StateAttribute.POISON_DOT, new BuffFunction(ApplyPoisonDot, ReleasePoisonDot, UpdatePoisonDot));
        // STAMINA_BARRIER, the state the BARRIER special buff maps to, uses the raid boss shield
        // callbacks.
        dic_buffList.Add(StateAttribute.STAMINA_BARRIER, new BuffFunction(ApplyShield, ReleaseShield, UpdateShield));
        dic_buffList.Add(StateAttribute.BLEEDING, new BuffFunction(ApplyBleeding, ReleaseBleeding, UpdateBleeding));
        dic_buffList.Add(StateAttribute.HEAL_DOT, new BuffFunction(ApplyHealDot, ReleaseHealDot, UpdateHealDot));
        dic_buffList.Add(StateAttribute.RETURNSOUL_BUFF, new BuffFunction(ApplyReturnSoul, ReleaseReturnSoul, UpdateReturnSoul));
        dic_buffList.Add(StateAttribute.INCREASE_ATTACK_SPD, new BuffFunction(ApplyAtkSpdBuff, ReleaseAtkSpdBuff, UpdateAtkSpdBuff));
        dic_buffList.Add(StateAttribute.ALL_DAMAGE_REDUCE, new BuffFunction(ApplyAllDamageReduce, ReleaseAllDamageReduce, UpdateAllDamageReduce));
        dic_buffList.Add(StateAttribute.INCREASE_DEF, new BuffFunction(ApplyIncreaseDEF, ReleaseIncreaseDEF, UpdateIncreaseDEF));

        dic_buffList.Add(StateAttribute.INVINCIBLE, new BuffFunction(ApplyInvincible, ReleaseInvincible, UpdateInvincible));

        dic_buffList.Add(StateAttribute.EXPLOSION_ARROW_MARKER, new BuffFunction(ApplyExplosionArrowMarker, ReleaseExplosionArrowMarker, UpdateExplosionArrowMarker));
        dic_buffList.Add(StateAttribute.EXPLOSION_ARROW_MARKER2, new BuffFunction(ApplyExplosionArrowMarker, ReleaseExplosionArrowMarker, UpdateExplosionArrowMarker));

        dic_buffList.Add(StateAttribute.ATK_DAM_BUFF, new BuffFunction(ApplyAttackDamage, ReleaseAttackDamage, UpdateAttackDamage));
        dic_buffList.Add(StateAttribute.ATTACKDAMAGE, new BuffFunction(ApplyAttackDamage, ReleaseAttackDamage, UpdateAttackDamage));
        dic_buffList.Add(StateAttribute.CRITICALATTACK, new BuffFunction(ApplyCriticalDamage, ReleaseCriticalDamage, UpdateCriticalDamage));
        dic_buffList.Add(StateAttribute.HEALTH, new BuffFunction(ApplyHealth, ReleaseHealth, UpdateHealth));
        dic_buffList.Add(StateAttribute.DEFENCE, new BuffFunction(ApplyDefence, ReleaseDefence, UpdateDefence));

        dic_buffList.Add(StateAttribute.SLOW, new BuffFunction(ApplySlow, ReleaseSlow, UpdateSlow));
        dic_buffList.Add(StateAttribute.FREEZE, new BuffFunction(ApplyFreeze, ReleaseFreeze, UpdateFreeze));
        dic_buffList.Add(StateAttribute.ELECTRIC, new BuffFunction(ApplyElectric, ReleaseElectric, UpdateElectric));
        dic_buffList.Add(StateAttribute.AGGRO, new BuffFunction(ApplyAggro, ReleaseAggro, UpdateAggro));

        dic_buffList.Add(StateAttribute.DEMONFORM, new BuffFunction(ApplyDemonForm, ReleaseDemonForm, UpdateDemonForm));
        dic_buffList.Add(StateAttribute.GROGGY, new BuffFunction(ApplyGroggy, ReleaseGroggy, UpdateGroggy));
        dic_buffList.Add(StateAttribute.ANGRY, new BuffFunction(ApplyAngry, ReleaseAngry, UpdateAngry));

        dic_buffList.Add(StateAttribute.TARISMAN_INCREASE_HP, new BuffFunction(ApplyHPTarisman, ReleaseHPTarisman, UpdateHPTarisman));
        dic_buffList.Add(StateAttribute.TARISMAN_INCREASE_DAMAGE, new BuffFunction(ApplyDamageTarisman, ReleaseDamageTarisman, UpdateDamageTarisman));

        dic_buffList.Add(StateAttribute.TARISMAN_INCREASE_MOVESPEED, new BuffFunction(ApplyMoveSpeedTarisman, ReleaseMoveSpeedTarisman, UpdateMoveSpeedTarisman));
        dic_buffList.Add(StateAttribute.TARISMAN_INCREASE_ATK_SPD, new BuffFunction(ApplyAtkSpdTarlisman, ReleaseAtkSpdTarisman, UpdateAtkSpdTarisman));
        dic_buffList.Add(StateAttribute.TARISMAN_INCREASE_DEF, new BuffFunction(ApplyDEFTarisman, ReleaseDEFTarisman, UpdateDEFTarisman));

        dic_buffList.Add(StateAttribute.ADD_EXP, new BuffFunction(ApplyAddEXP, ReleaseAddExp, UpdateAddExp));
        dic_buffList.Add(StateAttribute.ADD_GOLD, new BuffFunction(ApplyAddGold, ReleaseAddGold, UpdateAddGold));

        dic_buffList.Add(StateAttribute.ITEM_DROP, new BuffFunction(ApplyItemDrop, ReleaseItemDrop, UpdateItemDrop));
        dic_buffList.Add(StateAttribute.ITEM_MAKE, new BuffFunction(ApplyItemMake, ReleaseItemMake, UpdateItemMake));
        dic_buffList.Add(StateAttribute.BEAD_DROP, new BuffFunction(ApplyBeadDrop, ReleaseBeadDrop, UpdateBeadDrop));

        dic_buffList.Add(StateAttribute.MINE_SPD, new BuffFunction(ApplyMineSpeed, ReleaseMineSpeed, UpdateMineSpeed));
    }
    
    // 아이콘 예외처리
    bool BuffIconExeception(int _buffID)
    {
       // Listed IDs get no icon from DivideBuff; ApplyAddEXP and ApplyAddGold register their
       // special icon only for listed IDs other than 60007.
       switch(_buffID)
        {
            case 2001:
            case 2003:
                return true;
            case 9000:
            case 9001:
            case 9002:
            case 3001:
            case 3002:
            case 4005:
                return true;
        }

        return false;
    }

    // 버프 예외 처리
    bool BuffException(int _buffID)
    {
        // Buffs 2001 and 2003 are dropped at the start of DivideBuff, and EndBuff ends their
        // states by ID.
        switch(_buffID)
        {
            case 2001:
            case 2003:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Shows or hides a named effect under SkillEffectParent, reusing an existing child before
    /// fetching one from the pool. In base, lobby and guild scenes it does nothing.
    /// </summary>
    public void SetEffect(EffectType _type, string _serchNode, string _posNode, bool isShow = true, int _ScaleRate = 1)
    {
        var eType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (eType)
        {
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.GUILD:

                return;
        }
        
        if (isShow)
        {
            // First looks for the effect directly under SkillEffectParent, then under the optional
            // position node; a null _posNode means SkillEffectParent itself.
            Transform effect = skillEffectParent.Find(_serchNode);
            if (effect != null)
            {
                effect.gameObject.SetActive(true);
                return;
            }
            else
            {
                Transform posNode = null;
                if (_posNode == null)
                {
                    posNode = skillEffectParent;
                }
                else
                {
                    posNode = skillEffectParent.Find(_posNode);
                }

                // If the named position node does not exist, the method returns without fetching
                // an effect.
                if (posNode == null)
                {
                    return;
                }

                effect = posNode.Find(_serchNode);

                if (effect != null)
                {
                    effect.gameObject.SetActive(true);
                    return;
                }

                // The pooled object is renamed to _serchNode so that later calls find and toggle
                // it instead of fetching another.
                GameObject poolObject = EffectManager.instance.Fetch(_type, false);
                if (null != poolObject)
                {
                    poolObject.transform.parent = posNode;
                    poolObject.transform.position = posNode.position;
                    poolObject.transform.rotation = posNode.rotation;
                    // Multiplies the current local scale rather than setting it, so a rate of 2
                    // doubles the scale the object has after reparenting.
                    poolObject.transform.localScale *= _ScaleRate;
                    poolObject.name = _serchNode;
                    poolObject.SetActive(true);
                }
            }
        }
        else
        {
            // Hiding only deactivates the child; it stays parented and named for reuse and is not
            // returned to the pool.
            Transform effect = skillEffectParent.Find(_serchNode);
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
            else
            {
                Transform posNode = null;
                if (_posNode == null)
                {
                    posNode = skillEffectParent;
                }
                else
                {
                    posNode = skillEffectParent.Find(_posNode);
                }

                if (posNode == null)
                {
                    return;
                }

                effect = posNode.Find(_serchNode);
                if (effect != null)
                {
                    effect.gameObject.SetActive(false);
                }
            }
        }
    }

    #region BUFF FUNCTION

    /// <summary>
    /// Plays the stun effect above the unit and its sound. Monsters and bosses switch to STUN;
    /// players switch to STUN after any charge in progress is cancelled.
    /// </summary>
    void ApplyStun(BuffInfo _info)
    {

        SetEffect(EffectType.STUN_APPLY, "Stun", "TopEffect");

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Stun));

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_State monster = GetComponent<WorldMap_Monster_State>();
            monster.ChangeState(E_MonsterState.STUN);
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();

            // 요염이 사용 시도중인 도중에 스턴을 받으면 도중에 취소처리

            if(pc.isCharge)
            {
                pc.ResetCharge();
                // DontRequireReceiver keeps SendMessage from logging an error when no component
                // handles StopCharging.
                SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
            }

            pc.pcState.ChangeState(E_PC_State.STUN);
        }
    }

    void ReleaseStun(StateAttribute _buffType)
    {
        SetEffect(EffectType.STUN_APPLY, "Stun", "TopEffect", false);

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_State monster = GetComponent<WorldMap_Monster_State>();
            // Monsters in BACKHOLD or DIE keep that state instead of being sent back to IDLE,
            // while players always return to IDLE.
            if (monster.curState != E_MonsterState.BACKHOLD &&
                monster.curState != E_MonsterState.DIE)
            {
                monster.ChangeState(E_MonsterState.IDLE);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            pc.pcState.ChangeState(E_PC_State.IDLE);
        }
    }

    void UpdateStun(BuffInfo info)
    {

    }

    /// <summary>
    /// Ticks the STUN state once a second until CheckBuffEnd reports it over, then runs the stun
    /// release and removes the entry.
    /// </summary>
    IEnumerator Stun(float _durationTime)
    {
        while (CheckBuffEnd(StateAttribute.STUN) == false)
        {
            UpdateBuffTime(StateAttribute.STUN, 1.0f);
            yield return new WaitForSeconds(1.0f);
        }

        ReleaseStun(StateAttribute.STUN);

        if (!dic_ActiveBuff.ContainsKey(StateAttribute.STUN))
        {

            yield return null;
        }
        dic_ActiveBuff.Remove(StateAttribute.STUN);




    }

    /// <summary>
    /// Slow tints the unit with ConditionColor[0]; poison, bleeding, freeze and electric use
    /// indices 1 to 4 the same way. The local player also gets a register-icon event carrying the
    /// remaining time and value.
    /// </summary>
    void ApplySlow(BuffInfo _info)
    {
        SetEffect(EffectType.SLOW_APPLY, "Slow", null);

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Slow));

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {
                Color color = CommonData.ConditionColor[0];
                monster.SkinnedMeshColorChangeCondition(color, true);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();

            if (pc != null)
            {
                Color color = CommonData.ConditionColor[0];
                pc.SkinnedMeshColorChangeCondition(color, true);

                if (pc.IsLocalPlayer())
                {
                    // The register event carries type, remaining time and value; the unregister
                    // events in the release callbacks send the type with zeros.
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

                }

            }
        }
    }

    void ReleaseSlow(StateAttribute _buffType)
    {
        SetEffect(EffectType.SLOW_APPLY, "Slow", null, false);

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {

                // On release the condition tint is switched off, passing the controller a fixed
                // color and a numeric ID.
                monster.SkinnedMeshColorChangeCondition(Color.cyan, false, 10001);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                pc.SkinnedMeshColorChangeCondition(Color.cyan, false, 10001);

                if (pc.IsLocalPlayer())
                {
                    // Slow, like the HP talisman, also removes the icon from the MMO user info UI
                    // before sending the unregister event.
                    if (UI_UserInfo_mmo.instance != null)
                        UI_UserInfo_mmo.instance.UnRegisterBuffIcon((int)_buffType);

                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_buffType, 0.0f, 0.0f);
                }

            }
        }


    }

    void UpdateSlow(BuffInfo _info)
    {

    }

    /// <summary>
    /// Instant heal for players only. In lobby and base scenes nothing happens; elsewhere the
    /// controller heals by the value truncated to int, and the heal flash plays.
    /// </summary>
    void ApplyHeal(BuffInfo _buffInfo)
    {
        if (unitData.unitType == UnitDataType.PLAYER)
        {

            var ae_type = GlobalUtil.GetApplicationLoaded_SceneType();
            switch (ae_type)
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    {
                        WorldMap_PC_LobbyController pc = GetComponent<WorldMap_PC_LobbyController>();
                        if (pc != null)
                        {
                            
                        }
                    }
                    break;
                default:
                    {
                        WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
                        if (pc != null)
                        {
                            pc.Heal((int)_buffInfo.value);
                            StartCoroutine(SetHealDotEffect(pc.m_Hit03fSecond, StateAttribute.HEAL));
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// For players, removes its own entry from dic_ActiveBuff; when reached through EndBuff, the
    /// later Remove there finds nothing.
    /// </summary>
    void ReleaseHeal(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER)
        {
            {
                if (!dic_ActiveBuff.ContainsKey(_buffType))
                {
                    return;
                }
                dic_ActiveBuff.Remove(_buffType);
            }
        }
    }

    void UpdateHeal(BuffInfo _info)
    {

    }

    /// <summary>
    /// Starts only the visuals and the icon; the damage itself comes from UpdatePoisonDot on each
    /// server tick.
    /// </summary>
    void ApplyPoisonDot(BuffInfo _info)
    {
        SetEffect(EffectType.POISON_APPLY, "Poison", null);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Poison));

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {
                Color color = CommonData.ConditionColor[1];
                monster.SkinnedMeshColorChangeCondition(color, true);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                Color color = CommonData.ConditionColor[1];
                pc.SkinnedMeshColorChangeCondition(color, true);

                if (pc.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

                }

            }
        }
    }

    void ReleasePoisonDot(StateAttribute _buffType)
    {
        SetEffect(EffectType.POISON_APPLY, "Poison", null, false);

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {

                monster.SkinnedMeshColorChangeCondition(Color.green, false, 10003);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                pc.SkinnedMeshColorChangeCondition(Color.green, false, 10003);

                if (pc.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_buffType, 0.0f, 0.0f);

                }

            }
        }
    }

    /// <summary>
    /// Each BuffStrike tick deals the tick value as poison damage, with a player or monster damage
    /// popup type.
    /// </summary>
    void UpdatePoisonDot(BuffInfo _info)
    {

        if (unitData.unitType == UnitDataType.PLAYER)
        {
            DotDamage(E_PoolObjectType.UI_POSIONDAMAGE, E_DAMAGE_TPYE.POSION, (int)_info.value);
        }
        else
        {
            DotDamage(E_PoolObjectType.UI_POSIONDAMAGE_MONSTER, E_DAMAGE_TPYE.POSION, (int)_info.value);
        }
    }

    /// <summary>
    /// Shows the monster barrier effect.
    /// </summary>
    void ApplyStaminaBarrier(BuffInfo _info)
    {
        SetEffect(EffectType.MONSTER_BARRIER, "Barrier", null);
    }

    /// <summary>
    /// Hides the barrier and spawns a one-off crush effect at SkillEffectParent's position.
    /// </summary>
    void ReleaseStaminaBarrier(StateAttribute _buffType)
    {
        SetEffect(EffectType.MONSTER_BARRIER, "Barrier", null, false);
        EffectManager.instance.Fetch(EffectType.MONSTER_BARRIER_CRUSH, skillEffectParent.position, Quaternion.identity, true);
    }

    void UpdateStaminaBarrier(BuffInfo _info)
    {

    }

    /// <summary>
    /// Bleeding follows the poison pattern: visuals and icon here, damage per tick in
    /// UpdateBleeding.
    /// </summary>
    void ApplyBleeding(BuffInfo _info)
    {
        SetEffect(EffectType.BLEEDING_APPLY, "Bleeding", null);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Bleed));
        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {
                Color color = CommonData.ConditionColor[2];
                monster.SkinnedMeshColorChangeCondition(color, true);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                Color color = CommonData.ConditionColor[2];
                pc.SkinnedMeshColorChangeCondition(color, true);

                if (pc.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

                }

            }
        }
    }
    void ReleaseBleeding(StateAttribute _buffType)
    {
        SetEffect(EffectType.BLEEDING_APPLY, "Bleeding", null, false);

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {

                monster.SkinnedMeshColorChangeCondition(Color.red, false, 10006);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {

                pc.SkinnedMeshColorChangeCondition(Color.red, false, 10006);

                if (pc.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_buffType, 0.0f, 0.0f);

                }

            }
        }
    }
    void UpdateBleeding(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER)
        {
            DotDamage(E_PoolObjectType.UI_BLEEDINGDAMAGE, E_DAMAGE_TPYE.BLEEDING, (int)_info.value);
        }
        else
        {
            DotDamage(E_PoolObjectType.UI_BLEEDINGDAMAGE_MONSTER, E_DAMAGE_TPYE.BLEEDING, (int)_info.value);
        }
    }

    /// <summary>
    /// Freeze puts monsters into FREEZE and players into IDLE, cancels any charge in progress as a
    /// stun does, and tints the unit with ConditionColor[3].
    /// </summary>
    void ApplyFreeze(BuffInfo _info)
    {
        SetEffect(EffectType.FREEZE_APPLY, "Freeze", null);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Freeze));

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_State monster = GetComponent<WorldMap_Monster_State>();
            monster.ChangeState(E_MonsterState.FREEZE);

            WorldMap_Monster_Controller mon = GetComponent<WorldMap_Monster_Controller>();
            if (mon != null)
            {
                Color color = CommonData.ConditionColor[3];
                mon.SkinnedMeshColorChangeCondition(color, true);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            pc.pcState.ChangeState(E_PC_State.IDLE);

            // 요염이 사용 시도중인 도중에 스턴을 받으면 도중에 취소처리

            WorldMap_PC_Controller wcon = GetComponent<WorldMap_PC_Controller>();
            if (wcon != null)
            {
                if (wcon.isCharge)
                {
                    wcon.ResetCharge();
                    SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
                }

                Color color = CommonData.ConditionColor[3];
                wcon.SkinnedMeshColorChangeCondition(color, true);

                if (wcon.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

                }

            }
        }
    }

    /// <summary>
    /// Breaking the freeze plays the break sound. Monsters are forced into HIT unless they are in
    /// BACKHOLD or DIE, and players go to HIT.
    /// </summary>
    void ReleaseFreeze(StateAttribute _buffType)
    {
        SetEffect(EffectType.FREEZE_APPLY, "Freeze", null, false);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Freeze_Break));
        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_State monster = GetComponent<WorldMap_Monster_State>();
            if (monster.curState != E_MonsterState.BACKHOLD &&
                monster.curState != E_MonsterState.DIE)
            {
                monster.ChangeStateForce(E_MonsterState.HIT);
            }

            WorldMap_Monster_Controller mon = GetComponent<WorldMap_Monster_Controller>();
            if (mon != null)
            {

                mon.SkinnedMeshColorChangeCondition(Color.blue, false, 10008);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            pc.pcState.ChangeState(E_PC_State.HIT);

            WorldMap_PC_Controller wcon = GetComponent<WorldMap_PC_Controller>();
            if (wcon != null)
            {

                wcon.SkinnedMeshColorChangeCondition(Color.blue, false, 10008);
                if (wcon.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                         USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_buffType, 0.0f, 0.0f);

                }

            }
        }
    }

    /// <summary>
    /// Each tick forces the hit or idle state again, then deals freeze damage.
    /// </summary>
    void UpdateFreeze(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_State monster = GetComponent<WorldMap_Monster_State>();
            if (monster != null)
            {
                monster.ChangeStateForce(E_MonsterState.HIT);
            }

            DotDamage(E_PoolObjectType.UI_FREEZDAMAGE_MONSTER, E_DAMAGE_TPYE.FREEZE, (int)_info.value);
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            pc.pcState.ChangeStateForce(E_PC_State.IDLE);

            DotDamage(E_PoolObjectType.UI_FREEZDAMAGE, E_DAMAGE_TPYE.FREEZE, (int)_info.value);
        }
    }

    /// <summary>
    /// Waits the given time, then runs the freeze release and removes the FREEZE entry.
    /// </summary>
    IEnumerator Freeze(float _time)
    {
        yield return new WaitForSeconds(_time);

        ReleaseFreeze(StateAttribute.FREEZE);

        if (!dic_ActiveBuff.ContainsKey(StateAttribute.FREEZE))
        {
            yield return null;
        }
        dic_ActiveBuff.Remove(StateAttribute.FREEZE);
    }

    /// <summary>
    /// Electric follows the same tint and icon pattern, with ConditionColor[4].
    /// </summary>
    void ApplyElectric(BuffInfo _info)
    {
        SetEffect(EffectType.ELECTRIC_APPLY, "Electric", null);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Electric));

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {
                Color color = CommonData.ConditionColor[4];
                monster.SkinnedMeshColorChangeCondition(color, true);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                Color color = CommonData.ConditionColor[4];
                pc.SkinnedMeshColorChangeCondition(color, true);

                if (pc.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                        USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

                }

            }
        }
    }

    void ReleaseElectric(StateAttribute _buffType)
    {
        SetEffect(EffectType.ELECTRIC_APPLY, "Electric", null, false);

        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monster = GetComponent<WorldMap_Monster_Controller>();
            if (monster != null)
            {

                monster.SkinnedMeshColorChangeCondition(Color.yellow, false, 10014);
            }
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                pc.SkinnedMeshColorChangeCondition(Color.yellow, false, 10014);

                if (pc.IsLocalPlayer())
                {
                    var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                         USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                    e.SetInfo((int)_buffType, 0.0f, 0.0f);

                }
            }
        }
    }

    /// <summary>
    /// Unlike freeze, players are forced into HIT rather than IDLE on each electric tick, and
    /// monsters likewise go to HIT before the damage.
    /// </summary>
    void UpdateElectric(BuffInfo info)
    {
        if (unitData.unitType == UnitDataType.MONSTER ||
            unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_State monster = GetComponent<WorldMap_Monster_State>();
            if (monster != null)
            {
                monster.ChangeStateForce(E_MonsterState.HIT);
            }

            DotDamage(E_PoolObjectType.UI_ELECTRICDAMAGE_MONSTER, E_DAMAGE_TPYE.ELETRIC, (int)info.value);
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            pc.pcState.ChangeStateForce(E_PC_State.HIT);
            DotDamage(E_PoolObjectType.UI_ELECTRICDAMAGE, E_DAMAGE_TPYE.ELETRIC, (int)info.value);
        }
    }

    /// <summary>
    /// Shows the aggro marker on non-players only and starts the Aggro countdown, which handles the
    /// expiry of this state.
    /// </summary>
    void ApplyAggro(BuffInfo _info)
    {
        if (unitData.unitType != UnitDataType.PLAYER)
        {
            SetEffect(EffectType.AGGRO_APPLY, "Aggro", null);
        }

        StartCoroutine(nameof(Aggro));
    }

    void ReleaseAggro(StateAttribute _buffType)
    {
        if(unitData.unitType != UnitDataType.PLAYER)
        {
            SetEffect(EffectType.AGGRO_APPLY, "Aggro", null, false);
        }
    }

    void UpdateAggro(BuffInfo info)
    {
    }

    /// <summary>
    /// Decrements the remaining time by one each second until CheckBuffEnd reports it over, then
    /// hides the marker and removes the entry. The WaitForSeconds object is created once and reused
    /// on every loop.
    /// </summary>
    IEnumerator Aggro()
    {
        WaitForSeconds delay = new WaitForSeconds(1.0f);
        while (CheckBuffEnd(StateAttribute.AGGRO) == false)
        {
            UpdateBuffTime(StateAttribute.AGGRO, 1.0f);
            yield return delay;
        }

        ReleaseAggro(StateAttribute.AGGRO);
        if (!dic_ActiveBuff.ContainsKey(StateAttribute.AGGRO))
        {
            yield return null;
        }
        dic_ActiveBuff.Remove(StateAttribute.AGGRO);
    }

    /// <summary>
    /// Schedules HealDot every second, starting one second after apply; ReleaseHealDot cancels it.
    /// </summary>
    void ApplyHealDot(BuffInfo _info)
    {
        SetEffect(EffectType.HP_APPLY, "DotHeal", null);
        InvokeRepeating(nameof(HealDot), 1.0f, 1.0f);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
               USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

        }
    }

    void ReleaseHealDot(StateAttribute _buffType)
    {
        SetEffect(EffectType.HP_APPLY, "DotHeal", null, false);
        // CancelInvoke by name stops all pending HealDot calls on this component, and the tint is
        // reset to the unit's normal color.
        CancelInvoke(nameof(HealDot));
        SkinnedMeshColorChange(unitData.normalColor, 1.0f);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
     
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);

        }
    }

    /// <summary>
    /// A tick only re-shows the effect and refreshes the icon; the healing itself is driven by
    /// HealDot's own timer.
    /// </summary>
    void UpdateHealDot(BuffInfo _info)
    {
        SetEffect(EffectType.HP_APPLY, "DotHeal", null);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    /// <summary>
    /// Each call takes one second off the remaining time and heals by the stored value. Example:
    /// with duration 3 it heals at 1, 2 and 3 seconds; after the third call the time is 0, and
    /// SetHealDotEffect's check runs the release, which cancels the repeat.
    /// </summary>
    void HealDot()
    {
        // On an inactive object the call does nothing, and the remaining time is not counted down.
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (dic_ActiveBuff.ContainsKey(StateAttribute.HEAL_DOT) == false)
        {
            
            return;
        }
        
        dic_ActiveBuff[StateAttribute.HEAL_DOT].durationTime--;
        if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
            if (pc != null)
            {
                pc.Heal((int)dic_ActiveBuff[StateAttribute.HEAL_DOT].value);
                StartCoroutine(SetHealDotEffect(pc.m_Hit03fSecond, StateAttribute.HEAL_DOT));
            }
        }
    }

    /// <summary>
    /// Plays the heal sound, shows the heal effect and tints the mesh yellow for the given wait
    /// before restoring the normal color. It then runs the release callback if the state's time has
    /// run out.
    /// </summary>
    IEnumerator SetHealDotEffect(WaitForSeconds _wait, StateAttribute _type)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load("Health"));

        string _skillName = "Add_HP_UP_SKILL";
        Transform _effect = unitData.skillEffectParent.Find(_skillName);

        // An existing effect child is reactivated and handed back to the pool after its particle
        // duration through _Release, so the next heal fetches a fresh one.
        if (_effect != null)
        {
            _effect.gameObject.SetActive(true);
            StartCoroutine(_Release(EffectType.ADD_HP_UP_SKILL, _effect.gameObject));
        }
        else
        {
            Transform _ske_parent = unitData.skillEffectParent;
            if (_ske_parent != null)
            {
                GameObject poolObject = EffectManager.instance.Fetch(EffectType.ADD_HP_UP_SKILL, Vector3.zero, Quaternion.identity, true);
                if (poolObject != null)
                {
                    poolObject.transform.parent = unitData.skillEffectParent;
                    // Placed half a unit above SkillEffectParent in world space.
                    poolObject.transform.position = new Vector3(_ske_parent.position.x, _ske_parent.position.y + 0.5f, _ske_parent.position.z);
                    poolObject.transform.rotation = _ske_parent.rotation;
                    poolObject.name = _skillName;
                    poolObject.SetActive(true);
                }
            }
        }

        SkinnedMeshColorChange(Color.yellow, 1.0f);
        yield return _wait;
        SkinnedMeshColorChange(unitData.normalColor, 1.0f);

        // This check is where a heal-over-time buff actually ends; the entry itself stays in
        // dic_ActiveBuff.
        if (dic_ActiveBuff.ContainsKey(_type))
        {
            if (dic_ActiveBuff[_type].durationTime <= 0.0f)
            {
                dic_ActiveBuff[_type].releaseFunc(_type);
            }
        }
    }

    /// <summary>
    /// Shows the return-soul effect and, for the local player, registers the icon with remaining
    /// time and value.
    /// </summary>
    void ApplyReturnSoul(BuffInfo _info)
    {
        SetEffect(EffectType.ADD_RETURNUP, "ReturnSoul", null);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            WorldMap_PC_Controller _pc = GetComponent<WorldMap_PC_Controller>();
            if (_pc != null)
            {
                
                var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                    USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            }
        }
    }

    void ReleaseReturnSoul(StateAttribute _buffType)
    {
        SetEffect(EffectType.ADD_RETURNUP, "ReturnSoul", null, false);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);

        }
    }

    void UpdateReturnSoul(BuffInfo _info)
    {
        SetEffect(EffectType.ADD_RETURNUP, "ReturnSoul", null);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            WorldMap_PC_Controller _pc = GetComponent<WorldMap_PC_Controller>();
            if (_pc != null)
            {
           
                var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                    USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
                e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            }
        }
    }

    /// <summary>
    /// Attack speed has no visuals; only the local player's icon is registered.
    /// </summary>
    void ApplyAtkSpdBuff(BuffInfo _info)
    {
        
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
               USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    void ReleaseAtkSpdBuff(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);

        }
    }

    void UpdateAtkSpdBuff(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    #region 부적

    /// <summary>
    /// Talisman states register the icon and turn on the shared talisman effect; the release of any
    /// talisman state turns that shared effect off.
    /// </summary>
    void ApplyMoveSpeedTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            SetTarlismanEffect(true);
        }
    }

    void ReleaseMoveSpeedTarisman(StateAttribute _buff)
    {
       
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
               USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buff, 0.0f, 0.0f);

            SetTarlismanEffect(false);
        }
    }
    void UpdateMoveSpeedTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

        }
    }

    void ApplyHPTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            SetTarlismanEffect(true);
        }
    }

    void ReleaseHPTarisman(StateAttribute _buff)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if(UI_UserInfo_mmo.instance != null)
                UI_UserInfo_mmo.instance.UnRegisterBuffIcon((int)_buff);

            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buff, 0.0f, 0.0f);

            SetTarlismanEffect(false);
        }
    }

    void UpdateHPTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    void ApplyIncreaseDefence(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine("_IncreaseHP", _info.durationTime);

        }
    }

    void ReleaseIncreaseDefence(StateAttribute _buff)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
           USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buff, 0.0f, 0.0f);

        }
    }

    void UpdateIncreaseDefence(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StopCoroutine(nameof(_IncreaseDefence));
            StartCoroutine(nameof(_IncreaseDefence), _info.durationTime);
        }
    }

    IEnumerator _IncreaseDefence(float _duration)
    {
        yield return new WaitForSeconds(_duration);
    }

    /// <summary>
    /// Players only: enters the special guard pose at the entry's position and direction, and the
    /// release ends it. No icon is sent.
    /// </summary>
    void ApplyAllDamageReduce(BuffInfo _buffInfo)
    {
        WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
        if (pc == null)
            return;

        pc.SetSpecialActionGuard(_buffInfo.pos, _buffInfo.dir);
    }

    void ReleaseAllDamageReduce(StateAttribute _buffType)
    {
        WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
        if (pc == null)
            return;

        pc.SetSpecialActionGuardEnd();
    }

    void UpdateAllDamageReduce(BuffInfo _info)
    {

    }

    /// <summary>
    /// Shared by DEFENCE_VALUE and INCREASE_DEF; it only sends the local player's icon event.
    /// </summary>
    void ApplyIncreaseDEF(BuffInfo _info)
    {


        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    void ReleaseIncreaseDEF(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);

        }
    }

    void UpdateIncreaseDEF(BuffInfo _info)
    {
        if(unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    IEnumerator _IncreaseDEF(float _durationTime)
    {
        yield return new WaitForSeconds(_durationTime);
    }

    void ApplyDamageTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine(nameof(_IncreaseDamage), _info.durationTime);
            SetTarlismanEffect(true);

        }
    }

    void ReleaseDamageTarisman(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);

            SetTarlismanEffect(false);
        }
    }

    void UpdateDamageTarisman(BuffInfo _buffInfo)
    {

    }

    IEnumerator _IncreaseDamage(float _durationTime)
    {
        yield return new WaitForSeconds(_durationTime);
    }


    #endregion

    public void ApplyInvincible(BuffInfo _buffInfo)
    {
    }

    void UpdateInvincible(BuffInfo _buffInfo)
    {

    }

    public void ReleaseInvincible(StateAttribute _buffType)
    {
    }

    public void ApplyExplosionArrowMarker(BuffInfo _info)
    {
    }

    public void ReleaseExplosionArrowMarker(StateAttribute _endBuff)
    {
    }

    public void UpdateExplosionArrowMarker(BuffInfo _info)
    {
    }

    /// <summary>
    /// The attack buff effect is shown on every unit, while the icon and the timer apply only to
    /// the local player.
    /// </summary>
    public void ApplyAttackDamage(BuffInfo _info)
    {
        SetEffect(EffectType.ADD_ATACKUP, "Atk_dam_buff", null);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine(nameof(AttackDamageDefBuff), _info.durationTime);
        }
    }

    public void ReleaseAttackDamage(StateAttribute _buffType)
    {
        SetEffect(EffectType.ADD_ATACKUP, "Atk_dam_buff", null, false);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);
        }
    }

    public void UpdateAttackDamage(BuffInfo _info)
    {
        SetEffect(EffectType.ADD_ATACKUP, "Atk_dam_buff", null);

        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine(nameof(AttackDamageDefBuff), _info.durationTime);
        }
    }

    IEnumerator AttackDamageDefBuff(float _durationTime)
    {
        yield return new WaitForSeconds(_durationTime);
    }

    public void ApplyCriticalDamage(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine(nameof(CriticalDamageDefBuff), _info.durationTime);
        }
    }

    public void ReleaseCriticalDamage(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);
        }
    }

    void UpdateCriticalDamage(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            // Stopping by name ends every running CriticalDamageDefBuff before a new one starts,
            // so only one timer runs after each update.
            StopCoroutine(nameof(CriticalDamageDefBuff));
            StartCoroutine(nameof(CriticalDamageDefBuff), _info.durationTime);
        }
    }

    IEnumerator CriticalDamageDefBuff(float _durationTime)
    {
        yield return new WaitForSeconds(_durationTime);
    }

    public void ApplyHealth(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine(nameof(HealthDefBuff), _info.durationTime);
        }
    }

    public void ReleaseHealth(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
               USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);
        }
    }

    public void UpdateHealth(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StopCoroutine(nameof(HealthDefBuff));
            StartCoroutine(nameof(HealthDefBuff), _info.durationTime);
        }
    }

    IEnumerator HealthDefBuff(float _durationTime)
    {
        yield return new WaitForSeconds(_durationTime);
    }

    public void ApplyDefence(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StartCoroutine(nameof(DefenceDefBuff), _info.durationTime);
        }
    }

    public void ReleaseDefence(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
               USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buffType, 0.0f, 0.0f);
        }
    }

    void UpdateDefence(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            StopCoroutine(nameof(DefenceDefBuff));
            StartCoroutine(nameof(DefenceDefBuff), _info.durationTime);
        }
    }

    IEnumerator DefenceDefBuff(float _durationTime)
    {
        yield return new WaitForSeconds(_durationTime);
    }

    /// <summary>
    /// Players only: the controller switches form, and the local player's UI_Shinmu gauge is
    /// reduced by the buff duration.
    /// </summary>
    public void ApplyDemonForm(BuffInfo _buffInfo)
    {
        WorldMap_PC_Controller pcCon = GetComponent<WorldMap_PC_Controller>();
        if (pcCon == null)
            return;

        pcCon.ApplyDemonForm();

        // Whether this is the local player is checked here through the field manager by object ID,
        // not through isLocalPlayer.
        if(WorldMap_FieldManager.instance.CheckLocalPlayer(pcCon.objectID) &&
            UI_Shinmu.instance != null)
        {
            UI_Shinmu.instance.DecreaseShinmu(_buffInfo.durationTime);
        }
    }

    public void ReleaseDemonForm(StateAttribute _buffType)
    {
        WorldMap_PC_Controller pcCon = GetComponent<WorldMap_PC_Controller>();
        if (pcCon == null)
            return;

        pcCon.ReleaseDemonForm();

        // Cancel is called on UI_Shinmu whenever the instance exists, for local and remote players
        // alike.
        if(UI_Shinmu.instance != null)
        {
            UI_Shinmu.instance.Cancel();
        }
    }

    public void UpdateDemonForm(BuffInfo _buffInfo)
    {
        
    }

    /// <summary>
    /// Bosses only: shows the groggy effect, sets the GROGGY state and, inside a dungeon with a
    /// positive ID, shows the raid's localized groggy tooltip.
    /// </summary>
    public void ApplyGroggy(BuffInfo _buffInfo)
    {
        if (unitData.unitType == UnitDataType.BOSS)
        {
            SetEffect(EffectType.RAID_PIG_GROGGY, "Groggy", "TopEffect");
            WorldMap_Monster_Controller monCon = GetComponent<WorldMap_Monster_Controller>();
            if (monCon == null)
                return;
           
            monCon.state.ChangeState(E_MonsterState.GROGGY);

            if(WorldMap_FieldManager.instance.dungeonID > 0)
            {
                TableDataWorld_BossRaidLocalize raidDungeon = TableManager.instance.tableDataWorldRaidLocal.GetData(WorldMap_FieldManager.instance.dungeonID);
                if(raidDungeon != null)
                {
                    CommonMethod.CreateEventOpenTooltip_Hilight(CommonMethod.GetLocalText(raidDungeon.boss_grrogy));
                }
            }
        }
    }
    public void ReleaseGroggy(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.BOSS)
        {
            SetEffect(EffectType.RAID_PIG_GROGGY, "Groggy", "TopEffect", false);
            WorldMap_Monster_Controller monCon = GetComponent<WorldMap_Monster_Controller>();
            if (monCon == null)
                return;

            WorldMap_Monster_State monSta = GetComponent<WorldMap_Monster_State>();
            // A dead boss is not set back to IDLE when the state ends.
            if (monSta.curState != E_MonsterState.DIE)
            {
                monCon.state.ChangeState(E_MonsterState.IDLE);
            }
        }
    }

    public void UpdateGroggy(BuffInfo _buffInfo)
    {

    }

    /// <summary>
    /// Bosses only: shows the angry effect at twice the scale and the raid tooltip, and switches
    /// the state to ANGRY only if the monster controller is present.
    /// </summary>
    void ApplyAngry(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.BOSS)
        {
            SetEffect(EffectType.RAID_PIG_ANGRY, "Angry", null, true, 2);

            WorldMap_Monster_State _monster = GetComponent<WorldMap_Monster_State>();

            if (_monster == null)
                return;
            if (WorldMap_FieldManager.instance.dungeonID > 0)
            {
                TableDataWorld_BossRaidLocalize raidDungeon = TableManager.instance.tableDataWorldRaidLocal.GetData(WorldMap_FieldManager.instance.dungeonID);
                if (raidDungeon != null)
                {
                    CommonMethod.CreateEventOpenTooltip_Hilight(CommonMethod.GetLocalText(raidDungeon.boss_angry));
                }
            }

            WorldMap_Monster_Controller monCon = GetComponent<WorldMap_Monster_Controller>();
            if (monCon == null)
                return;
            _monster.ChangeState(E_MonsterState.ANGRY);
        }
    }

    void ReleaseAngry(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.BOSS)
        {
            SetEffect(EffectType.RAID_PIG_ANGRY, "Angry", null, false);

            WorldMap_Monster_Controller monCon = GetComponent<WorldMap_Monster_Controller>();
            if (monCon == null)
                return;

            WorldMap_Monster_State monSta = GetComponent<WorldMap_Monster_State>();
            if (monSta.curState != E_MonsterState.DIE)
            {
                monCon.state.ChangeState(E_MonsterState.IDLE);
            }
        }
    }

    void UpdateAngry(BuffInfo info)
    {
    }
    /// <summary>
    /// Runs only inside a dungeon with a positive ID and only for bosses. The idle shield is
    /// hidden, value 0 or 1 chooses which of the crash and end effects is shown, and the dungeon UI
    /// opens a shield timer for the duration.
    /// </summary>
    void ApplyShield(BuffInfo _info)
    {
        if (WorldMap_FieldManager.instance == null)
            return;

        if (!WorldMap_FieldManager.instance.IsDungeon)
            return;

        if (WorldMap_FieldManager.instance.dungeonID <= 0)
            return;

        if (unitData.unitType == UnitDataType.BOSS)
        {
            TableDataWorld_BossRaidLocalize raidDungeon = TableManager.instance.tableDataWorldRaidLocal.GetData(WorldMap_FieldManager.instance.dungeonID);
            if(raidDungeon != null)
            {
                CommonMethod.CreateEventOpenTooltip_Hilight(CommonMethod.GetLocalText(raidDungeon.shield_disable_msg));
            }
            

            SetEffect(EffectType.RAID_BOSS_SHIELD, "Shield_Idle", null, false);

            // 보호막 사용시
            if (_info.value == 0)
            {
                SetEffect(EffectType.RAID_BOSS_SHIELD_END, "Shield_End", null, false);
                SetEffect(EffectType.RAID_BOSS_SHIELD_CRASH, "Shield_Crash", null);
            }
            // 보호막 만료시(실패시)
            else if (_info.value == 1)
            {
                SetEffect(EffectType.RAID_BOSS_SHIELD_CRASH, "Shield_Crash", null, false);
                SetEffect(EffectType.RAID_BOSS_SHIELD_END, "Shield_End", null);
            }

            if(UI_DungeonManager.instance != null)
            {
                UI_DungeonManager.instance.SwitchAddMission();
                UI_DungeonManager.instance.OpenShieldTimer(_info.durationTime);
            }

        }
    }

    /// <summary>
    /// Hides all three shield effects and closes the dungeon shield timer.
    /// </summary>
    void ReleaseShield(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.BOSS)
        {
            SetEffect(EffectType.RAID_BOSS_SHIELD_CRASH, "Shield_Crash", null, false);
            SetEffect(EffectType.RAID_BOSS_SHIELD_END, "Shield_End", null, false);
            SetEffect(EffectType.RAID_BOSS_SHIELD, "Shield_Idle", null, false);

            if(UI_DungeonManager.instance != null)
            {
                UI_DungeonManager.instance.CloseShieldTimer();
            }
        }
    }

    void UpdateShield(BuffInfo info)
    {
    }

    /// <summary>
    /// On apply, the special icon is registered only for IDs in BuffIconExeception other than
    /// 60007, while UpdateAddExp registers it for any ID.
    /// </summary>
    void ApplyAddEXP(BuffInfo _buffInfo)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if(UI_UserInfo_mmo.instance != null)
            {
                if (_buffInfo.buffID != 60007 && 
                    BuffIconExeception(_buffInfo.buffID))
                    UI_UserInfo_mmo.instance.RegisterSpecialBuff((int)_buffInfo.buffType, _buffInfo.durationTime, _buffInfo.value);
            }

        }
    }

    void ReleaseAddExp(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if (UI_UserInfo_mmo.instance != null)
                UI_UserInfo_mmo.instance.UnRegisterSpecialBuff((int)_buffType);
        }
    }

    void UpdateAddExp(BuffInfo _buffInfo)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if (UI_UserInfo_mmo.instance != null)
                UI_UserInfo_mmo.instance.RegisterSpecialBuff((int)_buffInfo.buffType, _buffInfo.durationTime, _buffInfo.value);
        }
    }

    /// <summary>
    /// Uses the same rule as ApplyAddEXP for the gold icon.
    /// </summary>
    void ApplyAddGold(BuffInfo _buffInfo)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            
            if (UI_UserInfo_mmo.instance != null)
            {
                
                if (_buffInfo.buffID != 60007 &&
                    BuffIconExeception(_buffInfo.buffID))
                    UI_UserInfo_mmo.instance.RegisterSpecialBuff((int)_buffInfo.buffType, _buffInfo.durationTime, _buffInfo.value);
            }
        }
    }

    void ReleaseAddGold(StateAttribute _buffType)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if (UI_UserInfo_mmo.instance != null)
                UI_UserInfo_mmo.instance.UnRegisterSpecialBuff((int)_buffType);
        }
    }

    void UpdateAddGold(BuffInfo _buffInfo)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if (UI_UserInfo_mmo.instance != null)
                UI_UserInfo_mmo.instance.RegisterSpecialBuff((int)_buffInfo.buffType, _buffInfo.durationTime, _buffInfo.value);
        }
    }

    void ApplyAtkSpdTarlisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            SetTarlismanEffect(true);

        }
    }

    void ReleaseAtkSpdTarisman(StateAttribute _buff)
    {
        // 버프가 릴리즈 시 MMO UI 에도 적용
        // buff 요소 값은 0으로 초기화 시킴
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buff, 0.0f, 0.0f);

            SetTarlismanEffect(false);
        }
    }

    void UpdateAtkSpdTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
               USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

        }
    }

    void ApplyDEFTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

            SetTarlismanEffect(true);

        }

    }

    void ReleaseDEFTarisman(StateAttribute _buff)
    {
        // 버프가 릴리즈 시 MMO UI 에도 적용
        // buff 요소 값은 0으로 초기화 시킴
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buff, 0.0f, 0.0f);

            SetTarlismanEffect(false);

        }
    }

    void UpdateDEFTarisman(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }
    #region 제작 버프시스템

    /// <summary>
    /// The item drop, item make and bead drop states only send icon events, and their update
    /// callbacks simply run apply again.
    /// </summary>
    public void ApplyItemDrop(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

        }
    }

    public void UpdateItemDrop(BuffInfo _info)
    {
        ApplyItemDrop(_info);
    }

    public void ReleaseItemDrop(StateAttribute _state)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_state, 0.0f, 0.0f);
        }
    }

    public void ApplyItemMake(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    public void UpdateItemMake(BuffInfo _info)
    {
        ApplyItemMake(_info);
    }

    public void ReleaseItemMake(StateAttribute _state)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_state, 0.0f, 0.0f);
        }
    }

    public void ApplyBeadDrop(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    public void UpdateBeadDrop(BuffInfo _info)
    {
        ApplyBeadDrop(_info);
    }

    public void ReleaseBeadDrop(StateAttribute _state)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_state, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Pushes the converted buff value into the user's mine speed. Example: a RATE entry with a
    /// non-empty message and value 20 gives 0.2; with an empty message the raw 20 is used.
    /// </summary>
    public void ApplyMineSpeed(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            // 변수 설정
            float speed = GetBuffValue(_info);
            NetworkData.UserInfo.instance.SetMineBuffSpeed(speed);

            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);
        }
    }

    public void UpdateMineSpeed(BuffInfo _info)
    {
        ApplyMineSpeed(_info);
    }

    public void ReleaseMineSpeed(StateAttribute _state)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            // Release sets the mine speed to 0 rather than restoring a previous value.
            NetworkData.UserInfo.instance.SetMineBuffSpeed(0.0f);

            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
            USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_state, 0.0f, 0.0f);
        }
    }
    #endregion

    /// <summary>
    /// Fallback callbacks for states without their own: only the local player's icon events, with
    /// no visuals or stat changes.
    /// </summary>
    private void ApplyDefaultBuff(BuffInfo _info)
    {
        if(unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

        }
    }

    private void UpdateDefaultBuff(BuffInfo _info)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
            if (UI_UserInfo_mmo.instance != null)
            {
            }
            
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
             USERINFO_EVENT_GROUP, REGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_info.buffType, _info.durationTime, _info.value);

        }
    }

    private void ReleaseDefaultBuff(StateAttribute _buff)
    {
        if (unitData.unitType == UnitDataType.PLAYER && isLocalPlayer)
        {
           
            var e = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
              USERINFO_EVENT_GROUP, UNREGISTER_BUFF_EVENT, EventManager.eEventDisseminate.None);
            e.SetInfo((int)_buff, 0.0f, 0.0f);

        }
    }
    #endregion

    /// <summary>
    /// Waits for the particle system's duration, then hands the effect back to the pool under its
    /// type.
    /// </summary>
    IEnumerator _Release(EffectType _type, GameObject _obj)
    {
        yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(_obj));

        EffectManager.instance.Release(_type, _obj);
    }

    /// <summary>
    /// Routes dot damage to the monster or player controller, aimed at the recharge shield while it
    /// has points left and at health otherwise.
    /// </summary>
    public void DotDamage(E_PoolObjectType _objectType, E_DAMAGE_TPYE _damageType, int _damage)
    {
        HpType hpType = HpType.HEALTH;

        if (unitData.unitType == UnitDataType.MONSTER || unitData.unitType == UnitDataType.BOSS)
        {
            WorldMap_Monster_Controller monCon = GetComponent<WorldMap_Monster_Controller>();

            if(monCon.unitData.rechargeShieldHp > 0)
            {
                hpType = HpType.SHIELD;
            }
            else
            {
                hpType = HpType.HEALTH;
            }
            monCon.DotDamage((int)hpType, _damage, _objectType, _damageType);
        }
        else if (unitData.unitType == UnitDataType.PLAYER)
        {
            WorldMap_PC_Controller pcCon = GetComponent<WorldMap_PC_Controller>();

            if(pcCon.unitData.rechargeShieldHp > 0)
            {
                hpType = HpType.SHIELD;

            }
            else
            {
                hpType = HpType.HEALTH;
            }
            pcCon.DotDamage((int)hpType, _damage, _objectType, _damageType);
        }
    }

    /// <summary>
    /// 부적 이펙트를 설정 합니다.
    /// </summary>
    /// <param name="_isActive"></param>
    public void SetTarlismanEffect(bool _isActive)
    {
        // Only base and lobby scenes are skipped here, so guild scenes still show the talisman
        // effect.
        var SceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (SceneType)
        {
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                return;
            default:
                break;
        }


        if (!isLocalPlayer)
            return;

        if (EffectManager.instance == null)
            return;

        // The charm sound plays on both show and hide.
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_USE_CHARM));

        // 생성한 이펙트가 없을 경우
        if (tarlismanEffect == null)
            tarlismanEffect = EffectManager.instance.Fetch(EffectType.TARLISMAN, false);

        // Each call parents the effect under the EffectPos child with zero local offset and
        // rotation, then shows or hides it; the instance stays cached for the next talisman state.
        Transform charm_ParentTransform = transform.Find("EffectPos");

        if (charm_ParentTransform == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Transform. Path = ");
            return;
        }

        if (null != tarlismanEffect)
        {
            tarlismanEffect.transform.parent = charm_ParentTransform;
            tarlismanEffect.transform.localPosition = Vector3.zero;
            tarlismanEffect.transform.localRotation = Quaternion.identity;
            tarlismanEffect.gameObject.SetActive(_isActive);
        }
    }

    /// <summary>
    /// Returns the cached talisman effect to the pool and clears the field, so the next show
    /// fetches a new one.
    /// </summary>
    public void ReleaseTarlismanEffect()
    {
        if (tarlismanEffect == null)
            return;

        EffectManager.instance.Release(EffectType.TARLISMAN, tarlismanEffect);
        tarlismanEffect = null;
    }

    /// <summary>
    /// True while any of the five talisman states is active.
    /// </summary>
    public bool CheckTarlismanBuff()
    {
        if (dic_ActiveBuff.ContainsKey(StateAttribute.TARISMAN_INCREASE_ATK_SPD) ||
           dic_ActiveBuff.ContainsKey(StateAttribute.TARISMAN_INCREASE_DAMAGE) ||
           dic_ActiveBuff.ContainsKey(StateAttribute.TARISMAN_INCREASE_DEF) ||
           dic_ActiveBuff.ContainsKey(StateAttribute.TARISMAN_INCREASE_HP) ||
           dic_ActiveBuff.ContainsKey(StateAttribute.TARISMAN_INCREASE_MOVESPEED))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the status table's type; only the text "value" gives VALUE, and anything else or a
    /// missing row gives RATE.
    /// </summary>
    E_BUFF_VALUE_TYPE GetStatusValueType(int _statusID)
    {
        E_BUFF_VALUE_TYPE type = E_BUFF_VALUE_TYPE.RATE;
        var statusData = TableManager.instance.tableDataStatusID.GetData(_statusID);
        if (statusData != null)
        {
            if (statusData.type == "value")
            {
                type = E_BUFF_VALUE_TYPE.VALUE;
            }
        }

        return type;
    }

    /// <summary>
    /// Looks only at the first messageValue entry, so a buff is typed by its first slot even when
    /// other slots differ.
    /// </summary>
    E_BUFF_VALUE_TYPE GetBuffValueType(int _buffID)
    {
        E_BUFF_VALUE_TYPE type = E_BUFF_VALUE_TYPE.RATE;
        var buffData = TableManager.instance.tableDataWorldBuff.GetData(_buffID);
        if (buffData != null)
        {
            if (buffData.messageValue[0] == "value")
            {
                type = E_BUFF_VALUE_TYPE.VALUE;
            }
        }

        return type;
    }

    /// <summary>
    /// Formats value for display, shows it as a system notice and also logs it. RATE values are
    /// divided by 100 and VALUE values truncated. Example: RATE 1500 shows 15, and VALUE 12.7 shows
    /// 12.
    /// </summary>
    void ShowMessage(BuffInfo _buffInfo)
    {
        if (string.IsNullOrEmpty(_buffInfo.message) == false)
        {
            if (_buffInfo.showMessage)
            {
                string tempValue = string.Empty;
                if (_buffInfo.buffValueType == E_BUFF_VALUE_TYPE.RATE)
                {
                    tempValue = (_buffInfo.value * 0.01f).ToString();
                }
                else if (_buffInfo.buffValueType == E_BUFF_VALUE_TYPE.VALUE)
                {
                    tempValue = ((int)_buffInfo.value).ToString();
                }

                CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText(_buffInfo.message, tempValue));
                LogMgr.LogWarning(LogEnum.Default, CommonMethod.GetLocalText(_buffInfo.message, tempValue));
            }
        }
    }

    /// <summary>
    /// Same formatting as ShowMessage, but the text is returned instead of shown; it is empty when
    /// message is empty or showMessage is off.
    /// </summary>
    string GetBuffMessage(BuffInfo _buffInfo)
    {
        string value = string.Empty;

        if (string.IsNullOrEmpty(_buffInfo.message) == false)
        {
            if (_buffInfo.showMessage)
            {
                if (_buffInfo.buffValueType == E_BUFF_VALUE_TYPE.RATE)
                {
                    value = (_buffInfo.value * 0.01f).ToString();
                }
                else if (_buffInfo.buffValueType == E_BUFF_VALUE_TYPE.VALUE)
                {
                    value = ((int)_buffInfo.value).ToString();
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Numeric counterpart of GetBuffMessage: returns the scaled number when message is set and
    /// showMessage is on, and the raw value otherwise.
    /// </summary>
    float GetBuffValue(BuffInfo _buffInfo)
    {
        if (string.IsNullOrEmpty(_buffInfo.message) == false)
        {
            if (_buffInfo.showMessage)
            {
                if (_buffInfo.buffValueType == E_BUFF_VALUE_TYPE.RATE)
                {
                    return _buffInfo.value * 0.01f;
                }
                else if (_buffInfo.buffValueType == E_BUFF_VALUE_TYPE.VALUE)
                {
                    return (int)_buffInfo.value;
                }
            }
        }

        return _buffInfo.value;
    }

    /// <summary>
    /// Builds a status description from the status table. Example: value 2550 with "rate" becomes
    /// 25.5 and with any other type stays 2550; a missing status row gives an empty string.
    /// </summary>
    string GetStatusIDDesc(int _statusID, float _value, string _valueType)
    {
        var statusData = TableManager.instance.tableDataStatusID.GetData(_statusID);
        if (statusData == null)
            return string.Empty;

        if (_valueType.Equals("rate") == true)
        {
            _value = _value * 0.01f;
        }
        else
        {
            _value = ((int)_value);
        }

        return CommonMethod.GetLocalText(statusData.desc, _value.ToString());
    }

    /// <summary>
    /// Polls the lobby timers once a second. Ended IDs are collected first and removed afterwards,
    /// because removing from the Dictionary inside its foreach would throw.
    /// </summary>
    IEnumerator _LobbyRelease()
    {
        while (true)
        {
            // 업데이트 시간을 1번으로 지정
            yield return new WaitForSeconds(1);

            List<int> lst_buttType = new List<int>();
            foreach(var iter in dic_lobbyRelease)
            {
                iter.Value.Update();
                if(iter.Value.buffEnd == true)
                {
                    lst_buttType.Add(iter.Key);
                }
            }
            
            for(int i = 0; i < lst_buttType.Count; ++i)
            {
                // Only the local player's non-zero IDs are ended and removed; other ended timers
                // stay in the map.
                if(isLocalPlayer && lst_buttType[i] != 0)
                {
                    LobbyEndBuff(lst_buttType[i]);
                    dic_lobbyRelease.Remove(lst_buttType[i]);
                }
            }
            // Adds one extra frame on top of the one-second wait in each round.
            yield return null;
        }
    }

    // 해당 버프 남은 시간 가져오기
    public float GetBuffRemainTime(StateAttribute _buffType)
    {
        // Inactive states report 0 without asking the UI; otherwise the time comes from
        // UI_UserInfo's buff controller.
        if (dic_ActiveBuff.ContainsKey(_buffType) == false)
            return 0.0f;

        return UI_UserInfo.instance.buffCon.GetBuffRemainTime((int)_buffType);
    }

    /// <summary>
    /// Builds a local packet with a 10-second duration and a 10-element value array whose first
    /// element is set and the rest are zero, then feeds it through AddBuff like a server packet.
    /// </summary>
    public void TestBuff(int buffID)
    {
        global::MMO.CSPACKET_BUFFINFO info = new global::MMO.CSPACKET_BUFFINFO();
        info.buffID         = (ushort)buffID;
        info.durationTime   = 10;
        // DivideBuff reads value[i] for each status slot, so the array must be at least as long as
        // the row's status slots.
        info.value          = new float[10];

        for (int i = 0; i < info.value.Length; ++i)
        {
            if (i == 0)
            {
                info.value[i] = 20050;
            }
            else
            {
                info.value[i] = 0;
            }
        }
        AddBuff(info);
    }

    /// <summary>
    /// Ends a buff by ID and is used by AllBuffClear; the ushort cast keeps only the low 16 bits of
    /// IDs above 65535.
    /// </summary>
    public void EndBuff(int _buffID)
    {
        CSPACKET_BUFFENDINFO buffEnd = new CSPACKET_BUFFENDINFO();
        buffEnd.buffID = (ushort)_buffID;
        EndBuff(buffEnd);
    }
}
