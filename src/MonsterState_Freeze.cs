/*
 * Freezes the monster. Activation restarts the idle animation at frame 0 and halts the animator by
 * setting its speed to 0, saving the old speed. StateUpdate counts down the lifetime of the skill
 * attribute under key 10008 and moves to HIT when it runs out. On leaving, the animator speed is
 * restored, and that attribute's value is applied as damage and shown in the UI and the boss info
 * event before the attribute is deleted. Hits taken while frozen knock the monster back and apply
 * damage without ending the state.
 */
using UnityEngine;



public class MonsterState_Freeze : MonsterState_Abstract
{
    /// <summary>
    /// Animator speed saved before freezing; it is written back when the lifetime expires and on
    /// deactivation.
    /// </summary>
    float speed;

    #region ..............................MonsterState_Abstract.............................
    public override void ActivateState()
    {
        base.ActivateState();
        this.animator.Play(this.hashData.stateIdle, 0, 0.0f);
        this.speed = this.animator.speed;
        this.animator.speed = 0.0f;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        this.animator.speed = this.speed;

        int prevHp = unitData.hp;
        float criticalDamage = this.unitData.GetCriticalDamage();
        // Under a stamina barrier, the critical amount passed to the damage display is 0.
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
            criticalDamage = 0.0f;

        // Without the attribute there is no damage to apply, so every UI update below is skipped;
        // the animator speed has already been restored above.
        if (!unitData.m_SkillAttribute.ContainsKey(10008))
            return;

        float iDamage = this.unitData.m_SkillAttribute[10008].m_Value;

        // The float value is truncated to an int, so 12.9 becomes 12.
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

        this.unitData.DelStateAttribute(10008);
    }

    public override void StateUpdate()
    {
        base.StateUpdate();

        if (unitData.m_SkillAttribute[10008].m_LifeTime <= 0.0f)
        {
            //다음 스테이트
            ChangeState(E_MonsterState.HIT);
            this.animator.speed = this.speed;
        }
        else
        {
            // The time is subtracted per frame and checked on the next one, so expiry is seen one
            // frame after the lifetime reaches zero.
            unitData.m_SkillAttribute[10008].m_LifeTime -= Time.deltaTime;
        }
    }
    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);
        float fz = 0.15f;
        // Combo 4 doubles the knockback distance from 0.15 to 0.3.
        if (hitData.combo == 4)
        {
            fz = 0.3f;
        }
        stateMgr.unit.KnockBack(hitData.unitData.transform.position, fz);

        int prevHp = unitData.hp;

        float criticalDamage = hitData.unitData.GetCriticalDamage();
        float iDamage = hitData.unitData.GetDamage(hitData.combo, unitData, criticalDamage, hitData.skill_id);

        //Hp 업데이트
        unitData.HitDamage((int)iDamage);

        this.stateMgr.unit.UpdateUIDamage((int)iDamage, criticalDamage);
        if (this.stateMgr.unit.hpBar != null)
            this.stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        if (UI_MonsterInfo.instance != null) // 몬스터 정보 표시
            UI_MonsterInfo.instance.SetHp(prevHp, prevHp - (int)iDamage, unitData.maxHp, unitData.monster_type, 0, true);
    }
    #endregion
}
