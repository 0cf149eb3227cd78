/*
 * Bow skill state that fires an arrow effect and, one second later, starts a rain effect 1.5 units
 * ahead of where the character stood when firing. While the rain effect is active, a coroutine
 * hits every target within the skill's collider radius every half second. On each tick it picks
 * either a normal hit or a knock-down hit for all of those targets. The rain effect is released
 * after its particle duration through a queue, and the state returns to IDLE when "Skill.Rain"
 * finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PC_State_Skill_Rain : PC_AbstractState
{
    /// <summary>
    /// Rain effects waiting for release, oldest first. Each spawn schedules one ReleaseFxSkillRain
    /// call, which dequeues one entry.
    /// </summary>
    private Queue<GameObject> que_fxRain = new Queue<GameObject>();

    private Vector3 rainPos;
    private Quaternion rainRot;

    public PC_State_Skill_Rain() : base()
    {
    }

    public override void ActivateState()
    {
        base.ActivateState();
    }

    public override void DeactivateState()
    {
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo animationState = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animationState.IsName("Skill.Rain"), animationState.normalizedTime);

        if (animationState.IsName("Skill.Rain") && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    public void FxSkillRainFire()
    {

        // The cast casts the unit to PC_BowController to get its arrow start point.
        PC_BowController warriorCon = stateMgr.unit as PC_BowController;

        this.rainPos = this.transform.position;
        this.rainRot = this.transform.rotation;

        this.rainPos += this.transform.forward * 1.5f;

        EffectManager.instance.Fetch(EffectType.BOW_SKILL_RAIN_FIRE, warriorCon.arrowStartPos.position, this.transform.rotation, true);

        StartCoroutine("_FxSkillRain");
    }

    private IEnumerator _FxSkillRain()
	{
		// Position and rotation are copied when the coroutine starts, so a later cast that
		// overwrites rainPos does not move this rain.
		Vector3 castPos = this.rainPos;
		Quaternion castRot = this.rainRot;
		yield return new WaitForSeconds(1.0f);
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.BOW_SKILL_RAIN), 0f);
		GameObject fxRain = EffectManager.instance.Fetch(EffectType.BOW_SKILL_RAIN, castPos, castRot);
        
		que_fxRain.Enqueue(fxRain);

        Invoke("ReleaseFxSkillRain", GlobalUtil.GetParticleSystemDuration(fxRain));
        
        float distance = unitData.dic_skillInfo[3201].colliderRadius;
        Hit_Data hitData = new Hit_Data(unitData, this.gameObject, 3201);
        bool issound = false;
        WaitForSeconds delay = new WaitForSeconds(0.5f);
        
        // The loop runs until the effect object becomes inactive, and the hit sound plays at most
        // once per tick.
        while (fxRain.activeSelf == true)
        {
            GameObject[] targets = stateMgr.unit.weaponArea.GetTargets(360.0f, castPos, 0, distance);

            // One roll per tick applies to all targets: 0 sends Hit, while 1 sets isKnock and
            // sends KnockDownHit.
            int temp = Random.Range(0, 2);
            for (int i = 0; i < targets.Length; ++i)
            {
                if (temp == 0)
                {

                    targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hitData.isKnock = 1;
                    targets[i].transform.parent.SendMessage("KnockDownHit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                issound = true;
            }

            if (issound == true)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0f);
                issound = false;
            }

            yield return delay;
        }
        
    }

    public void ReleaseFxSkillRain()
    {
        GameObject obj = que_fxRain.Dequeue();

        EffectManager.instance.Release(EffectType.BOW_SKILL_RAIN, obj);
        obj = null;
    }

    public override void AI_ActivateState()
    {
        base.AI_ActivateState();
    }

    public override void AI_DeactivateState()
    {
    }

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo animationState = stateMgr.unit.animator.GetCurrentAnimatorStateInfo(0);

        if (animationState.IsName("Skill.Rain") && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }
}
