/*
 * Manages a world-map target panel for a field monster, a raid boss or another user by toggling
 * the Body, Body/Field and Body/Raid children and filling labels under Body/Common. Activate
 * filters the call by dungeon watch mode, raid-only rules and whether the attacker is the local
 * player. It then records the target's object ID and class type and fills the name, grade, boss
 * decorations and weakness text. SetHp accepts only updates for the recorded ID and type, or any
 * user update, looks up the gauges for the current layout, and runs a two-stage drain animation.
 * UpdateShow restarts a coroutine that hides the panel after a delay, and OnEnable uses the stored
 * start time and timeout to hide a panel whose time has already run out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


public class UI_MonsterInfo_MMO : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the most recently awakened panel.
    /// </summary>
    public static UI_MonsterInfo_MMO instance;

    /// <summary>
    /// Child names under Body; they are joined into paths such as Body/Raid/SpriteHpGauge1.
    /// </summary>
    private const string COMMON_OBJECT = "Common";
    private const string RAID_OBJECT = "Raid";
    private const string FIELD_OBJECT = "Field";
    //=============================================================================VARAIBLES_COMMON=
    float GaugePivot = 0;
    const float EffectDuration = 0.2f;
    const float GaugeDelay = 0.25f;
    /// <summary>
    /// Gates the effect sprite updates in SetHp and ReduceHpGage; nothing in this class sets it to
    /// false.
    /// </summary>
    bool _HP_EffectCh = true;
    int monster_type = 0;
    /// <summary>
    /// Identity of the shown target, set by Activate or UserInfoActive; SetHp drops updates that do
    /// not match unless they are flagged as user updates.
    /// </summary>
    uint monsterId = 0;
    /// <summary>
    /// Gradient colors for raid boss names, written as 0–255 channel values divided by 255.
    /// </summary>
    Color raidNameColorTop = new Color(255 / 255f, 238 / 255f, 161 / 255f);
    Color raidNameColorBottom = new Color(232 / 255f, 179 / 255f, 88 / 255f);

    /// <summary>
    /// Pending auto-hide coroutine, kept so UpdateShow can stop it before scheduling a new one.
    /// </summary>
    IEnumerator hpOffEvent = null;
    Coroutine _reduceRoutine;
    /// <summary>
    /// Time.time when the last auto-hide was scheduled and its length in seconds; OnEnable compares
    /// them to decide whether the panel is stale.
    /// </summary>
    float activeTime = 0f;
    float deactiveTime = 0f;

    const int WEAK_ATTRIBUTE_COUNT = 2;

    void Awake() {
        instance = this;

		// Outside the world map, Awake stops after registering the instance.
		if (GlobalUtil.GetCheckWorldmap() == false)
			return;

        _HP_EffectCh = true;
    }

    void OnDestroy() {
    }

    private void OnEnable() {
        // Unity stops coroutines when the object is deactivated, so the pending hide may never
        // have run. Example: scheduled at 100 with a 3 s timeout, re-enabling at 104 gives 4 > 3
        // and hides the panel; at 102 it stays visible.
        if(Time.time - activeTime > deactiveTime) {
            AllDeactivate();
        }
    }

    public void Enable_SceneChange() {
        AllDeactivate();
    }

    /// <summary>
    /// True when the given ID equals the one recorded by Activate or UserInfoActive.
    /// </summary>
    public bool CheckObjectID(uint _objectID) {
        if(monsterId == _objectID) {
            return true;
        }
        return false;
    }

    private void SetTime(float _deactiveTime) {
        activeTime = Time.time;
        deactiveTime = _deactiveTime;
    }

    /// <summary>
    /// 몹 정보 창 활성화
    /// </summary>
    public void Activate(int _tableClassType, string name, uint attackerID = 0, uint monsterObjectID = 0, int SubClass = 0) {
        // An inactive panel shows nothing and hides its body sections instead.
        if(!gameObject.activeInHierarchy) {
            AllDeactivate();
            return;
        }

        // CheckRaid returning true ends activation before any state changes.
        if(CheckRaid(_tableClassType, attackerID)) {
            return;
        }

        // A nonzero attacker must be the local player's object, so hits by others leave the panel
        // alone; an attackerID of zero skips this check.
        if(attackerID.Equals(0) == false) {
            if(WorldMap_FieldManager.instance != null) {
                WorldMap_PC_Controller localPC = WorldMap_FieldManager.instance.GetLocalPlayerController();

                if(localPC.objectID.Equals(attackerID) == false) {
                    return;
                }
            }
        }

        // Body is made visible before the class-specific section is chosen.
        CommonMethod.UpdateGameObjectVisible(transform, "Body", true);

        monsterId = monsterObjectID;
        monster_type = _tableClassType;

        // Raid bosses get no auto-hide timer here. Other classes schedule a 10 s hide, which
        // UpdateMonsterInfo replaces with 3 s if the world-map check below passes.
        if(_tableClassType.Equals((int)e_MonsterClassType.TABLE_CLASS_RAID_BOSS) == false) {
            UpdateShow(10f);
        }

		// Off the world map, Body stays visible but no section or text is filled.
		if (GlobalUtil.GetCheckWorldmap () == false)
			return;

        switch((e_MonsterClassType)_tableClassType) {
            case e_MonsterClassType.TABLE_CLASS_RAID_BOSS: {
                    UpdateRaidMonsterInfo(name);
                    SetName(name);

                    SetWeaknessAttribute(monsterId);

                    // Raid layout: the Field section is hidden and Raid is shown.
                    CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT, false);
                    CommonMethod.UpdateGameObjectVisible(transform, "Body/" + RAID_OBJECT, true);
                }
                break;
            default: {
                    // Every other class uses the field layout, with SubClass passed on as the
                    // grade.
                    UpdateMonsterInfo(name, SubClass, _tableClassType);
                }
                break;
            }
    }
    /// <summary>
    /// 유저 정보 창 활성화
    /// </summary>
    /// <param name="_name">Name.</param>
    /// <param name="_objectID">Object ID.</param>
    public void ActivateUserInfo(string _name, uint _objectID) {
        // Users get a 3 s panel in the field layout, without grade or weakness text.
        UserInfoActive(_objectID, _name, 3f);
    }
    /// <summary>
    /// 몹 정보 창 비활성화
    /// </summary>
    public void AllDeactivate() {
		if (GlobalUtil.GetCheckWorldmap () == false)
			return;

        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT, false);
        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + RAID_OBJECT, false);
        CommonMethod.UpdateGameObjectVisible(transform, "Body", false);
    }
    /// <summary>
    /// 몹 정보 창 비활성화
    /// </summary>
    public void Deactivate(int _tableClassType) {
		if (GlobalUtil.GetCheckWorldmap () == false)
			return;

        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT, false);
        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + RAID_OBJECT, false);
        CommonMethod.UpdateGameObjectVisible(transform, "Body", false);
    }
    /// <summary>
    /// 체력바 및 몹 이름 설정
    /// </summary>
    public void SetHp(int currentHp, int nextHp, int hpMax, int _classType, uint monsterId = 0, bool isattack = true, bool _user = false) {
        // 해당 몹이 아닐시 정보 갱신 안함
        if(!gameObject.activeInHierarchy) {
            if(nextHp <= 0) {
                nextHp = 0;
            }
            // An inactive panel hides its sections instead of updating the gauges.
            Deactivate(_classType);
            return;
        }

        if(!gameObject.activeSelf) {
            return;
        }

        // Updates for a different class type or object ID are dropped unless _user is set, which
        // bypasses both checks.
        if(monster_type != _classType && !_user) {
            return;
        }

        if (!this.monsterId.Equals(monsterId) && !_user) {
            return;
        }

        // A target at zero HP shortens the remaining display to 3 s.
        if(nextHp <= 0) {
            nextHp = 0;
            UpdateShow(3f);
        }

        // Example: currentHp 800, nextHp 500, hpMax 1000 gives 0.8 and 0.5; a non-positive nextHp
        // counts as 0.
        float currentHpPer = (float)currentHp / (float)hpMax;
        float nextHpPer = nextHp > 0 ? (float)nextHp / (float)hpMax : 0;
        // During attacks, a target ratio above the current one is treated as a heal and ignored.
        if (currentHpPer < nextHpPer && isattack) {
            return;
        }

        if (_reduceRoutine != null) {
            StopCoroutine(_reduceRoutine);
        }

        UISprite spt_hpGration1 = null;
        UISprite spt_hpGration2 = null;
        UISprite spt_hpEffect = null;
        TweenAlpha tweenAlpha = null;

        // The label shows nextHp over hpMax, each formatted by GetCommaText.
        CommonMethod.UpdateUILabel(transform, "Body/Common/LabelHP", string.Format("{0}/{1}", CommonMethod.GetCommaText(nextHp), CommonMethod.GetCommaText(hpMax)));

        // Gauge sprites come from the Raid or Field section by class; the effect sprite and its
        // tween always come from Common.
        NGUIContainer container = new NGUIContainer(transform);
        switch((e_MonsterClassType)_classType) {
            case e_MonsterClassType.TABLE_CLASS_RAID_BOSS: {
                    spt_hpGration1 = container.GetNGUI<UISprite>("Body/" + RAID_OBJECT + "/SpriteHpGauge1");
                    spt_hpGration2 = container.GetNGUI<UISprite>("Body/" + RAID_OBJECT + "/SpriteHpGauge2");
                    spt_hpEffect = container.GetNGUI<UISprite>("Body/" + COMMON_OBJECT + "/HpEffect");
                    tweenAlpha = container.GetNGUI<TweenAlpha>("Body/" + COMMON_OBJECT + "/HpEffect");
                }
                break;

            default: {
                    spt_hpGration1 = container.GetNGUI<UISprite>("Body/" + FIELD_OBJECT + "/SpriteHpGauge1");
                    spt_hpGration2 = container.GetNGUI<UISprite>("Body/" + FIELD_OBJECT + "/SpriteHpGauge2");
                    spt_hpEffect = container.GetNGUI<UISprite>("Body/" + COMMON_OBJECT + "/HpEffect");
                    tweenAlpha = container.GetNGUI<TweenAlpha>("Body/" + COMMON_OBJECT + "/HpEffect");
                }
                break;
        }
        // If any of the four lookups fails, no gauge changes and no drain starts, although the
        // previous drain has already been stopped.
        if (spt_hpGration1 != null && spt_hpGration2 != null && spt_hpEffect != null && tweenAlpha != null) {
            // Gage1은 즉각 반영, Gage2는 딜레이 후 반영
            spt_hpGration1.fillAmount = currentHpPer;
            // Both gauges jump to the pre-hit ratio so the drain starts from the same point.
            spt_hpGration2.fillAmount = currentHpPer;

            if(_HP_EffectCh == true) {
                spt_hpEffect.fillAmount = currentHpPer;
                tweenAlpha.duration = EffectDuration;
                // Restarting the tween from its beginning replays the flash on every hit.
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
            }

            // The sprites are passed in because they depend on the layout; the coroutine holds
            // them until it ends.
            _reduceRoutine = StartCoroutine(ReduceHpGage(nextHpPer, spt_hpGration1, spt_hpGration2, spt_hpEffect));
        }
    }

    /// <summary>
    /// HpGage 차감 효과
    /// </summary>
    /// <returns>The hp gage.</returns>
    /// <param name="nextAmount">차감되어질 체력 %</param>
    IEnumerator ReduceHpGage(float nextAmount, UISprite _spt1, UISprite _spt2, UISprite _spt_effect) {
        // Front gauge step is deltaTime*4 plus the growing pivot, clamped at the target. Example
        // at 60 fps from 0.8 to 0.5: steps of about 0.067, 0.068, 0.069 and so on reach 0.5 in 5
        // frames.
        GaugePivot = 0;

        while(_spt1.fillAmount - nextAmount > 0) {
            _spt1.fillAmount -= (Time.deltaTime * 4f + GaugePivot);
            GaugePivot += 0.001f;

            if(_spt1.fillAmount < nextAmount)
                _spt1.fillAmount = nextAmount;

            yield return null;
        }

        // The pause keeps the lost chunk visible on the back gauge before it follows.
        yield return new WaitForSeconds(GaugeDelay);

        GaugePivot = 0;

        // The back gauge and the effect sprite shrink at deltaTime*2 plus the pivot, so 0.8 to 0.5
        // takes about 9 frames at 60 fps; only the back gauge is clamped.
        while(_spt2.fillAmount - _spt1.fillAmount > 0) {
            _spt2.fillAmount -= (Time.deltaTime * 2f + GaugePivot);

            if(_HP_EffectCh == true) {
                _spt_effect.fillAmount -= (Time.deltaTime * 2f + GaugePivot);
            }

            GaugePivot += 0.0005f;

            if(_spt2.fillAmount < _spt1.fillAmount)
                _spt2.fillAmount = _spt1.fillAmount;

            yield return null;
        }
    }

    /// <summary>
    /// Only the raid gauge sprite is swapped, and only while a raid boss is recorded.
    /// </summary>
    public void SetHpBar_Image(bool isFreeze) {
        if(monster_type != (int)e_MonsterClassType.TABLE_CLASS_RAID_BOSS)
            return;

        if (isFreeze) {
            CommonMethod.UpdateUISprite(transform, "Body/" + RAID_OBJECT + "/SpriteHpGauge1", "target_info_hp_7");
        } else {
            CommonMethod.UpdateUISprite(transform, "Body/" + RAID_OBJECT + "/SpriteHpGauge1", "target_info_hp_1");
        }
    }

    /// <summary>
    /// Grades 1–4 map to their own background; any other value falls back to grade 1.
    /// </summary>
    private string GetGradeIMG(int grade) {
        string imgName = string.Empty;

        switch(grade) {
            case 1: imgName = "bg_monster_grade_01"; break;
            case 2: imgName = "bg_monster_grade_02"; break;
            case 3: imgName = "bg_monster_grade_03"; break;
            case 4: imgName = "bg_monster_grade_04"; break;
            default: imgName = "bg_monster_grade_01"; break;
        }

        return imgName;
    }

    /// <summary>
    /// Grades 1–4 map to their own text key; any other value falls back to grade 1, and the key is
    /// localized before it is returned.
    /// </summary>
    private string GetGradeTxt(int grade) {
        string imgText = string.Empty;

        switch(grade) {
            case 1: imgText = "IDS_Title_MobClass_1"; break; //레어 레벨1
            case 2: imgText = "IDS_Title_MobClass_2"; break; //레어 레벨2
            case 3: imgText = "IDS_Title_MobClass_3"; break; //레어 레벨3
            case 4: imgText = "IDS_Title_MobClass_4"; break; //레어 레벨4
            default: imgText = "IDS_Title_MobClass_1"; break;
        }

        return CommonMethod.GetLocalText(imgText);
    }

    /// <summary>
    /// Waits the given seconds and then hides the panel; it is started only through UpdateShow.
    /// </summary>
    IEnumerator HpOff(float time) {
        yield return new WaitForSeconds(time);
        AllDeactivate();
        yield return true;
    }

    /// <summary>
    /// Resolves the spawn entry by zenID, first in the world map table and then in the random boss
    /// table, to get a monster ID. That row's first two weakAttribute entries are localized, a
    /// result of "0" becomes empty, and the two are joined with a tab. A missing controller gives
    /// an empty string; a missing monster row logs a warning and returns null.
    /// </summary>
    private string GetWeakAttribute(uint _monsterObjectID) {
        WorldMap_Monster_Controller data = WorldMap_FieldManager.instance.GetMonsterController(_monsterObjectID);

        if(data == null)
            return string.Empty;

        int monsterID = 0;

        TableDataWorldMapRP worldMapRP = TableManager.instance.tableDataWorldMapRP.GetData((int)data.zenID);

        if(worldMapRP== null) {
            TableDataRandomBossRegion randomBossRP = TableManager.instance.tableDataRandomBossRegion.GetData((int)data.zenID);

            if(randomBossRP != null) {
                monsterID = randomBossRP.boss_id;
            }
        }
        else {
            monsterID = worldMapRP.monsterID;
        }

        TableDataWorldMonster worldMonster = TableManager.instance.tableDataWorldMonster.GetData(monsterID);

        if (worldMonster == null) {
            LogMgr.LogWarning(LogEnum.Default, "[UI_MonsterInfo_MMO : GetWeakAttribute] Not Found Monster Info. Monster ID = {0}", monsterID);
            return null;
        }

        string leftAttribute = CommonMethod.GetLocalText(worldMonster.weakAttribute[0]);
        if (leftAttribute.Equals("0"))
            leftAttribute = string.Empty;

        string rightAttribute = CommonMethod.GetLocalText(worldMonster.weakAttribute[1]);
        if (rightAttribute.Equals("0"))
            rightAttribute = string.Empty;

        return string.Format("{0}	{1}", leftAttribute, rightAttribute);
    }

    private void UserInfoActive(uint _objectID, string _name, float _time) {
        monsterId = _objectID;
        SetName(_name);
        UpdateShow(_time);

        CommonMethod.UpdateGameObjectVisible(transform, "Body", true);
        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT, true);
        // The grade badge and the weakness text are cleared because they describe monsters only.
        CommonMethod.UpdateGameObjectVisible(transform, "Body/Field/SpriteGrade", false);
        CommonMethod.UpdateUILabel(transform, "Body/Common/lbl_WeaknessAttribute", string.Empty);
    }

    private void UpdateMonsterInfo(string _name, int _subClass, int _tableClassType) {
        // Field monsters use a plain name label, so the raid gradient is switched off.
        Transform nameLableTransform = transform.Find("Body/Common/LabelName");
        if(nameLableTransform != null) {
            UILabel nameLable = nameLableTransform.GetComponent<UILabel>();
            if(nameLable != null)
                nameLable.applyGradient = false;
        }

        // Normal monsters hide the boss decorations and the three field boss classes show them;
        // any other class leaves them as they were.
        switch((e_MonsterClassType)_tableClassType) {
            case e_MonsterClassType.TABLE_CLASS_NORMAL: {
                    CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT + "/FieldBossDeco_Left", false);
                    CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT + "/FieldBossDeco_Right", false);
                }
                break;

            case e_MonsterClassType.TABLE_CLASS_FIELD_BOSS_LOW:
            case e_MonsterClassType.TABLE_CLASS_FIELD_BOSS_MID:
            case e_MonsterClassType.TABLE_CLASS_FIELD_BOSS_HIGH: {
                    CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT + "/FieldBossDeco_Left", true);
                    CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT + "/FieldBossDeco_Right", true);
                }
                break;
        }
        
        SetName(_name);
        SetGrade(_subClass);

        SetWeaknessAttribute(monsterId);

        // Replaces any earlier timer, including Activate's 10 s one, with a 3 s hide.
        UpdateShow(3f);

        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + FIELD_OBJECT, true);
        CommonMethod.UpdateGameObjectVisible(transform, "Body/" + RAID_OBJECT, false);
    }

    private void UpdateRaidMonsterInfo(string _name) {
        // Raid bosses get the gold gradient on their name label.
        Transform nameLableTransform = transform.Find("Body/Common/LabelName");
        if(nameLableTransform != null) {
            UILabel nameLable = nameLableTransform.GetComponent<UILabel>();
            if(nameLable != null) {
                nameLable.applyGradient = true;
                nameLable.gradientTop = raidNameColorTop;
                nameLable.gradientBottom = raidNameColorBottom;
            }
        }

        SetName(_name);
        SetWeaknessAttribute(monsterId);
    }

    /// <summary>
    /// Only one hide timer runs at a time: the old one is stopped, a new one is started, and its
    /// start time and length are stored for OnEnable.
    /// </summary>
    private void UpdateShow(float _time) {
        if(hpOffEvent != null) {
            StopCoroutine(hpOffEvent);
        }

        hpOffEvent = HpOff(_time);
        StartCoroutine(hpOffEvent);

        SetTime(_time);
    }

    private void SetName(string _name) {
        CommonMethod.UpdateUILabel(transform, "Body/Common/LabelName", _name);
    }

    /// <summary>
    /// Shows the grade badge and sets both its sprite and its localized label from the same grade
    /// value.
    /// </summary>
    private void SetGrade(int _class) {
        CommonMethod.UpdateGameObjectVisible(transform, "Body/Field/SpriteGrade", true);
        CommonMethod.UpdateUISprite(transform, "Body/Field/SpriteGrade", GetGradeIMG(_class));
        CommonMethod.UpdateUILabel(transform, "Body/Field/SpriteGrade/Label", GetGradeTxt(_class));
    }

    private void SetWeaknessAttribute(uint _ID) {
        CommonMethod.UpdateUILabel(transform, "Body/Common/lbl_WeaknessAttribute", GetWeakAttribute(_ID));
    }

    /// <summary>
    /// Returns true to block activation. When the field manager exists and reports no dungeon,
    /// nothing is blocked. Otherwise, watch mode blocks attackers other than the watched one, and
    /// every class except raid boss is blocked. Example: in a dungeon, a hit on a normal monster
    /// returns true, so Activate stops.
    /// </summary>
    private bool CheckRaid(int _tableClassType, uint _attackerID) {
        if(WorldMap_FieldManager.instance != null) {
            if(WorldMap_FieldManager.instance.IsDungeon == false) {
                return false;
            }
        }

        if(UI_DungeonManager.instance != null) {
            if(UI_DungeonManager.instance.isWatch == true && UI_DungeonManager.instance.ui_watchMode.watch_id.Equals(_attackerID) == false) {
                return true;
            }
        }
		if (_tableClassType.Equals ((int)e_MonsterClassType.TABLE_CLASS_RAID_BOSS) == false) {
			return true;
		}
			
        return false;
    }
}
