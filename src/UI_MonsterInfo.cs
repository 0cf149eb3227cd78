/*
 * Drives a target info panel with a name label and two layered HP gauges. Activate shows the panel
 * and records a type, and SetHp then reacts only to updates carrying that same type. SetHp snaps
 * both gauges to the current ratio, flashes an optional effect sprite, and starts ReduceHpGage.
 * That coroutine first drains the front gauge to the new ratio and, after a short pause, lets the
 * back gauge and the effect sprite catch up. Each component registers itself in a static list, so
 * the static instance can fall back to another live panel when the current one is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_MonsterInfo : MonoBehaviour {
    /// <summary>
    /// Points at the most recently awakened panel; OnDestroy can move it to the first remaining
    /// entry of the static list.
    /// </summary>
    public static UI_MonsterInfo instance;

    #region SERIALIZE
    //==========================================================================================SERIALIZE==
    public GameObject obj_monsterInfo;                                                                      // 정보창 전체
    public UILabel lbl_name;                                                                                // 대상 이름
    public UISprite spt_hpGage1;                                                                            // HP게이지_1
    public UISprite spt_hpGage2;
    public UISprite spt_face;
    public UI_Buff buffCon;
    //=================================================================================SERIALIZE_END=
    #endregion

    #region MEMBER_VARIABLES
    //==========================================================================================MEMBER=
    static List<UI_MonsterInfo> _lst_instance = new List<UI_MonsterInfo>();

    //==============================================================================VARIABLES_COMMON=
    TweenAlpha effectTween;
    /// <summary>
    /// Sprite found under the back gauge as img_HpEffect; SetHp refills and fades it, and it
    /// shrinks in step with the back gauge.
    /// </summary>
    UISprite hpEffect;

    /// <summary>
    /// Extra per-frame decrement that grows every frame inside a drain loop, so the gauge speeds up
    /// as it goes; each loop resets it to zero first.
    /// </summary>
    float GaugePivot = 0;
    const float EffectDuration = 0.2f;
    const float GaugeDelay = 0.25f;
    /// <summary>
    /// Cleared in Awake when the effect child is missing, which makes SetHp and ReduceHpGage skip
    /// every use of hpEffect and effectTween.
    /// </summary>
    bool _HP_EffectCh = true;
    /// <summary>
    /// Handle to the running drain, so a new SetHp can stop it before restarting from fresh values.
    /// </summary>
    Coroutine _reduceRoutine;

    /// <summary>
    /// Set by Activate; SetHp ignores calls whose type differs from it.
    /// </summary>
    int monster_type = 0;

    //=============================================================================VARAIBLES_COMMON=E
    #endregion

    #region SYSTEM
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void Awake() {
        _lst_instance.Add(this);
        instance = this;

        // The panel starts hidden until Activate is called.
        obj_monsterInfo.SetActive(false);
        _HP_EffectCh = true;

        // Looked up by child name under the back gauge; if it is absent, the effect feature is
        // switched off and the remaining lookups are skipped.
        Transform effectTransform = spt_hpGage2.transform.Find("img_HpEffect");
        if (effectTransform == null) {
            LogMgr.Log(LogEnum.Default, "UI_MonsterInfo - Awake - img_HpEffect is null");
            _HP_EffectCh = false;
            return;
        }

        hpEffect = effectTransform.GetComponent<UISprite>();
        if (hpEffect == null) {
            LogMgr.Log(LogEnum.Default, "UI_MonsterInfo - Awake - img_HpEffect - UISprite Component is null");
            return;
        }

        effectTween = effectTransform.GetComponent<TweenAlpha>();
        if (effectTween == null) {
            LogMgr.Log(LogEnum.Default, "UI_MonsterInfo - Awake - img_HpEffect - TweenAlpha Component is null");
            return;
        }
    }

    void OnDestroy() {
        _lst_instance.Remove(this);
        // Hands off only when this was the current instance; if no other panel is registered,
        // instance is left unchanged.
        if (instance == this && _lst_instance.Count > 0) {
            instance = _lst_instance[0];
        }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++E
    #endregion

    #region NORMAL_METHOD
    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    /// <summary>
    /// 몹 정보 창 활성화
    /// </summary>
    public void Activate(int _type, string _name, uint attackerID = 0, uint MonsterId = 0) {
        // Showing the panel and storing the type is what lets later SetHp calls with a matching
        // type through.
        obj_monsterInfo.SetActive(true);
        monster_type = _type;
        lbl_name.text = _name;
    }

    /// <summary>
    /// 몹 정보 창 비활성화
    /// </summary>
    public void Deactivate() {
        obj_monsterInfo.SetActive(false);
    }

    /// <summary>
    /// 체력바 및 몹 이름 설정
    /// </summary>
    /// <param name="_type">몹 타입(1 ~ 4)</param>
    public void SetHp(int currentHp, int nextHp, int hpMax, int _type, uint monsterId = 0, bool isattack = true) {
        // 해당 몹이 아닐시 정보 갱신 안함
        if (!gameObject.activeSelf) {
            return;
        }

        if (monster_type != _type) {
            return;
        }

        // Ratios are fractions of hpMax, and a non-positive nextHp counts as an empty bar.
        // Example: currentHp 800, nextHp 500, hpMax 1000 gives 0.8 and 0.5.
        float currentHpPer = (float)currentHp / (float)hpMax;
        float nextHpPer = nextHp > 0 ? (float)nextHp / (float)hpMax : 0;
        // When attacking, a target ratio above the current one (a heal) is ignored; with isattack
        // false the update goes ahead.
        if(currentHpPer < nextHpPer && isattack) {
            return;
        }

        if (_reduceRoutine != null) {
            StopCoroutine(_reduceRoutine);
        }

        // Gage1은 즉각 반영, Gage2는 딜레이 후 반영
        spt_hpGage1.fillAmount = currentHpPer;
        // Both gauges jump to the pre-hit ratio, so the drain always starts from the same point.
        spt_hpGage2.fillAmount = currentHpPer;

        if (_HP_EffectCh == true) {
            hpEffect.fillAmount = currentHpPer;
            effectTween.duration = EffectDuration;
            // Restarting the tween from its beginning replays the flash on every hit.
            effectTween.ResetToBeginning();
            effectTween.enabled = true;
        }

        _reduceRoutine = StartCoroutine(ReduceHpGage(nextAmount: nextHpPer));
    }

    /// <summary>
    /// HpGage 차감 효과
    /// </summary>
    /// <returns>The hp gage.</returns>
    /// <param name="nextAmount">차감되어질 체력 %</param>
    IEnumerator ReduceHpGage(float nextAmount) {
        // Each frame subtracts deltaTime*0.1 plus the growing pivot and clamps at the target.
        // Example at 60 fps from 0.8 to 0.5: steps of about 0.0017, 0.0027, 0.0037 and so on reach
        // the target in about 24 frames.
        GaugePivot = 0;

        while (spt_hpGage1.fillAmount - nextAmount > 0) {
            spt_hpGage1.fillAmount -= (Time.deltaTime * 0.1f + GaugePivot);
            GaugePivot += 0.001f;

            if (spt_hpGage1.fillAmount < nextAmount)
                spt_hpGage1.fillAmount = nextAmount;

            yield return null;
        }

        // The pause keeps the chunk just lost visible on the back gauge before it follows.
        yield return new WaitForSeconds(GaugeDelay);

        GaugePivot = 0;

        // The back gauge and the effect sprite shrink toward the front gauge with slower pivot
        // growth; only the back gauge is clamped.
        while (spt_hpGage2.fillAmount - spt_hpGage1.fillAmount > 0) {
            spt_hpGage2.fillAmount -= (Time.deltaTime * 0.1f + GaugePivot);

            if (_HP_EffectCh == true) {
                hpEffect.fillAmount -= (Time.deltaTime * 0.1f + GaugePivot);
            }

            GaugePivot += 0.0005f;

            if (spt_hpGage2.fillAmount < spt_hpGage1.fillAmount)
                spt_hpGage2.fillAmount = spt_hpGage1.fillAmount;

            yield return null;
        }
    }

    /// <summary>
    /// Shows the panel for two seconds and then hides it again; it must be run as a coroutine.
    /// </summary>
    IEnumerator ShowInfo() {
        obj_monsterInfo.SetActive(true);
        yield return new WaitForSeconds(2f);
        obj_monsterInfo.SetActive(false);
    }

    /// <summary>
    /// Swaps the front gauge sprite by name between a freeze look and the normal one; does nothing
    /// when the front gauge is not assigned.
    /// </summary>
    public void SetHpBar_Image(bool isFreeze) {
        if (spt_hpGage1 == null)
            return;

        if (isFreeze) {
            spt_hpGage1.spriteName = "target_info_hp_7";
        } else {
            spt_hpGage1.spriteName = "target_info_hp_1";
        }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++E
    #endregion
}
