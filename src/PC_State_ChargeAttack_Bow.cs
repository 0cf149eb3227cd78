/*
 * Runs a bow character's charge attack, from the held button through the released shot. While the
 * button is held, Charging turns the hold time into a UI gauge, a one-time charge sound and charge
 * effects, and StopCharging clears them. ActivateState turns toward a nearby living monster,
 * scales animation speed, hides the arrow model and subscribes BtnAttack to the charge button;
 * DeactivateState undoes each of these. A press in the middle of the ChargeAttack clip sets a flag
 * that UpdateCustom reads to move into BTYPEATTACK; otherwise the clip ends in IDLE and the charge
 * cooldown is saved. AniEventArcherChargeAttack launches the projectile.
 */
using UnityEngine;
using NetworkData;

public class PC_State_ChargeAttack_Bow : PC_AbstractState {
    /// <summary>
    /// Set by StartChargeAttack; Charging subtracts it from the current time to get the hold
    /// duration.
    /// </summary>
    private float startChargeTime;
    /// <summary>
    /// Arrow model taken from the bow controller; hidden while this state is active and shown again
    /// in DeactivateState.
    /// </summary>
    private GameObject obj_arrow;

    /// <summary>
    /// Pooled effects from EffectManager; each one is released with its own EffectType and then
    /// nulled, so null means none is held.
    /// </summary>
    private GameObject fx_charge = null;
    private GameObject fx_chargeNotify = null;
    private GameObject fx_chargeLoop = null;
    /// <summary>
    /// Set by BtnAttack inside the input window, read by UpdateCustom, cleared on each activation.
    /// </summary>
    private bool isNextState = false;
    /// <summary>
    /// Keeps the charge sound to one play per charge; StartChargeAttack resets it.
    /// </summary>
    private bool isSFX = false;
    
    public override void UpdateCustom() {
        AnimatorStateInfo animInfo = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        this.CheckPlayingAniMotion(animInfo.IsName("Skill.ChargeAttack"), animInfo.normalizedTime);
        // The follow-up check runs first. A press at normalizedTime 0.6 switches to BTYPEATTACK at
        // 0.9, before the clip ends, so the IDLE branch and the cooldown save never run on that
        // path.
        if (isNextState == true && animInfo.normalizedTime >= 0.9f) {
            stateMgr.SetState(E_PC_State.BTYPEATTACK, false);
        } else if (animInfo.IsName("Skill.ChargeAttack") && animInfo.normalizedTime >= 1.0f) {
            stateMgr.SetState(E_PC_State.IDLE, false);

            // The cooldown is recorded starting at the current Time.time, only when the clip runs
            // to its end.
            unitData.isChargeOn = false;
            UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
        }
    }

    public override void ActivateState() {
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
            TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
        }

        SoundManager.instance.StopSFX(null);
        // Multiplies the current speed instead of setting it, so it depends on DeactivateState
        // putting it back to 1.0. With attackSpeed 1.2, a speed of 1 becomes 1.2.
        this.animator.speed *= this.stateMgr.unit.magnification.attackSpeed;
        if (weaponArea != null) {
            Transform tfMonster = weaponArea.GetShortDistanceTargetTransform(base.transform, 360f);
            if (tfMonster != null) {
                MonsterStateManager monster = null;
                monster = tfMonster.GetComponentInParent<MonsterStateManager>();
                // The monster component is looked up on parents first, then on children, then on
                // the transform itself.
                if (monster == null) {
                    monster = tfMonster.GetComponentInChildren<MonsterStateManager>();
                    if (monster == null) {
                        monster = tfMonster.GetComponent<MonsterStateManager>();
                    }
                }
                if (monster != null && monster.curState != E_MonsterState.DIE) {
                    Vector3 dir = tfMonster.position - base.transform.position;
                    // Dropping the vertical offset keeps the character's rotation level.
                    dir.y = 0;
                    base.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
                }
            }
        }
        // Charge effects left over from the hold are released before the attack plays.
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

        // Subscribed only for manually played characters; DeactivateState unsubscribes under the
        // same condition, so each subscribe is matched and the handler doesn't pile up.
        if (!con.isAutoChar) {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += this.BtnAttack;
        }
        PC_BowController bowController = this.stateMgr.unit as PC_BowController;
        if (bowController != null) {
            this.obj_arrow = bowController.obj_arrow;
            this.obj_arrow.SetActive(false);
        }
        if (!con.isAutoChar)
        {
            UI_Buttons.instance.EndChargeTime();
        }
        // Cleared here so a press from an earlier activation doesn't carry into this attack.
        isNextState = false;
        unitData.isChargeOn = true;
    }

    public override void DeactivateState() {
        base.DeactivateState();
        // Undoes the speed multiplication done in ActivateState.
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
        if (this.obj_arrow != null) {
            this.obj_arrow.SetActive(true);
        }
        if (!con.isAutoChar) {
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= this.BtnAttack;
        }

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
            TutorialManager.instance.SuccessCheckOff();
        }

    }

    public void StartChargeAttack(float startTime) {
        this.startChargeTime = startTime;
        isSFX = false;
    }

    public void Charging(float currentTime) {
        float chargeTime = currentTime - startChargeTime;
        // A hold no longer than BUTTON_CLICK counts as a click and returns before any UI, sound or
        // effect.
        if (chargeTime <= GlobalDefine.Time.BUTTON_CLICK) return;

        if (!con.isAutoChar)
        {
            UI_Buttons.instance.StartChargeTime();
        }

        if (!con.isAutoChar)
        {
            UI_Buttons.instance.AccumChargeTime(chargeTime, this.unitData.chargeAttackTime);
        }

        // When SpAction returns false, charging is cancelled and the state switches to
        // CHARGE_ATTACK with no effects spawned.
        if (unitData.SpAction(E_PC_State.CHARGE_ATTACK) == false) {
            PC_WarriorController controller = this.stateMgr.unit as PC_WarriorController;
            controller.isCharge = false;
            stateMgr.SetState(E_PC_State.CHARGE_ATTACK, false);
            return;
        }

        if (!isSFX)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE), 0);
            isSFX = true;
        }
        
        if (fx_charge == null) {
            fx_charge = EffectManager.instance.Fetch(EffectType.CHARGE, stateMgr.unit.effectPos.position, base.transform.rotation);
            if (null != fx_charge) {
                // Parented to the character so the effect moves with it.
                fx_charge.transform.parent = base.transform;
            }
        }

        // Hold time is scaled by attack speed; with chargeAttackTime 1.0 and attackSpeed 1.25, a
        // 0.8 s hold reaches full charge. The fx_chargeNotify null check lets this block run once
        // per charge.
        if ((chargeTime * this.stateMgr.unit.magnification.attackSpeed) >= this.unitData.chargeAttackTime && fx_chargeNotify == null) {
            fx_chargeNotify = EffectManager.instance.Fetch(EffectType.CHARGE_NOTIFY, stateMgr.unit.effectPos.position, base.transform.rotation);
            if (null != fx_chargeNotify) {
                fx_chargeNotify.transform.parent = base.transform;
            }
            if(null != fx_charge) {
                // Only hidden, not released; the reference stays in fx_charge so a later release
                // still returns it to the pool.
                fx_charge.SetActive(false);
            }
            fx_chargeLoop = EffectManager.instance.Fetch(EffectType.CHARGE_LOOP, stateMgr.unit.effectPos.position, base.transform.rotation);
            if (null != fx_chargeLoop) {
                fx_chargeLoop.transform.parent = base.transform;
            }

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHARGE_NOTIFY), 0);

            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
                TutorialManager.instance.ChargeAttackTextBoxSecond();
            }
        }
    }

    public void StopCharging() {
        PC_WarriorController controller = this.stateMgr.unit as PC_WarriorController;
        controller.isCharge = false;

        SoundManager.instance.StopSFX(SoundDefine.FX.CHARGE);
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
        if (!con.isAutoChar)
        {
            UI_Buttons.instance.EndChargeTime();
        }
        // Clears the follow-up flag so an abandoned charge can't lead into BTYPEATTACK.
        con.IsBTypeAttack = false;
    }

    private void BtnAttack(GameObject obj) {
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) {
            TutorialManager.instance.ComboPushSuccess();
        }

        AnimatorStateInfo animInfo = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        // Presses only count between 50% and 80% of the ChargeAttack clip; earlier or later
        // presses are ignored.
        if (animInfo.IsName("Skill.ChargeAttack") && animInfo.normalizedTime >= 0.5f && animInfo.normalizedTime <= 0.8f) {
            isNextState = true;
            con.IsBTypeAttack = true;
        }
    }

    public void AniEventArcherChargeAttack() {
        // The shot point is looked up by child path on each call.
        Transform tfShotPoint = this.transform.Find("EffectPos/AttackArrow");
        GameObject objProjectile = EffectManager.instance.Fetch(EffectType.PROJECTILE_CHARGE_ATTACK, tfShotPoint.position, this.transform.rotation, true);
        if (null != objProjectile) {
            Charge_Shot arrow = objProjectile.GetComponent<Charge_Shot>();
            // Passes the shooter and its unit data to the projectile.
            arrow.SetData(gameObject, unitData);
        }
    }
}
