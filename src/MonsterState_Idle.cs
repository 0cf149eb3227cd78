/*
 * Checks the distance to the target every frame. It requests CHASE when the target is at or beyond
 * the battle attribute's chase distance, and IDLE again otherwise.
 */
using UnityEngine;

public class MonsterState_Idle : MonsterState_Abstract
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //======================================================
    // MonsterState_Abstract
    //======================================================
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
        base.StateUpdate();

        // A target is required, since its position is read every frame.
        float distToTarget = Vector3.Distance(transform.position, target.transform.position);

        // The two branches cover every distance, so each frame requests one state or the other.
        if (distToTarget >= this.battleAttribute.chaseDistance)
        {
            ChangeState(E_MonsterState.CHASE);
        }
        else if (this.battleAttribute.chaseDistance >= distToTarget)
        {
            ChangeState(E_MonsterState.IDLE);
        }
    }
}
