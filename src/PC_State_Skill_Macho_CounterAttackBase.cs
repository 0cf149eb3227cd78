/*
 * Runs a counter skill in two phases, switched through the Update and DelStateHit delegates.
 * Activation starts a ready phase with a five-second timer that blends the roll parameter from
 * roll input and returns to IDLE when time runs out. The first hit taken ends the ready phase: the
 * unit faces the attacker, further hit handling is turned off, and updates pass to the base skill
 * logic with the base skill animation.
 */
using UnityEngine;

public class PC_State_Skill_Macho_CounterAttackBase : PC_State_Skill_Character
{
    delegate void DelegateUpdate();
    DelegateUpdate Update;
    delegate void DelegateStateHit(Hit_Data hitData);
    DelegateStateHit DelStateHit;
    GameObject _hitting_monster;
    float remained_time = 5.0f;

    #region AbstractState

    public override void ActivateState()
    {
        base.ActivateState();
        remained_time = 5.0f;
        Update = UpdateReady;
        DelStateHit = _StateHit;
    }

    // Ready에만 필요하다 나머지 용도는 Skill_Character의 SetAnimation에서 적용해야한다.
    protected override void SetAnimation()
    {
        animator.SetInteger(hashData.paramMainState, 6);
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
        remained_time = 5.0f;
        Update = UpdateReady;
        DelStateHit = _StateHit;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        Update();
    }
    #endregion

    void UpdateReady()
    {
        animator.SetFloat(hashData.paramRoll, Mathf.Lerp(animator.GetFloat(hashData.paramRoll), con.MoveInputForMachoRoll() ? 1f : 0f, Time.deltaTime * 10f));
        // The roll value moves toward its target by deltaTime × 10 of the remaining gap each
        // frame, about 16% at 60 fps. The timer is decremented before the comparison.
        if ((remained_time -= Time.deltaTime) <= 0)
            SetState(E_PC_State.IDLE);
    }

    void UpdateCounterAttack()
    {
        base.UpdateCustom();
    }

    void ChangeStateReadyToCounter()
    {
        transform.rotation = Quaternion.LookRotation(_hitting_monster.transform.position - transform.position, Vector3.up);
        Update = UpdateCounterAttack;
        base.SetAnimation();
    }
    
    public override void StateHit(Hit_Data hitData)
    {
        // Hits never reach the base StateHit. Only the first hit in an activation is handled,
        // because _StateHit clears DelStateHit.
        if (DelStateHit != null)
            DelStateHit(hitData);
    }

    void _StateHit(Hit_Data hitData)
    {
        DelStateHit = null;
        _hitting_monster = hitData.unitData.gameObject;
        ChangeStateReadyToCounter();
    }
}
