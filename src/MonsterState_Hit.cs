/*
 * Plays the hit reaction. Activation restarts the hit animation and makes the rigidbody
 * non-kinematic with all motion and rotation frozen, and deactivation makes it kinematic again.
 * Each frame the state goes to BATTLE_SHORT_SKILL if hp is gone and the controller allows dying by
 * skill; otherwise it goes to IDLE once the hit animation ends. A further hit restarts the
 * animation, applies damage and refreshes the damage text, hp bar, monster info panel and boss
 * info event.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterState_Hit : MonsterState_Abstract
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
    public override void ActivateState()
    {
        base.ActivateState();

        this.animator.Play(this.hashData.stateHit, 0, 0.0f);

        // FreezeAll keeps the now non-kinematic body from being moved or rotated by physics.
        stateMgr.unit._rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        stateMgr.unit._rigidbody.isKinematic = false;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        stateMgr.unit._rigidbody.isKinematic = true;
    }

    public override void StateUpdate()
    {
        base.StateUpdate();

        AnimatorStateInfo stateInfo = this.animator.GetCurrentAnimatorStateInfo(0);

        MonsterController monsterCtrl = this.gameObject.GetComponent<MonsterController>();
        // This is checked before the animation, so a monster that may die by skill starts that
        // skill as soon as its hp is gone.
        if (monsterCtrl.SkillToDie() == true && unitData.hp <= 0)
        {
            ChangeState(E_MonsterState.BATTLE_SHORT_SKILL);
            return;
        }

        if (stateInfo.IsName("Base Layer.Hit"))
        {
            // The hit animation must play through once before the return to IDLE. A new hit
            // restarts it at time 0, which delays the return.
            if (stateInfo.normalizedTime >= 1.0f)
            {
                ChangeState(E_MonsterState.IDLE);
            }
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // Restarting the clip makes the normalizedTime check in StateUpdate wait for a full
        // play-through again.
        this.animator.Play(this.hashData.stateHit, 0, 0.0f);

        int prevHp = unitData.hp;

        float criticalDamage = hitData.unitData.GetCriticalDamage();
        // A stamina barrier or immunity zeroes the critical amount that goes into the damage
        // calculation and the display.
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
            criticalDamage = 0.0f;

        unitData.IsImmune = unitData.CheckImmune();
        if (unitData.IsImmune)
        {
            criticalDamage = 0.0f;
        }
        // Damage uses the hit's own combo count, unlike the skill and knock states, which pass 1.
        float iDamage = hitData.unitData.GetDamage(hitData.combo, unitData, criticalDamage, hitData.skill_id);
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
    }
    #endregion
}
