/*
 * Runs a knock into the air through the animator's Knock Floatair states. It shares the knockdown
 * parameter with the knockdown state but uses the values 10 and 11. Activation plays the start
 * clip, saves and clears IsSturn_OK, and removes the attribute under key 10000. StateUpdate writes
 * 10 after the start clip and 11 after the loop, and goes to IDLE when the end clip finishes.
 * Deactivation restores the flag and writes 0. Hits apply damage with combo 1 and switch to DIE at
 * zero hp.
 */
using System.Collections.Generic;
using UnityEngine;



public class MonsterState_KnockFloatair : MonsterState_Abstract
{
    /// <summary>
    /// Value tracked for the animator parameter: 10 after the start clip, 11 after the loop, and 0
    /// on exit.
    /// </summary>
    private int knockDownState;
    private Vector3 targetpos;
    /// <summary>
    /// IsSturn_OK saved on entry and restored on exit.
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
        // knockDownState is not set here, so it keeps 0 from Start or the last deactivation until
        // the start clip finishes.
        this.animator.Play(this.hashData.stateKnockFloatairStart, 0, 0.0f);
        this.issturnst = this.unitData.IsSturn_OK;
        // The flag stays false while airborne, and DeactivateState puts the saved value back.
        this.unitData.IsSturn_OK = false;
        if(this.unitData.m_SkillAttribute.ContainsKey(10000))
        {
            this.unitData.DelStateAttribute(10000);
        }
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        this.knockDownState = 0;
        this.unitData.IsSturn_OK = this.issturnst;
        // Resets the parameter shared with the knockdown state to 0.
        this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
    }

    public override void StateUpdate()
    {
        // base.StateUpdate is not called in this state.
        AnimatorStateInfo stateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        // Each branch fires once its clip has played through, and the same value may be written on
        // several frames until the animator moves on.
        if (stateInfo.IsName("Knock Floatair.KnockFloatair_Start") && stateInfo.normalizedTime >= 1.0f)
        {
            this.knockDownState = 10;
            this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
        }
        else if (stateInfo.IsName("Knock Floatair.KnockFloatair_Loop") && stateInfo.normalizedTime >= 1.0f)
        {
            this.knockDownState = 11;
            this.animator.SetInteger(this.hashData.paramKnockDownState, this.knockDownState);
        }
        else if (stateInfo.IsName("Knock Floatair.KnockFloatair_End") && stateInfo.normalizedTime >= 1.0f)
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
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
            criticalDamage = 0.0f;
        // The combo is fixed at 1 regardless of the hit's own combo count.
        float iDamage = hitData.unitData.GetDamage(1, unitData, criticalDamage, hitData.skill_id);
        List<AttibuteDamage> raceDamages = hitData.unitData.GetRaceDamage(iDamage, unitData);
        this.stateMgr.unit.UIRaceDamage(raceDamages);
        //Hp 업데이트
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

        // This is checked after the UI update, so the killing hit is still displayed before DIE.
        if (0 >= unitData.hp)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);
        }

    }

    public void SetTargetPos(Vector3 pos)
    {

    }
}
