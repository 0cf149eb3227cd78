using UnityEngine;
using MMO;
using System.Collections.Generic;


/// <summary>
/// Transformation stats; getters return 0 unless the form is flagged active.
/// </summary>
public class Status_DemonForm : Status_Player
{
    private float demonform_lifeTime { get; set; }
    private bool isActiveDemonForm;

    #region override

    /// <summary>
    /// »ý¼ºÀÚ
    /// </summary>
    public Status_DemonForm()
    {

    }

    public Status_DemonForm(Status_DemonForm _data)
    {
        if (_data == null)
            return;

        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        status = new Status_Info_Player(_data.status);

        isActiveDemonForm = _data.isActiveDemonForm;
        demonform_lifeTime = _data.demonform_lifeTime;
    }

    /// <summary>
    /// ÃÊ±âÈ­
    /// </summary>
    public override void Activate(CharacterStatus _stat)
    {
        base.Activate(_stat);

        //½ºÅ³ ÀåÂø Á¤º¸¼ö¸¸Å­ ·çÇÁ¸¦ µ½´Ù. 
        if(_stat.Skills != null)
        {
            for (int i = 0; i < _stat.Skills.Count; i++)
            {
                TableDataSkillInfo info = TableManager.instance.tableDataSkillInfo.GetData(_stat.Skills[i].ID);
                //½ºÅ³ Å×ÀÌºí Á¤º¸°¡ ¾øÀ¸¸é ³Ñ¾î°£´Ù. 
                if (info == null) continue;
                //½ºÅ³ Å¸ÀÔÀÌ Åõ½Å»óÅÂ ½ºÅ³ÀÌ ¾Æ´Ï¶ó¸é Ã³¸®¾ÈÇÔ
                if (info.type != "passive_transform") continue;

                //Åõ½ÅÃ¼ ½ºÅ³ÀÌ¶ó¸é ÀåÂøµÈ »óÅÂÀÇ ½ºÅ³½ºÅÈÀ» ³ôÇôÁØ´Ù. 
                AddDemonformStatusData(_stat.Skills[i]);
            }
        }


    }

    public override void Activate(List<CSPACKET_STATUS_INFO> _data)
    {
        if (status == null)
        {
            status = new Status_Info_Player();
        }
        ClearStatusData();

        for (int i = 0; i < _data.Count; i++)
        {
            UpdateAbilityStatusData(_data[i].status_id, _data[i].value, 0.0001f);
        }

        //±âº» ÀüÅõ·Â¿¡ ÇÑ¹ø¸¸ ±¸ÇØÁØ´Ù.
        if (_data.Count > 0 && !isActiveDemonForm)
        {
            // Sets the flag once on the first non-empty list; an empty list never turns it on.
            EnableAddStatus(true);
        }
    }

    /// <summary>
    /// »óÅÂ·¹º§ÇÚµé¸µ Æ¯È­ ( °ü·Ã ¼­¹Ö·Î ¸öÃ¢ Á¤º¸ ¿äÃ»)
    /// </summary>
    public override void UpdateAbilityStatusData(int id, float value, float _rate)
    {
        // The base update runs first, and the transform cases below then add to status again.
        base.UpdateAbilityStatusData(id, value, _rate);
        float rateType = 1.0f;
        
        
        TableDataStatusID tableDemonStat = TableManager.instance.tableDataStatusID.GetData(id);
        if (tableDemonStat == null) return;



        // Only "rate" stats are scaled by _rate; others apply the raw value, e.g. 500 stays 500.
        if (tableDemonStat.type == "rate")
        {
            rateType = _rate;
        }

        switch (id)
        {
            //Åõ½Å Áö¼Ó½Ã°£
            case (int)StateAttribute.DEMONFORM_LIFETIME:
                this.demonform_lifeTime = value;
                break;
            //Åõ½Å °ø¼Ó
            case (int)StateAttribute.DEMONFORM_ATTACK_SPEED:
                this.status.attackSpeed += (value * rateType);
                break;
            //Åõ½Å ÀÌ¼Ó
            case (int)StateAttribute.DEMONFORM_MOVE_SPEED:
                this.status.moveSpeed += (value * rateType);
                break;
            //Åõ½Å °ø°ÝÀ²
            case (int)StateAttribute.DEMONFORM_ATTACK_DAMAGE_ADD_RATE:
                this.status.attackDamage_addRate += (value * rateType);
                break;
            //Åõ½Å Ä¡Ç÷
            case (int)StateAttribute.DEMONFORM_MIN_CRITICAL_DAMAGE:
                // Min and max crit rise together, so their spread stays the same.
                this.status.minCriticalDamage += (value * rateType);
                this.status.maxCriticalDamage += (value * rateType);
                break;
            //Åõ½Å Ä¡È®
            case (int)StateAttribute.DEMONFORM_CRITICAL_CHANCE:
                this.status.criticalChance += (value * rateType);
                break;


        }

    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
        // Lifetime is reset here, but the active flag is kept.
        this.demonform_lifeTime = 0;
    }

    #endregion
    #region public methods

    /// <summary>
    /// Åõ½Å»óÅÂ½ºÅ³ È°¼ºÈ­ ¿©ºÎ¤·
    /// </summary>
    public void EnableAddStatus(bool _isEnabled)
    {
        isActiveDemonForm = _isEnabled;
    }

    /// <summary>
    /// Åõ½Å»óÅÂ½ºÅ³¿¡ Ãß°¡ÀûÀ¸·Î ÀåÂøµÈ ¸ÞÀÎ ½ºÅ³µé½º ·é Á¤º¸¸¦ »óÅÂÃ¢À¸·Î ³ôÇôÁØ´Ù.¤·
    /// </summary>
    public void AddDemonformStatusData(CSkillV _skillInfo)
    {
        //½ºÅ³ ·¹º§¾÷ Äù¸® Á¤º¸¸¦ °¡Á®¿É´Ï´Ù. 
        TableDataSkillLevelUp<int> tableSkillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(_skillInfo.ID, (int)_skillInfo.Lv);
        //¿¹¿Ü Ã³¸®, Ä¦¸· µ¥ÀÌÅÍ Á¤º¸°¡ ¾øÀ¸¸é ³Ñ¾î°£´Ù. 
        if (tableSkillLevelUp == null) return;


        //½ºÅ³ ·¹º§Ç¥¿¡ ÀåÂøµÈ ·éÀÇ ¼ö¸¸Å­ ·çÇÁ. 
        for (int i = 0; i < tableSkillLevelUp.runeID.Length; i++)
        {
            //½ºÅ³ ·¹º§Ç¥¿¡ illÀ¸·Î Ã¤¿öÁø°É ¿¹¿Ü·Î 0À¸·Î Ã³¸® ÇßÀ¸´Ï illÀÌ¶ó¸é ³Ñ¾î°£´Ù. 
            if (tableSkillLevelUp.runeID[i] <= 0) continue;
            //¹«Á¶°Ç 1·¹º§ ·é Á¤º¸°¡Á®¿À±â
            TableDataBaseRune<int> tableDemonRune = TableManager.instance.tableDataBaseRune.GetData(tableSkillLevelUp.runeID[i], 1);
            //¿¹¿Ü Ã³¸®, Æ¯Á¤½ºÅ³ÀÇ ·éÀÌ <illÀÌ ¾Æ´Ò°æ¿ì>
            if (tableDemonRune == null) continue;

            //¸ÂÀ¸¸é »óÅÂ ÄÉ·¯³Ê¸¦¿¡ »óÅÂ Á¤º¸ °»½ÅÇØÁÖ±â. 
            UpdateAbilityStatusData(tableDemonRune.statusID, tableDemonRune.statusValue, 0.0001f);
        }

    }

    public float GetDemonform_LifeTime()
    {
        return demonform_lifeTime;
    }

    #endregion
    #region  Get,Set

    public float GetDemonform_AttackSpeed()
    {
        return isActiveDemonForm ? GetAttackSpeed() : 0;
    }
    public float GetDemonform_MoveSpeed()
    {
        return isActiveDemonForm ? GetMoveSpeed() : 0;
    }
    public float GetDemonform_AttackDamage_AddRate()
    {
        return isActiveDemonForm ? GetAttackDamage_AddRate() : 0;
    }
    public float GetDemonform_MinCriticalDamage()
    {
        return isActiveDemonForm ? GetMinCriticalDamage() : 0;
    }
    public float GetDemonform_MaxCriticalDamage()
    {
        return isActiveDemonForm ? GetMaxCriticalDamage() : 0;
    }
    public float GetDemonform_CriticalChance()
    {
        return isActiveDemonForm ? GetCriticalChance() : 0;
    }

    #endregion
}
