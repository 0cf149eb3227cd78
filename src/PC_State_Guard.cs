/*
 * Guard state that spends SP each frame through unitData.SpAction and drops back to IDLE when that
 * call fails. Only the LONG_SWARD character sets the guard animator parameter and blocks attacks.
 * StateHit and Action both accept an attacker within 100 degrees of the facing direction, play the
 * guard-hit animation and turn the character toward the attacker.
 */
using UnityEngine;
using System;
using LitJson;

public class PC_State_Guard : PC_AbstractState
{
    public override void ActivateState()
    {

        // With sp of 1 or less, the state goes straight to IDLE and the base activation is
        // skipped.
        if (1 >= unitData.sp)
        {
            stateMgr.SetState(E_PC_State.IDLE);
            return;
        }

        base.ActivateState();

        if (stateMgr.characterType == E_CHARACTER.LONG_SWARD)
        {
            animator.SetInteger(hashData.paramGuard, 1);
        }
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        animator.SetInteger(hashData.paramGuard, 0);

    }
    public override void UpdateCustom()
    {
        if (!unitData.SpAction(E_PC_State.GUARD))
        {
            stateMgr.SetState(E_PC_State.IDLE);
            return;
        }
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(info.IsName("GuardState"), info.normalizedTime);
        // After one full play of the clip, the guard parameter goes back to 0.
        if (info.normalizedTime >= 1f)
        {
            animator.SetInteger(hashData.paramGuard, 0);
        }
    }





    public override void StateHit(Hit_Data hitData)
    {
        if (stateMgr.characterType != E_CHARACTER.LONG_SWARD) return;

        Transform hitTr = hitData.unitData.transform;
        // Vector3.Angle returns 0 to 180 degrees. An attacker straight ahead gives 0 and is
        // blocked, one at the side gives 90 and is blocked, and one directly behind gives 180 and
        // is not.
        float angle = Vector3.Angle(hitTr.position - transform.position, transform.forward);

        if (angle >= 100f)
        {
           
            return;
        }
        animator.SetInteger(hashData.paramGuard, 2);
        animator.Play(hashData.stateGuardHit, 0, 0.0f);
        transform.rotation = Quaternion.LookRotation((hitTr.position - transform.position), Vector3.up);
    }


    public override bool Action(Tuple<GameObject, UnitData> tuple)
    {
        if (stateMgr.characterType != E_CHARACTER.LONG_SWARD) return false;
        Transform hitTr = tuple.Item1.transform;
        float angle = Vector3.Angle(hitTr.position - transform.position, transform.forward);

        if (angle >= 100f)
        {
           
            return false;
        }
        animator.SetInteger(hashData.paramGuard, 2);
        animator.Play(hashData.stateGuardHit, 0, 0.0f);
        transform.rotation = Quaternion.LookRotation((hitTr.position - transform.position), Vector3.up);
        return true;
    }


    public override void Move()
    {
        base.Move();
    }


}
