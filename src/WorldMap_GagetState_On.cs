/*
 * On state: it sets the main-state parameter to 3 and waits until the On clip on layer 0 has
 * played once, then calls GadgetComplete. For WorldMap_ActivateGuardianObject, that completion
 * asks for ON again, and the manager ignores the request because ON is already current, so the
 * cycle runs only once.
 */
using UnityEngine;
using System.Collections;

public class WorldMap_GagetState_On : WorldMap_GagetState_Abstract
{
    public override void ActivateState()
    {
        base.ActivateState();

        animator.SetInteger(hashData.paramMainState, 3);
        StartCoroutine("UpdateAnimation");

    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    IEnumerator UpdateAnimation()
    {
        Animator ani = this.GetComponent<Animator>();
        AnimatorStateInfo aniInfo = ani.GetCurrentAnimatorStateInfo(0);

        while (true)
        {
            aniInfo = ani.GetCurrentAnimatorStateInfo(0);
            if (aniInfo.IsName("On") && aniInfo.normalizedTime >= 1.0f )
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
