/*
 * Hit-reaction state. Entry restarts the hit animation and enables the unit's nav component, and
 * exit disables it again. StateHit computes damage from the attacker's data, feeds it to the
 * damage animator parameter and the race-damage UI, applies it and raises the chain-count event.
 * Action takes a shorter damage path from a tuple. Either path enters DIE and schedules Die two
 * seconds later when hp falls to 0 or below. Each frame the character slides backward until the
 * hit clip has played through, and then the state returns to IDLE.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PC_State_Hit : PC_AbstractState
{
    public override void ActivateState()
    {
        base.ActivateState();
        animator.Play(hashData.stateHit, 0, 0.0f);

        stateMgr.unit.nav.enabled = true;

    }
    public override void DeactivateState()
    {
        base.DeactivateState();
        stateMgr.unit.nav.enabled = false;

    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        if (!con.m_EffectHitObj.activeSelf)
            StartCoroutine(_Hiteffect());

        int skillId = 0;
        // The skill id stays 0 unless this unit is a player and the hit carries a positive skill
        // id.
        if (unitData.unitType == UnitDataType.PLAYER && hitData.skill_id > 0) { skillId = hitData.skill_id; }
        int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), skillId);

        // GetDamageState turns the final damage into the float the animator uses to pick the
        // reaction.
        animator.SetFloat(hashData.paramDamage, GetDamageState(damage));
        List<AttibuteDamage> attrResult = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(attrResult);
        unitData.HitDamage(damage);
        stateMgr.unit.UpdateUIDamage(damage, false);
        // Manual characters post the player-command chain event. Auto characters post the
        // battle-history event only in story stages, and post nothing in other stages.
        if (!con.isAutoChar)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)BattleCommand.E_PLAYER_COMMAND.CHAIN_NUM_UP).event_param.param = gameObject;
        }
        else
        if (Main.stageType == E_StageEventType.STORY)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)BattleHistory.TYPE.CHAIN_NUM_UP).event_param.param = gameObject;
        }

        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);
            // Invoke calls the method named Die on this component after 2 seconds.
            Invoke("Die", 2f);
        }
    }

    public override bool Action(Tuple<GameObject, UnitData> tuple)
    {
        UnitData enemyStruct = tuple.Item2;

        int damage = (int)enemyStruct.GetDamage(1, unitData, enemyStruct.GetCriticalDamage(), 0);
        unitData.HitDamage(damage);
        if (!con.isAutoChar)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)BattleCommand.E_PLAYER_COMMAND.CHAIN_NUM_UP).event_param.param = gameObject;
        }
        else
        if (Main.stageType == E_StageEventType.STORY)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)BattleHistory.TYPE.CHAIN_NUM_UP).event_param.param = gameObject;
        }

        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);
            Invoke("Die", 2f);
            return true;
        }

        return true;
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        CheckPlayingAniMotion(info.IsName("Base Layer.Hit"), info.normalizedTime);

        if (info.IsName("Base Layer.Hit") && info.normalizedTime >= 1f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
            return;
        }

        if (stateMgr.unit.nav.enabled)
        {
            // Moves backward at one unit per second; at 60 fps, each frame moves about 0.0167
            // units.
            Vector3 pushBack = gameObject.transform.forward * -1f * Time.deltaTime;

            gameObject.transform.position += pushBack;
            // Keeps the nav destination on the pushed position.
            stateMgr.unit.nav.destination = transform.position;


        }

    }
}
