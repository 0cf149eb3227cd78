/*
 * Waits until a target exists and is closer than the battle attribute's chase distance, then
 * switches to CHASE.
 */
using UnityEngine;

public class MonsterState_EscapeIdle : MonsterState_Abstract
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

        // With no target there is nothing to measure, so the state stays as it is.
        if(target==null)
        {
            return;
        }

        float distToTarget = Vector3.Distance(transform.position, target.transform.position);

        // The comparison is strict, so a target exactly at the chase distance does not trigger
        // CHASE.
        if (distToTarget < this.battleAttribute.chaseDistance)
        {
            ChangeState(E_MonsterState.CHASE);
        }
    }

}
