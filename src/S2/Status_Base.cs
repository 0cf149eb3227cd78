/*
 * Holds two stat blocks. S2.Status wraps a Status_Info and exposes its fields through getters,
 * setters and a random orb-drop roll. Status_Base builds a player's stats on Status_Player:
 * Activate takes strength, dexterity, intelligence and vital totals from a server packet under ids
 * 101 to 104. Either CalculateBodyStat overload spreads those stats over table targets, adds
 * attack from them and raises max attack and max critical damage. Ability values go through
 * UpdateAbilityStatusData with a 0.0001 rate, while attack and critical damage are written to
 * status directly.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;

namespace S2
{
    public class Status
    {
        public Status()
        {

        }
        /// <summary>
        /// A null source leaves the defaults. The copy gets its own Status_Info built from the
        /// source's, so assigning a field on one object's status leaves the other's unchanged.
        /// </summary>
        public Status(Status _data)
        {
            if (_data == null)
                return;

            ID = _data.ID;
            level = _data.level;
            levelLimite = _data.levelLimite;
            status = new Status_Info(_data.status);
        }
        public int ID { get; set; }
        public int level { get; set; }
        public int levelLimite { get; set; }

        public Status_Info status { get; set; }

        /// <summary>
        /// These three read 0 while status is null. The getters below read status directly, so
        /// Activate or the copy constructor must have set it first.
        /// </summary>
        public float HP { get { return status != null ? status.healthPoint : 0; } }
        public float MP { get { return status != null ? status.manaPoint : 0; } }
        public float SP { get { return status != null ? status.staminaPoint : 0; } }

        /// <summary>
        /// Only overwrites ID and level. An existing status object keeps its values, and a new one
        /// is created only when none is set; the overload below behaves the same.
        /// </summary>
        public virtual void Activate(int _id, int _level)
        {
            ID = _id;
            level = _level;

            if (status == null)
            {
                status = new Status_Info();
            }
        }
        public virtual void Activate(int _id, int _level, UnitDataType type)
        {
            ID = _id;
            level = _level;

            if (status == null)
            {
                status = new Status_Info();
            }
        }

        // ±âº» °ø°Ý·Â
        public float GetBaseDamage()
        {
            // Each call rolls a new value between minAttackDamage and maxAttackDamage, so two
            // calls can differ.
            return Random.Range(status.minAttackDamage, status.maxAttackDamage);
        }

        // ¹æ¾î·Â
        public float GetDefencePoint()
        {
            return status.defencePoint;
        }

        /// <summary>
        /// The add-rate setters replace the stored rate rather than adding to it.
        /// </summary>
        public void SetAttackDamage_AddRate(float rate)
        {
            status.attackDamage_addRate = rate;
        }
        public float GetAttackDamage_AddRate()
        {
            return status.attackDamage_addRate;
        }

        public void SetDefense_AddRate(float rate)
        {
            status.defencePoint_addRate = rate;
        }
        public float GetDefense_AddRate()
        {
            return status.defencePoint_addRate;
        }

        public void SetAttackSpeed_AddRate(float rate)
        {
            status.attackSpeed_addRate = rate;
        }
        public float GetAttackSpeed_AddRate()
        {
            return status.attackSpeed_addRate;
        }

        public void SetMoveSpeed_AddRate(float rate) { status.moveSpeed_addRate = rate; }
        public float GetMoveSpeed_AddRate() { return status.moveSpeed_addRate; }

        // Ä¡¸íÅº µ¥¹ÌÁö
        public float GetCriticalDamage()
        {
            // Rolled anew on each call between the min and max critical damage.
            return Random.Range(status.minCriticalDamage, status.maxCriticalDamage);
        }

        // Ä¡¸íÅº È®À²
        public float GetCriticalChance()
        {
            return status.criticalChance;
        }

        // °ø°Ý¼Óµµ
        public float GetAttackSpeed()
        {
            return status.attackSpeed;
        }

        // ÀÌµ¿¼Óµµ
        public float GetMoveSpeed()
        {
            return status.moveSpeed;
        }

        // ´ëÀÀ½Ã°£
        public float GetAroundCheckTime()
        {
            return status.around_checktime;
        }

        // »óÅÂ ÀúÇ×
        public float GetResist_Poison()
        {
            // The resistance and hit-rate getters return the stored rates without scaling or
            // clamping.
            return status.resistRate_poison;
        }
        public float GetResist_Bleed()
        {
            return status.resistRate_bleed;
        }
        public float GetResist_Freeze()
        {
            return status.resistRate_freeze;
        }
        public float GetResist_Slow()
        {
            return status.resistRate_slow;
        }
        public float GetResist_Stun()
        {
            return status.resistRate_stun;
        }
        
        public float GetHit_ImmuneRate()
        {
            return status.immuneRate;
        }

        /// <summary> 
        /// È¸ÇÇ±â µî... ÀÌ°Å ¾²´Ù°¡ ³»¿ëÀÌ ¸¹¾À. 
        /// </summary>
        public float GetHit_AvoidRate()
        {
            return status.avoidRate;
        }

        public float GetHit_ReflectRate()
        {
            return status.reflectRate;
        }

        // OrbID, Chance
        public DropOrbInfo GetDropOrbInfo()
        {
            // Walks dic_orb in the dictionary's enumeration order and skips orbs whose chance is 0
            // or less. Each remaining orb rolls an integer from 0 to 10000 (the int Random.Range
            // excludes 10001) and wins when the roll is at most its chance. The first winner is
            // returned and later orbs are never rolled, so earlier entries take precedence; null
            // means no orb won. Example: chance 2500 wins on 2501 of 10001 outcomes, about 25%.
            int index = 0;
            DropOrbInfo orb = null;

            var e_dropOrb = status.dic_orb.GetEnumerator();
            while (e_dropOrb.MoveNext())
            {
                index++;

                if (e_dropOrb.Current.Value.chance <= 0) continue;

                float randNum = Random.Range(0, 10001);

                if (randNum <= e_dropOrb.Current.Value.chance)
                {
                    orb = e_dropOrb.Current.Value;
                    break;
                }
            }
            return orb;
        }

        /// <summary>
        /// ¼Ó¼º µ¥ÀÌÅÍ
        /// </summary>
        public Dictionary<int, AttributeData> GetAttributeDic()
        {
            // Returns the dictionary held by status itself, so changes the caller makes show up in
            // status; the result is null when unset.
            if (status.attributeData != null) 
                return status.attributeData;
            else 
                return null;
        }

        /// <summary>
        /// Á¶°Ç Ã³¸® °ü·Ã
        /// </summary>
        public float GetConditionData(int id)
        {
            // An id with no entry reads as 0, the same as a stored zero.
            if (status.conditionData.ContainsKey(id))
                return status.conditionData[id];
            return 0;
        }
    }
}

public class Status_Base : Status_Player
{
    /// <summary>
    /// Server-sent max attack and max critical corrections. Activate sets them and the copy
    /// constructor carries them over; the int CalculateBodyStat overload takes its corrections as
    /// arguments instead.
    /// </summary>
    private int correction_max_atk;
    private int correction_max_cri;
    #region override

    public Status_Base()
    {

    }

    public Status_Base(Status_Base _data)
    {
        if (_data == null)
            return;
        //memcpy·Î ¹Ù²Ù¸é ReferenceException ´ÃÀå
        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        status = new Status_Info_Player(_data.status);
        correction_max_atk = _data.correction_max_atk;
        correction_max_cri = _data.correction_max_cri;
    }

    public override void UpdateAbilityStatusData(int id, float value, float _rate)
    {
        base.UpdateAbilityStatusData(id, value, _rate);
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
    }

    #endregion

    /// <summary>
    /// Calls the base Activate first, then sets ID and level, which the later CalculateBodyStat
    /// lookups use. Each primary stat is the packet's base value plus the user-selected points at a
    /// fixed index (0 strength, 1 dexterity, 2 intelligence, 3 vital), so user_select_stat needs at
    /// least four entries. Example: strength 10 with 3 selected points sends 13 under id 101.
    /// </summary>
    public void Activate(int _type, int _level, CSPACKET_HERO_STATWINDOW_ALLINFO _data)
    {
        base.Activate();

        ID = _type;
        level = _level;

        int str = _data.strength + _data.user_select_stat[0];
        int dex = _data.dexterity + _data.user_select_stat[1];
        int intel = _data.intelligence + _data.user_select_stat[2];
        int vit = _data.vital + _data.user_select_stat[3];

        UpdateAbilityStatusData(101, str, 0.0001f);
        UpdateAbilityStatusData(102, dex, 0.0001f);
        UpdateAbilityStatusData(103, intel, 0.0001f);
        UpdateAbilityStatusData(104, vit, 0.0001f);

        correction_max_atk = _data.max_attack_damage;
        correction_max_cri = _data.max_critical_attack;
    }

    public void UpdateBaseStatusData(int _str, int _dex, int _int, int _vit)
    {
        // Unlike Activate, this resets status through ClearData before writing the four stats, and
        // it takes the totals directly instead of adding selected points.
        status.ClearData();

        UpdateAbilityStatusData(101, _str, 0.0001f);
        UpdateAbilityStatusData(102, _dex, 0.0001f);
        UpdateAbilityStatusData(103, _int, 0.0001f);
        UpdateAbilityStatusData(104, _vit, 0.0001f);
    }

    /// <summary>
    /// ¹Ù µð ½ºÅÈ °è»ê
    /// </summary>
    public void CalculateBodyStat(int unitID, int _str, int _dex, int _int, int _vit, int _curcorrection_max_dmg, int _curcorrection_max_cri)
    {
        // ClearOptionData runs before any stat is written. The loop bound comes from the strength
        // row alone, so the dexterity, intelligence and vital rows for unitID must have at least
        // as many targets. Each target receives target_value times the stat; for example,
        // target_value 50 and strength 20 give 1000.
        status.ClearOptionData();

        TableDataStatusPoint<int> tableStrType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 101);
        TableDataStatusPoint<int> tableDexType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 102);
        TableDataStatusPoint<int> tableIntType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 103);
        TableDataStatusPoint<int> tableVitType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 104);

        for (int i = 0; i < tableStrType.target_Id.Count; i++)
        {
            UpdateAbilityStatusData(tableStrType.target_Id[i], tableStrType.target_value[i] * _str, 0.0001f);
            UpdateAbilityStatusData(tableDexType.target_Id[i], tableDexType.target_value[i] * _dex, 0.0001f);
            UpdateAbilityStatusData(tableIntType.target_Id[i], tableIntType.target_value[i] * _int, 0.0001f);
            UpdateAbilityStatusData(tableVitType.target_Id[i], tableVitType.target_value[i] * _vit, 0.0001f);
        }

        // Each stat times its row's atk_value is summed, and that sum plus GetAttackDamage() is
        // added to minAttackDamage. maxAttackDamage then gains the new minimum plus the passed
        // correction, and maxCriticalDamage gains minCriticalDamage plus the correction times
        // 0.0001. Example: from min and max of 0, a sum of 120, GetAttackDamage 30 and a
        // correction of 40 give min 150 and max 190; a critical correction of 5000 adds 0.5.
        float atkByStr = _str * tableStrType.atk_value;
        float atkByDex = _dex * tableDexType.atk_value;
        float atkByInt = _int * tableIntType.atk_value;
        float atkByVit = _vit * tableVitType.atk_value;

        //°ø°Ý·Â Ãß°¡
        status.minAttackDamage += (atkByStr + atkByDex + atkByInt + atkByVit);
        //°ø°Ý·Â Ãß°¡µÇ´Â°Í Ãß°¡(ex °¢¼º¸¶´Ù ºÐÅðÁã´Â °ø°Ý·Â°ú ÀÌÁ¶ÀÌÁ¶
        status.minAttackDamage += GetAttackDamage();
        //max°ø°Ý·Â = Min°ø°Ý·Â(Max + ÆÄÆ®¸ðµå ÆÄÆ®)
        status.maxAttackDamage += status.minAttackDamage + _curcorrection_max_dmg;
        //Ä¡¸íÅ¸µ¥¹ÌÁö
        status.maxCriticalDamage += status.minCriticalDamage + _curcorrection_max_cri * 0.0001f;

        // The PvP attack and defence rates come from the row for unitID at the current level and
        // are sent as ids 40001 and 40002; without that row, neither is written.
        TableDataStatusInfo<int> tableStatusInfo = TableManager.instance.tableStatusInfo.GetData(unitID, level);
        if (tableStatusInfo != null)
        {
            //PVPµ¥¹ÌÁö ÁõÇÑ Æ÷ÀÎÆ®ÀÎµ¥ ·¹º§¿¡ ¿õÁ÷ÀÌ´Â Á¤Ã¥ÀÌ±º...
            UpdateAbilityStatusData(40001, tableStatusInfo.pvp_attack_rate, 0.0001f);
            UpdateAbilityStatusData(40002, tableStatusInfo.pvp_defence_rate, 0.0001f);
        }

        // Adds the character's default status value under its default status id when the
        // base-character row exists.
        TableDataBaseCharacter tableBaseChar = TableManager.instance.tableBaseCharacter.GetData(unitID);
        if (tableBaseChar != null)
        {
            UpdateAbilityStatusData(tableBaseChar.default_status_id, tableBaseChar.default_status_value, 0.0001f);
        }
    }

    /// <summary>
    /// Runs the same steps as the int overload, but with float stats. The max attack and max
    /// critical corrections come from the status-info row for unitID and level, not from arguments
    /// or the stored correction fields.
    /// </summary>
    public void CalculateBodyStat(int unitID, float baseStr, float baseDex, float baseInt, float baseVit)
    {
        status.ClearOptionData();

        TableDataStatusPoint<int> tableStrType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 101);
        TableDataStatusPoint<int> tableDexType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 102);
        TableDataStatusPoint<int> tableIntType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 103);
        TableDataStatusPoint<int> tableVitType = TableManager.instance.tableDataStatusPoint.GetData(unitID, 104);
        // A missing level row adds no max corrections below, as with the later lookup for the same row.
        TableDataStatusInfo<int> tableStatusInfo = TableManager.instance.tableStatusInfo.GetData(unitID, level);

        for (int i = 0; i < tableStrType.target_Id.Count; i++)
        {
            UpdateAbilityStatusData(tableStrType.target_Id[i], tableStrType.target_value[i] * baseStr, 0.0001f);
            UpdateAbilityStatusData(tableDexType.target_Id[i], tableDexType.target_value[i] * baseDex, 0.0001f);
            UpdateAbilityStatusData(tableIntType.target_Id[i], tableIntType.target_value[i] * baseInt, 0.0001f);
            UpdateAbilityStatusData(tableVitType.target_Id[i], tableVitType.target_value[i] * baseVit, 0.0001f);
        }

        float atkByStr = baseStr * tableStrType.atk_value;
        float atkByDex = baseDex * tableDexType.atk_value;
        float atkByInt = baseInt * tableIntType.atk_value;
        float atkByVit = baseVit * tableVitType.atk_value;

        //°ø°Ý·Â Ãß°¡
        status.minAttackDamage += (atkByStr + atkByDex + atkByInt + atkByVit);
        //°ø°Ý·Â Ãß°¡µÇ´Â°Í Ãß°¡(ex °¢¼º¸¶´Ù ºÐÅðÁã´Â °ø°Ý·Â°ú ÀÌÁ¶ÀÌÁ¶
        status.minAttackDamage += GetAttackDamage();
        //max°ø°Ý·Â = Min°ø°Ý·Â(Max + ÆÄÆ®¸ðµå ÆÄÆ®)
        status.maxAttackDamage += status.minAttackDamage + (tableStatusInfo != null ? tableStatusInfo.status.maxAttackDamage : 0);
        //Ä¡¸íÅ¸µ¥¹ÌÁö
        status.maxCriticalDamage += status.minCriticalDamage + (tableStatusInfo != null ? tableStatusInfo.status.maxCriticalDamage * 0.0001f : 0f);

        // Reads the same (unitID, level) row again for the PvP rates; a missing row skips both.
        TableDataStatusInfo<int> tableStatus = TableManager.instance.tableStatusInfo.GetData(unitID, level);
        if (tableStatus != null)
        {
            //PVPµ¥¹ÌÁö ÁõÇÑ Æ÷ÀÎÆ®ÀÎµ¥ ·¹º§¿¡ ¿õÁ÷ÀÌ´Â Á¤Ã¥ÀÌ±º...
            UpdateAbilityStatusData(40001, tableStatus.pvp_attack_rate, 0.0001f);
            UpdateAbilityStatusData(40002, tableStatus.pvp_defence_rate, 0.0001f);
        }
        TableDataBaseCharacter tableBaseChar = TableManager.instance.tableBaseCharacter.GetData(unitID);
        if (tableBaseChar != null)
            UpdateAbilityStatusData(tableBaseChar.default_status_id, tableBaseChar.default_status_value, 0.0001f);
    }
}
