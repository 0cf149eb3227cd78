/*
 * Holds the monster in its short-skill animation and switches to IDLE once the Base
 * Layer.Short_Skill clip reaches normalized time 1, that is, after one full play.
 */
using UnityEngine;

public class MonsterState_ShortSkill : MonsterState_Abstract
{
    public MonsterState_ShortSkill()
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

        if (stateInfo.IsName("Base Layer.Short_Skill") && stateInfo.normalizedTime >= 1.0f)
        {
            ChangeState(E_MonsterState.IDLE);
        }
    }
}
