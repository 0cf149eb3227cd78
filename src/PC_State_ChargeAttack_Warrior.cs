/*
 * Runs the warrior's charged attack using the same flow as the sorcerer state. Holding the button
 * calls StartChargeAttack, then Charging again and again, which drives the gauge, the sound and
 * the pooled charge, notify and loop effects; StopCharging drops the charge. Activation releases
 * those effects, sets isChargeOn, and hooks BtnAttack for the follow-up window. UpdateCustom
 * follows Skill.ChargeAttack into BTYPEATTACK or IDLE. ChargeAttack, an animation event, sends Hit
 * to every object weaponArea returns, with no death or avoid filtering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 특수공격! (전사 전용)
/// </summary>
public class PC_State_ChargeAttack_Warrior : PC_AbstractState
{
    /// <summary>
    /// Set by StartChargeAttack; Charging measures the hold against it, so both must use the same
    /// clock.
    /// </summary>
    float startChargeTime;

    GameObject fx_charge;
    GameObject fx_chargeNotify;
    GameObject fx_chargeLoop;

    Vector3 arrowStartPos;

    bool isSFX;
    /// <summary>
    /// True only after a tap inside BtnAttack's window; cleared on activate and deactivate.
    /// </summary>
    bool isNextState;
    public override void UpdateCustom()
    {
        var animInfo = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animInfo.IsName("Skill.ChargeAttack"), animInfo.normalizedTime);

        if (animInfo.IsName("Skill.ChargeAttack"))
        {
            // 튜토리얼
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() && (animInfo.normalizedTime > 0.7f))
            {
                TutorialManager.instance.ComboPush();
            }

            // With a tap queued, the state moves to BTYPEATTACK at 0.9 and the cooldown branch
            // never runs; with no tap, the motion plays to 1.0 first.
            if (isNextState && animInfo.normalizedTime >= 0.9f)
            {
                stateMgr.SetState(E_PC_State.BTYPEATTACK);
            }
            else if (1f <= animInfo.normalizedTime)
            {
                // A normal finish clears the B-type and charge-on flags and stores the charge
                // cooldown from the current Time.time before returning to IDLE.
                con.IsBTypeAttack = false;
                unitData.isChargeOn = false;
                NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    public override void ActivateState()
    {
        ChargeAttackDirection(0f, 3f);

        // 차징 사운드는 중지
        SoundManager.instance.StopSFX();

        // The attack-speed factor is multiplied onto the current speed; DeactivateState resets the
        // speed to 1.
        animator.speed *= stateMgr.unit.magnification.attackSpeed;

        // 차징 이펙트가 있다면 회수
        if (fx_charge != null)
        {
            // Releases any leftover charge effects under their own EffectType and nulls the
            // fields, so later null checks and Charging start clean.
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }

        base.ActivateState();

        isNextState = false;

        // 임시방편...
        if (con.isAutoChar == false)
        {
            // Subscribed for manual characters only and removed in DeactivateState under the same
            // check.
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += BtnAttack;
        }

        if (con.isAutoChar == false)
        {
            // 차징 먼저 시작했다가 Idle 상태에서 HideCharging 돌고 시작하는 경우가 있음..
            UI_Buttons.instance.EndChargeTime();
        }

        // Marks the charge as on for the length of the attack; UpdateCustom clears it on a normal
        // finish.
        unitData.isChargeOn = true;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        // 애님 속도 되돌림
        stateMgr.unit.animator.speed = 1f;

        if (fx_charge != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }

        // Drops a queued follow-up so the next activation starts without one.
        isNextState = false;

        // 임시방편...
        if (con.isAutoChar == false)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= BtnAttack;
        }

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.SuccessCheckOff();
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // 비활성화 일 때 실행할 경우 CoroutineManager에 종속되어 연쇄발동하게 됨..
        if (con.m_EffectHitObj.activeSelf == false)
        {
            // Starts the hit effect only while its object is inactive, so a running effect is not
            // started a second time.
            StartCoroutine(_Hiteffect());
        }

        // The attacker's data computes the damage against this unit, and the int cast truncates
        // it: 7.8 becomes 7.
        int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

        List<AttibuteDamage> attibuteDataList = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(attibuteDataList);

        // Only the truncated damage lowers HP; the race damage list is shown in the UI only.
        unitData.HitDamage(damage);
        stateMgr.unit.UpdateUIDamage(damage);

        if (con.isAutoChar == false)
        {
            EventManager.instance.CreateEventRegister(EventManager.eType.GAME_GRAPHIC, (int)EventManager.eEvent.OTHER_CHAR_COL__AUTO_FALSE, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
        }
        else if (Main.stageType == E_StageEventType.STORY)
        {
            EventManager.instance.CreateEventRegister(EventManager.eType.GAME_GRAPHIC, (int)EventManager.eEvent.OTHER_CHAR_COL__STORY, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
        }

        // At zero or less HP the state switches to DIE and Die runs two seconds later through
        // Invoke.
        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);
            Invoke("Die", 2f);
        }
    }

    /// <summary>
    /// 차징어택 시작
    /// </summary>
    public void StartChargeAttack(float startTime)
    {
        // Must come before Charging; resetting isSFX lets the charge sound start again.
        startChargeTime = startTime;
        isSFX = false;
    }

    /// <summary>
    /// 차징을 진행합니다
    /// </summary>
    /// <param name="currentTime">현재 UI_Button에서 EmitEvent가 발생한 시간</param>
    public void Charging(float currentTime)
    {
        // Held time: a start of 3.0 and a current time of 4.2 give 1.2 seconds.
        float duration = currentTime - startChargeTime;

        // Holds up to BUTTON_CLICK are treated as a click and show nothing.
        if (duration <= GlobalDefine.Time.BUTTON_CLICK)
        {
            return;
        }

        if (con.isAutoChar == false)
        {
            UI_Buttons.instance.StartChargeTime();
        }

        if (con.isAutoChar == false)
        {
            UI_Buttons.instance.AccumChargeTime(duration, unitData.chargeAttackTime);
        }

        if (isSFX == false)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE));
            isSFX = true;
        }

        // 캐릭터 CharacterSlot에서 Effect를 돌리는데, 회수를 못할 수 있음.
        if (fx_charge == null)
        {
            // Fetched once and parented to this transform; a null result from the pool is retried
            // on the next call.
            fx_charge = EffectManager.instance.Fetch(EffectType.CHARGE, stateMgr.unit.effectPos.position, transform.rotation);
            if (null != fx_charge)
            {
                fx_charge.transform.parent = transform;
            }
        }

        // Fires 0.01 s before chargeAttackTime to absorb float drift, for example at 1.99 for 2.0,
        // and only while no notify effect exists.
        if (duration >= unitData.chargeAttackTime - 0.01f && fx_chargeNotify == null)
        {
            fx_chargeNotify = EffectManager.instance.Fetch(EffectType.CHARGE_NOTIFY, stateMgr.unit.effectPos.position, transform.rotation);
            if (null != fx_chargeNotify)
            {
                fx_chargeNotify.transform.parent = transform;
            }

            if (null != fx_charge)
            {
                fx_charge.SetActive(false);
            }

            // Fetched only when no loop effect exists yet, so a repeated threshold pass keeps the
            // one already playing.
            if (fx_chargeLoop == null)
            {
                fx_chargeLoop = EffectManager.instance.Fetch(EffectType.CHARGE_LOOP, stateMgr.unit.effectPos.position, transform.rotation);
                if (null != fx_chargeLoop)
                {
                    fx_chargeLoop.transform.parent = transform;
                }
            }

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE_NOTIFY));

            // 튜토리얼
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.ChargeAttackTextBoxSecond();
            }
        }
    }

    /// <summary>
    /// 차징을 중지합니다
    /// </summary>
    public void StopCharging()
    {
        // 파일럿은 액션모드 차징 취소를 못하게 막아놨는데, 여기는 정말 타겟이 없는 상황이라서..
        PlayerUnitController2 unit = stateMgr.unit;
        // Clears the unit's charging flag.
        unit.isCharge = false;

        SoundManager.instance.StopSFX();

        if (fx_charge != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null)
        {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }

        if (con.isAutoChar == false)
        {
            UI_Buttons.instance.EndChargeTime();
        }

        con.IsBTypeAttack = false;
        // Also stops the charge sound by its own id, after the general StopSFX call above.
        SoundManager.instance.StopSFX(SoundDefine.FX.CHARGE);
    }

    /// <summary>
    /// 차징 공격 모션에 삽입된 이벤트
    /// </summary>
    public void ChargeAttack()
    {
        // 튜토리얼
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
        }

        // Cuts the charge sound as the hit pass begins.
        SoundManager.instance.StopSFX(SoundDefine.FX.CHARGE);

        // 판정체크
        bool isCollider = false;

        // Passes 180 where the sorcerer passes 360, and reads weaponArea through stateMgr.unit.
        var targets = stateMgr.unit.weaponArea.GetTargets(180);
        // This gameObject is given as the Hit_Data's second argument, and every target gets combo
        // 10.
        Hit_Data hitData = new Hit_Data(unitData, gameObject);
        hitData.combo = 10;

        for (int i = 0; i < targets.Length; i++)
        {
            // The tag is lowercased, so enemy tags match in any case. Enemies get Hit on their
            // parent and every other target on itself; each target counts toward isCollider.
            if (targets[i].tag.ToLower().CompareTo("enemy") == 0)
            {
                targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                targets[i].transform.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            isCollider = true;
        }

        if (isCollider)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

        // Marks the hit pass as done; it is cleared at motion end or by StopCharging.
        con.IsBTypeAttack = true;
    }

    void BtnAttack(GameObject obj)
    {
        // 튜토리얼
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.ComboPushSuccess();
        }

        AnimatorStateInfo state = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);

        // Only taps between 0.5 and 0.8 of the motion, both included, queue the follow-up; the
        // tutorial call above runs for every tap.
        if (state.IsName("Skill.ChargeAttack") && 0.5f <= state.normalizedTime && state.normalizedTime <= 0.8f)
        {
            isNextState = true;
        }
    }

    /// <summary>
    /// 전사 차징공격 충전이펙트
    /// </summary>
    public void ChargeAttack_Effect()
    {
        // 애니메이션 이벤트 SetDisable때문에....
        if (gameObject.activeSelf == false) { return; }

        // The fetched effect is not stored here, so this state never releases it.
        EffectManager.instance.Fetch(EffectType.WARRIOR_CHARGE_ATTACK, stateMgr.unit.effectPos.position, transform.rotation);
    }
}
