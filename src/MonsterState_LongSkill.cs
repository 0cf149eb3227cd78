/*
 * Holds the monster in its long-skill animation and switches to IDLE once the Base
 * Layer.Long_Skill clip reaches normalized time 1, that is, after one full play.
 */
using UnityEngine;

public class MonsterState_LongSkill : MonsterState_Abstract
{
    public MonsterState_LongSkill()
    {
        
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public override void ActivateState()
    {
        base.ActivateState();
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void StateUpdate()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.IsName("Base Layer.Long_Skill") && stateInfo.normalizedTime >= 1.0f)
        {
            ChangeState(E_MonsterState.IDLE);
        }
    }
}
