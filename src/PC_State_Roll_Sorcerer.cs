/*
 * Runs the sorcerer's roll as a state. On activation it spends the roll through unitData.SpAction
 * and drops to IDLE if that fails. Otherwise it turns off monster collision and either switches to
 * JUMP when standing on a jump panel or spawns a decoy effect collider. UpdateCustom plays a
 * one-off roll effect after 70% of the "Base Layer.Roll" animation and returns to IDLE when it
 * ends. The trigger callbacks keep the current jump panel in isInJumpPanel and obj_jumpPanel,
 * which both activation paths read.
 */
using RENNOTIA;
using UnityEngine;

public class PC_State_Roll_Sorcerer : PC_AbstractState {
    /// <summary>
    /// Set together with obj_jumpPanel on entering a panel trigger and cleared on exit;
    /// obj_jumpPanel is only dereferenced while this flag is true.
    /// </summary>
    private bool isInJumpPanel;
    private GameObject obj_jumpPanel;
    /// <summary>
    /// True from the decoy spawn until the SORCERER_ROLL effect fires, so that effect plays at most
    /// once per roll.
    /// </summary>
    private bool isst;

    public PC_State_Roll_Sorcerer() {
    }

    /// <summary>
    /// Only the flag is reset here; obj_jumpPanel keeps its reference, but it is read only while
    /// the flag is set.
    /// </summary>
    private void OnDisable() {
        this.isInJumpPanel = false;
    }

    public override void ActivateState() {
        if (!this.unitData.SpAction(E_PC_State.ROLL)) {
            this.stateMgr.SetState(E_PC_State.IDLE, false);
        } else {
            base.ActivateState();
            this.con.SetMonsterCollider(false);
            // The panel jump is skipped when the previous state was VEHICLE_IDLE or VEHICLE_MOVE,
            // so rolling out of a vehicle onto a panel still makes a decoy.
            if (this.isInJumpPanel && this.stateMgr.preState != E_PC_State.VEHICLE_IDLE && this.stateMgr.preState != E_PC_State.VEHICLE_MOVE) {
                this.stateMgr.SetState(E_PC_State.JUMP, false);
                Vector3 pos = this.obj_jumpPanel.transform.position;
                pos.y += 0.1f;
                EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
            } else {
                Hit_Data reservedHitData = new Hit_Data(this.unitData, base.gameObject, 0, false);
                bool isHitMode = true;
                // jobStep is compared as an int: 3 or more gives a knockback value of 2 and a
                // hitting decoy, while 0 to 2 gives 0 and a non-hitting one.
                if ((int) this.unitData.jobStep > 2) {
                    reservedHitData.isKnock = 2;
                    isHitMode = true;
                } else {
                    reservedHitData.isKnock = 0;
                    isHitMode = false;
                }
                this.AddEffectCollider(EffectType.SORCERER_ROLL_DECOY, reservedHitData, base.transform.position, Quaternion.identity, 1.2f, isHitMode);
                this.isst = true;
            }
        }
    }

    public override void DeactivateState() {
        base.DeactivateState();
        this.con.weaponArea.ClearTargets_OutOfRange();
        this.con.SetMonsterCollider(true);
    }

    public override void UpdateCustom() {
        AnimatorStateInfo state = this.animator.GetCurrentAnimatorStateInfo(0);
        this.CheckPlayingAniMotion(state.IsName("Base Layer.Roll"), state.normalizedTime);
        // Completion is checked first, so if normalizedTime jumps from below 0.7 to 1 or more in
        // one frame, the roll effect is never played.
        if (state.IsName("Base Layer.Roll") && state.normalizedTime >= 1f) {
            this.stateMgr.SetState(E_PC_State.IDLE, false);
        } else if (this.isst && state.IsName("Base Layer.Roll") && state.normalizedTime > 0.7f) {
            EffectManager.instance.Fetch(EffectType.SORCERER_ROLL, base.transform.position, base.transform.rotation, true);
            this.isst = false;
        }
    }

    public override void Move() {
        base.Move();
    }

    public void OnTriggerEnter(Collider col) {
        if (col.CompareTag("JumpPanel")) {
            this.isInJumpPanel = true;
            this.obj_jumpPanel = col.gameObject;
            // Entering a panel mid-roll switches straight to JUMP; this path raises the effect
            // 0.05 above the panel instead of 0.1.
            if (this.stateMgr.state == E_PC_State.ROLL) {
                this.stateMgr.SetState(E_PC_State.JUMP, false);
                Vector3 pos = this.obj_jumpPanel.transform.position;
                pos.y += 0.05f;
                EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
            }
        }
    }

    public void OnTriggerExit(Collider col) {
        if (col.CompareTag("JumpPanel")) {
            this.isInJumpPanel = false;
            this.obj_jumpPanel = null;
        }
    }

    /// <summary>
    /// The AI path has no vehicle check, clears every weapon-area target rather than only
    /// out-of-range ones, and spawns no decoy, so isst stays false.
    /// </summary>
    public override void AI_ActivateState() {
        if (!this.unitData.SpAction(E_PC_State.ROLL)) {
            this.stateMgr.SetState(E_PC_State.IDLE, false);
        } else {
            base.AI_ActivateState();
            this.con.SetMonsterCollider(false);
            this.weaponArea.ClearTargets();
            if (this.isInJumpPanel) {
                this.stateMgr.SetState(E_PC_State.JUMP, false);
                Vector3 pos = this.obj_jumpPanel.transform.position;
                pos.y += 0.1f;
                EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
            }
        }
    }

    public override void AI_DeactivateState() {
        base.AI_DeactivateState();
        this.con.SetMonsterCollider(true);
    }

    /// <summary>
    /// AI update only watches for the roll animation to finish; no effect is played.
    /// </summary>
    public override void AI_UpdateCustom() {
        AnimatorStateInfo state = this.animator.GetCurrentAnimatorStateInfo(0);
        if (state.IsName("Base Layer.Roll") && state.normalizedTime >= 1f) {
            this.stateMgr.SetState(E_PC_State.IDLE, false);
        }
    }
}
