/*
 * Runs a melee charge attack. Charging, StopCharging and the effect handling follow the same
 * held-button pattern as the bow state, but full charge is measured on unscaled hold time.
 * ChargeAttack places a hit collider effect on the current target enemy, or just in front of the
 * character when no target point is found, and marks the follow-up attack. UpdateCustom acts only
 * while the ChargeAttack clip is current: it prompts the tutorial combo, moves to BTYPEATTACK
 * after a timely press, or returns to IDLE and saves the cooldown. StateHit applies incoming
 * damage while in this state and can move the unit to DIE.
 */
using UnityEngine;
using NetworkData;
using System.Collections.Generic;
using Param = EventManager.EventParam;

public class PC_State_ChargeAttack_Macho : PC_AbstractState {
    private float startChargeTime;

    private GameObject fx_charge = null;
    private GameObject fx_chargeNotify = null;
    private GameObject fx_chargeLoop = null;

    private Vector3 arrowStartPos;
    private bool isSFX = false;
    /// <summary>
    /// Set by BtnAttack in the input window; cleared on both activation and deactivation.
    /// </summary>
    private bool isNextState = false;

    public override void UpdateCustom() {
        AnimatorStateInfo animInfo = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        this.CheckPlayingAniMotion(animInfo.IsName("Skill.ChargeAttack"), animInfo.normalizedTime);
        if (animInfo.IsName("Skill.ChargeAttack"))
        {
            // In the tutorial this runs on every frame after 70% of the clip, not once.
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() && animInfo.normalizedTime > 0.7f)
            {
                TutorialManager.instance.ComboPush();
            }

            // A press at normalizedTime 0.6 switches here at 0.9, so the cooldown save and the
            // flag resets below are skipped on that path.
            if (isNextState == true && animInfo.normalizedTime >= 0.9f) {
                stateMgr.SetState(E_PC_State.BTYPEATTACK, false);
            } else if (animInfo.normalizedTime >= 1.0f)
            {
                // Clears the flag ChargeAttack set before returning to IDLE.
                con.IsBTypeAttack = false;
                unitData.isChargeOn = false;
                UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
                stateMgr.SetState(E_PC_State.IDLE, false);
            }
        }
    }

    public override void ActivateState() {
        // The returned point is discarded here; ChargeAttack calls this again with 0 and 2 and
        // uses its result.
        ChargeAttackDirection(0, 3);
        SoundManager.instance.StopSFX(null);
        // Multiplied, so DeactivateState's reset to 1.0 is what keeps the speed from compounding.
        this.animator.speed *= this.stateMgr.unit.magnification.attackSpeed;

        // Charge effects from the hold are released before the attack plays.
        if (fx_charge != null) {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null) {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null) {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }

        base.ActivateState();
        isNextState = false;

        // The subscription is matched by an unsubscribe under the same condition in
        // DeactivateState.
        if (!con.isAutoChar) {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += this.BtnAttack;
        }
        if (!con.isAutoChar)
        {
            UI_Buttons.instance.EndChargeTime();
        }

    }

    public override void DeactivateState() {
        base.DeactivateState();
        this.stateMgr.unit.animator.speed = 1.0f;
        if (fx_charge != null) {
            EffectManager.instance.Release(EffectType.CHARGE, fx_charge);
            fx_charge = null;
        }
        if (fx_chargeLoop != null) {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, fx_chargeLoop);
            fx_chargeLoop = null;
        }
        if (fx_chargeNotify != null) {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, fx_chargeNotify);
            fx_chargeNotify = null;
        }

        isNextState = false;

        if (!con.isAutoChar) {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= this.BtnAttack;
        }
        
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
            TutorialManager.instance.SuccessCheckOff();
        }
    }

    public override void StateHit(Hit_Data hitData) {
        base.StateHit(hitData);

        // The hit-effect coroutine starts only while the hit object is inactive, so repeated hits
        // don't stack it.
        if (!con.m_EffectHitObj.activeSelf) {
            StartCoroutine(this._Hiteffect());
        }

        // Damage is computed from the attacker's unit data, including its critical damage and
        // skill id, and truncated to int.
        int iTotalDamage = (int)hitData.unitData.GetDamage(1, this.unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        this.animator.SetFloat(hashData.paramDamage, base.GetDamageState(iTotalDamage));

        List<AttibuteDamage> raceDamage = hitData.unitData.GetRaceDamage(iTotalDamage, unitData);

        this.stateMgr.unit.UIRaceDamage(raceDamage);
        this.unitData.HitDamage(iTotalDamage);
        this.stateMgr.unit.UpdateUIDamage(iTotalDamage, false);

        // Manually played characters raise SetUserInfoHP. Auto characters raise SetUserInfoHP_Sub
        // only on story stages; otherwise no HP event is sent.
        if (!this.con.isAutoChar) {
            Param e = EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP, EventManager.eEventDisseminate.None).event_param;
            e.param = this.gameObject;
        } else if (Main.stageType == E_StageEventType.STORY) {
            Param e = EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP_Sub, EventManager.eEventDisseminate.None).event_param;
            e.param = this.gameObject;
        }

        // At 0 HP or below the state switches to DIE, and Die runs 2 seconds later.
        if (this.unitData.hp <= 0) {
            stateMgr.SetState(E_PC_State.DIE, false);
            this.Invoke("Die", 2.0f);
        }
    }

    public void StartChargeAttack(float startTime) {
        startChargeTime = startTime;
        isSFX = false;
    }

    public void Charging(float currentTime) {
        float chargeTime = currentTime - startChargeTime;
        // A hold no longer than BUTTON_CLICK is a click and does nothing here.
        if (chargeTime <= GlobalDefine.Time.BUTTON_CLICK) return;

        if (!con.isAutoChar)
        {
            UI_Buttons.instance.StartChargeTime();
        }

        if (!con.isAutoChar)
        {
            UI_Buttons.instance.AccumChargeTime(chargeTime, this.unitData.chargeAttackTime);
        }

        if (!isSFX)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE), 0);
            isSFX = true;
        }

        if (this.fx_charge == null) {
            this.fx_charge = EffectManager.instance.Fetch(EffectType.CHARGE, this.stateMgr.unit.effectPos.position, base.transform.rotation);
            if (null != this.fx_charge) {
                this.fx_charge.transform.parent = base.transform;
            }
        }

        // Unscaled by attack speed, with a 0.01 tolerance: with chargeAttackTime 1.0, full charge
        // shows after a 0.99 s hold. The null check on fx_chargeNotify keeps this to once per
        // charge.
        if (chargeTime >= (this.unitData.chargeAttackTime - 0.01f) && this.fx_chargeNotify == null) {
            this.fx_chargeNotify = EffectManager.instance.Fetch(EffectType.CHARGE_NOTIFY, this.stateMgr.unit.effectPos.position, base.transform.rotation);
            if (null != this.fx_chargeNotify) {
                this.fx_chargeNotify.transform.parent = base.transform;
            }
            if (null != this.fx_charge) {
                // Hidden, not released, so the later release of fx_charge still returns it to the
                // pool.
                this.fx_charge.SetActive(false);
            }
            this.fx_chargeLoop = EffectManager.instance.Fetch(EffectType.CHARGE_LOOP, this.stateMgr.unit.effectPos.position, base.transform.rotation);
            if (null != this.fx_chargeLoop) {
                this.fx_chargeLoop.transform.parent = base.transform;
            }

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE_NOTIFY), 0);

            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
                TutorialManager.instance.ChargeAttackTextBoxSecond();
            }
        }
    }

    public void StopCharging() {
        PlayerUnitController2 controller = this.stateMgr.unit as PlayerUnitController2;
        controller.isCharge = false;

        // Passes null to StopSFX instead of naming the charge sound.
        SoundManager.instance.StopSFX(null);
        if (this.fx_charge != null) {
            EffectManager.instance.Release(EffectType.CHARGE, this.fx_charge);
            this.fx_charge = null;
        }
        if (this.fx_chargeLoop != null) {
            EffectManager.instance.Release(EffectType.CHARGE_LOOP, this.fx_chargeLoop);
            this.fx_chargeLoop = null;
        }
        if (this.fx_chargeNotify != null) {
            EffectManager.instance.Release(EffectType.CHARGE_NOTIFY, this.fx_chargeNotify);
            this.fx_chargeNotify = null;
        }
        if (!con.isAutoChar)
        {
            UI_Buttons.instance.EndChargeTime();
        }
        // Clears the follow-up flag when charging ends.
        con.IsBTypeAttack = false;
    }

    public void ChargeAttack() {
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
            TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
        }

        // A single combo hit with isKnock 0.
        Hit_Data data = new Hit_Data(unitData, this.gameObject);
        data.combo = 1;
        data.isKnock = 0;

        Vector3 vTargetPoint = ChargeAttackDirection(0.0f, 2.0f);
        // An all-zero result means no target point: the collider goes one unit ahead of the
        // character, raised 0.05. Otherwise it uses the target enemy's own position raised 0.02,
        // not the returned point.
        if (vTargetPoint.x == 0 && vTargetPoint.y == 0 && vTargetPoint.z == 0)
        {
            vTargetPoint = base.transform.position + base.transform.forward.normalized;
            vTargetPoint.y += 0.05f;
        } else
        {
            vTargetPoint = this.con.targetCon.targetEnemy.transform.position;
            vTargetPoint.y += 0.02f;
        }

        base.AddEffectCollider(EffectType.MACHO_BTYPEATTACK_1, data, vTargetPoint, Quaternion.identity, 0.1f, true);
        // Cleared again by StopCharging or at the natural end of the clip in UpdateCustom.
        con.IsBTypeAttack = true;
    }

    private void BtnAttack(GameObject obj) {
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
            TutorialManager.instance.ComboPushSuccess();
        }

        AnimatorStateInfo animInfo = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        // Presses count only between 50% and 80% of the clip; unlike the bow state, IsBTypeAttack
        // is left to ChargeAttack.
        if (animInfo.IsName("Skill.ChargeAttack") && animInfo.normalizedTime >= 0.5f && animInfo.normalizedTime <= 0.8f) {
            isNextState = true;
        }
    }
}
