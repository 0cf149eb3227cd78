/*
 * Plays a three-phase knock-out sequence by writing phase numbers 5, 6 and 7 to the animator's
 * knock-down parameter as the start and loop clips finish, then returns to IDLE when the end clip
 * completes. Activation saves and clears IsSturn_OK and drops attribute 10000 if present;
 * deactivation restores the flag and writes phase 0 back to the animator. While the start clip
 * plays, the unit is knocked back relative to targetPos, which hits record only while the phase is
 * still 5. Hits apply damage, refresh the HP displays and raise the HP refresh event, switching to
 * DIE once HP reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterState_KnockOut : MonsterState_Abstract
{
    int knockDownState;

    Vector3 targetPos;

    bool issturnst;
    public MonsterState_KnockOut()
    {
        
    }

    public override void ActivateState()
    {
        base.ActivateState();
        // Phase 5 marks the start clip, and StateHit records the attacker's position only while
        // this value is held, so later hits don't move targetPos.
        this.knockDownState = 5;
        animator.Play(hashData.stateKnockOutStart, 0, 0f);
        issturnst = unitData.IsSturn_OK;
        unitData.IsSturn_OK = false;
        if (unitData.m_SkillAttribute.ContainsKey(10000))
            unitData.DelStateAttribute(10000);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        this.knockDownState = 0;
        // Restores the IsSturn_OK value saved on activation, so the flag stays cleared only for
        // the length of the knock-out.
        unitData.IsSturn_OK = issturnst;
        animator.SetInteger(hashData.paramKnockDownState, knockDownState);

    }

    public override void StateUpdate()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        //맡겼을때 끝났는지 체크
        
        if(stateInfo.IsName("Knock Out.KnockOut_Start") && stateInfo.normalizedTime >= 1.0f)
        {
            knockDownState = 6;
            animator.SetInteger(hashData.paramKnockDownState, knockDownState);
        }

        if (stateInfo.IsName("Knock Out.KnockOut_Loop") && stateInfo.normalizedTime >= 1.0f)
        {
            knockDownState = 7;
            animator.SetInteger(hashData.paramKnockDownState, knockDownState);
        }
        if(stateInfo.IsName("Knock Out.KnockOut_End") && stateInfo.normalizedTime >= 1.0f)
        {
            ChangeState(E_MonsterState.IDLE);
            return;
        }

        // Knockback runs only while the start clip is unfinished; the step is Time.deltaTime times
        // 2 for the first half and times 0.7 after it, e.g. at 60 fps about 0.033 and then 0.012
        // per frame.
        if (stateInfo.IsName("Knock Out.KnockOut_Start") && stateInfo.normalizedTime < 1.0f)
        {
            float tmpSpeed = 2;
            if (stateInfo.normalizedTime > 0.5f)
                tmpSpeed = 0.7f;
            this.stateMgr.unit.KnockBack(this.targetPos, Time.deltaTime * tmpSpeed);
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        // During a tutorial with IsTutorialStun set, the hit is ignored completely, with no damage
        // and no targetPos update.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() && this.stateMgr.unit.IsTutorialStun)
            return;
        
        base.StateHit(hitData);


        if (this.knockDownState == 5)
            this.targetPos = hitData.unitData.transform.position;

        int beforeHp = unitData.hp;
        float tmpCritical = hitData.unitData.GetCriticalDamage();

        if (unitData.m_unitstate_skill.IsStaminabarrier)
            tmpCritical = 0.0f;

        float tmpDamage = hitData.unitData.GetDamage(1, this.unitData, tmpCritical, hitData.skill_id);

        List<AttibuteDamage> attibuteDamages = hitData.unitData.GetRaceDamage(tmpDamage, this.unitData);

        this.stateMgr.unit.UIRaceDamage(attibuteDamages);

        this.unitData.HitDamage((int)tmpDamage);
        this.stateMgr.unit.UpdateUIDamage((int)tmpDamage, tmpCritical);
        if (stateMgr.unit.hpBar != null)
            stateMgr.unit.hpBar.SetHp(this.unitData.hp, this.unitData.maxHp);
        if (UI_MonsterInfo.instance != null)
            UI_MonsterInfo.instance.SetHp(beforeHp, unitData.hp, this.unitData.maxHp, unitData.monster_type);
        
        var temp_ = EventManager.instance.CreateEventRegisterT<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None);
        temp_.SetInfo(beforeHp, unitData.hp, unitData);
        if (0 >= unitData.hp)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);

            return;           
        }
    }
}
