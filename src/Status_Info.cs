/*
 * Models character stats and aggregates them from different sources. Status_Info is a plain stat
 * block that can be added to another block or scaled by an integer count. Status_Info_Player holds
 * the full player stat set and can deep-copy or reset it. The three Status_Player subclasses each
 * fill that set from one source: equipped items, a leader skill, or monster-book entries. Each
 * takes an id/value pair and passes it to the shared UpdateAbilityStatusData, which builds up the
 * `status` block held in the base class.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flat stat block. Only the eleven combat and resource stats plus the three dictionaries take part
/// in copying, addition and scaling; the resist, avoid, reflect, immune and add-rate properties are
/// carried by none of them.
/// </summary>
public class Status_Info
{
    public int id;
    public float minAttackDamage { get; set; }
    public float maxAttackDamage { get; set; }
    public float criticalChance { get; set; }
    public float minCriticalDamage { get; set; }
    public float maxCriticalDamage { get; set; }
    public float attackSpeed { get; set; }
    public float moveSpeed { get; set; }
    public float defencePoint { get; set; }
    public float healthPoint { get; set; }
    public float manaPoint { get; set; }
    public float staminaPoint { get; set; }
    /// <summary>
    /// Not copied by either operator, so a sum or scaled result always has 0 here.
    /// </summary>
    public float around_checktime { get; set; }

    public float resistRate_stun { get; set; }
    public float resistRate_slow { get; set; }
    public float resistRate_poison { get; set; }
    public float resistRate_bleed { get; set; }
    public float resistRate_freeze { get; set; }
    public float avoidRate { get; set; }
    public float reflectRate { get; set; }
    public float immuneRate { get; set; }
    public float attackDamage_addRate { get; set; }
    public float defencePoint_addRate { get; set; }
    public float attackSpeed_addRate { get; set; }
    public float moveSpeed_addRate { get; set; }

    /// <summary>
    /// Initialised per instance, but the copy constructor and both operators replace it with
    /// another instance's dictionary object.
    /// </summary>
    public Dictionary<int, DropOrbInfo> dic_orb = new Dictionary<int, DropOrbInfo>();

    public Dictionary<int, AttributeData> attributeData = new Dictionary<int, AttributeData>();
    public Dictionary<int, float> conditionData = new Dictionary<int, float>();


    public Status_Info()
    {
    }

    /// <summary>
    /// Copies the eleven core stats and around_checktime. id, the resist/avoid/reflect/immune rates
    /// and the add-rates keep their defaults of 0. The three dictionaries are assigned by
    /// reference, so the new object shares them with newStatus and entry changes show through both.
    /// </summary>
    public Status_Info(Status_Info newStatus)
    {
        minAttackDamage = newStatus.minAttackDamage;
        maxAttackDamage = newStatus.maxAttackDamage;
        criticalChance = newStatus.criticalChance;
        minCriticalDamage = newStatus.minCriticalDamage;
        maxCriticalDamage = newStatus.maxCriticalDamage;
        attackSpeed = newStatus.attackSpeed;
        moveSpeed = newStatus.moveSpeed;
        defencePoint = newStatus.defencePoint;
        healthPoint = newStatus.healthPoint;
        manaPoint = newStatus.manaPoint;
        staminaPoint = newStatus.staminaPoint;
        around_checktime = newStatus.around_checktime;
        // Reference assignment: this drops the dictionary created by the field initializer and
        // shares newStatus's instance.
        dic_orb = newStatus.dic_orb;
        attributeData = newStatus.attributeData;
        conditionData = newStatus.conditionData;
    }

    public void SetOrbData(List<int> orb)
    {

    }

    /// <summary>
    /// Adds the eleven core stats pairwise into a new instance. For example, minAttackDamage 10 + 5
    /// gives 15. The dictionaries are taken from s2 by reference. A null s1 returns s2 itself
    /// rather than a copy, so a running total can start from null. A null s2 with a non-null s1
    /// throws a NullReferenceException when its fields are read.
    /// </summary>
    public static Status_Info operator +(Status_Info s1, Status_Info s2)
    {
        // This null check is what lets `total = total + part` start with total = null; the first
        // addition then hands back the part object itself.
        if (s1 == null)
            return s2;
        else
            return new Status_Info()
            {
                minAttackDamage = s1.minAttackDamage + s2.minAttackDamage,
                maxAttackDamage = s1.maxAttackDamage + s2.maxAttackDamage,
                attackSpeed = s1.attackSpeed + s2.attackSpeed,
                moveSpeed = s1.moveSpeed + s2.moveSpeed,
                criticalChance = s1.criticalChance + s2.criticalChance,
                minCriticalDamage = s1.minCriticalDamage + s2.minCriticalDamage,
                maxCriticalDamage = s1.maxCriticalDamage + s2.maxCriticalDamage,
                defencePoint = s1.defencePoint + s2.defencePoint,
                healthPoint = s1.healthPoint + s2.healthPoint,
                manaPoint = s1.manaPoint + s2.manaPoint,
                staminaPoint = s1.staminaPoint + s2.staminaPoint,
                dic_orb = s2.dic_orb,
                attributeData = s2.attributeData,
                conditionData = s2.conditionData
            };
    }
    /// <summary>
    /// Multiplies each of the eleven core stats by count. For example, minAttackDamage 4 * 3 gives
    /// 12; count 0 zeroes them and a negative count flips their signs. The dictionaries are shared
    /// from s1, not scaled. A null s1 gives null.
    /// </summary>
    public static Status_Info operator *(Status_Info s1, int count)
    {
        if (s1 == null)
            return null;
        else
            return new Status_Info()
            {
                minAttackDamage = s1.minAttackDamage * count,
                maxAttackDamage = s1.maxAttackDamage * count,
                criticalChance = s1.criticalChance * count,
                minCriticalDamage = s1.minCriticalDamage * count,
                maxCriticalDamage = s1.maxCriticalDamage * count,
                attackSpeed = s1.attackSpeed * count,
                moveSpeed = s1.moveSpeed * count,
                defencePoint = s1.defencePoint * count,
                healthPoint = s1.healthPoint * count,
                manaPoint = s1.manaPoint * count,
                staminaPoint = s1.staminaPoint * count,
                dic_orb = s1.dic_orb,
                attributeData = s1.attributeData,
                conditionData = s1.conditionData
            };
    }
}

/// <summary>
/// Full player stat set. ClearData and ClearOptionData reset it, and the copy constructor gives an
/// independent copy whose dictionaries are new objects.
/// </summary>
public class Status_Info_Player
{
    // 능력치
    public float strength { get; set; }         // 근력 공격력
    public float dexterity { get; set; }        // 민첩성 방어력 공격속도
    public float intelligence { get; set; }     // 지식 치명타
    public float vital { get; set; }            // 생명력 체력 회복

    // 계산 데이터
    public float attackDamage { get; set; }                 //  평타 데미지			             1 평타 데미지 증가							        RewardType_A_AttackDamage	
    public float minAttackDamage { get; set; }              //  최소 공격력
    public float maxAttackDamage { get; set; }              //  최대 공격력
    public float attackDamage_addRate { get; set; }         //  공격력 증가(% 비율)값          보유 효과 사용시 적용
    public float defencePoint_addRate { get; set; }         //  방어력				             2 방어력 증가 							        RewardType_A_Deffence
    public float healthPoint_addRate { get; set; }          //  체력					             2 체력 증가 							        RewardType_S_Health
    public float criticalDamage_addRate { get; set; }       //  치명타 피해량 증가             3 치명타 데미지 증가(20%)				    RewardType_S_CriticalKnockbackProbability
    public float minCriticalDamage { get; set; }            //  최소 치명타 피해량
    public float maxCriticalDamage { get; set; }            //  최대 치명타 피해량
    public float defencePoint { get; set; }                 //  방어라
    public float healthPoint { get; set; }                  //  체력
    public float criticalChance { get; set; }               //  치명타 확률	
    public float attackSpeed { get; set; }                  //  공격속도
    public float moveSpeed { get; set; }                    //  이동속도
    public float avoidRate { get; set; }                    //  빗맞음 확률(%)
    public float immuneRate { get; set; }                   //  무시 확률(%)
    public float hpRegen_value { get; set; }                //  체력 회복(초)
    public float hpRegen_rate { get; set; }                 //  체력 회복 비율(초)
    public float hpRegen_delayTime { get; set; }            //  체력 회복 딜레이 시간(초)
    public float reflectDamage_damage { get; set; }         //  반사 데미지
    public float reflectDamage_rate { get; set; }           //  반사 데미지 비율
    public float stealHP_amount { get; set; }               //  흡혈률
    public float stealHP_rate { get; set; }                 //  흡혈률(HP비율)
    public float resistRate_all { get; set; }               //  이상상태 저항력 전체
    public float resistRate_stun { get; set; }              //  이상상태 저항력 기절
    public float resistRate_freeze { get; set; }            //  이상상태 저항력 빙결
    public float resistRate_poison { get; set; }            //  이상상태 저항력 중독
    public float resistRate_bleeding { get; set; }          //  이상상태 저항력 출혈
    public float resistRate_slow { get; set; }              //  이상상태 지연
    public float normalAttack_addDamage { get; set; }       //  일반공격 추가 데미지	            4 일반 공격 데미지 이의 					    RewardType_S_AndTypeAAttack
    public float skillAttack_addDamage { get; set; }        //  스킬 공격 추가 데미지	            4 스킬 데미지 증가					        RewardType_S_SkillAttackIncreaseRate
    public float boss_addDamage { get; set; }               //  보스 공격 데미지 추가
    public float boss_reduceHitDamage { get; set; }         //  보스 공격 피해량 감소
    public float commonMonster_addDamage { get; set; }      //  일반몬스터 공격 데미지 추가
    public float comonMonster_reduceHitDamage { get; set; } //  일반몬스터 공격 피해량 감소
    public float decreaseCooltime_amount { get; set; }      //  쿨타임 감소량(초)
    public float base_decreaseCooltime_rate { get; set; }   //  기본 스킬 재사용 시간 감소(%)	    3 스킬 사용 후 재사용시간 감소(20%)		    RewardType_S_SkillCoolTime			
    public float attack_decreaseCooltime_rate { get; set; } //  평타 적중당 스킬 재사용 시간 감소  3 일반 공격 스킬 적으면 감소			    RewardType_S_CoolTimeOfSkillFromNormalAttack
    public float getItem_increaseRate { get; set; }         //  아이템 획득 확률 증가
    public float getExp_increaseRate { get; set; }          //  경험치 획득 확률 증가
    public float getGold_increaseRate { get; set; }         //  골드 획득 확률 증가
    public float attack_chance_stun { get; set; }           //  공격시 이상상태 발생 확률 기절
    public float attack_chance_freeze { get; set; }         //  공격시 이상상태 발생 확률 빙결
    public float attack_chance_poison { get; set; }         //  공격시 이상상태 발생 확률 중독
    public float attack_chance_bleeding { get; set; }       //  공격시 이상상태 발생 확률 출혈
    public float attack_chance_slow { get; set; }           //  공격시 이상상태 발생 확률 지연
    public float soul_up { get; set; }                      //  영혼구슬획득양 증가
    public float pk_attack { get; set; }                    //  PK결투시 공격력 상승(%)
    public float pk_defence { get; set; }                   //  PK결투시 방어력 상승(%)
    public float buff_result_itemDrop { get; set; }         //  버프 최종 결과 아이템 획득률
    public float buff_result_bead { get; set; }             //  버프 최종 결과 구슬 획득률
    public float buff_result_collect { get; set; }          //  버프 최종 결과 재료아이템 획득률
    public float buff_guild_exp_gold { get; set; }          //  버프 길드 경험치 획득률|골드획득률

    /// <summary>
    /// No initializer: after the parameterless constructor this is null until ClearOptionData or
    /// the copy constructor assigns it.
    /// </summary>
    public Dictionary<int, AttributeData> attributeData { get; set; } // 속성타입별 값
    public Dictionary<int, float> conditionData { get; set; } // 제종조건타입별 값

    public Status_Info_Player() { }

    /// <summary>
    /// Copies the scalar stats field by field. It then rebuilds both dictionaries, so later edits
    /// to either object do not reach the other. A null source leaves every value at its default,
    /// including null dictionaries.
    /// </summary>
    public Status_Info_Player(Status_Info_Player _data)
    {
        if (_data == null)
            return;
        strength = _data.strength;
        dexterity = _data.dexterity;
        intelligence = _data.intelligence;
        vital = _data.vital;
        attackDamage = _data.attackDamage;
        minAttackDamage = _data.minAttackDamage;
        maxAttackDamage = _data.maxAttackDamage;
        minCriticalDamage = _data.minCriticalDamage;
        maxCriticalDamage = _data.maxCriticalDamage;
        defencePoint = _data.defencePoint;
        healthPoint = _data.healthPoint;
        criticalChance = _data.criticalChance;
        attackSpeed = _data.attackSpeed;
        moveSpeed = _data.moveSpeed;
        avoidRate = _data.avoidRate;
        immuneRate = _data.immuneRate;
        hpRegen_value = _data.hpRegen_value;
        hpRegen_rate = _data.hpRegen_rate;
        hpRegen_delayTime = _data.hpRegen_delayTime;
        reflectDamage_damage = _data.reflectDamage_damage;
        reflectDamage_rate = _data.reflectDamage_rate;
        stealHP_amount = _data.stealHP_amount;
        stealHP_rate = _data.stealHP_rate;
        resistRate_all = _data.resistRate_all;
        resistRate_stun = _data.resistRate_stun;
        resistRate_freeze = _data.resistRate_freeze;
        resistRate_poison = _data.resistRate_poison;
        resistRate_bleeding = _data.resistRate_bleeding;
        resistRate_slow = _data.resistRate_slow;
        normalAttack_addDamage = _data.normalAttack_addDamage;
        skillAttack_addDamage = _data.skillAttack_addDamage;
        boss_addDamage = _data.boss_addDamage;
        boss_reduceHitDamage = _data.boss_reduceHitDamage;
        commonMonster_addDamage = _data.commonMonster_addDamage;
        comonMonster_reduceHitDamage = _data.comonMonster_reduceHitDamage;
        decreaseCooltime_amount = _data.decreaseCooltime_amount;
        base_decreaseCooltime_rate = _data.base_decreaseCooltime_rate;
        attack_decreaseCooltime_rate = _data.attack_decreaseCooltime_rate;
        getItem_increaseRate = _data.getItem_increaseRate;
        getExp_increaseRate = _data.getExp_increaseRate;
        getGold_increaseRate = _data.getGold_increaseRate;
        attack_chance_stun = _data.attack_chance_stun;
        attack_chance_freeze = _data.attack_chance_freeze;
        attack_chance_poison = _data.attack_chance_poison;
        attack_chance_bleeding = _data.attack_chance_bleeding;
        attack_chance_slow = _data.attack_chance_slow;
        attackDamage_addRate = _data.attackDamage_addRate;
        defencePoint_addRate = _data.defencePoint_addRate;
        healthPoint_addRate = _data.healthPoint_addRate;
        criticalDamage_addRate = _data.criticalDamage_addRate;
        soul_up = _data.soul_up;
        pk_attack = _data.pk_attack;
        pk_defence = _data.pk_defence;
        buff_result_itemDrop = _data.buff_result_itemDrop;
        buff_result_bead = _data.buff_result_bead;
        buff_result_collect = _data.buff_result_collect;
        buff_guild_exp_gold = _data.buff_guild_exp_gold;

        // Each AttributeData is copied with its own copy constructor rather than shared, so the
        // two stat sets hold separate entry objects.
        attributeData = new Dictionary<int, AttributeData>();
        if (_data.attributeData != null)
        {
            foreach (var item in _data.attributeData)
            {
                attributeData.Add(item.Key, new AttributeData(item.Value));
            }
        }

        // Float values are copied directly; a fresh dictionary keeps later Add/Remove calls on one
        // side from touching the other.
        conditionData = new Dictionary<int, float>();
        if (_data.conditionData != null)
        {
            foreach (var item in _data.conditionData)
            {
                conditionData.Add(item.Key, item.Value);
            }
        }
    }

    /// <summary>
    /// Resets the four base attributes and then all derived values, so after this call the object
    /// matches a ClearOptionData reset with zeroed base stats.
    /// </summary>
    public void ClearData()
    {
        strength = 0;
        dexterity = 0;
        intelligence = 0;
        vital = 0;
        ClearOptionData();
    }

    /// <summary>
    /// Zeroes the derived stats and gives both dictionaries new empty instances. Anyone still
    /// holding the old dictionaries keeps their old contents.
    /// </summary>
    public void ClearOptionData()
    {
        attackDamage = 0;
        minAttackDamage = 0;
        maxAttackDamage = 0;
        minCriticalDamage = 0;
        maxCriticalDamage = 0;
        defencePoint = 0;
        healthPoint = 0;
        criticalChance = 0;
        attackSpeed = 0;
        moveSpeed = 0;
        avoidRate = 0;
        immuneRate = 0;
        hpRegen_value = 0;
        hpRegen_rate = 0;
        hpRegen_delayTime = 0;
        reflectDamage_damage = 0;
        reflectDamage_rate = 0;
        stealHP_amount = 0;
        stealHP_rate = 0;
        resistRate_all = 0;
        resistRate_stun = 0;
        resistRate_freeze = 0;
        resistRate_poison = 0;
        resistRate_bleeding = 0;
        resistRate_slow = 0;
        normalAttack_addDamage = 0;
        skillAttack_addDamage = 0;
        boss_addDamage = 0;
        boss_reduceHitDamage = 0;
        commonMonster_addDamage = 0;
        comonMonster_reduceHitDamage = 0;
        decreaseCooltime_amount = 0;
        base_decreaseCooltime_rate = 0;
        attack_decreaseCooltime_rate = 0;
        getItem_increaseRate = 0;
        getExp_increaseRate = 0;
        getGold_increaseRate = 0;
        attack_chance_stun = 0;
        // The reset value for the freeze, poison, bleeding and slow chances is 1f, while the stun
        // chance resets to 0. Code that reads these after a clear sees 1 for the four.
        attack_chance_freeze = 1f;
        attack_chance_poison = 1f;
        attack_chance_bleeding = 1f;
        attack_chance_slow = 1f;
        attackDamage_addRate = 0;
        defencePoint_addRate = 0;
        healthPoint_addRate = 0;
        criticalDamage_addRate = 0;
        soul_up = 0;
        pk_attack = 0;
        pk_defence = 0;
        buff_result_itemDrop = 0;
        buff_result_bead = 0;
        buff_result_collect = 0;
        buff_guild_exp_gold = 0;

        // New instances rather than Clear(): a copy made earlier with the copy constructor owns
        // separate dictionaries and is not affected either way.
        attributeData = new Dictionary<int, AttributeData>();
        conditionData = new Dictionary<int, float>();
    }
}

/// <summary>
/// Builds the stat contribution of all equipped items on top of the Status_Player base.
/// </summary>
public class Status_Item : Status_Player
{
    public Status_Item() { }

    /// <summary>
    /// Copies the identity and level fields and deep-copies the stat set through the
    /// Status_Info_Player copy constructor. A null source leaves the object as the default
    /// constructor made it.
    /// </summary>
    public Status_Item(Status_Item _data)
    {
        if (_data == null)
            return;

        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        status = new Status_Info_Player(_data.status);
    }

    /// <summary>
    /// Runs the base activation first. It then takes levelLimite from the base-character table
    /// entry for _stat.ID and adds every item in _stat.Equip, in list order, through
    /// AddItemStatusData.
    /// </summary>
    public override void Activate(CharacterStatus _stat)
    {
        base.Activate(_stat);
        TableDataBaseCharacter table = TableManager.instance.tableBaseCharacter.GetData(_stat.ID);
        levelLimite = table.limiteLevel;

        if (_stat == null)
            return;

        for (int i = 0; i < _stat.Equip.Count; i++)
        {
            AddItemStatusData(_stat.Equip[i]);
        }
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
    }

    /// <summary>
    /// Adds one item's stats to the accumulated status; nothing is subtracted, so calling it twice
    /// for the same item counts the item twice. Order of sources: main ability, fixed abilities,
    /// random abilities, jewels, then attribute.
    /// </summary>
    public void AddItemStatusData(BaseEquipItem itemInfo)
    {
        // Weapons add straight to the attack range instead of going through the id table. For
        // example, MainAbility.Value 50 with Maxdamage 80 raises minAttackDamage by 50 and
        // maxAttackDamage by 80.
        if (itemInfo.EquipType == eItemEquipType.WEAPON)
        {
            status.minAttackDamage += itemInfo.MainAbility.Value;
            status.maxAttackDamage += itemInfo.Maxdamage;
        }
        else if (itemInfo.MainAbility.ID > 0)
        {
            UpdateAbilityStatusData(itemInfo.MainAbility.ID, itemInfo.MainAbility.Value);
        }

        // Fixed abilities are applied without an ID filter, unlike the random abilities below.
        for (int i = 0; i < itemInfo.Abilitys.Count; i++)
        {
            UpdateAbilityStatusData(itemInfo.Abilitys[i].ID, itemInfo.Abilitys[i].Value);
        }

        if (itemInfo.RandomAbility != null)
        {
            for (int i = 0; i < itemInfo.RandomAbility.Count; i++)
            {
                // Random-ability slots with ID <= 0 are skipped, so empty slots in the list add
                // nothing.
                if (itemInfo.RandomAbility[i].ID <= 0)
                    continue;

                UpdateAbilityStatusData(itemInfo.RandomAbility[i].ID, itemInfo.RandomAbility[i].Value);
            }
        }

        if (itemInfo.Jewels != null)
        {
            for (int i = 0; i < itemInfo.Jewels.Count; i++)
            {
                // The jewel's own ID is only a key: the stat type and amount come from the
                // upgrade-item table entry. Jewels with no table entry are skipped.
                TableDataUpgradeItem jewelItem = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.Jewels[i].ID);
                if (jewelItem == null)
                    continue;

                UpdateAbilityStatusData(jewelItem.option_type, jewelItem.option_value);
            }
        }

        if (itemInfo.Attribute != null)
        {
            UpdateAbilityStatusData(itemInfo.Attribute.ID, itemInfo.Attribute.Value);
        }
    }

    /// <summary>
    /// Forwards to the base unchanged. Default parameter values are fixed by the static type at the
    /// call site, so a call through a Status_Player reference uses the default declared there, not
    /// the 0.0001f here.
    /// </summary>
    public override void UpdateAbilityStatusData(int id, float value, float _rate = 0.0001f)
    {
        base.UpdateAbilityStatusData(id, value, _rate);
    }
}

/// <summary>
/// Builds the stat bonus from a leader character's leader skill on top of the Status_Player base.
/// </summary>
public class Status_Leader : Status_Player
{
    public Status_Leader()
    {
    }

    /// <summary>
    /// Same copy pattern as the other Status_Player subclasses: identity and level fields are
    /// copied, and the stat set is deep-copied.
    /// </summary>
    public Status_Leader(Status_Leader _data)
    {
        if (_data == null)
            return;

        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        status = new Status_Info_Player(_data.status);
    }

    /// <summary>
    /// A _leader_type of 0 means no leader: the status is cleared and levelLimite keeps whatever
    /// value it had. Any other value is treated as a base-character id. levelLimite still comes
    /// from _stat.ID, while the bonus comes from _leader_type.
    /// </summary>
    public override void Activate(CharacterStatus _stat, int _leader_type)
    {
        base.Activate(_stat);
        if (_leader_type != 0)
        {
            TableDataBaseCharacter table = TableManager.instance.tableBaseCharacter.GetData(_stat.ID);
            levelLimite = table.limiteLevel;
            AddLeaderOption(_leader_type);
        }
        else
        {
            ClearStatusData();
        }
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
    }

    /// <summary>
    /// Looks up the leader character, then that character's leader skill with second key 1, falling
    /// back to key 0. It applies the single status_id/status_value pair found. It does not clear
    /// first, so repeated calls stack the bonus.
    /// </summary>
    public void AddLeaderOption(int _leader_type)
    {
        TableDataBaseCharacter dataCharacter = TableManager.instance.tableBaseCharacter.GetData(_leader_type);
        // An unknown leader id returns silently; only a missing skill entry produces a warning.
        if (dataCharacter == null)
            return;
        // The key-1 entry is preferred; key 0 is used only when no key-1 entry exists.
        TableDataSkillLevelUp<int> dataSkill = TableManager.instance.tableSkillLevelUp.GetData(dataCharacter.leader_skill_id, 1);
        if (dataSkill == null)
        {
            dataSkill = TableManager.instance.tableSkillLevelUp.GetData(dataCharacter.leader_skill_id, 0);
            if (dataSkill == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("[Status_Leader : AddLeaderOption] Not Found Skill Data. ID {0}", dataCharacter.leader_skill_id));
                return;
            }
        }

        UpdateAbilityStatusData(dataSkill.status_id, dataSkill.status_value);
    }

    /// <summary>
    /// Pass-through to the base implementation; the same static-type rule applies to the default
    /// _rate when called through the base type.
    /// </summary>
    public override void UpdateAbilityStatusData(int id, float value, float _rate = 0.0001f)
    {
        base.UpdateAbilityStatusData(id, value, _rate);
    }

}

/// <summary>
/// Builds the stat bonus from the character's monster-book entries on top of the Status_Player
/// base.
/// </summary>
public class Status_MonsterBook : Status_Player
{
    public Status_MonsterBook() { }

    /// <summary>
    /// Copies the identity and level fields and deep-copies the stat set, like the other
    /// Status_Player subclasses; null input leaves defaults.
    /// </summary>
    public Status_MonsterBook(Status_MonsterBook _data)
    {
        if (_data == null)
            return;

        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        status = new Status_Info_Player(_data.status);
    }

    /// <summary>
    /// After the base activation, levelLimite is taken from the base-character table for _stat.ID.
    /// Each monster-book stat is then added through InitState.
    /// </summary>
    public override void Activate(CharacterStatus _stat)
    {
        base.Activate(_stat);
        TableDataBaseCharacter table = TableManager.instance.tableBaseCharacter.GetData(_stat.ID);
        levelLimite = table.limiteLevel;

        if (_stat == null)
            return;

        InitState(_stat);
    }

    public override void UpdateAbilityStatusData(int id, float value, float _rate = 0.0001f)
    {
        base.UpdateAbilityStatusData(id, value, _rate);
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
    }

    /// <summary>
    /// Applies every MonsterBookStats entry in list order. Entries are not filtered by ID here, so
    /// any ID check is left to UpdateAbilityStatusData. Entries with the same ID each add their
    /// value.
    /// </summary>
    private void InitState(CharacterStatus _stat)
    {
        for (int i = 0; i < _stat.MonsterBookStats.Count; i++)
        {
            UpdateAbilityStatusData(_stat.MonsterBookStats[i].ID, _stat.MonsterBookStats[i].Value);
        }
    }
}
