/*
 * Player-character skill state that takes a turret from the object pool and places it half a unit
 * in front of the character. Whenever a new turret is placed while two are already live, the
 * oldest is ended first, so this state keeps at most two turrets. The manual path
 * (ActivateState/UpdateCustom) and the AI path (AI_ActivateState/AI_UpdateCustom) spawn turrets
 * the same way. Both return to IDLE once the "Skill.Turret" clip has played through.
 */
using UnityEngine;
using System.Collections.Generic;

public class PC_State_SKill_Turret : PC_AbstractState
{
    /// <summary>
    /// Turrets placed by this state, in spawn order. The head is the oldest and is the one ended
    /// when the cap is reached.
    /// </summary>
    private Queue<GameObject> que_turret = new Queue<GameObject>();

    public PC_State_SKill_Turret() : base()
    {
    }

    public override void ActivateState()
    {
        base.ActivateState();

        GameObject obj = null;

        // With two already queued, the oldest is dequeued and told to end before the new one is
        // fetched. If this state is the only thing touching the queue, it holds at most two
        // entries after this call.
        if (que_turret.Count >= 2)
        {
            obj = que_turret.Dequeue();
            obj.SendMessage("SetState", E_SkillTurretState.END, SendMessageOptions.DontRequireReceiver);
        }

        obj = PoolManager.instance.Fetch(E_PoolObjectType.SKILL_TURRET, this.transform.position + this.transform.forward * 0.5f, this.transform.rotation);

        // A failed pool fetch is not queued, so it never counts toward the two-turret cap.
        if (null != obj)
        {
            obj.SendMessage("SetUnitData", unitData, SendMessageOptions.DontRequireReceiver);
            que_turret.Enqueue(obj);
        }
    }

    public override void DeactivateState()
    {
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo animationState = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animationState.IsName("Skill.Turret"), animationState.normalizedTime);

        if (animationState.IsName("Skill.Turret") && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    public override void AI_ActivateState()
    {
        base.AI_ActivateState();

        GameObject obj = null;

        if (que_turret.Count >= 2)
        {
            obj = que_turret.Dequeue();
            obj.SendMessage("SetState", E_SkillTurretState.END, SendMessageOptions.DontRequireReceiver);
        }

        obj = PoolManager.instance.Fetch(E_PoolObjectType.SKILL_TURRET, this.transform.position + this.transform.forward * 0.5f, this.transform.rotation);

        if (null != obj)
        {
            obj.SendMessage("SetUnitData", unitData, SendMessageOptions.DontRequireReceiver);
            que_turret.Enqueue(obj);
        }
    }

    public override void AI_DeactivateState()
    {

    }

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo animationState = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);

        if (animationState.IsName("Skill.Turret") && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }

    }
}
