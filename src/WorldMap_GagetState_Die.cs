/*
 * Die state: it sets the main-state parameter to 2 and restarts the Die clip from its start on
 * layer 0. Once that clip has fully played, it calls GadgetComplete on the gadget component.
 * Because GadgetComplete is virtual, a subclass such as WorldMap_Trap runs its own version, and
 * that version's ChangeState(DIE) returns early since DIE is already current.
 */
using UnityEngine;
using System.Collections;

public class WorldMap_GagetState_Die : WorldMap_GagetState_Abstract
{
    public override void ActivateState()
    {
        base.ActivateState();

        animator.SetInteger(hashData.paramMainState, 2);
        animator.Play("Die", 0, 0f);
        StartCoroutine("UpdateDie");

    }

    public override void DeactivateState()
    {
        base.DeactivateState();

    }

    IEnumerator UpdateDie()
    {
        Animator ani = this.GetComponent<Animator>();

        AnimatorStateInfo aniInfo = ani.GetCurrentAnimatorStateInfo(0);

        while (true)
        {
            aniInfo = ani.GetCurrentAnimatorStateInfo(0);

            if (aniInfo.IsName("Die") && aniInfo.normalizedTime >= 1.0f)
            {
                break;
            }

            yield return null;
        }

        WorldMap_Gadget gadget = GetComponent<WorldMap_Gadget>();
        gadget.GadgetComplete();

        yield return null;
    }
}
