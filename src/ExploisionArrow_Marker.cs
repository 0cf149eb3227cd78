/*
 * Follows a target for a short countdown, then plays a grade-specific explosion effect and sends
 * one hit to every target tagged enemy, gadget or player that is not found dead, before calling
 * Release. Fire starts a first-stage marker (step 0, full range, 0.5 s) and SecondFire starts a
 * follow-up marker (step 1, half range, 1.0 s). At grade 2 or higher, a first-stage marker spawns
 * a follow-up marker on each other target it hit. Follow-ups never spawn more, so the chain is at
 * most two stages deep. skill_grade and stepcount carry the stage from the firing call into
 * Update.
 */
using UnityEngine;

public class ExploisionArrow_Marker : ArcherProjectile
{
    /// <summary>
    /// 0 for a first-stage explosion and 1 for a follow-up; it selects the knockback value, the
    /// sound variant and whether chaining happens.
    /// </summary>
    private int stepcount=0;
    private int skill_grade;

    public ExploisionArrow_Marker()
    {
       
    }

    protected override void Awake()
    {
        // On the world map this component is turned off, so its Update never runs there.
        if (GlobalUtil.GetCheckWorldmap())
        {
            enabled = false;
        }
    }

    public override void Fire(int _skill_grade = 0)
    {
        // Emptying the list first keeps targets left from an earlier use of this object out of
        // this explosion.
        lst_targets.Clear();

        unitData.currentUseSkillID = this.table_data_skill_info.reference_id;

        float r = 0.0f;

        skill_grade = _skill_grade;

        aliveTime = 0.5f;
        r = this.table_data_skill_level_up.range;
        stepcount = 0;
        if (unitData != null)
        {
            // The search tag comes from the owner's target tag; without an owner it falls back to
            // "Enemy".
            SetCommonSkillData(r, unitData.GetTargetTag_String());
        }
        else
        {
            SetCommonSkillData(r, "Enemy");
        }
    }

    public void SecondFire(int _skill_grade ,int _step)
    {
        lst_targets.Clear();
        unitData.currentUseSkillID = this.table_data_skill_info.reference_id;
        float r = 0.0f;
        skill_grade = _skill_grade;
        aliveTime = 1.0f;
        // Follow-up markers use half the skill range (a range of 4 gives a radius of 2) and live
        // twice as long as a first-stage marker.
        r = this.table_data_skill_level_up.range/2;
        stepcount = _step;
        if (unitData != null)
        {
            SetCommonSkillData(r, unitData.GetTargetTag_String());
        }
        else
        {
            SetCommonSkillData(r, "Enemy");
        }
    }

    protected override void Update()
    {
        // The marker follows its target each frame; while target_transform is null the method
        // returns before the countdown, so the timer pauses rather than expiring.
        if (target_transform != null)
            this.transform.position = target_transform.position;
        else
            return;

        if ((aliveTime -= Time.deltaTime) <= 0)
        {
            // A negative grade is clamped to 0 before it is used as an effect offset.
            if (skill_grade < 0) skill_grade = 0;

            // The effect enum is offset by grade: grade 1 picks SKILL_ARCHER_EXPLOSION_MARKER_1,
            // grade 2 the value after it, and grade 3 the one after that.
            EffectManager.instance.Fetch((EffectType)((int)(EffectType.SKILL_ARCHER_EXPLOSION_MARKER_1 + (skill_grade - 1))), target_transform.position, Quaternion.identity, false);

            Hit_Data hit_data = new Hit_Data(unitData, gameObject, this.table_data_skill_info.reference_id,false);
            // Only follow-up markers set isKnock to 2; first-stage hits keep whatever the Hit_Data
            // constructor sets.
            if(stepcount==1)
            {
                hit_data.isKnock = 2;
            }

            for (int i = 0; i < lst_targets.Count; i++)
            {
                // Tags are lowered before comparing, so "Enemy", "ENEMY" and "enemy" all match; a
                // target whose tag is none of enemy, gadget or player gets no hit at all.
                if (lst_targets[i].tag.ToLower().CompareTo("enemy") == 0 || lst_targets[i].tag.ToLower().CompareTo("gadget") == 0)
                {
                    // The dead check tries a monster state in the parents, then a player state in
                    // the parents, then a gadget on the object itself; a target with none of these
                    // is logged but still hit.
                    MonsterStateManager stateMgr = lst_targets[i].GetComponentInParent<MonsterStateManager>();
                    if (stateMgr != null)
                    {
                        if (stateMgr.curState == E_MonsterState.DIE)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        PC_StateManager pcstateMgr = lst_targets[i].GetComponentInParent<PC_StateManager>();
                        if (pcstateMgr != null)
                        {
                            if (pcstateMgr.state == E_PC_State.DIE)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            GadgetController gadget = lst_targets[i].GetComponent<GadgetController>();
                            if (gadget == null)
                            {
                                LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                            }
                            else
                            {
                                if (gadget.m_Gadgetobject.isDie)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    
                    // Hits on a child named BodyCollider go to its parent, so the unit itself
                    // receives them.
                    if (lst_targets[i].transform.name == "BodyCollider")
                        SkillHitSend(lst_targets[i].transform.parent, hit_data);
                    else
                        SkillHitSend(lst_targets[i].transform, hit_data);

                    // A sound plays once per target hit, so three targets give three sounds;
                    // grades 2 and 3 use a loud boom at step 0 and a small one at step 1, and
                    // other grades are silent.
                    switch (skill_grade)
                    {
                        case 1:
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM1ST));
                            break;
                        case 2:
                            if (stepcount == 0)
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM2ND));
                            else
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOMSMALL2ND));
                            break;
                        case 3:
                            if (stepcount == 0)
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM3RD));
                            else
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOMSMALL3RD));
                            break;
                    }

                    //2차 스킬 : 부대장 폭발 스킬 
                    if (skill_grade > 1 && stepcount == 0)
                    {
                        // The marked target has already been hit above but gets no follow-up
                        // marker: with targets A (marked), B and C, only B and C get one.
                        if (lst_targets[i].transform == target_transform)
                            continue;
                        //추가 폭발 스킬 생성
                        GameObject obj = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_EXPLOSION_MARKER , lst_targets[i].transform.position, Quaternion.identity , false );

                        // A null fetch or a missing SkillObject skips the follow-up for that
                        // target only.
                        if (obj != null)
                        {
                            SkillObject skillObj = obj.GetComponent<SkillObject>();

                            if (skillObj != null)
                            {
                                skillObj.Activate(this.unitData);

                                skillObj.SetData(this.transform.forward);

                                skillObj.SetSkillInfo(this.table_data_skill_info.reference_id);

                                // The fetched effect's SkillObject must be an
                                // ExploisionArrow_Marker or the cast below throws; SecondFire with
                                // stepcount + 1 makes it a step-1 marker that will not chain
                                // again.
                                skillObj.target_transform = lst_targets[i].transform;

                                ((ExploisionArrow_Marker)skillObj).SecondFire(skill_grade, stepcount + 1);

                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_READY));
                            }
                        }
                    }
                }
                else if (lst_targets[i].tag.ToLower().CompareTo("player") == 0)
                {
                    // Player-tagged targets are checked only for a player state; if none is found
                    // the target is logged and still hit.
                    PC_StateManager stateMgr = lst_targets[i].GetComponentInParent<PC_StateManager>();
                    if (stateMgr == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                    }
                    else
                    {
                        if (stateMgr.state == E_PC_State.DIE)
                        {
                            continue;
                        }
                    }

                    // From here on, this branch repeats the enemy branch's hit, sound and chaining
                    // steps for player-tagged targets.
                    if (lst_targets[i].transform.name == "BodyCollider")
                        SkillHitSend(lst_targets[i].transform.parent, hit_data);
                    else
                        SkillHitSend(lst_targets[i].transform, hit_data);

                    switch (skill_grade)
                    {
                        case 1:
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM1ST));
                            break;
                        case 2:
                            if(stepcount ==0)
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM2ND));
                            else
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOMSMALL2ND));
                            break;
                        case 3:
                            if (stepcount == 0)
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM3RD));
                            else
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOMSMALL3RD));
                            break;
                    }

                    //2차 스킬 : 부대장 폭발 스킬 
                    if (skill_grade > 1 && stepcount == 0)
                    {
                        if (lst_targets[i].transform == target_transform)
                            continue;
                        //추가 폭발 스킬 생성
                        GameObject obj = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_EXPLOSION_MARKER, lst_targets[i].transform.position, Quaternion.identity , false);

                        if (obj != null)
                        {
                            SkillObject skillObj = obj.GetComponent<SkillObject>();

                            if (skillObj != null)
                            {
                                skillObj.Activate(this.unitData);

                                skillObj.SetData(this.transform.forward);

                                skillObj.SetSkillInfo(this.table_data_skill_info.reference_id);

                                skillObj.target_transform = lst_targets[i].transform;

                                ((ExploisionArrow_Marker)skillObj).SecondFire(skill_grade , stepcount+1);
                              
                                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_READY));
                            }
                        }
                    }
                }
            }

            // Release comes after the loop, so every target is processed first.
            this.Release();
        }
    }
}
