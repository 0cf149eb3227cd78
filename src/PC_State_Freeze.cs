/*
 * Freezes the character in place. Activation restarts the idle animation at frame 0 and sets the
 * animator speed to 0. Each frame, UpdateCustom counts down the lifetime of skill attribute 10008
 * and switches to HIT when it reaches zero. Deactivation restores the animator speed, deals the
 * attribute's value as damage, raises the chain-count event and removes the attribute.
 */
using UnityEngine;

public class PC_State_Freeze : PC_AbstractState
{
    private float speed = 0f;

    public override void ActivateState()
    {
        base.ActivateState();
        animator.Play(hashData.stateIdle, 0, 0f);
        // The previous speed is kept so that UpdateCustom and DeactivateState can restore it.
        speed = animator.speed;
        animator.speed = 0f;
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Freeze));
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        animator.speed = speed;
        int hp = unitData.hp;
        // The float value is truncated when cast to int, so a value of 12.7 deals 12 damage.
        float damage = unitData.m_SkillAttribute[10008].m_Value;
        unitData.HitDamage((int)damage);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Freeze_Break));

        stateMgr.unit.UpdateUIDamage((int)damage, false);


        if (!con.isAutoChar)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)BattleCommand.E_PLAYER_COMMAND.CHAIN_NUM_UP).event_param.param = gameObject;
        }
        else
        if (Main.stageType == E_StageEventType.STORY)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)BattleHistory.TYPE.CHAIN_NUM_UP).event_param.param = gameObject;
        }
        unitData.DelStateAttribute(10008);
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
        if (unitData.m_SkillAttribute[10008].m_LifeTime <= 0f)
        {
            stateMgr.SetState(E_PC_State.HIT);
            animator.speed = speed;
        }
        else
        {
            unitData.m_SkillAttribute[10008].m_LifeTime -= Time.deltaTime;
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        if (!con.m_EffectHitObj.activeSelf)
            StartCoroutine(_Hiteffect());

    }
}
