/*
 * Plays the stun animation and keeps the monster stunned until attribute 10000's m_LifeTime runs
 * out, then removes that attribute and returns to IDLE. Each hit knocks the unit back from the
 * attacker and applies damage scaled by the hit's combo, with HP display updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterState_Stun : MonsterState_Abstract
{
    public MonsterState_Stun()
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
        animator.Play(hashData.stateStun, 0, 0f);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    //스턴때는 가만히 있느다는 전제로 만듬 다른방법으로 함수 실행으로 처리하면 좋겠지만 얼릴려면 애니메이션 상태로 가있어야 하기때문에
    //다른패턴 필요함
    public override void StateUpdate()
    {
        base.StateUpdate();

        // The lifetime is checked before it is reduced by Time.deltaTime, so a lifetime of 1.0 at
        // 60 fps lasts roughly 60 frames, and the exit happens on the update after it reaches
        // zero.
        if (unitData.m_SkillAttribute[10000].m_LifeTime <= 0.0f)
        {
            unitData.DelStateAttribute(10000);
            ChangeState(E_MonsterState.IDLE);
        }
        else
            unitData.m_SkillAttribute[10000].m_LifeTime -= Time.deltaTime;
 
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        float kbforce = 0.15f;
        // Knockback is 0.15 per hit, doubled to 0.3 on the fourth combo hit.
        if (hitData.combo == 4) kbforce = 0.3f;
        this.stateMgr.unit.KnockBack(hitData.unitData.transform.position, kbforce);

        int beforeHp = unitData.hp;
        float tmpCritical = hitData.unitData.GetCriticalDamage();

        if (unitData.m_unitstate_skill.IsStaminabarrier)
            tmpCritical = 0.0f;

        // Unlike the knock-out and pulled states, which pass 1, damage here scales with
        // hitData.combo.
        float tmpDamage = hitData.unitData.GetDamage(hitData.combo, unitData, tmpCritical, hitData.skill_id);

        List<AttibuteDamage> attibuteDamages = hitData.unitData.GetRaceDamage(tmpDamage, unitData);

        this.stateMgr.unit.UIRaceDamage(attibuteDamages);

        unitData.HitDamage((int)tmpDamage);
        this.stateMgr.unit.UpdateUIDamage((int)tmpDamage, tmpCritical);

        if (stateMgr.unit.hpBar != null)
            stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);
        if (UI_MonsterInfo.instance != null)
            UI_MonsterInfo.instance.SetHp(beforeHp, unitData.hp, unitData.maxHp, unitData.monster_type);

        var temp_ = EventManager.instance.CreateEventRegisterT<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None);
        temp_.SetInfo(beforeHp, unitData.hp, unitData);
    }
}
