/*
 * Takes hits without playing a hit animation. Activation does nothing, so the animation from the
 * previous state keeps running. Each frame the state looks at the previous state: if the current
 * animator state matches the name derived from it and has finished, it goes to IDLE. After an
 * attack or skill, any finished animation also leads to IDLE. The exception is a skill whose user
 * has no hp left and may die by skill, which goes back to BATTLE_SHORT_SKILL. Hits apply damage
 * and refresh the UI the same way as the other hit states.
 */
using UnityEngine;
using System.Collections.Generic;



public class MonsterState_Hit_Nomotion : MonsterState_Abstract
{
    #region .....................................unity.........................................    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region .....................................MonsterState_Abstract.........................................

    /// <summary>
    /// This is empty and skips base.ActivateState, so the animator is left untouched.
    /// </summary>
    public override void ActivateState()
    {
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void StateUpdate()
    {
        base.StateUpdate();

        AnimatorStateInfo stateInfo = this.animator.GetCurrentAnimatorStateInfo(0);

        // The previous state's enum value is passed through hashData.CheckNameHashToString, and
        // the result is compared as an animator state name.
        if (stateInfo.IsName(this.hashData.CheckNameHashToString((int)this.stateMgr.preState)) && stateInfo.normalizedTime >= 1.0f)
        {
            ChangeState(E_MonsterState.IDLE);
        }
        else if (this.stateMgr.preState == E_MonsterState.BATTLE_ATTACK ||
            this.stateMgr.preState == E_MonsterState.BATTLE_SHORT_SKILL ||
            this.stateMgr.preState == E_MonsterState.BATTLE_LONG_SKILL)
        {
            // Here any finished animation counts, whatever its name.
            if (stateInfo.normalizedTime >= 1.0f)
            {
                MonsterController monsterCtrl = this.gameObject.GetComponent<MonsterController>();
                if (this.stateMgr.preState == E_MonsterState.BATTLE_SHORT_SKILL ||
                    this.stateMgr.preState == E_MonsterState.BATTLE_LONG_SKILL)
                {
                    // A skill hit after hp ran out is re-entered as the short skill. That state
                    // sees hp at zero on activation and plays out the dying-by-skill sequence.
                    if (monsterCtrl.SkillToDie() == true && this.unitData.hp <= 0)
                    {
                        ChangeState(E_MonsterState.BATTLE_SHORT_SKILL);
                        return;
                    }
                    else
                    {
                        ChangeState(E_MonsterState.IDLE);
                        return;
                    }
                }
                else
                {
                    //다음 스테이트
                    ChangeState(E_MonsterState.IDLE);
                }
            }
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        int prevHp = unitData.hp;

        float criticalDamage = hitData.unitData.GetCriticalDamage();
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
            criticalDamage = 0.0f;

        // Immunity is re-evaluated and stored on every hit; when immune, the critical amount is
        // zero, as under a stamina barrier.
        unitData.IsImmune = unitData.CheckImmune();
        if (unitData.IsImmune)
        {
            criticalDamage = 0.0f;
        }
        // The hit's combo count is used here, as in the hit state.
        float iDamage = hitData.unitData.GetDamage(hitData.combo, unitData, criticalDamage, hitData.skill_id);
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
    }
    #endregion
}
