/*
 * Keeps one character's ID, level, level cap and a Status_Info_Player record of summed stat
 * values, and turns numeric status ids into changes on that record. The Activate overloads make
 * sure status exists, usually zero it, and then feed each id and value through
 * UpdateAbilityStatusData. That method looks the id up in the status-id table and scales rate-type
 * values. It then adds the result to the matching field, or hands attribute and condition ids to
 * AttributeSetting and ConditionSetting. SetAbilityStatusData assigns instead of adding. The
 * getters, GetStatus_ID and the attribute and condition lookups read the record back, so status
 * must exist before any of them runs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 플레이어의 프로필 정보 클래스
/// </summary>
public class Status_Player
{
    /// <summary>
    /// Leaves status null, so one of the Activate overloads has to run before any update or getter
    /// is called on an instance built this way.
    /// </summary>
    public Status_Player()
    {

    }
    /// <summary>
    /// The source must not be null, because its fields are read with no check. The subclass copy
    /// constructors return early on null instead.
    /// </summary>
    public Status_Player(Status_Player _data)
    {
        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        // Builds a new Status_Info_Player from the source's record rather than keeping a reference
        // to the same instance.
        status = new Status_Info_Player(_data.status);
    }

    public int ID { get; set; }         //캐릭터 ID
    public int level { get; set; }      //캐릭터 (캐릭터들의) 레벨
    public int levelLimite { get; set; } //캐릭터 최대 레벨

    /// <summary>
    /// Null until an Activate overload or the copy constructor assigns it. UpdateAbilityStatusData,
    /// SetAbilityStatusData and every getter read it without a null check.
    /// </summary>
    public Status_Info_Player status { get; set; }  //캐릭터의 스탯정보

    #region *Activate*

    /// <summary>
    /// 스테이터스 정보를 모두 제거하고 기본으로 설정해준다
    /// </summary>
    public virtual void Activate()
    {
        // Creates the record on first use so there is something to reset. Later calls reuse the
        // same instance and zero it through ClearData.
        if (status == null)
        {
            status = new Status_Info_Player();
        }

        if (status != null)
        {
            status.ClearData();
        }
    }

    /// <summary>
    /// Takes ID and level from the character status and starts from a zeroed record, so _stat must
    /// not be null. No stats are added here. Status_Rune and Status_Skill_Passive call this first
    /// and then add their own stats.
    /// </summary>
    public virtual void Activate(CharacterStatus _stat)
    {   
        ID = _stat.ID;
        level = _stat.Level;
        if (status == null)
        {
            status = new Status_Info_Player();
        }
        if (status != null)
        {
            status.ClearData();
        }
    }

    /// <summary>
    /// A call whose second argument is an int binds here rather than to Activate(int, float),
    /// because int to int is an exact match. To add a single stat with a whole-number value, pass a
    /// float such as 5f.
    /// </summary>
    public virtual void Activate(int _type, int _level)
    {
        ID = _type;
        level = _level;
        if (status == null)
        {
            status = new Status_Info_Player();
        }
        if (status != null)
        {
            status.ClearData();
        }
    }

    /// <summary>
    /// Unlike the other overloads this does not clear status. The value is added on top of whatever
    /// is already stored, scaled by 0.0001 only when the table marks the id as rate type.
    /// </summary>
    public virtual void Activate(int _stauts_id, float _value)
    {
        if (status == null)
        {
            status = new Status_Info_Player();
        }

        UpdateAbilityStatusData(_stauts_id, _value, 0.0001f);
    }

    /// <summary>
    /// Rebuilds the record from a status list: it zeroes first and then adds each entry. Because
    /// each entry is added, duplicate status_id entries sum. The list must not be null.
    /// </summary>
    public virtual void Activate(List<MMO.CSPACKET_STATUS_INFO> _data)
    {
        if (status == null)
        {
            status = new Status_Info_Player();
        }

        if (status != null)
        {
            status.ClearData();
        }

        // Example: two entries for the same non-rate id with values 10 and 5 leave that field at
        // 15. The rate check runs per entry, so one list can mix flat and rate-type stats.
        for(int i = 0; i < _data.Count; ++i)
        {
            UpdateAbilityStatusData(_data[i].status_id, _data[i].value, 0.0001f);
        }
    }

    /// <summary>
    /// Same as the list overload, but takes a dictionary keyed by status id, so each id is applied
    /// once. It also sets ID and level, and _data must not be null.
    /// </summary>
    public virtual void Activate(int _type, int _level, Dictionary<int, float> _data)
    {

        ID = _type;
        level = _level;
        if (status == null)
        {
            status = new Status_Info_Player();
        }

        if (status != null)
        {
            status.ClearData();
        }

        foreach(var temp in _data)
        {
            UpdateAbilityStatusData((int)temp.Key, temp.Value, 0.0001f);
        }
    }

    /// <summary>
    /// 캐릭터 스탯 정보에 리더 타입의 스탯을 추가
    /// </summary>
    /// <param name="_stat"></param>
    /// <param name="_leader_type"> 리더 타입의 스탯을 추가한다. </param>
    public virtual void Activate(CharacterStatus _stat, int _leader_type)
    {
        
    }

    /// <summary>
    /// 스테이터스 정보를 초기화 하는 함수.
    /// </summary>
    public virtual void ClearStatusData()
        {
        // Resets ID, level and cap and zeroes the stats. Unlike Activate, it never creates status,
        // so a null record stays null.
        ID = 0;
        level = 0;
        levelLimite = 0;

        if (status != null)
        {
            status.ClearData();
        }
    }

    /// <summary>
    /// Id에 해당하는 Status를 설정해서 Status목록을 갱신하다.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="value"></param>
    /// <param name="_rate"></param>
    public virtual void UpdateAbilityStatusData(int id, float value, float _rate)
    {
        // The rate starts at 1, so non-rate ids are added unscaled. Only ids whose table type is
        // exactly "rate" use the caller's _rate.
        float rate = 1f;
        // An id with no row in the status-id table returns here without any change, even when a
        // case below would handle it.
        TableDataStatusID st = TableManager.instance.tableDataStatusID.GetData(id);
        if (st == null) return;
        // Example: value 500 on a rate-type id with _rate 0.0001 adds 0.05 to the field; on any
        // other type it adds 500.
        if (st.type == "rate")
        {
            rate = _rate;
        }

        // Ids without a case fall through with no effect. A negative value lowers the field, which
        // is how Status_Rune takes rune stats back out.
        switch (id)
        {
            case 101  : status.strength += value * rate; break;
            case 102  : status.dexterity += value * rate; break;
            case 103  : status.intelligence += value * rate; break;
            case 104  : status.vital += value * rate; break;
            case 201  : status.attackDamage += value * rate; break;
            case 202  : status.minAttackDamage += value * rate; break;
            case 203  : status.maxAttackDamage += value * rate; break;
            case 206  : status.healthPoint += value * rate; break;
            case 207  : status.defencePoint += value * rate; break;
            case 2020 : status.hpRegen_value += value * rate; break;
            // Id 2021 is the only source of hpRegen_delayTime, which GetHP_DelayTime returns.
            case 2021: status.hpRegen_delayTime += value * rate; break;
            
            case 2008 : status.hpRegen_rate += value * rate; break;

            case 301  : status.normalAttack_addDamage += value * rate; break;
            case 302  : status.skillAttack_addDamage += value * rate; break;

            case 317: status.commonMonster_addDamage += value * rate; break;
            case 318: status.comonMonster_reduceHitDamage += value * rate;break;
            case 319: status.boss_addDamage += value * rate; break;
            case 320: status.boss_reduceHitDamage += value * rate; break;


            case 2001 : status.attackDamage_addRate += value * rate; break;

            case 2004 : status.criticalDamage_addRate += value * rate; break;

            case 2005 : status.criticalChance += value * rate; break;

            case 2006 : status.healthPoint_addRate += value * rate; break;

            case 2007 : status.defencePoint_addRate += value * rate; break;

            case 2009 : status.minCriticalDamage += value * rate; break;
            case 2010 : status.maxCriticalDamage += value * rate; break;
            case 2011: status.base_decreaseCooltime_rate += value * rate; break;

            case 3003 : status.attackSpeed += value * rate; break;
            case 3004 : status.moveSpeed += value * rate;  break;

            case 3005  : status.resistRate_all += value * rate; break;
            case 3006 : status.resistRate_poison += value * rate; break;
            case 3007 : status.resistRate_bleeding += value * rate; break;
            case 3008 : status.resistRate_freeze += value * rate; break;
            case 3009 : status.resistRate_stun += value * rate; break;
            case 3010 : status.resistRate_slow += value * rate; break;

            case 3011 : status.stealHP_rate += value * rate; break;
            case 3012: status.attack_decreaseCooltime_rate += value * rate; break;

            case 3014 : status.immuneRate += value * rate; break;
            case 3015 : status.reflectDamage_rate += value * rate; break;
            case 3016 : status.avoidRate += value * rate; break;

            case 3021: status.getItem_increaseRate += value * rate; break;
            case 3022: status.getExp_increaseRate += value * rate; break;
            case 3023: status.getGold_increaseRate += value * rate; break;

            //PK 
            case 40001: status.pk_attack += value * rate; break;
            case 40002: status.pk_defence += value * rate; break;

            //덱 마스터 보상.
            case 60001: status.buff_result_itemDrop += value * rate; break;
            case 60003: status.buff_result_bead += value * rate; break;
            case 60004: status.buff_result_collect += value * rate; break;

            //길드보스 보상
            case 60007: status.buff_guild_exp_gold += value * rate; break;


            case 10012 : status.soul_up += value * rate; break;

            // Attribute ids are not kept in scalar fields. AttributeSetting stores them in
            // status.attributeData under the id minus 1000, and receives the raw value rather than
            // the rate-scaled one.
            case 4221: case 4222: case 4223: case 4224: case 4231: case 4232: case 4233: case 4234:
            case 3201: case 3202: case 3203: case 3211: case 3212: case 3213:
                AttributeSetting(id, value); break;
                
                

            // Condition ids are summed per id in status.conditionData, also without rate scaling.
            // That dictionary must already exist, because ConditionSetting does not check it.
            case 11000: case 11001: case 11003: case 11006: case 11008:
            case 11100: case 11101: case 11103: case 11106: case 11108:
            case 12000: case 12001: case 12003: case 12006: case 12008:
            case 12100: case 12101: case 12103: case 12106: case 12108:
            case 13001: case 13003: case 13006: case 13008:
            case 13101: case 13103: case 13106: case 13108:
            case 11014: case 11114: case 12014: case 12114: case 13014: case 13114:

                ConditionSetting(id, value); break;
        }
    }


    //추가 수치가 아님
    public virtual void SetAbilityStatusData(int id, float value,  float _rate)
    {
        
        // Uses the same lookup and scaling as UpdateAbilityStatusData, but assigns each field, so
        // earlier adds are discarded. For example, setting 300 on a non-rate id leaves exactly
        // 300.
        float rate = 1f;
        TableDataStatusID st = TableManager.instance.tableDataStatusID.GetData(id);
        if (st == null) return;
        if (st.type == "rate")
        {
            rate = _rate;
        }

        switch (id)
        {
            case 101: status.strength = value * rate; break;
            case 102: status.dexterity = value * rate; break;
            case 103: status.intelligence = value * rate; break;
            case 104: status.vital = value * rate; break;
            case 201: status.attackDamage = value * rate; break;
            case 202: status.minAttackDamage = value * rate; break;
            case 203: status.maxAttackDamage = value * rate; break;
            case 206: status.healthPoint = value * rate; break;
            case 207: status.defencePoint = value * rate; break;
            case 2020: status.hpRegen_value = value * rate; break;
            case 2008: status.hpRegen_rate = value * rate; break;

            case 301: status.normalAttack_addDamage = value * rate; break;
            case 302: status.skillAttack_addDamage = value * rate; break;

            case 317: status.commonMonster_addDamage = value * rate; break;
            case 318: status.comonMonster_reduceHitDamage = value * rate; break;
            case 319: status.boss_addDamage = value * rate; break;
            case 320: status.boss_reduceHitDamage = value * rate; break;


            case 2001: status.attackDamage_addRate = value * rate; break;

            case 2004: status.criticalDamage_addRate = value * rate; break;

            case 2005: status.criticalChance = value * rate; break;

            case 2006: status.healthPoint_addRate = value * rate; break;

            case 2007: status.defencePoint_addRate = value * rate; break;

            case 2009: status.minCriticalDamage = value * rate; break;
            case 2010: status.maxCriticalDamage = value * rate; break;

            case 2011: status.base_decreaseCooltime_rate = value * rate; break;

            case 3003: status.attackSpeed = value * rate; break;
            case 3004: status.moveSpeed = value * rate; break;

            case 3005: status.resistRate_all = value * rate; break;
            case 3006: status.resistRate_poison = value * rate; break;
            case 3007: status.resistRate_bleeding = value * rate; break;
            case 3008: status.resistRate_freeze = value * rate; break;
            case 3009: status.resistRate_stun = value * rate; break;
            case 3010: status.resistRate_slow = value * rate; break;

            case 3011: status.stealHP_rate = value * rate; break;
            case 3012: status.attack_decreaseCooltime_rate = value * rate; break;

            case 3014: status.immuneRate = value * rate; break;
            case 3015: status.reflectDamage_rate = value * rate; break;
            case 3016: status.avoidRate = value * rate; break;
            case 3021: status.getItem_increaseRate = value * rate; break;
            case 3022: status.getExp_increaseRate = value * rate; break;
            case 3023: status.getGold_increaseRate = value * rate; break;

            //PK 
            case 40001: status.pk_attack = value * rate; break;
            case 40002: status.pk_defence = value * rate; break;

            //덱 마스터 보상.
            case 60001: status.buff_result_itemDrop = value * rate; break;
            case 60003: status.buff_result_bead = value * rate; break;
            case 60004: status.buff_result_collect = value * rate; break;

            //길드보스 보상
            case 60007: status.buff_guild_exp_gold = value * rate; break;

            case 10012: status.soul_up = value * rate; break;

             case 4221: case 4222: case 4223: case 4224: case 4231: case 4232: case 4233: case 4234:
            case 3201: case 3202: case 3203: case 3211: case 3212: case 3213:
                // Dropping the existing entry first makes AttributeSetting start from value
                // instead of adding to the old point total. The key is id minus 1000 to match how
                // AttributeSetting stores it.
                if (status.attributeData != null) status.attributeData.Remove(id - 1000);
                AttributeSetting(id, value); break;

            case 11000: case 11001: case 11003: case 11006: case 11008:
            case 11100: case 11101: case 11103: case 11106: case 11108:
            case 12000: case 12001: case 12003: case 12006: case 12008:
            case 12100: case 12101: case 12103: case 12106: case 12108:
            case 13001: case 13003: case 13006: case 13008:
            case 13101: case 13103: case 13106: case 13108:
            case 11014: case 11114: case 12014: case 12114: case 13014: case 13114:

                // Removing the entry first turns ConditionSetting's accumulation into a plain
                // assignment of value. Here too conditionData must already exist.
                status.conditionData.Remove(id);
                ConditionSetting(id, value); break;
        }
    }


    public float GetStatus_ID(string _id)
    {
        float result = 0f;
        // The id arrives as text and is parsed with Convert.ToInt32, so a non-numeric string
        // throws FormatException and a null string parses as 0. Ids without a case, including 0,
        // return 0, so a result of 0 does not tell an unknown id from a zero stat.
        switch (Convert.ToInt32(_id))
        {
            case 101: result = GetStrength(); break;
            case 102: result = GetDexterity(); break;
            case 103: result = GetIntelligence(); break;
            case 104: result = GetVital(); break;
            case 201: result = GetAttackDamage(); break;
            case 202: result = GetMinAttackDamage(); break;
            case 203: result = GetMaxAttackDamage(); break;
            case 206: result = GetHealthPoint(); break;
            case 207: result = GetDefencePoint(); break;
            case 2008: result = GetHP_RegenPercent(); break;
            case 301: result = GetAddNormalDamage(); break;
            case 302: result = GetAddSkillDamage(); break;
            case 317: result = GetCommonMonster_AddDamage(); break;
            case 318: result = GetCommonMonster_reduceHitDamage(); break;
            case 319: result = GetBossMonster_AddDamage(); break;
            case 320: result = GetBossMonster_reduceHitDamage(); break;
            case 2005: result = GetCriticalChance(); break;
            case 2009: result = GetMinCriticalDamage(); break;
            case 2010: result = GetMaxCriticalDamage(); break;
            // Reads the field directly; GetBase_DecreaseCooltiem_Percent returns the same value.
            case 2011: result = status.base_decreaseCooltime_rate; break;
            
            case 3003: result = GetAttackSpeed(); break;
            case 3004: result = GetMoveSpeed(); break;
            
            case 3005: result = GetResist_All(); break;
            case 3006: result = GetResist_Poison(); break;
            case 3007: result = GetResist_Bleed(); break;
            case 3008: result = GetResist_Freeze(); break;
            case 3009: result = GetResist_Stun(); break;
            case 3010: result = GetResist_Slow(); break;

            case 3011: result = GetStealHP_Percent(); break;
            case 3012: result = GetAttack_DecreaseCooltiem_Percent(); break;


            case 3014: result = GetHit_ImmuneRate(); break;
            case 3015: result = GetHit_ReflectRate(); break;
            case 3016: result = GetHit_AvoidRate(); break;

            case 3021: result = GetItem_IncreaseRate(); break;
            case 3022: result = GetExp_IncreaseRate(); break;
            case 3023: result = GetGold_IncreaseRate(); break;

            case 40001: result = GetPK_Attack(); break;
            case 40002: result = GetPK_Defence(); break;

            case 60001: result = GetBUff_Result_ItemDrop(); break;
            case 60003: result = GetBUff_Result_Bead(); break;
            case 60004: result = GetBUff_Result_Collect(); break;
            case 60007: result = GetBUff_Guild_ExpGold(); break;

        }
        return result;
    }

    #endregion

    #region *Getter*
    /// <summary>
    /// Each getter in this region returns the current accumulated field with no further scaling.
    /// Rate-type stats therefore come back already multiplied by the rate used when they were
    /// added.
    /// </summary>
    public float GetStrength()
    {
        return status.strength;
    }

    public float GetDexterity()
    {
        return status.dexterity;
    }

    public float GetIntelligence()
    {
        return status.intelligence;
    }

    public float GetVital()
    {
        return status.vital;
    }
    //공격력
    public float GetAttackDamage()
    {
        return status.attackDamage;
    }
    //최소 공격력
    public float GetMinAttackDamage()
    {
        return status.minAttackDamage;
    }
    //최대 공격력
    public float GetMaxAttackDamage()
    {
        return status.maxAttackDamage;
    }
    //최소 크리티컬 수치
    public float GetMinCriticalDamage()
    {
        return status.minCriticalDamage;
    }
    //최대 크리티컬 수치
    public float GetMaxCriticalDamage()
    {
        return status.maxCriticalDamage;
    }
    //치명타 확률
    public float GetCriticalChance()
    {
        return status.criticalChance;
    }
    //방어력
    public float GetDefencePoint()
    {
        return status.defencePoint;
    }
    //체력
    public float GetHealthPoint()
    {
        return status.healthPoint;
    }
    //공격 속도
    public float GetAttackSpeed()
    {
        return status.attackSpeed;
    }

    /// <summary>
    /// Returns soul_up, the field that status id 10012 feeds.
    /// </summary>
    public float GetReturnSoul()
    {
        return status.soul_up;
    }

    //이동 속도
    public float GetMoveSpeed()
    {
        return status.moveSpeed;
    }
    //뎀지 백분율
    public float GetAddNormalDamage()
    {
        return status.normalAttack_addDamage;
    }
    //스킬 데미지 백분율
    public float GetAddSkillDamage()
    {
        return status.skillAttack_addDamage;
    }

    //스텟으로 나오는 체력 회복
    public float GetHP_RegenValue()
    {
        return status.hpRegen_value;
    }

    //스텟으로 나오는 백분율 체력 회복
    public float GetHP_RegenPercent()
    {
        return status.hpRegen_rate;
    }

    //스텟으로 나오는 체력회복 시간
    public float GetHP_DelayTime()
    {
        return status.hpRegen_delayTime;
    }

    //스텟으로 나오는 백분율 흡혈 수치
    public float GetStealHP_Percent()
    {
        return status.stealHP_rate;
    }

    //스텟으로 나오는 쿨타임 감소 백분율
    public float GetBase_DecreaseCooltiem_Percent()
    {
        return status.base_decreaseCooltime_rate;
    }

    //스텟으로 나오는 어택시 감소 쿨타임 백분율
    public float GetAttack_DecreaseCooltiem_Percent()
    {
        return status.attack_decreaseCooltime_rate;
    }

    //일반 몬스터의 공격력 수치
    public float GetCommonMonster_AddDamage()
    {
        return status.commonMonster_addDamage;
    }
    //일반 몬스터의 피격 데미지 감소 수치
    public float GetCommonMonster_reduceHitDamage()
    {
        return status.comonMonster_reduceHitDamage;
    }
    //보스 몬스터의 공격력 수치
    public float GetBossMonster_AddDamage()
    {
        return status.boss_addDamage;
    }
    //보스 몬스터의 피격 데미지 감소 수치
    public float GetBossMonster_reduceHitDamage()
    {
        return status.boss_reduceHitDamage;
    }

    //스텟으로 나오는 전체 저항 수치
    public float GetResist_All()
    {
        return status.resistRate_all;
    }
    //스텟으로 나오는 독 저항수치
    public float GetResist_Poison()
    {
        return status.resistRate_poison;
    }
    //스텟으로 나오는 출혈 저항수치
    public float GetResist_Bleed()
    {
        return status.resistRate_bleeding;
    }
    //스텟으로 나오는 빙결 저항수치
    public float GetResist_Freeze()
    {
        return status.resistRate_freeze;
    }
    //스텟으로 나오는 감속 저항수치
    public float GetResist_Slow()
    {
        return status.resistRate_slow;
    }
    //스텟으로 나오는 스턴 저항수치
    public float GetResist_Stun()
    {
        return status.resistRate_stun;
    }

    //스텟으로 나오는 면역 확률
    public float GetHit_ImmuneRate()
    {
        return status.immuneRate;
    }
    //스텟으로 나오는 회피 확률
    public float GetHit_AvoidRate()
    {
        return status.avoidRate;
    }
    //스텟으로 나오는 반사 확률
    public float GetHit_ReflectRate()
    {
        return status.reflectDamage_rate;
    }

    //스텟으로 나오는 아이탬 드랍 확률 증가 수치  //버프에 의해서 변경
    public float GetItem_IncreaseRate()
    {
        return status.getItem_increaseRate;
    }
    //스텟으로 나오는 골드 확득 증가 수치
    public float GetGold_IncreaseRate()
    {
        return status.getGold_increaseRate;
    }
    //스텟으로 나오는 경험치 확득 증가 수치
    public float GetExp_IncreaseRate()
    {
        return status.getExp_increaseRate;
    }

    //스텟으로 나오는 Attack 추가 수치 + 아이템장착 어드밴티지
    public float GetAttackDamage_AddRate()
    {
        return status.attackDamage_addRate;
    }
    //스텟으로 나오는 크리티컬 추가 수치
    public float GetCriticalDamage_AddRate()
    {
        return status.criticalDamage_addRate;
    }
    //스텟으로 나오는 디펜스 추가 수치
    public float GetDefense_AddRate()
    {
        return status.defencePoint_addRate;
    }
    //스텟으로 나오는 HP 추가 수치
    public float GetHP_AddRate()
    {
        return status.healthPoint_addRate;
    }


    /// <summary>
    /// Fed by status ids 40001 and 40002; 40001 feeds pk_attack and 40002 feeds pk_defence.
    /// </summary>
    public float GetPK_Attack()
    {
        return status.pk_attack;
    }
    public float GetPK_Defence()
    {
        return status.pk_defence;
    }

    //아이템 드랍
    public float GetBUff_Result_ItemDrop()
    {
        return status.buff_result_itemDrop;
    }

    public float GetBUff_Result_Bead()
    {
        return status.buff_result_bead;
    }

    public float GetBUff_Result_Collect()
    {
        return status.buff_result_collect;
    }

    public float GetBUff_Guild_ExpGold()
    {
        return status.buff_guild_exp_gold;
    }

    #endregion

    #region AttributeData
    /// <summary>
    /// The id here is the attribute key, which is a status id minus 1000; status id 4221, for
    /// example, is stored under 3221. Returns null when the dictionary does not exist or has no
    /// such key.
    /// </summary>
    public AttributeData GetAttributeValue(int id)
    {
        if (status.attributeData != null)
        {
            if(status.attributeData.ContainsKey(id))
            {
                return status.attributeData[id];
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the same dictionary instance that AttributeSetting and SetAbilityStatusData modify,
    /// so callers see later changes and their own edits alter this record. Returns null when status
    /// has no dictionary.
    /// </summary>
    public Dictionary<int, AttributeData> GetAttributeDic()
    {
        if (status.attributeData != null)
        {
            return status.attributeData;
        }
        else
        {
            return null;
        }
    }


    private void AttributeSetting(int id, float value)
    {
        // Attribute ids are ignored while status.attributeData is null, because this method never
        // creates the dictionary.
        if (status.attributeData !=null)
        {
            // Example: status id 3201 becomes key 2201, which serves as both the attribute-table
            // key and the dictionary key.
            int key = id - 1000;
            TableDataAttribute tb = null;
            tb = TableManager.instance.tableDataAttribute.GetData(key);

            if (tb == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("Status_Player - UpdateAbilityStatusData - tableDataAttribute is null - ID : {0} / Value : {1}", key, value));
                return;
            }

            AttributeData atrData = new AttributeData();

            // An existing entry is taken out, its Point is raised, and the same object is added
            // back after Rate and Grade are recomputed. Removing it first keeps the later
            // Dictionary.Add from throwing on a duplicate key.
            if (status.attributeData.ContainsKey(key))
            {
                atrData = status.attributeData[key];
                atrData.Point += value;
                status.attributeData.Remove(key);
            }
            else
            {
                // A new entry starts at value. A negative value is stored as is and falls below
                // every grade threshold.
                atrData.Point = value;
            }

            
            TableDataStatusID statusID = null;
            statusID = TableManager.instance.tableDataStatusID.GetData(id);
            if (statusID == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("Status_Player - UpdateAbilityStatusData - TableDataStatusID is null - ID : {0}", id));
                return;
            }

            atrData.ID = key;
            atrData.Type = tb.type;
            // The display name is the localized text of the status-id row, not of the attribute
            // row.
            atrData.StatusName = CommonMethod.GetLocalText(statusID.name_kor);
            // Rate comes from the highest grade threshold the truncated point total reaches, times
            // 0.0001. Example: Point 12.7 is checked as 12; with grade2_min 10 and grade3_min 20
            // the grade2_dmgrate applies, and a dmgrate of 500 gives 0.05.
            atrData.Rate = AttributeRate((int)atrData.Point, tb) * 0.0001f;
            atrData.AdvantageID = tb.advantage;
            atrData.WeaknessID = tb.weakness;
            atrData.Grade = AttributeGrade((int)atrData.Point,tb);
            status.attributeData.Add(key, atrData);                


        }
    }

    private float AttributeRate(int point, TableDataAttribute tb)
    {
        float rate = 0;

        // Thresholds are tested from grade 4 down, and the first minimum the point reaches wins; a
        // point below grade1_min gets rate 0. If a higher grade's minimum were lower than a lower
        // grade's, the higher grade would win.
        if (point >= tb.grade4_min)
        {
            rate = tb.grade4_dmgrate;
        }
        else if (point >= tb.grade3_min)
        {
            rate = tb.grade3_dmgrate;
        }
        else if (point >= tb.grade2_min)
        {
            rate = tb.grade2_dmgrate;
        }
        else if (point >= tb.grade1_min)
        {
            rate = tb.grade1_dmgrate;
        }
        else
        {
            rate = 0;
        }

        return rate;
    }

    private string AttributeGrade(int point, TableDataAttribute tb)
    {
        string grade = string.Empty;
        string ui = string.Empty;

        // Uses the same thresholds in the same order as AttributeRate, so the label and the rate
        // match for the same point and table row.
        if (point >= tb.grade4_min)
        {
            grade = tb.grade4_ui;
        }
        else if (point >= tb.grade3_min)
        {
            grade = tb.grade3_ui;
        }
        else if (point >= tb.grade2_min)
        {
            grade = tb.grade2_ui;
        }
        else if (point >= tb.grade1_min)
        {
            grade = tb.grade1_ui;
        }
        else
        {
            grade = "0";
        }

        // The string "0" means no grade, whether it was set below grade1_min or stored in the
        // table's ui column. It is shown as "-" instead of going through localization.
        if (grade.Equals("0"))
        {
            ui = "-";
        }
        else
        {
            ui = CommonMethod.GetLocalText(grade);
        }
            
        return ui;
    }


    #endregion AttributeData

    #region ConditionData
    /// <summary>
    /// Returns the summed value for a condition status id, or 0 when that id was never added.
    /// Requires conditionData to exist.
    /// </summary>
    public float GetConditionData(int id)
    {
        if (status.conditionData.ContainsKey(id))
        {
            return status.conditionData[id];
        }

        return 0;
    }

    private void ConditionSetting(int id, float value)
    {
        float point_val = 0f;

        // Remove then Add accumulates per id: an existing 5 plus a value of 3 is stored as 8. A
        // total of 0 is kept as an entry rather than removed.
        if(status.conditionData.ContainsKey(id))
        {
            point_val = status.conditionData[id];
            point_val += value;
            status.conditionData.Remove(id);
        }
        else
        {
            point_val = value;
        }
        
        status.conditionData.Add(id, point_val);
    }
    #endregion ConditionData
}
