/*
 * Runs a knockdown through the animator's Knock Down states. Activation plays the start clip. Each
 * time a clip finishes, StateUpdate writes the next step into the knockdown parameter: 2 after
 * start, 3 after loop, back to 2 after hit. The end clip leads to IDLE. While knocked down,
 * IsSturn_OK is forced false and the attribute under key 10000 is removed; deactivation restores
 * the flag and writes 0. Hits apply damage with combo 1 and switch to DIE at zero hp.
 */
using System.Collections.Generic;
using UnityEngine;



public class MonsterState_KnockDown : MonsterState_Abstract
{
    /// <summary>
    /// Value tracked for the animator knockdown parameter: 1 on entry, 2 after the start or hit
    /// clip, 3 after the loop, and 0 on exit.
    /// </summary>
    private int knockDownState;
    /// <summary>
    /// IsSturn_OK as it was on entry, put back on exit.
    /// </summary>
    private bool issturnst;
    // Use this for initialization
    void Start()
    {
        this.knockDownState = 0;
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
        this.knockDownState = 1;
        this.animator.Play(this.hashData.stateKnockDownStart, 0, 0.0f);
        this.issturnst = this.unitData.IsSturn_OK;
        // The flag stays false for the whole knockdown, and DeactivateState restores the saved
        // value.
        this.unitData.IsSturn_OK = false;
        if(this.unitData.m_SkillAttribute.ContainsKey(10000))
        {
            // The attribute is removed only when present, so entering without it is harmless.
            this.unitData.DelStateAttribute(10000);
        }
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        this.knockDownState = 0;
        this.unitData.IsSturn_OK = this.issturnst;
        // Resets the shared parameter to 0 as the state is left.
        this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
    }

    public override void StateUpdate()
    {
        // base.StateUpdate is not called in this state.
        AnimatorStateInfo stateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        // Each branch fires once its clip has played through, and may write the same value on
        // several frames until the animator leaves that clip.
        if (stateInfo.IsName("Knock Down.KnockDown_Start") && stateInfo.normalizedTime >= 1.0f)
        {
            this.knockDownState = 2;
            this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
        }
        else if (stateInfo.IsName("Knock Down.KnockDown_Loop") && stateInfo.normalizedTime >= 1.0f)
        {
            this.knockDownState = 3;
            this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
        }
        else if (stateInfo.IsName("Knock Down.KnockDown_Hit") && stateInfo.normalizedTime >= 1.0f)
        {
            // A finished KnockDown_Hit clip sends the parameter back to 2, the same value as after
            // the start clip.
            this.knockDownState = 2;
            this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
        }
        else if (stateInfo.IsName("Knock Down.KnockDown_End") && stateInfo.normalizedTime >= 1.0f)
        {
            //다음 스테이트
            ChangeState(E_MonsterState.IDLE);
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        int prevHp = unitData.hp;

        float criticalDamage = hitData.unitData.GetCriticalDamage();
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
            criticalDamage = 0.0f;
        // The combo is fixed at 1 regardless of the hit's own combo count.
        float iDamage = hitData.unitData.GetDamage(1, unitData, criticalDamage, hitData.skill_id);
        List<AttibuteDamage> raceDamages = hitData.unitData.GetRaceDamage(iDamage, unitData);
        this.stateMgr.unit.UIRaceDamage(raceDamages);
        unitData.HitDamage((int)iDamage);

        this.stateMgr.unit.UpdateUIDamage((int)iDamage, criticalDamage);
        if (this.stateMgr.unit.hpBar != null)
            this.stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        if (UI_MonsterInfo.instance != null) // 몬스터 정보 표시
            UI_MonsterInfo.instance.SetHp(prevHp, unitData.hp, unitData.maxHp, unitData.monster_type, 0, true);

        UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo p1 = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(
        (int)SceneInGame.eEventCreateHandle.ShowBossStatg,
        (int)SceneInGame.eEventExcuteHandle.ShowBossStatg,
        EventManager.eEventDisseminate.None).event_param;
        p1.SetInfo(prevHp, unitData.hp, this.unitData);

        // This switches through the state manager directly once hp is at or below zero, after the
        // UI has already shown the final hit.
        if (0 >= unitData.hp)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);
        }

    }
}
