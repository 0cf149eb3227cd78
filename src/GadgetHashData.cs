/*
 * After base setup, caches the Animator hashes of the base layer's On and Off states.
 */
using UnityEngine;

public class GadgetHashData : BaseHashData
{
    public int stateOn;
    public int stateOff;

    public override void Awake()
    {
        base.Awake();

        stateOn = Animator.StringToHash("Base Layer.On");
        stateOff = Animator.StringToHash("Base Layer.Off");
    }
}
