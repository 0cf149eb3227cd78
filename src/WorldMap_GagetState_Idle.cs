/*
 * Idle state: clears the gadget's completion flag and sets the main-state parameter to 1 when the
 * animator has any parameters, without calling the base ActivateState.
 */
using UnityEngine;

public class WorldMap_GagetState_Idle : WorldMap_GagetState_Abstract
{
    public override void ActivateState()
    {
        WorldMap_Gadget gadget = GetComponent<WorldMap_Gadget>();
        if(gadget != null)
        {
            gadget.isComplete = false;
        }

        if (animator.parameterCount > 0)
        {
            animator.SetInteger(hashData.paramMainState, 1);
        }
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        
    }

    public override void Hit()
    {
        
    }
}
