/*
 * Runs a character status popup that fills UILabel and UISprite fields with localized stat names
 * and formatted stat values. Start localizes the title labels once. A caller then passes base
 * stats to InitStatusInfo, and later refreshes them through UpdateStatusInfo, UpdateBuff,
 * EnableDemonform or the per-stat SetChange…Status methods. Most value setters read either the
 * shared NetworkData.UserInfo player data or this popup's own StatusData copy, chosen by the
 * isServerData flag left by the last Init or per-stat call. The per-stat methods add a delta to
 * the stored totals and tint only the affected value labels, and ClearColor puts every main value
 * label back to the normal tint.
 */
using UnityEngine;

/// <summary>
/// Unity calls Start on this MonoBehaviour before its first Update, so the title text is set up
/// even if no status has been pushed in yet.
/// </summary>
public class UI_PopupStatusInfo : MonoBehaviour {

    /// <summary>
    /// Title labels for the main stat rows. Their text comes only from InitlocalText, and each
    /// write is null-checked, so a prefab may leave any of them unassigned.
    /// </summary>
    public UILabel lb_atk;
    public UILabel lb_criChance;
    public UILabel lb_criDamage;
    public UILabel lb_defense;
    public UILabel lb_maxHP;
    public UILabel lb_regenHP;
    public UILabel lb_atkSpd;
    public UILabel lb_moveSpd;
    public UILabel lb_baseReduceCooltime;
    public UILabel lb_addNormalDamage;
    public UILabel lb_addSkillDamage;
    public UILabel lb_addDmg_normalMon;
    public UILabel lb_addHit_normalMon;
    public UILabel lb_addDmg_bossMon;
    public UILabel lb_addHit_bossMon;
    public UILabel lb_stealHP;
    public UILabel lb_reduceCooltime;
    public UILabel lb_immune;
    public UILabel lb_reflect;
    public UILabel lb_avoid;
    public UILabel lb_getItem;
    public UILabel lb_getExp;
    public UILabel lb_getGold;
    public UILabel lb_resultBead;
    public UILabel lb_returnSoul;

    /// <summary>
    /// Titles for the eight race attack and defence attribute rows. The names come from the status
    /// ID table through GetStatusName, not from fixed localization keys.
    /// </summary>
    public UILabel lb_Human_Atk;
    public UILabel lb_Dragon_Atk;
    public UILabel lb_Demon_Atk;
    public UILabel lb_Divinity_Atk;
    public UILabel lb_Human_Def;
    public UILabel lb_Dragon_Def;
    public UILabel lb_Demon_Def;
    public UILabel lb_Divinity_Def;

    /// <summary>
    /// Icons paired with the attribute titles above. The sprite names come from GetAttributeIcon in
    /// InitlocalText.
    /// </summary>
    public UISprite spt_Human_Atk;
    public UISprite spt_Dragon_Atk;
    public UISprite spt_Demon_Atk;
    public UISprite spt_Divinity_Atk;
    public UISprite spt_Human_Def;
    public UISprite spt_Dragon_Def;
    public UISprite spt_Demon_Def;
    public UISprite spt_Divinity_Def;

    /// <summary>
    /// Title labels for the PK rows and the status-effect rows. Each effect family has six rate,
    /// time, resist and time-reduction labels, but only four extra-damage and damage-reduction
    /// labels.
    /// </summary>
    public UILabel lb_pk_atk;
    public UILabel lb_pk_def;

    public UILabel lb_Rate_Stun;
    public UILabel lb_Rate_Slow;
    public UILabel lb_Rate_Poison;
    public UILabel lb_Rate_Bleed;
    public UILabel lb_Rate_Freeze;
    public UILabel lb_Rate_Electric;

    public UILabel lb_Time_Stun;
    public UILabel lb_Time_Slow;
    public UILabel lb_Time_Poison;
    public UILabel lb_Time_Bleed;
    public UILabel lb_Time_Freeze;
    public UILabel lb_Time_Electric;

    public UILabel lb_AddDam_Poison;
    public UILabel lb_AddDam_Bleed;
    public UILabel lb_AddDam_Freeze;
    public UILabel lb_AddDam_Electric;

    public UILabel lb_resist_Stun;
    public UILabel lb_resist_Slow;
    public UILabel lb_resist_Poison;
    public UILabel lb_resist_Bleed;
    public UILabel lb_resist_Freeze;
    public UILabel lb_resist_Electric;

    public UILabel lb_reduce_Time_Stun;
    public UILabel lb_reduce_Time_Slow;
    public UILabel lb_reduce_Time_Poison;
    public UILabel lb_reduce_Time_Bleed;
    public UILabel lb_reduce_Time_Freeze;
    public UILabel lb_reduce_Time_Electric;

    public UILabel lb_reduceDam_Poison;
    public UILabel lb_reduceDam_Bleed;
    public UILabel lb_reduceDam_Freeze;
    public UILabel lb_reduceDam_Electric;

    /// <summary>
    /// Value labels for the main stat rows. Several setters and the per-stat change methods write
    /// to some of these without a null check, so the ones used there must be assigned in the
    /// prefab.
    /// </summary>
    public UILabel lb_atk_value;
    public UILabel lb_criChance_value;
    public UILabel lb_criDamage_value;
    public UILabel lb_defense_value;
    public UILabel lb_maxHP_value;
    public UILabel lb_regenHP_value;
    public UILabel lb_atkSpd_value;
    public UILabel lb_moveSpd_value;
    public UILabel lb_baseReduceCooltime_value;
    public UILabel lb_addNormalDamage_value;
    public UILabel lb_addSkillDamage_value;
    public UILabel lb_addDmg_normalMon_value;
    public UILabel lb_addHit_normalMon_value;
    public UILabel lb_addDmg_bossMon_value;
    public UILabel lb_addHit_bossMon_value;
    public UILabel lb_stealHP_value;
    public UILabel lb_reduceCooltime_value;
    public UILabel lb_immune_value;
    public UILabel lb_reflect_value;
    public UILabel lb_avoid_value;
    public UILabel lb_getItem_value;
    public UILabel lb_getExp_value;
    public UILabel lb_getGold_value;
    public UILabel lb_resultBead_value;
    public UILabel lb_returnSoul_value;
    public UILabel lb_ElementTitle;

    /// <summary>
    /// Point labels show the raw attribute point in parentheses, and Value labels show its rate as
    /// a percentage. Both are filled by SetElement.
    /// </summary>
    public UILabel lb_Point_Human_Atk;
    public UILabel lb_Point_Dragon_Atk;
    public UILabel lb_Point_Demon_Atk;
    public UILabel lb_Point_Divinity_Atk;

    public UILabel lb_Value_Human_Atk;
    public UILabel lb_Value_Dragon_Atk;
    public UILabel lb_Value_Demon_Atk;
    public UILabel lb_Value_Divinity_Atk;

    public UILabel lb_Point_Human_Def;
    public UILabel lb_Point_Dragon_Def;
    public UILabel lb_Point_Demon_Def;
    public UILabel lb_Point_Divinity_Def;

    public UILabel lb_Value_Human_Def;
    public UILabel lb_Value_Dragon_Def;
    public UILabel lb_Value_Demon_Def;
    public UILabel lb_Value_Divinity_Def;

    /// <summary>
    /// PK and status-effect value labels, filled from curStatusData by SetPK_Condition and
    /// SetStateCondition whatever isServerData says.
    /// </summary>
    public UILabel lb_Value_pk_atk;
    public UILabel lb_Value_pk_def;

    public UILabel lb_Value_Rate_Stun;
    public UILabel lb_Value_Rate_Slow;
    public UILabel lb_Value_Rate_Poison;
    public UILabel lb_Value_Rate_Bleed;
    public UILabel lb_Value_Rate_Freeze;
    public UILabel lb_Value_Rate_Electric;

    public UILabel lb_Value_Time_Stun;
    public UILabel lb_Value_Time_Slow;
    public UILabel lb_Value_Time_Poison;
    public UILabel lb_Value_Time_Bleed;
    public UILabel lb_Value_Time_Freeze;
    public UILabel lb_Value_Time_Electric;

    public UILabel lb_Value_AddDam_Poison;
    public UILabel lb_Value_AddDam_Bleed;
    public UILabel lb_Value_AddDam_Freeze;
    public UILabel lb_Value_AddDam_Electric;
    

    public UILabel lb_Value_resist_Stun;
    public UILabel lb_Value_resist_Slow;
    public UILabel lb_Value_resist_Poison;
    public UILabel lb_Value_resist_Bleed;
    public UILabel lb_Value_resist_Freeze;
    public UILabel lb_Value_resist_Electric;

    public UILabel lb_Value_reduce_Time_Stun;
    public UILabel lb_Value_reduce_Time_Slow;
    public UILabel lb_Value_reduce_Time_Poison;
    public UILabel lb_Value_reduce_Time_Bleed;
    public UILabel lb_Value_reduce_Time_Freeze;
    public UILabel lb_Value_reduce_Time_Electric;

    public UILabel lb_Value_reduceDam_Poison;
    public UILabel lb_Value_reduceDam_Bleed;
    public UILabel lb_Value_reduceDam_Freeze;
    public UILabel lb_Value_reduceDam_Electric;

    /// <summary>
    /// The last base stats pushed in, plus the character id. UpdateBuff and EnableDemonform replay
    /// these through UpdateStatusInfo, and the SetChange…Status methods add their deltas to them.
    /// </summary>
    int curCharId = 0;
    float curStrength = 0f;
    float curDexterity = 0f;
    float curIntelligence = 0f;
    float curVital = 0f;

	/// <summary>
	/// The popup's own copy of the status data. It starts as an empty instance so a setter run
	/// before InitStatusInfo still has an object, and InitStatusInfo replaces it with a copy of the
	/// player's data.
	/// </summary>
	StatusData curStatusData = new StatusData();

    /// <summary>
    /// Chooses where the SetChange_ setters read from: true reads the shared player data, false
    /// reads curStatusData. Any method that takes an _isServerData argument overwrites it, and it
    /// stays in force for later refreshes.
    /// </summary>
    bool isServerData = true;

    // Use this for initialization
    void Start () {
        // Writes only title text and icons, so it does not depend on InitStatusInfo having run
        // first.
        InitlocalText();
    }

   
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets every title label and attribute icon once. Each target is tested through Unity's
    /// object-to-bool conversion, which is false for both unassigned and destroyed objects, so
    /// missing widgets are skipped silently.
    /// </summary>
    void InitlocalText()
    {
        if (lb_atk)
            lb_atk.text = CommonMethod.GetLocalText("IDS_VisibleUI_AtkPower");
        if (lb_criChance)
            lb_criChance.text = CommonMethod.GetLocalText("IDS_VisibleUI_CriProb");
        if (lb_criDamage)
            lb_criDamage.text = CommonMethod.GetLocalText("IDS_Status_CriDmg");
        if (lb_defense)
            lb_defense.text = CommonMethod.GetLocalText("IDS_VisibleUI_DefPower");
        if (lb_maxHP)
            lb_maxHP.text = CommonMethod.GetLocalText("IDS_VisibleUI_HP");
        if (lb_regenHP)
            lb_regenHP.text = CommonMethod.GetLocalText("IDS_VisibleUI_HealPerSec");
        if (lb_atkSpd)
            lb_atkSpd.text = CommonMethod.GetLocalText("IDS_VisibleUI_AtkSpd");
        if (lb_moveSpd)
            lb_moveSpd.text = CommonMethod.GetLocalText("IDS_VisibleUI_MovSpd");
        if (lb_baseReduceCooltime)
            lb_baseReduceCooltime.text = CommonMethod.GetLocalText("IDS_VisibleUI_CooltimeDec");
        if (lb_addNormalDamage)
            lb_addNormalDamage.text = CommonMethod.GetLocalText("IDS_VisibleUI_AtkDmg");
        if (lb_addSkillDamage)
            lb_addSkillDamage.text = CommonMethod.GetLocalText("IDS_VisibleUI_SkillDmg");
        if (lb_addDmg_normalMon)
            lb_addDmg_normalMon.text = CommonMethod.GetLocalText("IDS_Status_AtkAgainstMob");
        if (lb_addHit_normalMon)
            lb_addHit_normalMon.text = CommonMethod.GetLocalText("IDS_Status_DmgAgainstMob");
        if (lb_addDmg_bossMon)
            lb_addDmg_bossMon.text = CommonMethod.GetLocalText("IDS_Status_AtkAgainstBoss");
        if (lb_addHit_bossMon)
            lb_addHit_bossMon.text = CommonMethod.GetLocalText("IDS_Status_DmgAgainstBoss");
        if (lb_stealHP)
            lb_stealHP.text = CommonMethod.GetLocalText("IDS_Status_Stealhp");
        if (lb_reduceCooltime)
            lb_reduceCooltime.text = CommonMethod.GetLocalText("IDS_VisibleUI_CooltimeReduce");
        if (lb_immune)
            lb_immune.text = CommonMethod.GetLocalText("IDS_Status_Block");
        if (lb_reflect)
            lb_reflect.text = CommonMethod.GetLocalText("IDS_Status_Reflect");
        if (lb_avoid)
            lb_avoid.text = CommonMethod.GetLocalText("IDS_Status_Dodge");
        if (lb_getItem)
            lb_getItem.text = CommonMethod.GetLocalText("IDS_Status_BonusItem");
        if (lb_getExp)
            lb_getExp.text = CommonMethod.GetLocalText("IDS_Status_BonusExp");
        if (lb_getGold)
            lb_getGold.text = CommonMethod.GetLocalText("IDS_Status_BonusGold");
        if (lb_resultBead)
            lb_resultBead.text = CommonMethod.GetLocalText("IDS_Status_GoldBead");
        if (lb_returnSoul)
            lb_returnSoul.text = CommonMethod.GetLocalText("IDS_Status_GhostSoul");

        // The element section title comes from a fixed localization key. The row names below
        // instead go through the status table, so renaming a table entry changes them without
        // touching this code.
        if (lb_ElementTitle)
            lb_ElementTitle.text = CommonMethod.GetLocalText("IDS_Attribute_Info");
        if (lb_Human_Atk)
            lb_Human_Atk.text = GetStatusName(StatusOptionType.ATTRIBUTE_HUMAN_ATT);
        if (lb_Dragon_Atk)
            lb_Dragon_Atk.text = GetStatusName(StatusOptionType.ATTRIBUTE_DRAGON_ATT);
        if (lb_Demon_Atk)
            lb_Demon_Atk.text = GetStatusName(StatusOptionType.ATTRIBUTE_DEMON_ATT);
        if (lb_Divinity_Atk)
            lb_Divinity_Atk.text = GetStatusName(StatusOptionType.ATTRIBUTE_TAOIST_ATT);
        if (lb_Human_Def)
            lb_Human_Def.text = GetStatusName(StatusOptionType.ATTRIBUTE_HUMAN_DEF);
        if (lb_Dragon_Def)
            lb_Dragon_Def.text = GetStatusName(StatusOptionType.ATTRIBUTE_DRAGON_DEF);
        if (lb_Demon_Def)
            lb_Demon_Def.text = GetStatusName(StatusOptionType.ATTRIBUTE_DEMON_DEF);
        if (lb_Divinity_Def)
            lb_Divinity_Def.text = GetStatusName(StatusOptionType.ATTRIBUTE_TAOIST_DEF);

        // Only the eight race attribute types are passed here. GetAttributeIcon returns an empty
        // name for a type with no table row, and that empty name is what reaches SetSprite.
        if (spt_Human_Atk)
            CommonMethod.SetSprite(spt_Human_Atk, GetAttributeIcon(StatusOptionType.ATTRIBUTE_HUMAN_ATT));
        if (spt_Dragon_Atk)
            CommonMethod.SetSprite(spt_Dragon_Atk, GetAttributeIcon(StatusOptionType.ATTRIBUTE_DRAGON_ATT));
        if (spt_Demon_Atk)
            CommonMethod.SetSprite(spt_Demon_Atk, GetAttributeIcon(StatusOptionType.ATTRIBUTE_DEMON_ATT));
        if (spt_Divinity_Atk)
            CommonMethod.SetSprite(spt_Divinity_Atk, GetAttributeIcon(StatusOptionType.ATTRIBUTE_TAOIST_ATT));
        if (spt_Human_Def)
            CommonMethod.SetSprite(spt_Human_Def, GetAttributeIcon(StatusOptionType.ATTRIBUTE_HUMAN_DEF));
        if (spt_Dragon_Def)
            CommonMethod.SetSprite(spt_Dragon_Def, GetAttributeIcon(StatusOptionType.ATTRIBUTE_DRAGON_DEF));
        if (spt_Demon_Def)
            CommonMethod.SetSprite(spt_Demon_Def, GetAttributeIcon(StatusOptionType.ATTRIBUTE_DEMON_DEF));
        if (spt_Divinity_Def)
            CommonMethod.SetSprite(spt_Divinity_Def, GetAttributeIcon(StatusOptionType.ATTRIBUTE_TAOIST_DEF));

        // PK and status-effect titles. The rate, time and damage "ADDITION" types label the
        // offensive rows, while the plain probability, TIME_DECREASE and DAMAGE_DECREASE types
        // label the resist rows below.
        if (lb_pk_atk)
            lb_pk_atk.text = GetStatusName(StatusOptionType.PK_ATTACK);
        if (lb_pk_def)
            lb_pk_def.text = GetStatusName(StatusOptionType.PK_DEFENCE);
        if (lb_Rate_Stun)
            lb_Rate_Stun.text = GetStatusName(StatusOptionType.STUN_PROBABILITY_ADDITION);
        if (lb_Rate_Slow)
            lb_Rate_Slow.text = GetStatusName(StatusOptionType.SLOW_PROBABILITY_ADDITION);
        if (lb_Rate_Poison)
            lb_Rate_Poison.text = GetStatusName(StatusOptionType.POISON_PROBABILITY_ADDITION);
        if (lb_Rate_Bleed)
            lb_Rate_Bleed.text = GetStatusName(StatusOptionType.BLEEDING_PROBABILITY_ADDITION);
        if (lb_Rate_Freeze)
            lb_Rate_Freeze.text = GetStatusName(StatusOptionType.FREEZE_PROBABILITY_ADDITION);
        if (lb_Rate_Electric)
            lb_Rate_Electric.text = GetStatusName(StatusOptionType.ELECTRIC_PROBABILITY_ADDITION);
        if (lb_Time_Stun)
            lb_Time_Stun.text = GetStatusName(StatusOptionType.STUN_TIME_ADDITION);
        if (lb_Time_Slow)
            lb_Time_Slow.text = GetStatusName(StatusOptionType.SLOW_TIME_ADDITION);
        if (lb_Time_Poison)
            lb_Time_Poison.text = GetStatusName(StatusOptionType.POISON_TIME_ADDITION);
        if (lb_Time_Bleed)
            lb_Time_Bleed.text = GetStatusName(StatusOptionType.BLEEDING_TIME_ADDITION);
        if (lb_Time_Freeze)
            lb_Time_Freeze.text = GetStatusName(StatusOptionType.FREEZE_TIME_ADDITION);
        if (lb_Time_Electric)
            lb_Time_Electric.text = GetStatusName(StatusOptionType.ELECTRIC_TIME_ADDITION);
        if (lb_AddDam_Poison)
            lb_AddDam_Poison.text = GetStatusName(StatusOptionType.POISON_DAMAGE_ADDITION);
        if (lb_AddDam_Bleed)
            lb_AddDam_Bleed.text = GetStatusName(StatusOptionType.BLEEDING_DAMAGE_ADDITION);
        if (lb_AddDam_Freeze)
            lb_AddDam_Freeze.text = GetStatusName(StatusOptionType.FREEZE_DAMAGE_ADDITION);
        if (lb_AddDam_Electric)
            lb_AddDam_Electric.text = GetStatusName(StatusOptionType.ELECTRIC_DAMAGE_ADDITION);

        // The resist rows use the probability types without ADDITION. They pair with the 111xx,
        // 121xx and 131xx condition ids that SetStateCondition reads for the same rows.
        if (lb_resist_Stun)
            lb_resist_Stun.text = GetStatusName(StatusOptionType.STUN_PROBABILITY);
        if (lb_resist_Slow)
            lb_resist_Slow.text = GetStatusName(StatusOptionType.SLOW_PROBABILITY);
        if (lb_resist_Poison)
            lb_resist_Poison.text = GetStatusName(StatusOptionType.POISON_PROBABILITY);
        if (lb_resist_Bleed)
            lb_resist_Bleed.text = GetStatusName(StatusOptionType.BLEEDING_PROBABILITY);
        if (lb_resist_Freeze)
            lb_resist_Freeze.text = GetStatusName(StatusOptionType.FREEZE_PROBABILITY);
        if (lb_resist_Electric)
            lb_resist_Electric.text = GetStatusName(StatusOptionType.ELECTRIC_PROBABILITY);
        if (lb_reduce_Time_Stun)
            lb_reduce_Time_Stun.text = GetStatusName(StatusOptionType.STUN_TIME_DECREASE);
        if (lb_reduce_Time_Slow)
            lb_reduce_Time_Slow.text = GetStatusName(StatusOptionType.SLOW_TIME_DECREASE);
        if (lb_reduce_Time_Poison)
            lb_reduce_Time_Poison.text = GetStatusName(StatusOptionType.POISON_TIME_DECREASE);
        if (lb_reduce_Time_Bleed)
            lb_reduce_Time_Bleed.text = GetStatusName(StatusOptionType.BLEEDING_TIME_DECREASE);
        if (lb_reduce_Time_Freeze)
            lb_reduce_Time_Freeze.text = GetStatusName(StatusOptionType.FREEZE_TIME_DECREASE);
        if (lb_reduce_Time_Electric)
            lb_reduce_Time_Electric.text = GetStatusName(StatusOptionType.ELECTRIC_TIME_DECREASE);
        if (lb_reduceDam_Poison)
            lb_reduceDam_Poison.text = GetStatusName(StatusOptionType.POISON_DAMAGE_DECREASE);
        if (lb_reduceDam_Bleed)
            lb_reduceDam_Bleed.text = GetStatusName(StatusOptionType.BLEEDING_DAMAGE_DECREASE);
        if (lb_reduceDam_Freeze)
            lb_reduceDam_Freeze.text = GetStatusName(StatusOptionType.FREEZE_DAMAGE_DECREASE);
        if (lb_reduceDam_Electric)
            lb_reduceDam_Electric.text = GetStatusName(StatusOptionType.ELECTRIC_DAMAGE_DECREASE);
    }

    /// <summary>
    /// Entry point for showing a character's status. It stores the base stats and id, rebuilds the
    /// local StatusData from the player's current data, and redraws the whole popup.
    /// </summary>
    public void InitStatusInfo(bool _isServerData, int charId, float strength, float dexterity, float intelligence, float vital)
    {
        // Stored before SetStatus runs, so every setter it calls uses the source chosen here.
        this.isServerData = _isServerData;

        curCharId = charId;
        curStrength = strength;
        curDexterity = dexterity;
        curIntelligence = intelligence;
        curVital = vital;

        // A fresh copy is taken each time, so any earlier local preview changes and buff
        // replacement are thrown away.
        curStatusData = new StatusData(NetworkData.UserInfo.instance.playerStatusDatas);

        // For server figures the copied data is shown as is. Otherwise only the gap between the
        // requested stats and the copy's own base stats is applied on top.
        if (_isServerData == true)
        {
            // 서버에서 계산한 기본 스테이터스. 건드리지마
        }
        else
        {
            // A worked case: a requested strength of 120 against a copied base of 100 passes +20
            // to CalculateAddBodyStat. Matching values pass 0 for that stat.
            float result_str = strength - curStatusData.GetStrength();
            float result_dex = dexterity - curStatusData.GetDexterity();
            float result_int = intelligence - curStatusData.GetIntelligence();
            float result_vit = vital - curStatusData.GetVital();

            curStatusData.CalculateAddBodyStat(result_str, result_dex, result_int, result_vit);
        }

        // Runs after the local data is adjusted, so locally computed values already include the
        // extra body stats.
        SetStatus();
    }

    /// <summary>
    /// Reapplies body stats against the current local copy and redraws everything. It does not
    /// change isServerData, so the redraw still uses whichever source was last chosen.
    /// </summary>
    public void UpdateStatusInfo(float strength, float dexterity, float intelligence, float vital)
    {
        // Kept so UpdateBuff and EnableDemonform can call back in with the same figures.
        curStrength = strength;
        curDexterity = dexterity;
        curIntelligence = intelligence;
        curVital = vital;
     
        // 타켓 스테이터스 - 캐릭터의 기본 스테이터스
        float result_str = strength - curStatusData.GetStrength();
        // The deltas are taken against curStatusData's base stats even when isServerData is true.
        // In that case the adjusted local data still feeds the PK, status-effect and element rows.
        float result_dex = dexterity - curStatusData.GetDexterity();
        float result_int = intelligence - curStatusData.GetIntelligence();
        float result_vit = vital - curStatusData.GetVital();

        curStatusData.CalculateAddBodyStat(result_str, result_dex, result_int, result_vit);
        // The total power is refreshed from the live character on every update, replacing any
        // value set through SetTotalPower_Server.
        curStatusData.totalPower_Server = NetworkData.UserInfo.instance.Character.TotalPower;

        // Full redraw, including the mine section, which reads global user data instead of
        // curStatusData.
        SetStatus();
    }

    // 캐릭터가 가진 버프의 최신화를 컨트롤 한다.
    public void UpdateBuff()
    {
        
        // The old buff object is cleared before it is replaced. A copy built from the player's
        // current buffs then takes its place, so the popup reflects the latest buff list.
        curStatusData.buffStatus.ClearBuff();
        curStatusData.buffStatus = new Status_Buff(NetworkData.UserInfo.instance.playerStatusDatas.buffStatus);

        // Replaying the stored stats makes the new buffs show in every derived value.
        UpdateStatusInfo(curStrength, curDexterity, curIntelligence, curVital);
    }

    /// <summary>
    /// Switches the demon-form bonus in the local data, when that part exists, and then redraws
    /// with the stored stats.
    /// </summary>
    public void EnableDemonform(bool _isEnabled)
    {
        if (curStatusData != null && curStatusData.demonformStatus != null)
        {
            curStatusData.demonformStatus.EnableAddStatus(_isEnabled);
        }

        // The redraw runs even when the null check above skipped the toggle.
        UpdateStatusInfo(curStrength, curDexterity, curIntelligence, curVital);
    }

    /// <summary>
    /// Redraws every section in a fixed order: the main stat rows, then attributes, PK, status
    /// effects and mine info. Each setter is independent, so the order only matters for which label
    /// is written first.
    /// </summary>
    public void SetStatus()
    {
        SetChange_MinDamage();                      // 최소 데미지
        SetChange_CriticalChance();                 // 치명타 확률
        SetChange_MinCriticalDamage_Percent();      // 치명타 데미지
        SetChange_DefencePoint();                   // 방어력
        SetChange_MaxHP();                          // 생명력
        SetChange_HP_RegenValue();                  // 초당 체력재생
        SetChange_AttackSpeed();                    // 공격 속도
        SetChange_MoveSpeed();                      // 이동 속도
        SetChange_BaseReduceCooltime();             // 기본 쿨타임 감소
        SetChange_AddNormalDamage();                // 평타 추가 데미지
        SetChange_AddSkillDamage();                 // 스킬 추가 데미지
        SetChange_AddDmgCommonMon();               // 일반 몬스터에 대한 추가 공격력
        SetChange_AddDmgBossMon();                  // Boss 몬스터에 대한 추가 공격력
        SetChange_ReduceCommonMon();               // 일반 몬스터에 대한 추가 피해감소 
        SetChange_ReduceBossMon();                 // 보스 몬스터에 대한 추가 피해감서
        SetChange_SteelHP();                        // 흡혈량
        SetChange_Immune();                         // 공격 무효
        SetChange_Reflect();                        // 반사 확률
        SetChange_Avoid();                          // 회피률
        SetChange_GetItem();                        // 아이템 획득률
        SetChange_GetExp();                         // 경험치 획득률
        SetChange_GetGold();                        // 골드 획득률
        SetChange_ResultBead();                     // 수행 보석 획득률
        SetChange_ReturnSoul();                     // 반혼술

        // The four calls from here on read curStatusData or global data directly and ignore
        // isServerData.
        SetElement();                               // 속성 정보
        SetPK_Condition();                          // PK 수치
        SetStateCondition();                        // 상태 이상
        SetMineInfo();                              // 광산 정보
    }

    /// <summary>
    /// Previews a strength change. The delta is added to the running total, the local body stats
    /// are recomputed when local data is in use, and only the values strength feeds are redrawn and
    /// tinted.
    /// </summary>
    public void SetChangeStengthStatus(bool _isServerData, float _add_strength, bool isDifferent = false)
    {
        this.isServerData = _isServerData;

        // Calls accumulate. Two calls of +5 leave curStrength 10 higher, so the caller must pass
        // negative deltas to undo a preview.
        curStrength += _add_strength;

        // With server data the shared player data is read as is, so the recomputation is skipped
        // and the labels show the server figures.
        if (_isServerData == false)
        {
            curStatusData.CalculateBodyStat(curStrength, curDexterity, curIntelligence, curVital);
        }

        // Unlike its siblings below, this one is not gated by character id: it runs for any id.
        SetChange_MinDamage();

        SetChange_MinCriticalDamage_Percent();
        // isDifferent true tints the value green to mark a changed preview, and false restores the
        // normal colour.
        lb_criDamage_value.color = SetTextColor(isDifferent);

        lb_atk_value.color = SetTextColor(isDifferent);
    }

    /// <summary>
    /// Dexterity preview. It redraws critical chance and attack speed, and redraws attack as well
    /// for one specific character id.
    /// </summary>
    public void SetChangeDexterityStatus(bool _isServerData, float _add_dexterity, bool isDifferent = false)
    {
        this.isServerData = _isServerData;

        curDexterity += _add_dexterity;

        if (_isServerData == false)
        {
            curStatusData.CalculateBodyStat(curStrength, curDexterity, curIntelligence, curVital);
        }

        SetChange_CriticalChance();
        lb_criChance_value.color = SetTextColor(isDifferent);

        SetChange_AttackSpeed();
        lb_atkSpd_value.color = SetTextColor(isDifferent);

        // Only this id also gets its attack value redrawn when dexterity changes. Other ids keep
        // the attack text as it was.
        if (curCharId == 10103001)  //  법사 적룡 강화
        {
            SetChange_MinDamage();
            lb_atk_value.color = SetTextColor(isDifferent);
        }
    }
    /// <summary>
    /// Intelligence preview. It redraws HP regeneration and skill damage, and also attack for one
    /// specific character id.
    /// </summary>
    public void SetChangeIntelligenceStatus(bool _isServerData, float _add_intelligence, bool isDifferent = false)
    {
        this.isServerData = _isServerData;

        curIntelligence += _add_intelligence;

        if (_isServerData == false)
        {
            curStatusData.CalculateBodyStat(curStrength, curDexterity, curIntelligence, curVital);
        }

        SetChange_HP_RegenValue();
        lb_regenHP_value.color = SetTextColor(isDifferent);

        SetChange_AddSkillDamage();
        lb_addSkillDamage_value.color = SetTextColor(isDifferent);

        // The intelligence-to-attack redraw applies to this single id only.
        if (curCharId == 10104001)  //  도사 수호명왕 강화
        {
            SetChange_MinDamage();
            lb_atk_value.color = SetTextColor(isDifferent);
        }
    }

    /// <summary>
    /// Vitality preview. It redraws defence and max HP, and also attack for one specific character
    /// id.
    /// </summary>
    public void SetChangeVitalStatus(bool _isServerData, float _add_vital, bool isDifferent = false)
    {
        this.isServerData = _isServerData;

        curVital += _add_vital;

        if (_isServerData == false)
        {
            curStatusData.CalculateBodyStat(curStrength, curDexterity, curIntelligence, curVital);
        }

        SetChange_DefencePoint();
        lb_defense_value.color = SetTextColor(isDifferent);

        SetChange_MaxHP();
        lb_maxHP_value.color = SetTextColor(isDifferent);

        // The vitality-to-attack redraw applies to this single id only.
        if (curCharId == 10102001)  //  전사 적호 강화
        {
            SetChange_MinDamage();
            lb_atk_value.color = SetTextColor(isDifferent);
        }
    }

    /// <summary>
    /// Resets the tint of every main stat value label to the normal colour. The attribute, PK and
    /// status-effect labels are left alone, and each label is null-checked so partial prefabs work.
    /// </summary>
    public void ClearColor()
    {
        if (lb_atk_value != null)
            lb_atk_value.color = SetTextColor(false);
        if (lb_criChance_value != null)
            lb_criChance_value.color = SetTextColor(false);
        if (lb_criDamage_value != null)
            lb_criDamage_value.color = SetTextColor(false);
        if (lb_defense_value != null)
            lb_defense_value.color = SetTextColor(false);
        if (lb_maxHP_value != null)
            lb_maxHP_value.color = SetTextColor(false);
        if (lb_regenHP_value != null)
            lb_regenHP_value.color = SetTextColor(false);
        if (lb_atkSpd_value != null)
            lb_atkSpd_value.color = SetTextColor(false);
        if (lb_moveSpd_value != null)
            lb_moveSpd_value.color = SetTextColor(false);
        if (lb_baseReduceCooltime_value != null)
            lb_baseReduceCooltime_value.color = SetTextColor(false);
        if (lb_addNormalDamage_value != null)
            lb_addNormalDamage_value.color = SetTextColor(false);
        if (lb_addSkillDamage_value != null)
            lb_addSkillDamage_value.color = SetTextColor(false);
        if (lb_addDmg_normalMon_value != null)
            lb_addDmg_normalMon_value.color = SetTextColor(false);
        if (lb_addHit_normalMon_value != null)
            lb_addHit_normalMon_value.color = SetTextColor(false);
        if (lb_addDmg_bossMon_value != null)
            lb_addDmg_bossMon_value.color = SetTextColor(false);
        if (lb_addHit_bossMon_value != null)
            lb_addHit_bossMon_value.color = SetTextColor(false);
        if (lb_stealHP_value != null)
            lb_stealHP_value.color = SetTextColor(false);
        if (lb_reduceCooltime_value != null)
            lb_reduceCooltime_value.color = SetTextColor(false);
        if (lb_immune_value != null)
            lb_immune_value.color = SetTextColor(false);
        if (lb_reflect_value != null)
            lb_reflect_value.color = SetTextColor(false);
        if (lb_avoid_value != null)
            lb_avoid_value.color = SetTextColor(false);
        if (lb_getItem_value != null)
            lb_getItem_value.color = SetTextColor(false);
        if (lb_getExp_value != null)
            lb_getExp_value.color = SetTextColor(false);
        if (lb_getGold_value != null)
            lb_getGold_value.color = SetTextColor(false);
        if (lb_resultBead_value != null)
            lb_resultBead_value.color = SetTextColor(false);
        if (lb_returnSoul_value != null)
            lb_returnSoul_value.color = SetTextColor(false);
    }

    /// <summary>
    /// Despite its name, this returns a colour and changes no label. Callers assign the result
    /// themselves.
    /// </summary>
    private Color SetTextColor(bool isChange)
    {
        // The normal value colour, written as 0–255 channels divided by 255 because Unity's Color
        // takes 0–1 floats. For example, 210/255 is about 0.82.
        Color color = new Color(210f / 255, 210f / 255, 219f / 255);

        if (isChange == true)
        {
            // The highlight colour used to mark previewed values.
            color = new Color(122f / 255, 254f / 255, 44f / 255);
        }

        return color;
    }

    #region 타입별 추가 작용 함수
    /// <summary>
    /// Shows the minimum damage, truncated toward zero by the int cast. For example, 123.9 displays
    /// as "123".
    /// </summary>
    void SetChange_MinDamage()
    {
        float _ret_attack = 0;

        // This source switch repeats in every SetChange_ setter: true reads the shared player
        // data, false reads the popup's local copy.
        if (isServerData == true)
        {
            _ret_attack = NetworkData.UserInfo.instance.playerStatusDatas.GetMinDamage();
        }
        else
        {
            _ret_attack = curStatusData.GetMinDamage();
        }

        // The label is written without a null check, so lb_atk_value must be assigned.
        lb_atk_value.text = ((int)_ret_attack).ToString();
    }

    /// <summary>
    /// The source returns a fraction, which is shown as a percentage with two decimals.
    /// </summary>
    void SetChange_MinCriticalDamage_Percent()
    {
        float _ret_criticalDamage = 0;

        if (isServerData == true)
        {
            _ret_criticalDamage = NetworkData.UserInfo.instance.playerStatusDatas.GetMinCriticalDamage_Percent();
        }
        else
        {
            _ret_criticalDamage = curStatusData.GetMinCriticalDamage_Percent();
        }

        // For example, 1.5 becomes "150.00%". N2 follows the current culture, so large values get
        // group separators and the decimal mark may differ.
        lb_criDamage_value.text = (_ret_criticalDamage * 100).ToString("N2") + "%";
    }

    /// <summary>
    /// Critical chance is shown the same way as a fraction times 100. For example, 0.0525 becomes
    /// "5.25%".
    /// </summary>
    void SetChange_CriticalChance()
    {
        float _ret_criticalChance = 0f;

        if (isServerData == true)
        {
            _ret_criticalChance = NetworkData.UserInfo.instance.playerStatusDatas.GetCriticalChance();
        }
        else
        {
            _ret_criticalChance = curStatusData.GetCriticalChance();
        }

        lb_criChance_value.text = (_ret_criticalChance * 100).ToString("N2") + "%";
    }

    /// <summary>
    /// The defence value is truncated to int before display, and no decimals are shown.
    /// </summary>
    public void SetChange_DefencePoint()
    {
        int _ret_defensePoint = 0;

        if (isServerData == true)
        {
            _ret_defensePoint = (int)NetworkData.UserInfo.instance.playerStatusDatas.GetDefencePoint();
        }
        else
        {
            _ret_defensePoint = (int)curStatusData.GetDefencePoint();
        }

        lb_defense_value.text = _ret_defensePoint.ToString();
    }

    /// <summary>
    /// Max HP is truncated to an integer for display.
    /// </summary>
    public void SetChange_MaxHP()
    {
        float _ret_maxHP = 0;

        if (isServerData == true)
        {
            _ret_maxHP = NetworkData.UserInfo.instance.playerStatusDatas.GetMaxHP();
        }
        else
        {
            _ret_maxHP = curStatusData.GetMaxHP();
        }

        lb_maxHP_value.text = ((int)_ret_maxHP).ToString();
    }

    /// <summary>
    /// HP regeneration uses plain float.ToString with no fixed decimals, so 2.5 shows as "2.5" and
    /// 3 shows as "3".
    /// </summary>
    public void SetChange_HP_RegenValue()
    {
        float _ret_regenHPValue = 0f;

        if (isServerData == true)
        {
            _ret_regenHPValue = NetworkData.UserInfo.instance.playerStatusDatas.GetHP_RegenValue();
        }
        else
        {
            _ret_regenHPValue = curStatusData.GetHP_RegenValue();
        }

        lb_regenHP_value.text = _ret_regenHPValue.ToString();
    }


    /// <summary>
    /// Attack speed is stored as a bonus over a 100% baseline.
    /// </summary>
    public void SetChange_AttackSpeed()
    {
        float _ret_attackSpeed = 0f;

        if (isServerData == true)
        {
            _ret_attackSpeed = NetworkData.UserInfo.instance.playerStatusDatas.GetAttackSpeed();
        }
        else
        {
            _ret_attackSpeed = curStatusData.GetAttackSpeed();
        }

        // For example, a bonus of 0.15 displays as "115.00%", and a bonus of 0 displays as
        // "100.00%".
        lb_atkSpd_value.text = ((_ret_attackSpeed * 100) + 100).ToString("N2") + "%";
    }

    /// <summary>
    /// Move speed uses the same 100% baseline. For example, −0.1 displays as "90.00%".
    /// </summary>
    public void SetChange_MoveSpeed()
    {
        float _ret_moveSpeed = 0f;

        if (isServerData == true)
        {
            _ret_moveSpeed = NetworkData.UserInfo.instance.playerStatusDatas.GetMoveSpeed();
        }
        else
        {
            _ret_moveSpeed = curStatusData.GetMoveSpeed();
        }

        lb_moveSpd_value.text = ((_ret_moveSpeed * 100) + 100).ToString("N2") + "%";
    }

    /// <summary>
    /// The base cooldown reduction fraction is shown as a percentage with two decimals.
    /// </summary>
    public void SetChange_BaseReduceCooltime()
    {
        float _ret_decreaseCooltime = 0;

        if (isServerData == true)
        {
            _ret_decreaseCooltime = NetworkData.UserInfo.instance.playerStatusDatas.GetBase_DecreaseCooltiem_Percent();
        }
        else
        {
            _ret_decreaseCooltime = curStatusData.GetBase_DecreaseCooltiem_Percent();
        }

        lb_baseReduceCooltime_value.text = (_ret_decreaseCooltime * 100).ToString("N2") + "%";
    }



    #region 보류(상태효과)
    /// <summary>
    /// The immunity fraction is shown as a percentage. From this setter onward, the label write is
    /// guarded, so these rows may be missing from a prefab.
    /// </summary>
    public void SetChange_Immune()
    {
        float _ret_immune = 0;

        if (isServerData == true)
        {
            _ret_immune = NetworkData.UserInfo.instance.playerStatusDatas.GetHit_Immune();
        }
        else
        {
            _ret_immune = curStatusData.GetHit_Immune();
        }

        // The value is still computed when the label is absent, and only the write is skipped.
        if (lb_immune_value != null)
        {
            lb_immune_value.text = (_ret_immune * 100).ToString("N2") + "%";
        }
    }

    /// <summary>
    /// The reflect rate is shown as a percentage, in the same form as the immunity row.
    /// </summary>
    public void SetChange_Reflect()
    {
        float _ret_reflect = 0;

        if (isServerData == true)
        {
            _ret_reflect = NetworkData.UserInfo.instance.playerStatusDatas.GetHit_ReflectRate();
        }
        else
        {
            _ret_reflect = curStatusData.GetHit_ReflectRate();
        }

        if (lb_reflect_value != null)
        {
            lb_reflect_value.text = (_ret_reflect * 100).ToString("N2") + "%";
        }
    }

    /// <summary>
    /// The avoid rate is shown as a percentage, in the same form as the immunity row.
    /// </summary>
    public void SetChange_Avoid()
    {
        float _ret_avoid = 0;

        if (isServerData == true)
        {
            _ret_avoid = NetworkData.UserInfo.instance.playerStatusDatas.GetHit_Avoid();
        }
        else
        {
            _ret_avoid = curStatusData.GetHit_Avoid();
        }

        if (lb_avoid_value != null)
        {
            lb_avoid_value.text = (_ret_avoid * 100).ToString("N2") + "%";
        }
    }
    #endregion

    // 아이템 획득률 = 사냥보상 증가율 + 드랍률
    public void SetChange_GetItem()
    {
        // The title is found by hierarchy path on every redraw. If that node or its UILabel is
        // missing, LabelSetting does nothing.
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_ItemDrop", CommonMethod.GetLocalText("IDS_Status_BonusItem"));

        float _ret_item = 0;

        if (isServerData == true)
        {
            // The item rate is the sum of two fractions. For example, 0.10 plus 0.05 displays as
            // "15.00%".
            _ret_item = NetworkData.UserInfo.instance.playerStatusDatas.GetItem_IncreaseRate();

            _ret_item += NetworkData.UserInfo.instance.playerStatusDatas.GetBuff_ResultItemDrop();
        }
        else
        {
            _ret_item = curStatusData.GetItem_IncreaseRate();

            _ret_item += curStatusData.GetBuff_ResultItemDrop();
        }

        if (lb_getItem_value)
        {
            lb_getItem_value.text = (_ret_item * 100).ToString("N2") + "%";
        }
    }

    // 경험치 획득률 = 사냥보상 증가율 + 버프
    public void SetChange_GetExp() 
    {
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_ExpUp", CommonMethod.GetLocalText("IDS_Status_BonusExp"));

        float _ret_exp = 0;
        
        if (isServerData == true)
        {
            _ret_exp = NetworkData.UserInfo.instance.playerStatusDatas.GetExp_IncreaseRate();

            // The same GetBUff_GuildExpGold term is added to both the experience and the gold
            // rate, so changing that buff moves both rows.
            _ret_exp += NetworkData.UserInfo.instance.playerStatusDatas.GetBUff_GuildExpGold();
        }
        else
        {
            _ret_exp = curStatusData.GetExp_IncreaseRate();

            _ret_exp += curStatusData.GetBUff_GuildExpGold();
        }

        if (lb_getExp_value)
        {
            lb_getExp_value.text = (_ret_exp * 100).ToString("N2") + "%";
        }
    }

    // 골드 획득률 = 사냥보상 증가율 + 버프
    public void SetChange_GetGold()
    {
        // Gold rate: the base increase rate plus the GetBUff_GuildExpGold buff, shown as a
        // percentage.
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_GoldUp", CommonMethod.GetLocalText("IDS_Status_BonusGold"));

        float _ret_gold = 0;

        if (isServerData == true)
        {
            _ret_gold = NetworkData.UserInfo.instance.playerStatusDatas.GetGold_IncreaseRate();

            _ret_gold += NetworkData.UserInfo.instance.playerStatusDatas.GetBUff_GuildExpGold();
        }
        else
        {
            _ret_gold = curStatusData.GetGold_IncreaseRate();

            _ret_gold += curStatusData.GetBUff_GuildExpGold();
        }

        if (lb_getGold_value)
        {
            lb_getGold_value.text = (_ret_gold * 100).ToString("N2") + "%";
        }
    }
    
    // 수행 보석 획득률(자세히 보기에만).
    public void SetChange_ResultBead()
    {
        // Shown only through an optional label, with the value read as a buff fraction.
        float _ret_resultBead = 0;

        if (isServerData == true)
        {
            _ret_resultBead = NetworkData.UserInfo.instance.playerStatusDatas.GetBuff_ResultBead();
        }
        else
        {
            _ret_resultBead = curStatusData.GetBuff_ResultBead();
        }

        if (lb_resultBead_value != null)
        {
            lb_resultBead_value.text = (_ret_resultBead * 100).ToString("N2") + "%";
        }
    }

    // 반혼술(자세히 보기에만). 메인화면에 보여주지 않음.
    public void SetChange_ReturnSoul()
    {
        // Shown only through an optional label, as a percentage with two decimals.
        float _ret_returnSoul = 0f;

        if (isServerData == true)
        {
            _ret_returnSoul = NetworkData.UserInfo.instance.playerStatusDatas.GetReturnSoul();
        }
        else
        {
            _ret_returnSoul = curStatusData.GetReturnSoul();
        }

        if (lb_returnSoul_value != null)
        {
            lb_returnSoul_value.text = (_ret_returnSoul * 100).ToString("N2") + "%";
        }
    }

    /// <summary>
    /// Additional normal damage is shown as a raw float with no percent sign or rounding.
    /// </summary>
    public void SetChange_AddNormalDamage()
    {
        float _ret_addNormalDamage = 0;

        if (isServerData == true)
        {
            _ret_addNormalDamage = NetworkData.UserInfo.instance.playerStatusDatas.GetAddNormalDamage();
        }
        else
        {
            _ret_addNormalDamage = curStatusData.GetAddNormalDamage();
        }

        if (lb_addNormalDamage_value)
        {
            // For example, 25 shows as "25" and 12.5 shows as "12.5".
            lb_addNormalDamage_value.text = _ret_addNormalDamage.ToString();
        }
    }

    public void SetChange_AddSkillDamage()
    {
        float _ret_addSkillDamage = 0;

        if (isServerData == true)
        {
            _ret_addSkillDamage = NetworkData.UserInfo.instance.playerStatusDatas.GetAddSkillDamage();
        }
        else
        {
            _ret_addSkillDamage = curStatusData.GetAddSkillDamage();
        }

        if (lb_addSkillDamage_value)
        {
            lb_addSkillDamage_value.text = _ret_addSkillDamage.ToString();
        }
    }

    /// <summary>
    /// Additional damage against common monsters, written to the normal-monster damage label as a
    /// raw number.
    /// </summary>
    public void SetChange_AddDmgCommonMon()
    {
        float _ret_addDmgCommonMon = 0;

        if (isServerData == true)
        {
            _ret_addDmgCommonMon = NetworkData.UserInfo.instance.playerStatusDatas.GetAddDamage_CommonMonster();
        }
        else
        {
            _ret_addDmgCommonMon = curStatusData.GetAddDamage_CommonMonster();
        }

        if (lb_addDmg_normalMon_value)
        {
            lb_addDmg_normalMon_value.text = _ret_addDmgCommonMon.ToString();
        }
    }

    /// <summary>
    /// Additional damage against boss monsters, written as a raw number.
    /// </summary>
    public void SetChange_AddDmgBossMon()
    {
        float _ret_addDmgBossMon = 0;

        if (isServerData == true)
        {
            _ret_addDmgBossMon = NetworkData.UserInfo.instance.playerStatusDatas.GetAddDamage_BossMonster();
        }
        else
        {
            _ret_addDmgBossMon = curStatusData.GetAddDamage_BossMonster();
        }

        if (lb_addDmg_bossMon_value)
        {
            lb_addDmg_bossMon_value.text = _ret_addDmgBossMon.ToString();
        }
    }

    // 추가 피해 감소 (일반)
    public void SetChange_ReduceCommonMon()
    {
        // The common-monster damage reduction goes into lb_addHit_normalMon_value, the label
        // titled from the "damage against mob" key.
        float _ret_reduceCommonMon = 0;

        if (isServerData == true)
        {
            _ret_reduceCommonMon = NetworkData.UserInfo.instance.playerStatusDatas.GetReduceHitDamage_CommonMonster();
        }
        else
        {
            _ret_reduceCommonMon = curStatusData.GetReduceHitDamage_CommonMonster();
        }

        if (lb_addHit_normalMon_value)
        {
            lb_addHit_normalMon_value.text = _ret_reduceCommonMon.ToString();
        }
    }

    // 추가 피해 감소 (보스)
    public void SetChange_ReduceBossMon()
    {
        // The boss damage reduction goes into lb_addHit_bossMon_value as a raw number.
        float _ret_reduceBossMon = 0;

        if (isServerData == true)
        {
            _ret_reduceBossMon = NetworkData.UserInfo.instance.playerStatusDatas.GetReduceHitDamage_BossMonster();
        }
        else
        {
            _ret_reduceBossMon = curStatusData.GetReduceHitDamage_BossMonster();
        }

        if (lb_addHit_bossMon_value)
        {
            lb_addHit_bossMon_value.text = _ret_reduceBossMon.ToString();
        }
    }

    /// <summary>
    /// The HP steal fraction is shown as a percentage. For example, 0.03 becomes "3.00%".
    /// </summary>
    public void SetChange_SteelHP()
    {
        float _ret_steelHP = 0;

        if (isServerData == true)
        {
            _ret_steelHP = NetworkData.UserInfo.instance.playerStatusDatas.GetStealHP_Percent();
        }
        else
        {
            _ret_steelHP = curStatusData.GetStealHP_Percent();
        }

        if (lb_stealHP_value)
        {
            lb_stealHP_value.text = (_ret_steelHP * 100).ToString("N2") + "%";
        }
    }

    // 캐릭터의 고유 전투력 업데이트
    public void SetTotalPower_Server(float _power)
    {
        if (curStatusData != null)
        {
            // The float is truncated to int, so 1234.9 is stored as 1234. The value is dropped
            // when there is no local data.
            curStatusData.totalPower_Server = (int)_power;
        }
    }

    /// <summary>
    /// Delegates to the local StatusData. The flag is passed through, and its effect lies in
    /// StatusData.GetTotalPower.
    /// </summary>
    public float GetTotalPower(bool _server_power = true)
    {
        float _power = curStatusData.GetTotalPower(_server_power);

        return _power;
    }

    #region PK, 상태이상
    public void SetPK_Condition()
    {
        // PK values come from the local copy only and are shown as fractions times 100.
        float _ret = curStatusData.GetPK_Attack();

        if (lb_Value_pk_atk)
        {
            lb_Value_pk_atk.text = (_ret * 100).ToString("N2") + "%";
        }

        _ret = curStatusData.GetPK_Defence();

        if (lb_Value_pk_def)
        {
            lb_Value_pk_def.text = (_ret * 100).ToString("N2") + "%";
        }
    }

    public void SetStateCondition()
    {
        // Each condition id is read from the local data and written to its paired label. Rate rows
        // divide the raw value by 100 and add "%", so 2500 shows as "25.00%".
        float _ret = curStatusData.GetConditionData(11000);
        if (lb_Value_Rate_Stun)
            lb_Value_Rate_Stun.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11001);
        if (lb_Value_Rate_Slow)
            lb_Value_Rate_Slow.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11003);
        if (lb_Value_Rate_Poison)
            lb_Value_Rate_Poison.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11006);
        if (lb_Value_Rate_Bleed)
            lb_Value_Rate_Bleed.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11008);
        if (lb_Value_Rate_Freeze)
            lb_Value_Rate_Freeze.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11014);
        if (lb_Value_Rate_Electric)
            lb_Value_Rate_Electric.text = (_ret / 100).ToString("N2") + "%";

        // Time rows divide by 1000 with no unit suffix. For example, 1500 shows as "1.50".
        _ret = curStatusData.GetConditionData(12000);
        if (lb_Value_Time_Stun)
            lb_Value_Time_Stun.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12001);
        if (lb_Value_Time_Slow)
            lb_Value_Time_Slow.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12003);
        if (lb_Value_Time_Poison)
            lb_Value_Time_Poison.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12006);
        if (lb_Value_Time_Bleed)
            lb_Value_Time_Bleed.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12008);
        if (lb_Value_Time_Freeze)
            lb_Value_Time_Freeze.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12014);
        if (lb_Value_Time_Electric)
            lb_Value_Time_Electric.text = (_ret / 1000).ToString("N2");

        // The extra-damage rows use the same /100 percentage form as the rate rows. There are only
        // four ids here, matching the four labels.
        _ret = curStatusData.GetConditionData(13003);
        if (lb_Value_AddDam_Poison)
            lb_Value_AddDam_Poison.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(13006);
        if (lb_Value_AddDam_Bleed)
            lb_Value_AddDam_Bleed.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(13008);
        if (lb_Value_AddDam_Freeze)
            lb_Value_AddDam_Freeze.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(13014);
        if (lb_Value_AddDam_Electric)
            lb_Value_AddDam_Electric.text = (_ret / 100).ToString("N2") + "%";

        #region
        // The resist rows use the /100 percentage form, and each id is the offensive rate id plus
        // 100.
        _ret = curStatusData.GetConditionData(11100);
        if (lb_Value_resist_Stun)
            lb_Value_resist_Stun.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11101);
        if (lb_Value_resist_Slow)
            lb_Value_resist_Slow.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11103);
        if (lb_Value_resist_Poison)
            lb_Value_resist_Poison.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11106);
        if (lb_Value_resist_Bleed)
            lb_Value_resist_Bleed.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11108);
        if (lb_Value_resist_Freeze)
            lb_Value_resist_Freeze.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(11114);
        if (lb_Value_resist_Electric)
            lb_Value_resist_Electric.text = (_ret / 100).ToString("N2") + "%";
        #endregion

        #region 지속 시간 감소
        // The duration-reduction rows use the /1000 form with no suffix, the same as the offensive
        // time rows.
        _ret = curStatusData.GetConditionData(12100);
        if (lb_Value_reduce_Time_Stun)
            lb_Value_reduce_Time_Stun.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12101);
        if (lb_Value_reduce_Time_Slow)
            lb_Value_reduce_Time_Slow.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12103);
        if (lb_Value_reduce_Time_Poison)
            lb_Value_reduce_Time_Poison.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12106);
        if (lb_Value_reduce_Time_Bleed)
            lb_Value_reduce_Time_Bleed.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12108);
        if (lb_Value_reduce_Time_Freeze)
            lb_Value_reduce_Time_Freeze.text = (_ret / 1000).ToString("N2");

        _ret = curStatusData.GetConditionData(12114);
        if (lb_Value_reduce_Time_Electric)
            lb_Value_reduce_Time_Electric.text = (_ret / 1000).ToString("N2");


        // The damage-reduction rows use the /100 percentage form, one for each of the four
        // damage-over-time families.
        _ret = curStatusData.GetConditionData(13103);
        if (lb_Value_reduceDam_Poison)
            lb_Value_reduceDam_Poison.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(13106);
        if (lb_Value_reduceDam_Bleed)
            lb_Value_reduceDam_Bleed.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(13108);
        if (lb_Value_reduceDam_Freeze)
            lb_Value_reduceDam_Freeze.text = (_ret / 100).ToString("N2") + "%";

        _ret = curStatusData.GetConditionData(13114);
        if (lb_Value_reduceDam_Electric)
            lb_Value_reduceDam_Electric.text = (_ret / 100).ToString("N2") + "%";
        #endregion
    }
    #endregion

    #region 속성
    /// <summary>
    /// Fills the eight race attribute rows from the local data. Four ids feed the attack labels and
    /// four feed the defence labels, each shown as a point count and a rate.
    /// </summary>
    public void SetElement()
    {
        // A row with no attribute entry falls back to a default-constructed AttributeData, so its
        // labels still get text instead of keeping stale values.
        AttributeData _attData = curStatusData.GetAttributePoint(3221);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Human_Atk)
        {
            // For example, a point of 40 displays as "(40)".
            lb_Point_Human_Atk.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Human_Atk)
        {
            // The rate is a fraction. For example, 0.125 displays as "12.50%".
            lb_Value_Human_Atk.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        // The variable is reused for the next id. Resetting it first keeps each row's null check
        // tied to its own lookup.
        _attData = null;
        _attData = curStatusData.GetAttributePoint(3222);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Dragon_Atk)
        {
            lb_Point_Dragon_Atk.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Dragon_Atk)
        {
            lb_Value_Dragon_Atk.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
        _attData = curStatusData.GetAttributePoint(3223);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Demon_Atk)
        {
            lb_Point_Demon_Atk.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Demon_Atk)
        {
            lb_Value_Demon_Atk.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
        _attData = curStatusData.GetAttributePoint(3224);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Divinity_Atk)
        {
            lb_Point_Divinity_Atk.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Divinity_Atk)
        {
            lb_Value_Divinity_Atk.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
        _attData = curStatusData.GetAttributePoint(3231);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Human_Def)
        {
            lb_Point_Human_Def.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Human_Def)
        {
            lb_Value_Human_Def.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
        _attData = curStatusData.GetAttributePoint(3232);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Dragon_Def)
        {
            lb_Point_Dragon_Def.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Dragon_Def)
        {
            lb_Value_Dragon_Def.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
        _attData = curStatusData.GetAttributePoint(3233);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Demon_Def)
        {
            lb_Point_Demon_Def.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Demon_Def)
        {
            lb_Value_Demon_Def.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
        _attData = curStatusData.GetAttributePoint(3234);

        if (_attData == null)
        {
            _attData = new AttributeData();
        }

        if (lb_Point_Divinity_Def)
        {
            lb_Point_Divinity_Def.text = string.Format("({0})", _attData.Point);
        }

        if (lb_Value_Divinity_Def)
        {
            lb_Value_Divinity_Def.text = (_attData.Rate * 100).ToString("N2") + "%";
        }

        _attData = null;
    }

    /// <summary>
    /// Builds the mine section from global user data and the mine table. Every label is reached by
    /// hierarchy path, so missing nodes are skipped.
    /// </summary>
    public void SetMineInfo()
    {
        // The table lookup is keyed by the player's accumulated mine points. A null row leaves
        // level, speed and percent at their defaults below.
        TableDataMine _mineData = TableManager.instance.GetMineData(NetworkData.UserInfo.instance.GetGoods(WealthType.MinePoint));

        int _level = 0;

        // The speed starts from the mine buff and then gains the table and collect-buff terms.
        float _speed = NetworkData.UserInfo.instance.GetMineBuffSpeed();

        float _percent = 0f;

        if (_mineData != null)
        {
            _level = _mineData.level;

            // Table speed and success appear to be stored as hundredths. For example, a speed of
            // 250 adds 2.5.
            _speed += (_mineData.speed / 100f);

            _percent = _mineData.success / 100f;
        }

        if (curStatusData != null && curStatusData.etcStatus != null)
        {
            // The collect buff is a fraction scaled by 100 before it is added. For example, 0.05
            // adds 5.
            _speed += curStatusData.etcStatus.GetBUff_Result_Collect() * 100;
        }

        int _exp = 0;

        // Sums the exp of table rows 1 through the current level, and rows that are missing are
        // skipped. For example, level 3 with row exps 100, 200 and 300 gives 600. Level 0 gives 0.
        for (int i = 1; i <= _level; ++i)
        {
            _mineData = TableManager.instance.tableDataMine.GetData(i);

            if (_mineData == null)
                continue;

            _exp += _mineData.exp;
        }

        // The titles are localized on each redraw and written by path, in the same way as the
        // item, exp and gold titles.
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_mineLevel", CommonMethod.GetLocalText("IDS_Status_MineLevel"));
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_mineExp", CommonMethod.GetLocalText("IDS_Status_MineExp"));
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_mineSpeed", CommonMethod.GetLocalText("IDS_Status_MineSpeed"));
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_minePercent", CommonMethod.GetLocalText("IDS_Status_MinePercent"));

        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_levelValue", _level.ToString());
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_speedValue", string.Format("{0}%", _speed.ToString("N2")));
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_percentValue", string.Format("{0}%", _percent.ToString("N2")));
        // Shows the current mine points against the summed exp. For example, 450 points at level 3
        // above shows "450 / 600".
        LabelSetting("Scroll View/Grid/SubInfo/Info/lbl_mineExpValue", string.Format("{0} / {1}", NetworkData.UserInfo.instance.GetGoods(WealthType.MinePoint), _exp));
    }

    /// <summary>
    /// 속성 정보 높은 순으로 정렬
    /// </summary>
    int Compare(AttributeData lhs, AttributeData rhs)
    {
        // Orders attributes by Point, highest first. Ties and lower values both return 1.
        if (lhs.Point > rhs.Point)
        {
            return -1;
        }

        return 1;
    }

    /// <summary>
    /// Looks up the given id in the localization table and returns that text.
    /// </summary>
    string GetAttributeGrade(string id)
    {
        return CommonMethod.GetLocalText(id);
    }

    void SetAttributeNameColor(UILabel _uiLabel, int id)
    {
        // The ids are matched in pairs that share a name colour. Any other id gets the default
        // lavender tone.
        switch (id)
        {
            case 3201:
            case 3211:
                _uiLabel.color = new Color(255f / 255, 94f / 255, 94f / 255);
                break;
            case 3202:
            case 3212:
                _uiLabel.color = new Color(122f / 255, 219f / 255, 255f / 255);
                break;
            case 3203:
            case 3213:
                _uiLabel.color = new Color(255f / 255, 226f / 255, 148f / 255);
                break;
            default:
                _uiLabel.color = new Color(207f / 255, 195f / 255, 230f / 255);
                break;
        }
    }
    void SetAttributeGradeColor(UILabel _uiLabel, int point)
    {
        // At 640 points or more the label switches to a white base with a gold top-to-bottom
        // gradient.
        if (point >= 640)
        {
            _uiLabel.applyGradient = true;
            _uiLabel.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
            _uiLabel.gradientTop = new Color(255 / 255f, 238 / 255f, 161 / 255f);
            _uiLabel.gradientBottom = new Color(232 / 255f, 179 / 255f, 88 / 255f);
        }
        else
        {
            // The gradient is turned off explicitly, so a label that crossed the threshold earlier
            // does not keep it.
            _uiLabel.applyGradient = false;
            _uiLabel.color = new Color(210f / 255, 210f / 255, 210f / 255);
        }
    }
    #endregion

    /// <summary>
    /// Sets the text of a UILabel found by a path relative to this object's transform. It returns
    /// quietly when the node or the component is missing.
    /// </summary>
    void LabelSetting(string _path, string _text)
    {
        // transform.Find searches from this transform downward, so the paths depend on the prefab
        // hierarchy under the popup.
        Transform _tf = transform.Find(_path);

        if (_tf == null)
        {
            return;
        }

        UILabel _uiLabel = _tf.GetComponent<UILabel>();

        if (_uiLabel == null)
        {
            return;
        }

        _uiLabel.text = _text;
    }

    /// <summary>
    /// Returns a localized status name for the type, or an empty string when the status table has
    /// no row for that id.
    /// </summary>
    string GetStatusName(StatusOptionType _type)
    {
        string _name = string.Empty;
        TableDataStatusID _data = TableManager.instance.tableDataStatusID.GetData((int)_type);

        if (_data != null)
        {
            // The table's name_kor field is used as the localization key, not as display text.
            _name = CommonMethod.GetLocalText(_data.name_kor);
        }

        return _name;
    }
    #endregion

    #region 속성 아이콘 파일명
    /// <summary>
    /// Returns the icon name from the attribute table for the fourteen attribute types listed
    /// below. It returns an empty string for any other type or when a row is missing.
    /// </summary>
    string GetAttributeIcon(StatusOptionType _type)
    {
        string _icon = string.Empty;

        switch (_type)
        {
            case StatusOptionType.ATTRIBUTE_HUMAN_ATT:      //  인족 공격 속성 강화
            case StatusOptionType.ATTRIBUTE_DRAGON_ATT:     //  용족 공격 속성 강화
            case StatusOptionType.ATTRIBUTE_DEMON_ATT:      //  마족 공격 속성 강화
            case StatusOptionType.ATTRIBUTE_TAOIST_ATT:      //  신선 공격 속성 강화
            case StatusOptionType.ATTRIBUTE_HUMAN_DEF:      //  인족 방어 속성 강화
            case StatusOptionType.ATTRIBUTE_DRAGON_DEF:     //  용족 방어 속성 강화
            case StatusOptionType.ATTRIBUTE_DEMON_DEF:      //  마족 방어 속성 강화
            case StatusOptionType.ATTRIBUTE_TAOIST_DEF:      //  신선 방어 속성 강화
            case StatusOptionType.ATTRIBUTE_FIRE_ATT:       //  불 속성 데미지
            case StatusOptionType.ATTRIBUTE_WATER_ATT:      //  물 속성 데미지
            case StatusOptionType.ATTRIBUTE_EARTH_ATT:      //  땅 속성 데미지
            case StatusOptionType.ATTRIBUTE_FIRE_DEF:       //  불 속성 피해 감소
            case StatusOptionType.ATTRIBUTE_WATER_DEF:      //  물 속성 피해 감소
            case StatusOptionType.ATTRIBUTE_EARTH_DEF:      //  땅 속성 피해 감소
                {
                    // The enum value cast to int is the attribute table key, so enum and table ids
                    // must stay aligned.
                    TableDataAttribute _data = TableManager.instance.tableDataAttribute.GetData((int)_type);

                    if (_data != null)
                    {
                        _icon = _data.icon;
                    }
                }
                break;
            default:
                break;
        }

        return _icon;
    }
    #endregion
}
