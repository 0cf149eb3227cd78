/*
 * Attack state: after the base writes curState, it overwrites the main-state parameter with 6. A
 * coroutine then checks each frame until layer 0 is in the Attack state with normalizedTime at 1.0
 * or more, and after that switches to the given next state. The parameterless form uses IDLE as
 * that next state.
 */
using UnityEngine;
using System.Collections;

public class WorldMap_GagetState_Attack : WorldMap_GagetState_Abstract
{
    public override void ActivateState()
    {
        ActivateState(e_StateWorldGadget.IDLE);
    }

    public override void ActivateState(e_StateWorldGadget _nextState)
    {
        base.ActivateState(_nextState);

        animator.SetInteger(hashData.paramMainState, 6);
        StartCoroutine("UpdateAnimation", _nextState);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    IEnumerator UpdateAnimation(e_StateWorldGadget _nextState)
    {
        Animator ani = this.GetComponent<Animator>();

        AnimatorStateInfo aniInfo = ani.GetCurrentAnimatorStateInfo(0);

        while (true)
        {
            aniInfo = ani.GetCurrentAnimatorStateInfo(0);

            // Attack 애니메이션의 일정 시간이 넘었는지 체크
            if (aniInfo.IsName("Attack") && aniInfo.normalizedTime >= 1.0f)
            {
                break;
            }

            yield return null;
        }

        stateMgr.ChangeState(_nextState);
        yield return null;
    }
}
