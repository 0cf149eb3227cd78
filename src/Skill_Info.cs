/*
 * Holds a skill's runtime parameters. Initialize fills them from the skill-info row and from a
 * level-up row chosen by a grade-adjusted level. SetSkillBookOption fills the skill-book fields,
 * and SetRuneOption changes at most one field per call. The lifetime case in SetRuneOption scales
 * the durationlifetime that Initialize wrote, so it must follow Initialize, and each repeated call
 * compounds. Skill_Duration only pairs a lifetime with a value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill_Duration
{
    public float lifetime;
    public int durationvalue;
}

public class Skill_Info
{
    public int skillID;
    public int skill_level;
    public string iconName;
    public float colliderRadius = 0f;
    public string skill_type;
    public float coolTime;
    public float delayTime = 0f;
    public int duration;
    public float durationlifetime;
    public float durationvalue;
    public float durationpercent;
    public int duration_skillbook;
    public int durationlifetime_skillbook;
    public float durationvalue_skillbook;
    public float durationpercent_skillbook;
    public int costMP;
    public int costSP;
    public int adddmg_per;
    public int isKnock;
    public int isKnockPer;
    public float range;
    public float rune_coolTime_per;
    public float rune_heal_value;
    public float rune_heal_dot_value;
    public float rune_archer_catapalt_lifetime;

    public Dictionary<int, float> dic_status = new Dictionary<int, float>();

    public Skill_Info()
    {

    }

    public void Initialize(int skillID, int level, int runenum = -1, int runelevel = 0)
    {
        TableDataSkillInfo tableSkillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        // An unknown skill logs a warning and returns with every field unchanged.
        if (tableSkillInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[SkillInfo : Initialize] Not Found TableDataBaseSkill : {0}", skillID);
            return;
        }

        int level_diff;

        // Picks the level-up row. Grade 0 or less always uses row 1. Otherwise a level above 5 is
        // used as is, and a level up to 5 is shifted by five for each grade above 1. Example:
        // grade 3 at level 2 gives row 12, and grade 3 at level 7 gives row 7.
        if (tableSkillInfo.skill_grade > 0) //1Â÷ ½ºÅ³Àº ¹«Á¶°Ç 1
        {
            if (level > 5)
                level_diff = level;
            else
                level_diff = level + (tableSkillInfo.skill_grade - 1) * 5;
        }
        else
            level_diff = 1;


        TableDataSkillLevelUp<int> tableSkillLevel = TableManager.instance.tableSkillLevelUp.GetData(skillID, level_diff);
        if (tableSkillLevel == null)
        {
            // A computed row of 0, as with grade 1 at level 0, falls back to row 1; any other
            // missing row logs a warning and returns without filling fields.
            if (level_diff == 0)
            {
                tableSkillLevel = TableManager.instance.tableSkillLevelUp.GetData(skillID, 1);

                if (tableSkillLevel == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "[SkillInfo : Initialize] Not Found TableDataSkillLevelUp : {0}", skillID);
                    return;
                }
            }
            else
            {
                LogMgr.LogWarning(LogEnum.Default, "[SkillInfo : Initialize] Not Found TableDataSkillLevelUp : {0}", skillID);
                return;
            }

        }
        this.skillID = skillID;
        // skill_level keeps the requested level, not the row number, and colliderRadius and range
        // both take the row's range.
        this.skill_level = level;
        this.iconName = tableSkillInfo.icon_path;
        this.colliderRadius = tableSkillLevel.range;
        this.coolTime = tableSkillLevel.coolTime;
        this.skill_type = tableSkillInfo.type;
        this.adddmg_per = tableSkillLevel.adddmg_per;
        this.isKnock = tableSkillLevel.Isknock;
        this.isKnockPer = tableSkillLevel.IsknockPer;
        this.range = tableSkillLevel.range;
        this.duration = tableSkillLevel.status_id;
        this.durationlifetime = tableSkillLevel.status_lifeTime;
        this.durationvalue = tableSkillLevel.status_value;
        this.durationpercent = tableSkillLevel.status_per;
    }

    public void SetSkillBookOption(int _skillbookId, int _lifeTime, float _per, float _value)
    {
        // Only the status id comes from the book row; lifetime, percent and value come from the
        // arguments. An unknown book id zeroes all four fields.
        TableDataSkillSecretBook tableSkillBook = TableManager.instance.tableDataSkillSecretBook.GetData(_skillbookId);
        if (tableSkillBook == null)
        {
            duration_skillbook = 0;
            durationlifetime_skillbook = 0;
            durationvalue_skillbook = 0;
            durationpercent_skillbook = 0;
        }
        else
        {
            duration_skillbook = tableSkillBook.status_id;
            durationlifetime_skillbook = _lifeTime;
            durationvalue_skillbook = _value;
            durationpercent_skillbook = _per;
        }
    }

    /// <summary> 
    /// À¯´Ö ½ºÅ³ ¼³Á¤ ¿Ü¿¡ È­·Â°ü·Ã ·é ¿É¼ÇÀ» ¸Æ½Ì½ÃÄÑÁØ´Ù. 
    /// ÀÌ ÂÊ¿¡¼­ ³»ºÎÀûÀ¸·Î °¢ ½ºÅ³µé ½ºÅÃÀ» ¼öÁ¤½ÃÄÑÁÖ¸é ÇÇ·£ÀÌ Æ²¾îÁø´Ù. 
    /// </summary>
    public void SetRuneOption(int _rune_id, int _level)
    {
        //·é ·¹º§ Á¤º¸ °ü·Ã Å×ÀÌºí Á¤º¸¸¦ °¡Á®¿Â´Ù. 
        TableDataBaseRune<int> tableRune = TableManager.instance.tableDataBaseRune.GetData(_rune_id, _level);
        //¿¹¿Ü Ã³¸®.... ¸¸¾à ·é Å×ÀÌºí Á¤º¸¸¦ °¡Á®¿À´Âµ¥ ½ÇÆÐ½ÃÅ°¸é ±×³É ÀÌ È¿°ú´Â ¹«ÀÚÄ¡·Î ÆÇ´ÜÇÑ´Ù. 
        if (tableRune != null)
        {
            //·é Å×ÀÌºí¿¡ ¸í½Ã µÇ¾îÀÖ´Â status_id Ä«Å×°í¸®°¡ 500¹ø´ë ÀÏ°æ¿ì È­·ÂÀ¸·Î ±¸ºÐÈÄ ³»ºÎ °ªÀ» º¯°æÁØ´Ù. 
            switch (tableRune.statusID)
            {
                //Ä¿¸Çµå ÄðÅ¸ÀÓ¼¼ÀÌ
                case (int)eBaseRuneIDType.CooltimePercent:
                    // Rune values here are in ten-thousandths, so 1500 stores 0.15 as a cooldown
                    // fraction; coolTime itself is not changed. Unlisted status ids and a missing
                    // rune row leave every field unchanged.
                    this.rune_coolTime_per = tableRune.statusValue * 0.0001f;
                    break;

                //Áö¼ÓÅ¸ÀÓ»ó½Â·é
                case (int)eBaseRuneIDType.ON_ADDDURATION_TIME:
                    // Example: a lifetime of 10 with value 2000 gives 10 × 1.2 = 12, and a second
                    // call gives 14.4.
                    this.durationlifetime = this.durationlifetime * (1f + (tableRune.statusValue * 0.0001f));
                    break;

                //¹º°¡ÀÚµ¿È¸º¹·é
                case (int)eBaseRuneIDType.ON_AUTOHEAL:
                    // Heal values are stored unscaled.
                    this.rune_heal_value = tableRune.statusValue;
                    break;

                //Áö¼Ó´ÜÀÏÈú
                case (int)eBaseRuneIDType.ON_DOT_AUTOHEAL:
                    this.rune_heal_dot_value = tableRune.statusValue;
                    break;

                //ÂîÁö falcon eye »ç¿ë½Ã¿¡ Áö¼Ó½Ã°£ ´Ã¸®±â
                case (int)eBaseRuneIDType.ON_ARCHER_CATAPALT_BUFF: //30001
                    // Scaled by 0.001 rather than 0.0001, so a value of 3000 stores 3.
                    this.rune_archer_catapalt_lifetime = tableRune.statusValue * 0.001f;
                    break;


            }
        }

    }
}
