/*
 * Runs the sorcerer's charged attack, from holding the charge button to the attack motion and its
 * hit pass. While the button is held, StartChargeAttack records a start time and Charging is
 * called again and again with the current time. Charging drives the charge gauge, the sound and
 * the pooled effects, and adds a notify and loop effect once the hold reaches
 * unitData.chargeAttackTime; StopCharging tears all of it down. Once active, the state watches the
 * Skill.ChargeAttack animator state, and ChargeAttack, an animation event, sends Hit to targets in
 * weaponArea. The three fx fields are shared by Charging, StopCharging, ActivateState and
 * DeactivateState, and each one releases an effect to EffectManager and nulls its field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 특수공격! (마법사 전용)
/// </summary>
public class PC_State_ChargeAttack_Sorcerer : PC_AbstractState
{
    /// <summary>
    /// Set by StartChargeAttack and subtracted from Charging's currentTime, so both calls must pass
    /// times from the same clock.
    /// </summary>
    float startChargeTime;

    GameObject fx_charge;
    GameObject fx_chargeNotify;
    GameObject fx_chargeLoop;

    Vector3 arrowStartPos;

    /// <summary>
    /// Makes the charge sound start once per charge; StartChargeAttack clears it again.
    /// </summary>
    bool isSFX;
    /// <summary>
    /// Set by BtnAttack when the button is tapped inside the follow-up window; cleared on activate
    /// and deactivate so a tap never carries over into a later attack.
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

            // A tap at normalizedTime 0.6 sets isNextState, so at 0.9 the state jumps to
            // BTYPEATTACK and skips the cooldown branch below; while isNextState is true and the
            // time is under 0.9, neither branch runs.
            if (isNextState && animInfo.normalizedTime >= 0.9f)
            {
                stateMgr.SetState(E_PC_State.BTYPEATTACK);
            }
            else if (1f <= animInfo.normalizedTime)
            {
                // A normal finish clears the B-type flag that ChargeAttack set and the charge-on
                // flag, and saves the charge button cooldown with Time.time as its start.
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

        // Multiplies the current speed by the attack-speed factor rather than setting it;
        // DeactivateState puts it back to 1.
        animator.speed *= stateMgr.unit.magnification.attackSpeed;

        // 차징 이펙트가 있다면 회수
        if (fx_charge != null)
        {
            // Each effect goes back to the pool under the EffectType it was fetched with, and its
            // field is nulled, so the null checks in DeactivateState and StopCharging skip it and
            // Charging fetches a fresh one next time.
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
            // Only manual characters listen to the charge button; DeactivateState removes the
            // handler under the same check.
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += BtnAttack;
        }

        // Closes the charge gauge on the button UI as the attack begins, for manual characters
        // only.
        if (con.isAutoChar == false)
        {
            // 차징 먼저 시작했다가 Idle 상태에서 HideCharging 돌고 시작하는 경우가 있음..
            UI_Buttons.instance.EndChargeTime();
        }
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

        // Clears any follow-up tap so it cannot trigger BTYPEATTACK on the next activation.
        isNextState = false;

        // 임시방편...
        if (con.isAutoChar == false)
        {
            // Detaches BtnAttack so taps made after leaving this state are ignored.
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
            // Starts the hit-effect coroutine only while the hit effect object is inactive, so
            // hits that arrive during a running effect start no second one.
            StartCoroutine(_Hiteffect());
        }

        // Damage comes from the attacker's unitData against this unit, using the attacker's
        // critical damage and skill id; the int cast truncates, so 12.9 becomes 12.
        int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

        // The race damage list is built from the same truncated damage and only shown in the UI;
        // HitDamage below receives damage alone.
        List<AttibuteDamage> attibuteDataList = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(attibuteDataList);

        unitData.HitDamage(damage);
        stateMgr.unit.UpdateUIDamage(damage);

        if (con.isAutoChar == false)
        {
            // Manual characters raise the AUTO_FALSE event and auto characters raise the STORY
            // event only in story stages; in all other cases no event is raised. Either event
            // carries this gameObject as its param.
            EventManager.instance.CreateEventRegister(EventManager.eType.GAME_GRAPHIC, (int)EventManager.eEvent.OTHER_CHAR_COL__AUTO_FALSE, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
        }
        else if (Main.stageType == E_StageEventType.STORY)
        {
            EventManager.instance.CreateEventRegister(EventManager.eType.GAME_GRAPHIC, (int)EventManager.eEvent.OTHER_CHAR_COL__STORY, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
        }

        // Zero or negative HP, for example 5 HP hit for 8 leaving -3, switches to DIE and calls
        // this component's Die method two seconds later through Invoke.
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
        // Call this before Charging; clearing isSFX lets the charge sound play again for the new
        // charge.
        startChargeTime = startTime;
        isSFX = false;
    }

    /// <summary>
    /// 차징을 진행합니다
    /// </summary>
    /// <param name="currentTime">현재 UI_Button에서 EmitEvent가 발생한 시간</param>
    public void Charging(float currentTime)
    {
        // Seconds held so far: a start of 10.0 and a current time of 10.6 give 0.6.
        float duration = currentTime - startChargeTime;

        // A hold no longer than BUTTON_CLICK counts as a click, so no gauge, sound or effect
        // appears.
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
            // Passes the held time and the full charge time so the button UI can fill the gauge in
            // proportion.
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
            // Fetched once per charge and parented to this transform so it follows the unit; when
            // Fetch returns null, the next call tries again.
            fx_charge = EffectManager.instance.Fetch(EffectType.CHARGE, stateMgr.unit.effectPos.position, transform.rotation);
            if (null != fx_charge)
            {
                fx_charge.transform.parent = transform;
            }
        }

        // The 0.01 s margin lets float drift still reach the threshold: with chargeAttackTime 1.5
        // it fires at 1.49. The fx_chargeNotify check stops it repeating once the notify effect
        // exists.
        if (duration >= unitData.chargeAttackTime - 0.01f && fx_chargeNotify == null)
        {
            fx_chargeNotify = EffectManager.instance.Fetch(EffectType.CHARGE_NOTIFY, stateMgr.unit.effectPos.position, transform.rotation);
            if (null != fx_chargeNotify)
            {
                fx_chargeNotify.transform.parent = transform;
            }

            if (null != fx_charge)
            {
                // The plain charge effect is hidden, not released, so the later release calls
                // still return it to the pool.
                fx_charge.SetActive(false);
            }

            fx_chargeLoop = EffectManager.instance.Fetch(EffectType.CHARGE_LOOP, stateMgr.unit.effectPos.position, transform.rotation);
            if (null != fx_chargeLoop)
            {
                fx_chargeLoop.transform.parent = transform;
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
        // Clears the unit's charging flag before the sound, effects and gauge are torn down.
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

        // Clears the B-type flag in case a charge is dropped after ChargeAttack had set it.
        con.IsBTypeAttack = false;
    }

    /// <summary>
    /// 마법사 차징공격 트윈 이펙트
    /// </summary>
    public void ChargeAttack_Effect()
    {
        // The fetched effect is parented to con.effectPos half a unit below it with zero local
        // rotation; no return to the pool happens in this method.
        var go = EffectManager.instance.Fetch(EffectType.SORCERER_ATK006, true);
        if (go == null) { return; }

        go.transform.parent = con.effectPos;
        go.transform.localPosition = new Vector3(0f, -0.5f, 0f);
        go.transform.localRotation = Quaternion.Euler(Vector3.zero);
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

        // Becomes true only for Enemy- or Player-tagged targets that were actually hit; gadget
        // hits play no hit sound.
        bool isCollider = false;

        var targets = weaponArea.GetTargets(360);
        // One Hit_Data is shared by all targets, and obj is overwritten before each SendMessage,
        // so each receiver sees its own target only during its own Hit call.
        Hit_Data hitData = new Hit_Data(unitData, null);
        hitData.combo = 1;

        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].tag == "Enemy")
            {
                // Enemy-tagged objects with a MonsterStateManager get Hit on their parent
                // transform; those without one are handled as player characters and get Hit on the
                // object itself.
                MonsterStateManager cm = targets[i].GetComponentInParent<MonsterStateManager>();
                if (cm != null)
                {
                    // Dead targets and targets whose CheckAvoid returns true are skipped and do
                    // not count toward isCollider.
                    if (cm.curState == E_MonsterState.DIE) { continue; }

                    if (cm.unit.unitData.CheckAvoid()) { continue; }

                    hitData.obj = targets[i];
                    targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    PC_StateManager pcsC = targets[i].GetComponentInParent<PC_StateManager>();
                    if (pcsC == null)
                    {
                        // Enemy-tagged objects without either state manager are logged and
                        // skipped.
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name);
                        continue;
                    }

                    if (pcsC.state == E_PC_State.DIE) { continue; }

					if (pcsC.unit.unitData.CheckAvoid()) { continue; }

					hitData.obj = targets[i];
                    targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                isCollider = true;
            }
            else if (targets[i].tag.CompareTo("Gadget") == 0)
            {
                // Gadgets receive Hit with no death or avoid check.
                hitData.obj = targets[i];
                targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            else if (targets[i].tag == "Player")
            {
                // Player-tagged targets follow the same death and avoid rules as enemy player
                // characters.
                PC_StateManager pcsC = targets[i].GetComponentInParent<PC_StateManager>();
                if (pcsC == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name);
                    continue;
                }

                if (pcsC.state == E_PC_State.DIE) { continue; }

				if (pcsC.unit.unitData.CheckAvoid()) { continue; }

				hitData.obj = targets[i];
                targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);

                isCollider = true;
            }
        }

        if (isCollider)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

        // Marks that the hit pass ran; UpdateCustom clears it when the motion ends, and so does
        // StopCharging.
        con.IsBTypeAttack = true;
    }

    void BtnAttack(GameObject obj)
    {
        // 튜토리얼
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            // The tutorial is credited on any tap, even one outside the follow-up window.
            TutorialManager.instance.ComboPushSuccess();
        }

        AnimatorStateInfo state = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);

        // The window is 0.5 to 0.8 of the motion, both ends included: a tap at 0.85 is ignored,
        // while a tap at 0.6 queues BTYPEATTACK for 0.9.
        if (state.IsName("Skill.ChargeAttack") && 0.5f <= state.normalizedTime && state.normalizedTime <= 0.8f)
        {
            isNextState = true;
        }
    }
}
