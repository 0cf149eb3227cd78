/*
 * Stun state that plays the stun clip and counts down, each frame, the lifetime of the skill
 * attribute keyed 10000. When that lifetime reaches zero, it removes the attribute and returns to
 * IDLE. Hits taken while stunned deal damage, update the UI and can switch to DIE.
 */
using UnityEngine;
using System.Collections.Generic;

public class PC_State_Stun : PC_AbstractState
{

    public PC_State_Stun() : base()
    {
    }

    public override void ActivateState()
    {
        base.ActivateState();

        animator.Play(hashData.stateStun, 0, 0.0f);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();

        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animationState.IsName("Stun"), animationState.normalizedTime);

        // The entry keyed 10000 is read every frame and reduced by frame time; e.g. a lifetime of
        // 1.0 with 0.02 s frames lasts about 50 frames before the state ends.
        if (unitData.m_SkillAttribute[10000].m_LifeTime <= 0)
        {
            unitData.DelStateAttribute(10000);
            stateMgr.SetState(E_PC_State.IDLE);
        }
        else
        {
            unitData.m_SkillAttribute[10000].m_LifeTime -= Time.deltaTime;
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // 100% 대응이 어려운 상황이므로 일단 Active 체크
        if (!con.m_EffectHitObj.activeSelf)
        { 
            StartCoroutine(_Hiteffect());
        }

        // A skill ID is passed to the damage calculation only when this unit is a player and the
        // hit carries a positive skill ID; otherwise 0 is used.
        int skillID = 0;
        if (unitData.unitType == UnitDataType.PLAYER)
        {
            if (hitData.skill_id > 0)
            {
                skillID = hitData.skill_id;
            }
        }

        int damage = (int)hitData.unitData.GetDamage(E_DamageType.NORMAL, this.unitData, hitData.unitData.GetCriticalDamage(), skillID);
        
        this.animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

        // UI Flow Text를 위한 속성 데미지 데이터 생성. 속성 데이터는 defence 속성 값을 참조해서 계산됨.
        List<AttibuteDamage> value = hitData.unitData.GetRaceDamage(damage, unitData);
        // UI Flow Text 생성
        stateMgr.unit.UIRaceDamage(value);
        unitData.HitDamage(damage);

        //데미지 뿌요뿌요
        stateMgr.unit.UpdateUIDamage(damage);

        // Manual characters always raise the Debuff UI event; auto characters raise AutoDebuff
        // only in story stages.
        if (con.isAutoChar == false)
        {
            // 자동 캐릭터의 경우 무적일 때 UI를 갱신하지 않는다.
            EventManager.Event _event_params = EventManager.instance.CreateEventRegister(EventDefine.EventTypes.ui, (int)EventDefine.UIEvent.Debuff, EventManager.eEventDisseminate.None);
            _event_params.event_param.param = this.gameObject;
        }
        else
        {
            if (Main.stageType == E_StageEventType.STORY)
            {
                // 플레이어인 경우 무적 여부에 따라서 UI 갱신
                EventManager.Event _event_params = EventManager.instance.CreateEventRegister(EventDefine.EventTypes.ui, (int)EventDefine.UIEvent.AutoDebuff, EventManager.eEventDisseminate.None);
                _event_params.event_param.param = this.gameObject;
            }
        }

        // Zero or negative HP switches to DIE and schedules Die two seconds later.
        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);

            Invoke("Die", 2.0f);
            return;
        }
    }
}
