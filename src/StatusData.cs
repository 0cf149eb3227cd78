/*
 * Combines a unit's stat sources into single totals that combat and UI code query, such as damage,
 * HP, speed, resistances and drop rates. A player's totals come from component objects filled in
 * one of two ways: from a server stat-window packet (the TCP path) or from a CharacterStatus (the
 * WEB path). status_data_type records which path ran last, and most player getters sum only the
 * components that path fills. Monsters are set up through Activate_Monster and answer from
 * unitStatus instead. An Activate call must come before any query, and switching from one path to
 * the other clears the old path's components first.
 */
using System ;
using System.Collections.Generic ;
using UnityEngine ;
using S2;
using MMO;

/// <summary>
/// Holds references to component objects but no totals of its own. Every total is recomputed from
/// the components on each getter call, so a change made inside a component shows up on the next
/// call without any refresh here.
/// </summary>
public class StatusData
{
    public          Status                  unitStatus      = null ;        // UNIT_TYPE 이 UNIT_TYPE.MONSTER_BASE 일경우에만 사용된다. 그외에는 적용 안됨.
    public          Status_Base             baseStatus      = null ;        // 기본 스탯
    /// <summary>
    /// A second Status_Base that is activated only on the TCP path, from the packet's listEtc. The
    /// getters read it only under TCP, and GetConditionData also reads it when the source is not
    /// WEB.
    /// </summary>
    public          Status_Base             etcStatus       = null ;        // 추가 스탯
    /// <summary>
    /// Activated only on the TCP path. The WEB Activate clears it when switching from TCP but never
    /// replaces it, and WEB getters do not read it.
    /// </summary>
    public          Status_Item             itemStatus      = null ;        // 아이템 장착 스탯
    public          Status_Buff             buffStatus      = null ;        // buff에 의한 스탯
    public          Status_DemonForm        demonformStatus = null ;        // 마족폼
    /// <summary>
    /// Both Activate methods always replace this with a new object rather than reusing the old one.
    /// </summary>
    public          Status_Rune             runeStatus      = null ;        // 룬석
    /// <summary>
    /// Both Activate methods rebuild this with leader id 0. Activate_LeaderOption fills it with a
    /// real leader later, and Deactive_LeaderOption empties it.
    /// </summary>
    public          Status_Leader           leaderStatus    = null ;        // 리더 보너스

    /// <summary>
    /// Getters test only for PLAYER. Any other type, AI_PLAYER included, takes the non-player
    /// branch where a getter has one (reading unitStatus), and gets 0 where it has none.
    /// </summary>
    private         UnitDataType                         unitType;        // 유닛 타입(Player, Monster)

    /// <summary>
    /// Replaced by a copy of the stat passed to either Activate. Its ID is passed to every
    /// body-stat calculation, so it must be non-null before UpdateBaseStatusData, CalculateBodyStat
    /// or CalculateAddBodyStat is called.
    /// </summary>
    public CharacterStatus originStatus = null;

    /// <summary>
    /// Chooses which component set the player getters sum: WEB means base, leader, rune and often
    /// demonform and buff; TCP means base, item, etc and sometimes demonform. NONE, set for
    /// monsters, matches neither branch, so most player getters return 0 under it.
    /// </summary>
    private eStatusData_Type  status_data_type;
    
    /// <summary>
    /// Only this constructor creates originStatus. All component fields stay null until an Activate
    /// method runs, and most getters dereference them without checks.
    /// </summary>
    public StatusData()
    {
        originStatus = new CharacterStatus();       // 유저 데이터가 된다. Player or Monster
    }

    public StatusData(StatusData _data)
    {
        // A null source leaves every field at its default, including originStatus, because this
        // constructor does not go through the default one.
        if (_data == null) return;

        status_data_type        = _data.status_data_type;

        // Each component field receives a new object built from the source's field, so the two
        // StatusData instances never share a component object. Later Activate or Clear calls on
        // one therefore do not touch the other's component objects.
        unitStatus              = new S2.Status(_data.unitStatus);
        baseStatus              = new Status_Base(_data.baseStatus);
        itemStatus              = new Status_Item(_data.itemStatus);
        etcStatus               = new Status_Base(_data.etcStatus);
        buffStatus              = new Status_Buff(_data.buffStatus);
        demonformStatus         = new Status_DemonForm(_data.demonformStatus);
        runeStatus              = new Status_Rune(_data.runeStatus);
        leaderStatus            = new Status_Leader(_data.leaderStatus);

        uniqueUnitID            = _data.uniqueUnitID;
        unitID                  = _data.unitID;
        unitName                = _data.unitName;
        unitLevel               = _data.unitLevel;
        attribute               = _data.attribute;
        totalPower_Server       = _data.totalPower_Server;
      
        // unitType and status_data_type are copied along with the components, so the copy takes
        // the same getter branches as the source.
        unitType                = _data.unitType;

        // When the source has no originStatus, the copy's stays null, and the body-stat methods
        // then cannot be used on the copy.
        if (_data.originStatus != null)
            originStatus            = new CharacterStatus(_data.originStatus);
    }


    /// <summary>
    /// Recomputed through GetMaxHP on every read, so it follows the current components rather than
    /// a value saved at activation.
    /// </summary>
    public float DefaultHP
    {
        get { return GetMaxHP(); }
    }

    /// <summary>
    /// Set to 0 on the TCP path and to the optional argument, default 0, on the WEB path.
    /// </summary>
    public int uniqueUnitID
    {
        get;
        set;
    }

    public int unitID
    {
        get;
        set;
    }

    /// <summary>
    /// Written only by the constructors and the Activate methods. The TCP path sets it to an empty
    /// string, and the WEB path sets it to the given name.
    /// </summary>
    public string unitName
    {
        get;
        private set;
    }

    public int unitLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Only the copy constructor writes this. The Activate methods leave it as it was.
    /// </summary>
    public int attribute
    {
        get;
        private set;
    }

    /// <summary>
    /// Taken from the CharacterStatus TotalPower on either Activate. GetTotalPower returns it by
    /// default, in place of the local weighted sum.
    /// </summary>
    public int totalPower_Server
    {
        get;
        set;
    }

    

    /* 몬스터 데이터 세팅 (PC의 원시값은 이 함수에서 적용되지 않음) */
    public void Activate_Monster(int _unitID, int _unitLevel, UnitDataType _type)
    {
        // This tests the type already stored, before _type is assigned. An instance once activated
        // as PLAYER or AI_PLAYER is never turned into a monster; the call only logs a warning and
        // keeps every field as it was.
        if (unitType == UnitDataType.PLAYER || unitType == UnitDataType.AI_PLAYER)
        {
            LogMgr.LogWarning(LogEnum.Default, "Activate_Monster - type Error", new object[0]);
            return;
        }

        // NONE makes the player getters skip both the WEB and TCP sums, so if _type were PLAYER
        // here, most of them would return 0.
        status_data_type = eStatusData_Type.NONE;

        // The returned row is dereferenced without a null check, so _unitID must exist in the
        // monster table.
        TableDataMonsterInfo _monsterInfo = TableManager.instance.tableMonsterInfo.GetData(_unitID);
   

        unitID      = _unitID;
        // The level stored, and passed to unitStatus below, is the monster table row's level, not
        // the _unitLevel argument.
        unitLevel   = _monsterInfo.level;
        unitType    = _type;

        // A new Status_Unit_Monster is built on each call, so bonuses from an earlier activation
        // do not carry over.
        unitStatus                  = new Status_Unit_Monster();
        unitStatus.Activate(unitID, unitLevel);
    }
    /* TCP 에서 받은 데이터로 세팅합니다. */
    public void Activate(Receive_Hero_StatWindow_AllInfos _data, CharacterStatus _stat)
    {
        // Switching from WEB clears base, item, etc, rune and leader, but not demonform or buff.
        // This clear only acts if unitType is still PLAYER from the earlier activation, since
        // unitType is reassigned further down.
        if (status_data_type == eStatusData_Type.WEB)
        {
            // 지우기
            ClearBaseStatusData();
        }

        // Set before the components are filled, so the attribute getters used by the closing
        // body-stat step already take the TCP branch.
        status_data_type = eStatusData_Type.TCP;

        // Copied rather than kept as the caller's object, so later changes to _stat do not reach
        // this instance.
        originStatus = new CharacterStatus(_stat);      // PC의 원초적인 값을 의미함.
        uniqueUnitID = 0;                               // 각 PC나 MC의 고유 ID값, 여기서는 Player임으로 0임
        unitID = _stat.ID;
        unitLevel = _stat.Level;
        unitType = UnitDataType.PLAYER;
        unitName = string.Empty;
        totalPower_Server = _stat.TotalPower;

        // Base, item, etc, buff and demonform objects are reused when they already exist and are
        // re-activated from the packet. Rune and leader below are always replaced.
        if (baseStatus == null)
            baseStatus = new Status_Base();
        baseStatus.Activate(_stat.ID, _stat.Level, _data.info);

        if (itemStatus == null)
            itemStatus = new Status_Item();
        itemStatus.Activate(_data.listItem);

        if (etcStatus == null)
            etcStatus = new Status_Base();
        etcStatus.Activate(_data.listEtc);

        if (buffStatus == null)
            buffStatus = new Status_Buff();
        // On this path buffs come from the packet's listBuff. The WEB path instead activates them
        // from the CharacterStatus.
        buffStatus.Activate(_data.listBuff);

        if (demonformStatus == null)
            demonformStatus = new Status_DemonForm();
        demonformStatus.Activate(_stat);

        runeStatus = new Status_Rune();
        runeStatus.Activate(_stat);

        leaderStatus = new Status_Leader();
        // The leader is activated with id 0 here. The closing body-stat step reads GetStrength and
        // the other attribute totals, which under TCP sum base, item and etc, so every component
        // must be activated and unitType set to PLAYER before it runs; otherwise it would be fed
        // zeros.
        leaderStatus.Activate(_stat, 0);

        #region [[ 기초 스탯 관련 처리 ]]
        // 기초 Level, Strength, Dexterity, Intelligence, Vital               

        // 데미지 관여하는 스탯         
        // Min Damage, Max Damage,

        // 체력(HP) 관여하는 스탯            
        // Health Point
        // Defence Point

        baseStatus.CalculateBodyStat(originStatus.ID, (int)GetStrength(), (int)GetDexterity(), (int)GetIntelligence(), (int)GetVital(), (int)_data.info.max_attack_damage, (int)_data.info.max_critical_attack);       
        #endregion
    }

    public void Activate(CharacterStatus _stat, UnitDataType _type, string unit_name_, int _uniqueId = 0)
    {
        // Switching from TCP clears all seven components, but only if unitType was PLAYER. Item
        // and etc are cleared here and never re-activated on this path.
        if (status_data_type == eStatusData_Type.TCP)
        {
            ClearStatusData();
        }

        // Unlike the TCP path, this path runs no body-stat calculation. Base values come straight
        // from the given StatusAbility.
        status_data_type = eStatusData_Type.WEB;

        originStatus = new CharacterStatus(_stat);
        uniqueUnitID = _uniqueId;
        unitID = _stat.ID;
        unitLevel = _stat.Level;
        // _type can be a non-player type. Getters would then read unitStatus, which this method
        // does not set.
        unitType = _type;
        unitName = unit_name_;
        totalPower_Server = _stat.TotalPower;

        // Base, buff, demonform, rune and leader are all replaced with new objects, so nothing
        // from an earlier WEB activation remains in them.
        baseStatus = new Status_Base();
        baseStatus.Activate(_stat.ID, _stat.Level, _stat.StatusAbility);

        buffStatus = new Status_Buff();
        // Buffs here are read from the CharacterStatus itself. The TCP path reads them from a
        // packet list instead.
        buffStatus.Activate(_stat);

        demonformStatus = new Status_DemonForm();
        demonformStatus.Activate(_stat);

        runeStatus = new Status_Rune();
        runeStatus.Activate(_stat);

        leaderStatus = new Status_Leader();
        leaderStatus.Activate(_stat, 0);
    }

    public void Activate_LeaderOption(CharacterStatus _stat, int _leader_id)
    {
        // Leader id 0 returns without changing anything, so this call cannot remove a leader;
        // Deactive_LeaderOption does that.
        if (0 == _leader_id)
            return;

        // Only players and AI players get leader bonuses. For other types the call does nothing.
        if (unitType == UnitDataType.PLAYER || unitType == UnitDataType.AI_PLAYER)
        {
            if (leaderStatus == null)
                leaderStatus = new Status_Leader();
            // Re-activating replaces the id-0 state left by Activate. Only the WEB-path getters
            // read leaderStatus, so a leader has no effect on TCP totals.
            leaderStatus.Activate(_stat, _leader_id);
        }
    }

    public void Deactive_LeaderOption()
    {
        // The leader object is emptied but kept, so getters that dereference leaderStatus still
        // work after deactivation.
        if (leaderStatus != null)
            leaderStatus.ClearStatusData();
    }

    public void UpdateBaseStatusData(int _curStr, int _curDex, int _curInt, int _curVit)
    {
        if (baseStatus != null)
        {
            // Raw base values are updated first, then the body stat is recomputed from the new
            // totals. Reversing the order would compute from stale values. The totals include item
            // and etc under TCP, or leader and rune under WEB, not base alone.
            baseStatus.UpdateBaseStatusData(_curStr, _curDex, _curInt, _curVit);
            baseStatus.CalculateBodyStat(originStatus.ID, GetStrength(), GetDexterity(), GetIntelligence(), GetVital());
        }
    }

    public void CalculateBodyStat(float _curStr, float _curDex, float _curInt, float _curVit)
    {
        // The given values are passed on unchanged, unlike UpdateBaseStatusData, which derives
        // them from the summed totals.
        if (baseStatus != null)
            baseStatus.CalculateBodyStat(originStatus.ID, _curStr, _curDex, _curInt, _curVit);
    }

    public void CalculateAddBodyStat(float _addStr, float _addDex, float _addInt, float _addVit)
    {
        if (baseStatus != null)
        {
            // Current totals plus the deltas are passed on, and the stored raw values are left
            // untouched. For example, a strength total of 50 with _addStr 10 computes the body
            // stat for 60.
            baseStatus.CalculateBodyStat(originStatus.ID, GetStrength() + _addStr, GetDexterity() + _addDex, GetIntelligence() + _addInt, GetVital() + _addVit);
        }
    }

    public void ClearBaseStatusData()
    {
        // Only acts for PLAYER, and leaves demonform and buff as they are. The TCP Activate relies
        // on this to keep those two objects for reuse.
        if (unitType == UnitDataType.PLAYER)
        {
            if (baseStatus != null)
                baseStatus.ClearStatusData();

            if (itemStatus != null)
                itemStatus.ClearStatusData();

            if (etcStatus != null)
                etcStatus.ClearStatusData();

            if (runeStatus != null)
                runeStatus.ClearStatusData();

            if (leaderStatus != null)
                leaderStatus.ClearStatusData();
        }
    }

    public void ClearStatusData()
    {
        // Clears all seven components, but only for PLAYER. For other types this call changes
        // nothing.
        if (unitType == UnitDataType.PLAYER)
        {
            if (baseStatus != null)
                baseStatus.ClearStatusData();

            if (itemStatus != null)
                itemStatus.ClearStatusData();

            if (etcStatus != null)
                etcStatus.ClearStatusData();

            if (demonformStatus != null)
                demonformStatus.ClearStatusData();

            if (buffStatus != null)
                buffStatus.ClearStatusData();

            if (runeStatus != null)
                runeStatus.ClearStatusData();

            if (leaderStatus != null)
                leaderStatus.ClearStatusData();
        }
    }

    /// <summary>
    /// By default this returns the server-sent total. Passing false computes the local weighted sum
    /// instead. Non-players always get 0.
    /// </summary>
    public float GetTotalPower(bool _server_power = true)
    {
        float _value = 0f;

        // Player일경우만 적용된다.
        if (unitType == UnitDataType.PLAYER)
        {
            if (_server_power == true)
                _value = totalPower_Server;
            else
                _value = GetCalculateTotalPower();
        }

        return _value;
    }

    public float GetCalculateTotalPower()
    {
        // Weights for the weighted sum below. Rate-type stats such as critical chance and attack
        // speed get large weights, while flat stats such as HP get small ones.
        float dps = 1f;            //최소공격력
        float probability = 40000f;  //치명타확률
        float criticalDamage = 10000f;  //치명타대미지
        float df = 3f;            //방어력
        float hp = 0.2f;            //체력
        float hpRegen = 2.5f;          //체력회복스탯
        float attackSpeed = 50000f;    //공격속도
        float addNormal = 1f;          //일반대미지
        float addSkill = 1f;           //스킬대미지
        float addCommon = 1f;          //일반몬스터 피해량
        float damagedCommon = 1f;      //일반몬스터 받는방어력
        float addBoss = 1f;            //보스몬스터 피해량
        float damagedBoss = 1f;        //보스몬스터 받는방어력
        float totalPower = 0f;        //전투력

        if (unitType == UnitDataType.PLAYER)
        {
            // Min damage and min critical damage are used, never max. For example, min damage 100,
            // critical chance 0.05, defence 50 and max HP 1000, with the rest 0, give 100 +
            // 0.05×40000 + 50×3 + 1000×0.2 = 100 + 2000 + 150 + 200 = 2450.
            totalPower = GetMinDamage() * dps +
                            GetCriticalChance() * probability +
                            GetMinCriticalDamage_Percent() * criticalDamage +
                            GetDefencePoint() * df +
                            GetMaxHP() * hp +
                            GetHP_RegenValue() * hpRegen +
                            GetAttackSpeed() * attackSpeed +
                            GetAddNormalDamage() * addNormal +
                            GetAddSkillDamage() * addSkill +
                            GetAddDamage_CommonMonster() * addCommon +
                            GetReduceHitDamage_CommonMonster() * damagedCommon +
                            GetAddDamage_BossMonster() * addBoss +
                            GetReduceHitDamage_BossMonster() * damagedBoss;
        }

        return totalPower;
    }

    /// <summary>
    /// Strength sums base, leader and rune under WEB, or base, item and etc under TCP. Buff and
    /// demonform never add attributes. Components are dereferenced without null checks, so the
    /// matching Activate must have run.
    /// </summary>
    public float GetStrength()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {

                _value += baseStatus.GetStrength();
                _value += leaderStatus.GetStrength();
                _value += runeStatus.GetStrength();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetStrength();
                _value += itemStatus.GetStrength();
                _value += etcStatus.GetStrength();
            }
        }

        return _value;
    }

    /// <summary>
    /// Same sources as GetStrength. The TCP branch's plain assignment at its start matches an
    /// addition, since _value is still 0 there.
    /// </summary>
    public float GetDexterity()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetDexterity();
                _value += leaderStatus.GetDexterity();
                _value += runeStatus.GetDexterity();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value = baseStatus.GetDexterity();
                _value += itemStatus.GetDexterity();
                _value += etcStatus.GetDexterity();
            }
        }

        return _value;
    }

    public float GetIntelligence()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetIntelligence();
                _value += leaderStatus.GetIntelligence();
                _value += runeStatus.GetIntelligence();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetIntelligence();
                _value += itemStatus.GetIntelligence();
                _value += etcStatus.GetIntelligence();
            }
        }

        return _value;
    }

    /// <summary>
    /// Also feeds the body-stat calculation through UpdateBaseStatusData and CalculateAddBodyStat.
    /// </summary>
    public float GetVital()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetVital();
                _value += leaderStatus.GetVital();
                _value += runeStatus.GetVital();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetVital();
                _value += itemStatus.GetVital();
                _value += etcStatus.GetVital();
            }
        }

        return _value;
    }

    /// <summary>
    /// Players get a fresh random roll between min and max damage on every call, so two calls can
    /// differ. Monsters get base damage scaled by their add rate; for example, 200 × (1 + 0.25) =
    /// 250.
    /// </summary>
    public float GetBaseDamage()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            float _minDamage = GetMinDamage();
            float _maxDamage = GetMaxDamage();

            _value = UnityEngine.Random.Range(_minDamage, _maxDamage);
        }
        else
        {
            _value = unitStatus.GetBaseDamage() * (1f + unitStatus.GetAttackDamage_AddRate());
        }

        return _value;
    }

    public float GetMinDamage()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            // Flat base and leader damage are scaled by the leader rate. Flat rune damage is then
            // added, the result is scaled by the demonform rate, and the buff terms are applied
            // last, so each rate scales only the values added before it.
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetMinAttackDamage();
                _value = (_value + leaderStatus.GetMinAttackDamage()) * (1f + leaderStatus.GetAttackDamage_AddRate());
                _value += runeStatus.GetMinAttackDamage();
                _value *= (1f + demonformStatus.GetDemonform_AttackDamage_AddRate());
                _value *= (1f + buffStatus.GetAttackDamage_AddRate());
                _value = (_value + buffStatus.GetMinAttackDamage() + buffStatus.GetAttackDamage()) * (1f + buffStatus.GetAttackDamage_AddRate());
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                // Flat base, item and etc damage are scaled by the summed item and etc rates, then
                // by the demonform rate. For example, 100 + 40 + 10 = 150, × (1 + 0.1 + 0.1) =
                // 180, × (1 + 0.5) = 270.
                _value = baseStatus.GetMinAttackDamage() + itemStatus.GetMinAttackDamage() + etcStatus.GetMinAttackDamage();
                _value = _value * (1f + itemStatus.GetAttackDamage_AddRate() + etcStatus.GetAttackDamage_AddRate());
                _value *= (1f + demonformStatus.GetDemonform_AttackDamage_AddRate());
            }
        }

        return _value;
    }

    public float GetMaxDamage()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB) {
                _value += baseStatus.GetMaxAttackDamage();
                _value = (_value + leaderStatus.GetMaxAttackDamage()) * (1f + leaderStatus.GetAttackDamage_AddRate());
                _value += runeStatus.GetMaxAttackDamage();
                _value *= (1f + demonformStatus.GetDemonform_AttackDamage_AddRate());
                _value *= (1f + buffStatus.GetAttackDamage_AddRate());
                _value = (_value + buffStatus.GetMaxAttackDamage() + buffStatus.GetAttackDamage()) * (1f + buffStatus.GetAttackDamage_AddRate());
              
            } 
            else if (status_data_type == eStatusData_Type.TCP)
            {
                // Under TCP, max damage adds the stat table's attack_damage_max for this unit id
                // and base level. A missing row just skips that addition. GetMinDamage makes no
                // such lookup.
                float _base_max_damge = baseStatus.GetMaxAttackDamage();


                TableDataStatusInfo<int> status_table_data = TableManager.instance.tableStatusInfo.GetData(unitID, baseStatus.level);

                if(status_table_data != null)
                {
                    _base_max_damge += status_table_data.attack_damage_max;
                }

                // Same shape as the TCP min damage: for example, base 120 + table 30 + item 40 +
                // etc 10 = 200, × 1.2 = 240, × 1.5 = 360.
                _value = (_base_max_damge + itemStatus.GetMaxAttackDamage() + etcStatus.GetMaxAttackDamage()) * (1f + itemStatus.GetAttackDamage_AddRate() + etcStatus.GetAttackDamage_AddRate());
                _value *= (1f + demonformStatus.GetDemonform_AttackDamage_AddRate());
            }
        }

        return _value;
    }

    /// <summary>
    /// Players roll between the min and max critical percent on each call. Monsters return
    /// unitStatus's fixed value.
    /// </summary>
    public float GetCriticalDamage()             //치명타 대미지
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            float _minCriticalDamage = GetMinCriticalDamage_Percent();
            float _maxCriticalDamage = GetMaxCriticalDamage_Percent();

            _value = UnityEngine.Random.Range(_minCriticalDamage, _maxCriticalDamage);
        }
        else
        {
            _value = unitStatus.GetCriticalDamage();
        }

        return _value;
    }

    public float GetMinCriticalDamage_Percent()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            // Critical add rates from rune and buff are added to the flat critical values rather
            // than multiplied in.
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetMinCriticalDamage();
                _value += leaderStatus.GetMinCriticalDamage();
                _value += runeStatus.GetMinCriticalDamage();
                _value += runeStatus.GetCriticalDamage_AddRate();
                _value += demonformStatus.GetDemonform_MinCriticalDamage();
                _value += buffStatus.GetMinCriticalDamage();
                _value += buffStatus.GetCriticalDamage_AddRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                // Under TCP, only base contributes a critical add rate, and it is added alongside
                // the flat values.
                _value += baseStatus.GetMinCriticalDamage();
                _value += baseStatus.GetCriticalDamage_AddRate();
                _value += itemStatus.GetMinCriticalDamage();
                _value += etcStatus.GetMinCriticalDamage();
                _value += demonformStatus.GetDemonform_MinCriticalDamage();
            }
        }

        return _value;
    }

    public float GetMaxCriticalDamage_Percent()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetMaxCriticalDamage();
                _value += leaderStatus.GetMaxCriticalDamage();
                _value += runeStatus.GetMinCriticalDamage();
                _value += runeStatus.GetCriticalDamage_AddRate();
                _value += demonformStatus.GetDemonform_MaxCriticalDamage();
                _value += buffStatus.GetMaxCriticalDamage();
                _value += buffStatus.GetCriticalDamage_AddRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetMaxCriticalDamage();
                _value += baseStatus.GetCriticalDamage_AddRate();
                _value += itemStatus.GetMaxCriticalDamage();
                _value += etcStatus.GetMaxCriticalDamage();
                _value += demonformStatus.GetDemonform_MaxCriticalDamage();
            }
        }

        return _value;
    }

    /// <summary>
    /// Unlike most player-only getters, non-players read their value from unitStatus here instead
    /// of getting 0.
    /// </summary>
    public float GetCriticalChance()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetCriticalChance();
                _value += leaderStatus.GetCriticalChance();
                _value += runeStatus.GetCriticalChance();
                _value += demonformStatus.GetDemonform_CriticalChance();
                _value += buffStatus.GetCriticalChance();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetCriticalChance();
                _value += itemStatus.GetCriticalChance();
                _value += etcStatus.GetCriticalChance();
                _value += demonformStatus.GetDemonform_CriticalChance();
            }
        }
        else
        {
            _value = unitStatus.GetCriticalChance();            
        }

        return _value;
    }

    public float GetDefencePoint()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetDefencePoint();
                _value += leaderStatus.GetDefencePoint();
                _value += runeStatus.GetDefencePoint();
                // Under WEB, base, leader, rune and buff defence are summed, and the whole sum is
                // then scaled by the buff defence rate.
                _value = (_value + buffStatus.GetDefencePoint()) * (1f + buffStatus.GetDefense_AddRate());
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {                
                // Under TCP, the item defence rate scales only base plus item; etc is added after.
                // For example, (100 + 50) × 1.2 = 180, plus 10 etc = 190.
                _value += baseStatus.GetDefencePoint();
                _value += itemStatus.GetDefencePoint();
                _value *= (1f + itemStatus.GetDefense_AddRate());
                _value += etcStatus.GetDefencePoint();
            }
        }
        else
        {
            _value = unitStatus.GetDefencePoint() * (1f + unitStatus.GetDefense_AddRate());
        }

        return _value;
    }

    public float GetAttackSpeed()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetAttackSpeed();
                _value += leaderStatus.GetAttackSpeed();
                _value += runeStatus.GetAttackSpeed();
                _value += demonformStatus.GetDemonform_AttackSpeed();
                _value += buffStatus.GetAttackSpeed();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetAttackSpeed();
                _value += itemStatus.GetAttackSpeed();
                _value += etcStatus.GetAttackSpeed();
                _value += demonformStatus.GetDemonform_AttackSpeed();
            }
        }
        else
        {
            // Monster attack speed is 1.4 plus a tenth of the stat, scaled by the add rate. For
            // example, stat 2 and rate 0.5 give (1.4 + 0.2) × 1.5 = 2.4.
            _value = 1.4f + (unitStatus.GetAttackSpeed() * 0.1f);
            _value *= 1f + unitStatus.GetAttackSpeed_AddRate();
        }

        return _value;
    }

    public float GetMoveSpeed()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetMoveSpeed();
                _value += leaderStatus.GetMoveSpeed();
                _value += runeStatus.GetMoveSpeed();
                _value += demonformStatus.GetDemonform_MoveSpeed();
                _value += buffStatus.GetMoveSpeed();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetMoveSpeed();
                _value += itemStatus.GetMoveSpeed();
                _value += etcStatus.GetMoveSpeed();
                _value += demonformStatus.GetDemonform_MoveSpeed();
            }
        }
        else
        {
            // Monster move speed is 1 plus a tenth of the stat, scaled by the add rate. For
            // example, stat 3 and rate 0 give 1.3.
            _value = 1f + (unitStatus.GetMoveSpeed() * 0.1f);
            _value *= 1f + unitStatus.GetMoveSpeed_AddRate();
        }

        return _value;
    }

    /// <summary>
    /// No demonform term, and no non-player branch, so monsters get 0.
    /// </summary>
    public float GetAddNormalDamage()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetAddNormalDamage();
                _value += leaderStatus.GetAddNormalDamage();
                _value += runeStatus.GetAddNormalDamage();
                _value += buffStatus.GetAddNormalDamage();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetAddNormalDamage();
                _value += itemStatus.GetAddNormalDamage();
                _value += etcStatus.GetAddNormalDamage();
            }
        }
        return _value;
    }

    public float GetAddSkillDamage()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetAddSkillDamage();
                _value += leaderStatus.GetAddSkillDamage();
                _value += runeStatus.GetAddSkillDamage();
                _value += buffStatus.GetAddSkillDamage();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetAddSkillDamage();
                _value += itemStatus.GetAddSkillDamage();
                _value += etcStatus.GetAddSkillDamage();
            }
        }

        return _value;
    }

    public float GetMaxHP()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Under WEB, base plus leader HP is scaled by the leader HP rate, rune HP is
                // added, and then buff HP is added and the whole is scaled by the buff HP rate.
                // For example, (1000 + 200) × 1.1 = 1320, + 80 = 1400, with buff 100 and rate 0.2
                // giving 1800.
                _value += baseStatus.GetHealthPoint();
                _value += leaderStatus.GetHealthPoint();
                _value *= 1f + leaderStatus.GetHP_AddRate();
                _value += runeStatus.GetHealthPoint();
                _value = (_value + buffStatus.GetHealthPoint()) * (1f + buffStatus.GetHP_AddRate());
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHealthPoint();
                _value += itemStatus.GetHealthPoint();
                // Under TCP, the item HP rate scales base plus item only. For example, (1000 +
                // 300) × 1.1 = 1430, then etc 70 gives 1500.
                _value *= 1f + itemStatus.GetHP_AddRate();
                _value += etcStatus.GetHealthPoint();
            }
        }
        else if (unitStatus != null)
        {
            // This getter's non-player branch checks unitStatus for null; a non-player without it
            // gets 0.
            _value = unitStatus.HP;
        }

        return _value;
    }

    public float GetHP_RegenValue()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetHP_RegenValue();
                _value += leaderStatus.GetHP_RegenValue();
                _value += runeStatus.GetHP_RegenValue();
                _value += buffStatus.GetHP_RegenValue();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHP_RegenValue();
                _value += itemStatus.GetHP_RegenValue();
                _value += etcStatus.GetHP_RegenValue();
            }
        }

        return _value;
    }

    public float GetHP_RegenPercent()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
       
            // The summed regen percent is turned into an HP amount by multiplying by max HP. For
            // example, 0.02 × 5000 = 100 per regen.
            float _maxHP = GetMaxHP();

            if (status_data_type == eStatusData_Type.WEB)
            {
                
                _value += baseStatus.GetHP_RegenPercent();
                _value += leaderStatus.GetHP_RegenPercent();
                _value += runeStatus.GetHP_RegenPercent();
                _value += buffStatus.GetHP_RegenPercent();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHP_RegenPercent();
                _value += itemStatus.GetHP_RegenPercent();
                _value += etcStatus.GetHP_RegenPercent();
            }
            
            _value *= _maxHP;
        }

        return _value;
    }

    public float GetHP_RegenDelayTime_Second()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Under WEB, only base supplies the regen delay.
                _value += baseStatus.GetHP_DelayTime();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHP_DelayTime();
                _value += itemStatus.GetHP_DelayTime();
                _value += etcStatus.GetHP_DelayTime();
            }
        }

        return _value;
    }

    public float GetStealHP_Percent()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Under WEB, life steal comes from base and buff only; leader and rune do not add
                // to it.
                _value += baseStatus.GetStealHP_Percent();
                _value += buffStatus.GetStealHP_Percent();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetStealHP_Percent();
                _value += itemStatus.GetStealHP_Percent();
                _value += etcStatus.GetStealHP_Percent();
            }
        }

        return _value;
    }

    public float GetAttack_DecreaseCooltiem_Percent()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Under WEB, only base supplies the attack cooldown reduction; under TCP, item and
                // etc add to it.
                _value += baseStatus.GetAttack_DecreaseCooltiem_Percent();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetAttack_DecreaseCooltiem_Percent();
                _value += itemStatus.GetAttack_DecreaseCooltiem_Percent();
                _value += etcStatus.GetAttack_DecreaseCooltiem_Percent();
            }
        }

        return _value;
    }

    public float GetBase_DecreaseCooltiem_Percent()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetBase_DecreaseCooltiem_Percent();
                // Under WEB, rune adds to the base cooldown reduction here, unlike the attack
                // cooldown getter above.
                _value += runeStatus.GetBase_DecreaseCooltiem_Percent();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetBase_DecreaseCooltiem_Percent();
                _value += itemStatus.GetBase_DecreaseCooltiem_Percent();
                _value += etcStatus.GetBase_DecreaseCooltiem_Percent();
            }
        }

        return _value;
    }


    /// <summary>
    /// The monster damage and damage-reduction getters follow one pattern: WEB sums base, leader,
    /// rune and buff; TCP sums base, item and etc; non-players get 0.
    /// </summary>
    public float GetAddDamage_CommonMonster()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetCommonMonster_AddDamage();
                _value += leaderStatus.GetCommonMonster_AddDamage();
                _value += runeStatus.GetCommonMonster_AddDamage();
                _value += buffStatus.GetCommonMonster_AddDamage();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetCommonMonster_AddDamage();
                _value += itemStatus.GetCommonMonster_AddDamage();
                _value += etcStatus.GetCommonMonster_AddDamage();
            }
        }

        return _value;
    }

    public float GetAddDamage_BossMonster()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetBossMonster_AddDamage();
                _value += leaderStatus.GetBossMonster_AddDamage();
                _value += runeStatus.GetBossMonster_AddDamage();
                _value += buffStatus.GetBossMonster_AddDamage();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetBossMonster_AddDamage();
                _value += itemStatus.GetBossMonster_AddDamage();
                _value += etcStatus.GetBossMonster_AddDamage();
            }
        }

        return _value;
    }

    public float GetReduceHitDamage_CommonMonster()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetCommonMonster_reduceHitDamage();
                _value += leaderStatus.GetCommonMonster_reduceHitDamage();
                _value += runeStatus.GetCommonMonster_reduceHitDamage();
                _value += buffStatus.GetCommonMonster_reduceHitDamage();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetCommonMonster_reduceHitDamage();
                _value += itemStatus.GetCommonMonster_reduceHitDamage();
                _value += etcStatus.GetCommonMonster_reduceHitDamage();
            }
        }

        return _value;
    }

    public float GetReduceHitDamage_BossMonster()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetBossMonster_reduceHitDamage();
                _value += leaderStatus.GetBossMonster_reduceHitDamage();
                _value += runeStatus.GetBossMonster_reduceHitDamage();
                _value += buffStatus.GetBossMonster_reduceHitDamage();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetBossMonster_reduceHitDamage();
                _value += itemStatus.GetBossMonster_reduceHitDamage();
                _value += etcStatus.GetBossMonster_reduceHitDamage();
            }
        }

        return _value;
    }

    public float GetResist_Poison()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Each source adds its specific resistance plus its all-resistance. For example,
                // base poison 5 and all 3, plus buff all 2, give 10.
                _value += baseStatus.GetResist_Poison() + baseStatus.GetResist_All();
                _value += leaderStatus.GetResist_Poison() + leaderStatus.GetResist_All();
                _value += runeStatus.GetResist_Poison() + runeStatus.GetResist_All();
                _value += buffStatus.GetResist_Poison() + buffStatus.GetResist_All();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetResist_Poison() + baseStatus.GetResist_All();
                _value += itemStatus.GetResist_Poison() + itemStatus.GetResist_All();
                _value += etcStatus.GetResist_Poison() + etcStatus.GetResist_All();
            }
        }
        else
        {
            // Monsters read only the specific resistance from unitStatus; no all-resistance is
            // added for them.
            _value = unitStatus.GetResist_Poison();
        }

        return _value;
    }

    public float GetResist_Bleed()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetResist_Bleed() + baseStatus.GetResist_All();
                _value += leaderStatus.GetResist_Bleed() + leaderStatus.GetResist_All();
                _value += runeStatus.GetResist_Bleed() + runeStatus.GetResist_All();
                _value += buffStatus.GetResist_Bleed() + buffStatus.GetResist_All();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetResist_Bleed() + baseStatus.GetResist_All();
                _value += itemStatus.GetResist_Bleed() + itemStatus.GetResist_All();
                _value += etcStatus.GetResist_Bleed() + etcStatus.GetResist_All();
            }
        }
        else
        {
            _value = unitStatus.GetResist_Bleed();
        }

        return _value;
    }

    public float GetResist_Freeze()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetResist_Freeze() + baseStatus.GetResist_All();
                _value += leaderStatus.GetResist_Freeze() + leaderStatus.GetResist_All();
                _value += runeStatus.GetResist_Freeze() + runeStatus.GetResist_All();
                _value += buffStatus.GetResist_Freeze() + buffStatus.GetResist_All();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetResist_Freeze() + baseStatus.GetResist_All();
                _value += itemStatus.GetResist_Freeze() + itemStatus.GetResist_All();
                _value += etcStatus.GetResist_Freeze() + etcStatus.GetResist_All();
            }
        }
        else
        {
            _value = unitStatus.GetResist_Freeze();
        }

        return _value;
    }

    public float GetResist_Slow()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetResist_Slow() + baseStatus.GetResist_All();
                _value += leaderStatus.GetResist_Slow() + leaderStatus.GetResist_All();
                _value += runeStatus.GetResist_Slow() + runeStatus.GetResist_All();
                _value += buffStatus.GetResist_Slow() + buffStatus.GetResist_All();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetResist_Slow() + baseStatus.GetResist_All();
                _value += itemStatus.GetResist_Slow() + itemStatus.GetResist_All();
                _value += etcStatus.GetResist_Slow() + etcStatus.GetResist_All();
            }
        }
        else
        {
            _value = unitStatus.GetResist_Slow();
        }

        return _value;
    }

    public float GetResist_Stun()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetResist_Stun() + baseStatus.GetResist_All();
                _value += leaderStatus.GetResist_Stun() + leaderStatus.GetResist_All();
                _value += runeStatus.GetResist_Stun() + runeStatus.GetResist_All();
                _value += buffStatus.GetResist_Stun() + buffStatus.GetResist_All();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetResist_Stun() + baseStatus.GetResist_All();
                _value += itemStatus.GetResist_Stun() + itemStatus.GetResist_All();
                _value += etcStatus.GetResist_Stun() + etcStatus.GetResist_All();
            }
        }
        else
        {
            _value = unitStatus.GetResist_Stun();
        }

        return _value;
    }

    
    public float GetHit_Immune()
    {
        float _value = 0f;
        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Hit immune, avoid and reflect come from base and buff under WEB, and from base,
                // item and etc under TCP. Monsters read them from unitStatus.
                _value += baseStatus.GetHit_ImmuneRate();
                _value += buffStatus.GetHit_ImmuneRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHit_ImmuneRate();
                _value += itemStatus.GetHit_ImmuneRate();
                _value += etcStatus.GetHit_ImmuneRate();
            }
        }
        else
        {
            _value = unitStatus.GetHit_ImmuneRate();
        }

        return _value;
    }

    public float GetHit_Avoid()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetHit_AvoidRate();
                _value += buffStatus.GetHit_AvoidRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHit_AvoidRate();
                _value += itemStatus.GetHit_AvoidRate();
                _value += etcStatus.GetHit_AvoidRate();
            }
        }
        else
        {
            _value = unitStatus.GetHit_AvoidRate();
        }

        return _value;
    }

    public float GetHit_ReflectRate()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetHit_ReflectRate();
                _value += buffStatus.GetHit_ReflectRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetHit_ReflectRate();
                _value += itemStatus.GetHit_ReflectRate();
                _value += etcStatus.GetHit_ReflectRate();
            }
        }
        else
        {
            _value = unitStatus.GetHit_ReflectRate();
        }

        return _value;
    }

    public float GetItem_IncreaseRate()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Item, gold and exp rates skip leader under WEB. Only the exp rate gets a rune
                // term, added below.
                _value += baseStatus.GetItem_IncreaseRate();
                _value += buffStatus.GetItem_IncreaseRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetItem_IncreaseRate();
                _value += itemStatus.GetItem_IncreaseRate();
                _value += etcStatus.GetItem_IncreaseRate();
            }
        }

        return _value;
    }

    public float GetGold_IncreaseRate()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetGold_IncreaseRate();
                _value += buffStatus.GetGold_IncreaseRate();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetGold_IncreaseRate();
                _value += itemStatus.GetGold_IncreaseRate();
                _value += etcStatus.GetGold_IncreaseRate();
            }
        }

        return _value;
    }

    public float GetExp_IncreaseRate()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetExp_IncreaseRate();
                _value += buffStatus.GetExp_IncreaseRate();
                
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetExp_IncreaseRate();
                _value += itemStatus.GetExp_IncreaseRate();
                _value += etcStatus.GetExp_IncreaseRate();
                
            }

            // The rune exp term is added for every player, whichever path was used, even when
            // status_data_type is NONE.
            _value += runeStatus.GetExp_IncreaseRate();
        }

        return _value;
    }

    public float GetBuff_ResultItemDrop()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            // The result buffs are read only under TCP, from item and etc. WEB players get 0.
            if (status_data_type == eStatusData_Type.TCP)
            {
                _value += itemStatus.GetBUff_Result_ItemDrop();
                _value += etcStatus.GetBUff_Result_ItemDrop();
            }
        }

        return _value;
    }

    public float GetBuff_ResultBead()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.TCP)
            {
                _value += itemStatus.GetBUff_Result_Bead();
                _value += etcStatus.GetBUff_Result_Bead();
            }
        }

        return _value;
    }

    public float GetBuff_ResultCollect()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.TCP)
            {
                _value += itemStatus.GetBUff_Result_Collect();
                _value += etcStatus.GetBUff_Result_Collect();
            }
        }

        return _value;
    }

    public float GetBUff_GuildExpGold()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.TCP)
            {
                _value += itemStatus.GetBUff_Guild_ExpGold();
                _value += etcStatus.GetBUff_Guild_ExpGold();
            }
        }

        return _value;
    }

    public float GetReturnSoul()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetReturnSoul();
                _value += buffStatus.GetReturnSoul();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                // Under TCP, return soul comes from base and etc, with no item term.
                _value += baseStatus.GetReturnSoul();
                _value += etcStatus.GetReturnSoul();
            }
        }

        return _value;
    }
    public float GetDemonformLifeTime()
    {
        float _value = 0f;

        // No unit-type check here: any unit with a demonform component gets its life time, and 0
        // without one.
        if (demonformStatus != null)
        {
            _value = demonformStatus.GetDemonform_LifeTime();
        }

        return _value;
    }

    public float GetPK_Attack()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            // PK attack and defence come from base only under WEB; TCP adds item and etc.
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetPK_Attack();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetPK_Attack();
                _value += itemStatus.GetPK_Attack();
                _value += etcStatus.GetPK_Attack();
            }
        }

        return _value;
    }

    public float GetPK_Defence()
    {
        float _value = 0f;

        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _value += baseStatus.GetPK_Defence();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _value += baseStatus.GetPK_Defence();
                _value += itemStatus.GetPK_Defence();
                _value += etcStatus.GetPK_Defence();
            }
        }

        return _value;
    }

    public float GetAroundCheckTime()
    {
        // Reads unitStatus with no null check, so this needs an instance set up by
        // Activate_Monster or copied from one.
        return unitStatus.GetAroundCheckTime();
    }

    public DropOrbInfo GetOrbInfo()
    {
        // Like GetAroundCheckTime, this needs a non-null unitStatus; it does not check for null
        // itself.
        return unitStatus.GetDropOrbInfo();
    }
    

    private float CalculateLimit(StatusOptionType type, float value)
    {
        // The limit row for the option type is dereferenced without a null check. The value is
        // then clamped: with limits 0 to 100, 150 returns 100, -5 returns 0, and 40 returns 40.
        TableDataStatusID _statusIDData = TableManager.instance.tableDataStatusID.GetData((int)(type));

        if (_statusIDData.max_limit < value)
            return _statusIDData.max_limit;
        else if (_statusIDData.min_limit > value)
            return _statusIDData.min_limit;

        return value;
    }

    public AttributeData GetAttributePoint(int id)
    {
        AttributeData _result = null;

        // There is no unit-type check here. WEB reads base, TCP reads item, and any other source,
        // such as a monster's NONE, returns null.
        if (status_data_type == eStatusData_Type.WEB)
        {
            _result = baseStatus.GetAttributeValue(id);
        }
        else if (status_data_type == eStatusData_Type.TCP)
        {
            _result = itemStatus.GetAttributeValue(id);
        }

        return _result;
    }

    /// <summary>
    /// 현재 가지고 있는 모든 어트리뷰트 정보를 가져온다
    /// </summary>
    public List<AttributeData> GetAttributeList(ref List<AttributeData> lst)
    {
        // Appends to the caller's list without clearing it first and returns that same list. A
        // source that is neither WEB nor TCP appends nothing.
        Dictionary<int, AttributeData> _dic = null;

        if (status_data_type == eStatusData_Type.WEB)
        {
            _dic = baseStatus.GetAttributeDic();
        }
        else if (status_data_type == eStatusData_Type.TCP)
        {
            _dic = itemStatus.GetAttributeDic();
        }
        
        if (_dic != null)
        {
            AttributeData _tmp = null;
            foreach (var val in _dic)
            {
                _tmp = new AttributeData();
                // The list receives the dictionary's own AttributeData objects rather than the
                // newly created ones, so changing an entry also changes the component's data.
                _tmp = val.Value;
                lst.Add(_tmp);
                _tmp = null;
            }
        }
        return lst;
    }

    /// <summary>
    /// 현재 가지고 있는 어트리뷰트 정보중 타입에 맞는 정보를 가져온다.
    /// </summary>
    public List<AttributeData> GetAttributelistType(ref List<AttributeData> lst, int type)
    {
        Dictionary<int, AttributeData> _dic = null;

        // Unlike GetAttributeList, non-players read from unitStatus here, so monsters can be
        // filtered too.
        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                _dic = baseStatus.GetAttributeDic();
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                _dic = itemStatus.GetAttributeDic();
            }
        }
        else
        {
            _dic = unitStatus.GetAttributeDic();
        }

        if (_dic != null)
        {
            AttributeData _tmp = null;
            foreach (var val in _dic)
            {
                // Only entries whose Type equals the requested type are appended; the others are
                // skipped.
                if (val.Value.Type.Equals(type))
                {
                    _tmp = new AttributeData();
                    _tmp = val.Value;
                    lst.Add(_tmp);
                    _tmp = null;
                }
            }
        }

        return lst;
    }
    

    // 조건부 효과 값을 구해온다.
    public float GetConditionData(int id)
    {
        if (unitType == UnitDataType.PLAYER)
        {
            if (status_data_type == eStatusData_Type.WEB)
            {
                // Under WEB, conditional effects come from base and rune only.
                return baseStatus.GetConditionData(id) + runeStatus.GetConditionData(id);
            }
            else if (status_data_type == eStatusData_Type.TCP)
            {
                return itemStatus.GetConditionData(id) + runeStatus.GetConditionData(id) + etcStatus.GetConditionData(id);
            }
            else
            {
                // Any source other than WEB, including NONE, sums item, rune and etc just as TCP
                // does, so those three components must exist even then.
                return itemStatus.GetConditionData(id) + runeStatus.GetConditionData(id) + etcStatus.GetConditionData(id);
            }
        }
        else
        {
            return unitStatus.GetConditionData(id);
        }
    }

}
