/*
 * Plays a two-hit attack. Activation sets "State" to 3 and restarts Attack1. An attack press while
 * Attack1 is current queues the second hit, which starts by setting "State" to 4 once Attack1 is
 * half done. The state returns to IDLE when the last clip ends. SinmuAttack1 and SinmuAttack2 hit
 * every target in a 360-degree sweep. The AI overrides repeat this without the button
 * subscription.
 */
using UnityEngine;

public class PC_State_Attack_Sinmu : PC_AbstractState
{
    /// <summary>
    /// Only BtnEventAttackState sets this; the deactivate methods clear it.
    /// </summary>
    private bool isNextAttack = false;

    /// <summary>
    /// Cached each update, so the button handler checks the state polled on the last frame.
    /// </summary>
    AnimatorStateInfo aniInfo;
    public override void ActivateState()
    {
        if (con.isAutoChar == false)
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnEventAttackState;

        // Scaled by the unit's attack-speed magnification and reset to 1 in DeactivateState.
        animator.speed *= stateMgr.unit.magnification.attackSpeed;
        animator.SetInteger("State", 3);
        // Restarts Attack1 from time 0 even if the animator is already in it.
        animator.Play("Attack1", 0, 0.0f);
        base.ActivateState();

        con.MoveInput();

    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        if (con.isAutoChar == false)
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnEventAttackState;

        animator.speed = 1.0f;
        isNextAttack = false;
    }

    public override void UpdateCustom()
    {
        aniInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (isNextAttack == false)
        {
            if (aniInfo.IsName("Attack1") && aniInfo.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);    //할수없이 천무는 UpdateCustom에서 상태바꾸어준다.
            }
        }
        else
        {
            // This condition holds every frame until the animator leaves Attack1, so MoveInput and
            // the parameter write repeat until the transition happens.
            if (aniInfo.IsName("Attack1") && aniInfo.normalizedTime >= 0.5f)
            {
                con.MoveInput();
                animator.SetInteger("State", 4);
            }
            else if (aniInfo.IsName("Attack2") && aniInfo.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    void BtnEventAttackState(GameObject btn)
    {
        // Presses count only during Attack1 and only once, so at most two hits play.
        if (false == aniInfo.IsName("Attack1") || isNextAttack == true)
        {
            return;
        }

        isNextAttack = true;
    }


    #region 외부 이벤트
    //애니메이션 시작 0프레임 근방, 0타임 근방
    void SinmuAttack1()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_2));
        GameObject[] gameobs = weaponArea.GetTargets(360.0f);
        Hit_Data hitData = new Hit_Data(unitData, this.gameObject);

        for (int i = 0, cnt = gameobs.Length; i < cnt; i++)
        {
            // Hit is sent to each target's parent; for AI-played units, SetTarget also points them
            // back at this object.
            gameobs[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);

            if (stateMgr.unit.ai_con.isPlayAI == true)
            {
                gameobs[i].transform.parent.SendMessage("SetTarget", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    //애니메이션 종료 근방, 1타임 근방
    void SinmuAttack2()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_2));
        GameObject[] gameobs = weaponArea.GetTargets(360.0f);
        Hit_Data hitData = new Hit_Data(unitData, this.gameObject);

        for (int i = 0, cnt = gameobs.Length; i < cnt; i++)
        {
            // Same sweep as SinmuAttack1, run for the second hit.
            gameobs[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);

            if (stateMgr.unit.ai_con.isPlayAI == true)
            {
                gameobs[i].transform.parent.SendMessage("SetTarget", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

    }
    #endregion


    #region AI 함수 재정의
    public override void AI_ActivateState()
    {
        animator.speed *= stateMgr.unit.magnification.attackSpeed;
        animator.SetInteger("State", 3);
        animator.Play("Attack1", 0, 0.0f);
        base.AI_ActivateState();

        weaponArea.GetShortDistanceTargetTransform(transform, 360.0f);
    }

    public override void AI_DeactivateState()
    {
        base.AI_DeactivateState();
        animator.speed = 1.0f;
        isNextAttack = false;
    }

    /// <summary>
    /// Mirrors UpdateCustom without the MoveInput call.
    /// </summary>
    public override void AI_UpdateCustom()
    {
        aniInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (isNextAttack == false)
        {
            if (aniInfo.IsName("Attack1") && aniInfo.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);    //할수없이 천무는 UpdateCustom에서 상태바꾸어준다.
            }
        }
        else
        {
            if (aniInfo.IsName("Attack1") && aniInfo.normalizedTime >= 0.5f)
            {
                animator.SetInteger("State", 4);
            }
            else if (aniInfo.IsName("Attack2") && aniInfo.normalizedTime >= 1.0f)
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }
    #endregion
}
