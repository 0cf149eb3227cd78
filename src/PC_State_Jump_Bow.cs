/*
 * Bow jump that drives a single "Jump" animator state with a float parameter: 0 for rising, 0.5
 * for landing and 1 for the jump attack. The clip restarts each time the phase changes. For a
 * manual character, activation saves the attack button's onClick and onPress handlers, clears them
 * and hooks BtnEventJumpAttack instead. Deactivation puts the saved handlers back, so the two must
 * always run as a pair. A press between 40% and 80% of the rising clip sets isAttack, and the next
 * update switches to the attack phase and schedules JumpAttack 0.6 seconds later.
 */
using UnityEngine;

public class PC_State_Jump_Bow : PC_AbstractState
{

    private readonly float JUMP_START = 0f;
    private readonly float JUMP_END = 0.5f;
    private readonly float JUMP_ATTACK = 1f;


    private readonly string JUMP_STATE = "JumpState";
    private bool isAttack = false;
    private float currentJumpState;

    private AnimatorStateInfo info;
    private UIEventListener listener;
    private System.Action<GameObject, bool> onPress;
    private System.Action<GameObject> onClick;

    public override void ActivateState()
    {
        // Stops any charging by message before the jump begins; receivers are optional.
        SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);

        #region onPress 으로 점프 어택 막기.

        if (!con.isAutoChar)
        {
            listener = UI_Buttons.GetEventListener(E_BUTTONS.ATTACK);

            onClick = listener.onClick;
            onPress = listener.onPress;

            // Clearing both delegates keeps the normal attack handlers silent during the jump,
            // leaving BtnEventJumpAttack as the only listener.
            listener.onClick = null;
            listener.onPress = null;
            listener.onClick += BtnEventJumpAttack;
        }
        #endregion


        animator.SetFloat(hashData.paramJump, JUMP_START);
        currentJumpState = JUMP_START;
        isAttack = false;
        base.ActivateState();

    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        #region 점파 저장되었던 onPress메서드 등록
        if (!con.isAutoChar)
        {
            listener.onClick -= BtnEventJumpAttack;
            listener.onClick = onClick;
            listener.onPress = onPress;
        }
        #endregion
    }

    public override void UpdateCustom()
    {
        info = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(info.IsName("Jump"), info.normalizedTime);

        // The attack is tested first and only during the rising phase, so a press cannot start a
        // second attack or interrupt the landing.
        if (info.IsName("Jump") && isAttack && currentJumpState == JUMP_START)
        {
            animator.SetFloat(hashData.paramJump, JUMP_ATTACK);
            currentJumpState = JUMP_ATTACK;
            animator.Play("Jump", 0, 0f);
            isAttack = false;
            // JumpAttack runs 0.6 seconds after the restarted clip, not on an animation event.
            Invoke("JumpAttack", 0.6f);
        }
        else if (info.IsName("Jump") && info.normalizedTime >= 1 && currentJumpState == JUMP_START)
        {
            animator.SetFloat(JUMP_STATE, JUMP_END);
            currentJumpState = JUMP_END;
            animator.Play("Jump", 0, 0f);
        }
        else if (info.IsName("Jump") && info.normalizedTime >= 1f)
        {
            // When either end phase finishes its clip, the weapon triggers are turned off and the
            // state returns to IDLE.
            if (currentJumpState == JUMP_END || currentJumpState == JUMP_ATTACK)
            {
                weaponArea.TargetTriggerOff();
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }
    public void JumpAttack()
    {
        Vector3 vec3 = transform.position;
        vec3.y += 0.1f;

        EffectManager.instance.Fetch(EffectType.SWAP_SHOW, vec3, transform.rotation);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_LAND));

        // Targets are gathered around the point 0.1 above the feet, the same point where the
        // landing effect appears.
        GameObject[] targets = weaponArea.GetTargets(360f, vec3, 0f, 1f);


        Hit_Data data;   //히트값 판정 타입
        data = new Hit_Data();
        data.unitData = unitData;
        data.obj = gameObject;
        data.isKnock = 2;
        for (int i = 0, count = targets.Length; i < count; i++)
        {
            if (targets[i].transform.parent == null)
                continue;
            (targets[i].transform.parent).SendMessage("KnockDownHit", data, SendMessageOptions.DontRequireReceiver); //발경하면 맞는 상대에 입히는 대미지, 상태이상 수치
        }

    }

    private void BtnEventJumpAttack(GameObject btn)
    {


        // Presses outside 0.4 to 0.8 do not set isAttack; for example, a press at 0.3 is ignored.
        if (info.IsName("Jump") && (0.4f <= info.normalizedTime && info.normalizedTime <= 0.8f))
        {
            isAttack = true;
        }
        if (stateMgr.characterType == E_CHARACTER.LONG_SWARD)
        {
            weaponArea.TargetsTriggerOn();

        }
    }

}
