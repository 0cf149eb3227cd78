/*
 * Builds a monster's combat status from its monster table row. Activate runs the base setup,
 * copies the row's damage, health, defence and rate fields, loads its orb entries, then hands the
 * same row to AttributeSetting and ConditionSetting. AttributeSetting adds one attribute entry for
 * each nonzero element, race-attack or race-defence value, using GetAttributeId and GetStatusName
 * for table lookups. ConditionSetting fills condition data with fixed integer keys.
 */
using System;
using UnityEngine;
using S2;

public class Status_Unit_Monster : Status
{
    #region 내부 클래스
    /// <summary>
    /// Its integer values are passed to GetAttributeId as the type argument: ADVANTAGE is 0 and
    /// WEAKNESS is 1.
    /// </summary>
    private enum ADVANTAGE_TYPE
    {
        ADVANTAGE,
        WEAKNESS
    }
    #endregion

    public Status_Unit_Monster() : base()
    {

    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public override void Activate(int id,int level)
    {
        base.Activate(id, level);
        // If no row exists for this id, the method returns here and the status keeps only what
        // base.Activate set.
        TableDataMonsterInfo mtb = TableManager.instance.tableMonsterInfo.GetData(id);
        if (mtb == null)    return;


        this.status.minAttackDamage = mtb.minAttackDamage;
        this.status.maxAttackDamage = mtb.maxAttackDamage;
        this.status.healthPoint = mtb.healthPoint;
        this.status.defencePoint = mtb.defencePoint;

        this.status.around_checktime = mtb.around_checktime;

        this.status.immuneRate = mtb.immuneRate;
        this.status.avoidRate = mtb.avoidRate;
        this.status.reflectRate = mtb.reflectRate;

        // Every orb entry from the row is added under its own id, so two entries sharing an id
        // would collide on Add.
        for (int i = 0; i < mtb.lst_orbInfo.Count; i++)
        {
            this.status.dic_orb.Add(mtb.lst_orbInfo[i].id, mtb.lst_orbInfo[i]);
        }

        // ID is replaced with the row's reference id after base.Activate has already run with the
        // original id.
        this.ID = mtb.reference_id;

        AttributeSetting(mtb);
        ConditionSetting(mtb);
    }

    /// <summary>
    /// Keys fall into three ranges that pair with the row's resist rate, resist time and resist
    /// damage fields. The keys are added with Add rather than assigned, so calling this again on
    /// the same status would repeat every key.
    /// </summary>
    private void ConditionSetting(TableDataMonsterInfo mtb)
    {
        this.status.conditionData.Add(11103, mtb.resistRate_poison);

        this.status.conditionData.Add(11106, mtb.resistRate_bleed);

        this.status.conditionData.Add(11108, mtb.resistRate_freeze);

        this.status.conditionData.Add(11100, mtb.resistRate_stun);

        this.status.conditionData.Add(11101, mtb.resistRate_slow);

        this.status.conditionData.Add(11114, mtb.resistRate_electric);


        this.status.conditionData.Add(12103, mtb.resistTime_poison);

        this.status.conditionData.Add(12106, mtb.resistTime_bleed);

        this.status.conditionData.Add(12108, mtb.resistTime_freeze);

        this.status.conditionData.Add(12100, mtb.resistTime_stun);

        this.status.conditionData.Add(12101, mtb.resistTime_slow);

        this.status.conditionData.Add(12114, mtb.resistTime_electric);


        this.status.conditionData.Add(13103, mtb.resistDmg_poison);

        this.status.conditionData.Add(13106, mtb.resistDmg_bleed);

        this.status.conditionData.Add(13108, mtb.resistDmg_freeze);

        this.status.conditionData.Add(13101, mtb.resistDmg_slow);

        this.status.conditionData.Add(13114, mtb.resistDmg_electric);
    }

    /// <summary>
    /// Each block runs only when its source value is nonzero, so a monster may end up with anywhere
    /// from zero to six attribute entries. The element and race-attack entries are keyed by the
    /// type id taken from the row. The four race-defence entries use fixed ids with Type 2.
    /// </summary>
    private void AttributeSetting(TableDataMonsterInfo mtb)
    {
        AttributeData ad = null;

        if (!mtb.element_type.Equals(0))
        {
            ad = new AttributeData();
            ad.ID = mtb.element_type;
            ad.StatusName = GetStatusName(mtb.element_type);
            ad.Type = 0;
            // Table values are in units of 1/10000, so an element_value of 2500 gives a Rate of
            // 0.25.
            ad.Rate = (float)mtb.element_value * 0.0001f;
            ad.AdvantageID = GetAttributeId(mtb.element_type, (int)ADVANTAGE_TYPE.ADVANTAGE);
            ad.WeaknessID = GetAttributeId(mtb.element_type, (int)ADVANTAGE_TYPE.WEAKNESS);
            ad.Grade = mtb.element_ui;

            this.status.attributeData.Add(mtb.element_type, ad);
        }

        if (!mtb.race_atk_type.Equals(0))
        {
            ad = new AttributeData();
            ad.ID = mtb.race_atk_type;
            ad.StatusName = GetStatusName(mtb.race_atk_type);
            ad.Type = 1;
            ad.Rate = (float)mtb.race_atk_value * 0.0001f;
            ad.AdvantageID = GetAttributeId(mtb.race_atk_type, (int)ADVANTAGE_TYPE.ADVANTAGE);
            ad.WeaknessID = GetAttributeId(mtb.race_atk_type, (int)ADVANTAGE_TYPE.WEAKNESS);
            ad.Grade = mtb.element_ui;

            this.status.attributeData.Add(mtb.race_atk_type, ad);
        }

        if (!mtb.human_def_value.Equals(0))
        {
            ad = new AttributeData();
            ad.ID = 3231;
            ad.StatusName = GetStatusName(3231);
            ad.Type = 2;
            ad.Rate = (float)mtb.human_def_value * 0.0001f;
            ad.AdvantageID = GetAttributeId(3231, (int)ADVANTAGE_TYPE.ADVANTAGE);
            ad.WeaknessID = GetAttributeId(3231, (int)ADVANTAGE_TYPE.WEAKNESS);
            ad.Grade = mtb.race_ui;

            this.status.attributeData.Add(3231, ad);
        }

        if (!mtb.dragon_def_value.Equals(0))
        {
            ad = new AttributeData();
            ad.ID = 3232;
            ad.StatusName = GetStatusName(3232);
            ad.Type = 2;
            ad.Rate = (float)mtb.dragon_def_value * 0.0001f;
            ad.AdvantageID = GetAttributeId(3232, (int)ADVANTAGE_TYPE.ADVANTAGE);
            ad.WeaknessID = GetAttributeId(3232, (int)ADVANTAGE_TYPE.WEAKNESS);
            ad.Grade = mtb.race_ui;

            this.status.attributeData.Add(3232, ad);
        }

        if (!mtb.demon_def_value.Equals(0))
        {
            ad = new AttributeData();
            ad.ID = 3233;
            ad.StatusName = GetStatusName(3233);
            ad.Type = 2;
            ad.Rate = (float)mtb.demon_def_value * 0.0001f;
            ad.AdvantageID = GetAttributeId(3233, (int)ADVANTAGE_TYPE.ADVANTAGE);
            ad.WeaknessID = GetAttributeId(3233, (int)ADVANTAGE_TYPE.WEAKNESS);
            ad.Grade = mtb.race_ui;

            this.status.attributeData.Add(3233, ad);
        }

        if (!mtb.taoist_def_value.Equals(0))
        {
            ad = new AttributeData();
            ad.ID = 3234;
            ad.StatusName = GetStatusName(3234);
            ad.Type = 2;
            ad.Rate = (float)mtb.taoist_def_value * 0.0001f;
            ad.AdvantageID = GetAttributeId(3234, (int)ADVANTAGE_TYPE.ADVANTAGE);
            ad.WeaknessID = GetAttributeId(3234, (int)ADVANTAGE_TYPE.WEAKNESS);
            ad.Grade = mtb.race_ui;

            this.status.attributeData.Add(3234, ad);
        }
    }

    /// <summary>
    /// The grade chooses one of four damage-rate columns, each scaled by 0.0001. For example, grade
    /// 2 with grade2_dmgrate 1500 gives 0.15. Any grade outside 1 to 4 returns 0.
    /// </summary>
    private float GetAttributeRate(int id, int grade)
    {
        float result = 0f;

        TableDataAttribute tbAttr = null;
        tbAttr = TableManager.instance.tableDataAttribute.GetData(id);

        if (grade.Equals(1))
        {
            result = tbAttr.grade1_dmgrate * 0.0001f;
        }
        else if (grade.Equals(2))
        {
            result = tbAttr.grade2_dmgrate * 0.0001f;
        }
        else if (grade.Equals(3))
        {
            result = tbAttr.grade3_dmgrate * 0.0001f;
        }
        else if (grade.Equals(4))
        {
            result = tbAttr.grade4_dmgrate * 0.0001f;
        }

        return result;
    }

    /// <summary>
    /// Returns the attribute row's advantage id when type is 0 and its weakness id for any other
    /// type. If the row is missing, it logs the lookup and returns 0.
    /// </summary>
    private int GetAttributeId(int id, int type)
    {
        int result = 0;

        TableDataAttribute tbAttr = null;
        tbAttr = TableManager.instance.tableDataAttribute.GetData(id);

        if (tbAttr == null)
        {
            LogMgr.Log(LogEnum.Default, "Status_Player - GetAttributeId - TableDataAttribute is null {0}", id);
            return 0;
        }

        if (type.Equals((int)ADVANTAGE_TYPE.ADVANTAGE))
        {
            result = tbAttr.advantage;
        }
        else
        {
            result = tbAttr.weakness;
        }

        return result;        
    }

    /// <summary>
    /// Looks up the status row and turns its name_kor key into localized text. If the row is
    /// missing, it logs the lookup and returns an empty string.
    /// </summary>
    private string GetStatusName(int id)
    {
        string statusName = string.Empty;

        TableDataStatusID tbStatusID = null;
        tbStatusID = TableManager.instance.tableDataStatusID.GetData(id);

        if (tbStatusID == null)
        {
            LogMgr.Log(LogEnum.Default, "Status_Player - UpdateAbilityStatusData - TableDataStatusID is null {0}", id);
            return string.Empty;
        }

        statusName = CommonMethod.GetLocalText(tbStatusID.name_kor);

        return statusName;
    }
}
