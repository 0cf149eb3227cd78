/*
 * Arrow rain area skill. Awake picks one of three per-grade update routines, Fire sizes the sphere
 * collider from the skill's level-up range and resets the timers, and every Update runs the chosen
 * routine after the inherited lifetime countdown. Each routine hits all live targets in
 * lst_targets once when attack_time passes 0.2 seconds, then hits them again with knockback at 1.0
 * second, and plays that grade's sound on the second hit. attack_count keeps each timed hit to a
 * single frame. The object lives for its particle system's duration.
 */
using UnityEngine;

public class ArrowRain : ArcherProjectile
{
    public enum ArrowRainGrade
    {
        arrow_rain_1st,
        arrow_rain_2nd,
        arrow_rain_3th
    }

    /// <summary>
    /// Seconds since Fire. Fire resets it, and the grade routine advances it each frame.
    /// </summary>
    float attack_time;
    float first_attack_time = 0.2f;
    float second_attack_time = 1.0f;
    /// <summary>
    /// Hits dealt so far (0, 1 or 2). Each timed hit needs a specific count, so neither hit
    /// repeats.
    /// </summary>
    int attack_count;

    public ArrowRainGrade arrow_rain_grade = ArrowRainGrade.arrow_rain_1st;
    delegate void delegate_no_re_no_ar();
    delegate_no_re_no_ar Del_Update;

    protected override void Awake()
    {
        // On the world map the component destroys itself and skips the grade setup.
        if (GlobalUtil.GetCheckWorldmap())
        {
            Destroy(this);
            return;
        }

        // The grade is read once here, so changing arrow_rain_grade after Awake does not switch
        // the routine.
        switch (arrow_rain_grade)
        {
            case ArrowRainGrade.arrow_rain_1st:
                Del_Update = Update_1st;
                break;
            case ArrowRainGrade.arrow_rain_2nd:
                Del_Update = Update_2nd;
                break;
            case ArrowRainGrade.arrow_rain_3th:
                Del_Update = Update_3th;
                break;
        }
    }

    void Update_1st()
    {
        attack_time += Time.deltaTime;
        // Example: the first frame where attack_time reaches 0.2 hits without knockback and sets
        // attack_count to 1. The else branch then waits for 1.0, hits with knockback and sets it
        // to 2, after which neither branch fires again.
        if (attack_time >= first_attack_time && attack_count == 0)
        {
            Attack(false);
        }
        else if (attack_time >= second_attack_time && attack_count == 1)
        {
            Attack(true);
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_1ST, false));
        }
    }
    void Update_2nd()
    {
        attack_time += Time.deltaTime;
        if (attack_time >= first_attack_time && attack_count == 0)
        {
            Attack(false);
        }
        else if (attack_time >= second_attack_time && attack_count == 1)
        {
            Attack(true);
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_2ND, false));
        }
    }
    void Update_3th()
    {
        attack_time += Time.deltaTime;
        if (attack_time >= first_attack_time && attack_count == 0)
        {
            Attack(false);
        }
        else if (attack_time >= second_attack_time && attack_count == 1)
        {
            Attack(true);
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_3RD, false));
        }
    }

    /// <summary>
    /// Builds one Hit_Data for this skill and sends it to each target in lst_targets, skipping
    /// targets whose monster or player state is DIE. A tagged target with no matching state manager
    /// is logged and still hit, and targets with other tags are always hit.
    /// </summary>
    void Attack(bool isknock)
    {
        unitData.currentUseSkillID = table_data_skill_info.reference_id;
        Hit_Data hd = new Hit_Data(unitData, gameObject, table_data_skill_info.reference_id);

        if (isknock)
        {
            // A knockback hit uses isKnock 2. A plain hit keeps the Hit_Data default.
            hd.isKnock = 2;
        }

        for (int i = 0; i < lst_targets.Count; i++)
        {
            if (lst_targets[i].tag == "Enemy")
            {
                MonsterStateManager msm = lst_targets[i].GetComponentInParent<MonsterStateManager>();
                if (msm != null)
                {
                    if (msm.curState == E_MonsterState.DIE)
                        continue;
                }
                else
                {
                    PC_StateManager psm = lst_targets[i].GetComponentInParent<PC_StateManager>();
                    if (psm == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}" + lst_targets[i].name);
                    }
                    else if (psm.state == E_PC_State.DIE)
                    {
                        continue;
                    }
                }
            }
            else if (lst_targets[i].tag == "Player")
            {
                PC_StateManager psm = lst_targets[i].GetComponentInParent<PC_StateManager>();
                if (psm == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "NULL : {0}" + lst_targets[i].name);
                }
                else if (psm.state == E_PC_State.DIE)
                {
                    continue;
                }
            }

            // A hit on a child named BodyCollider is sent against its parent transform.
            if (lst_targets[i].transform.name == "BodyCollider")
            {
                SkillHitSend(lst_targets[i].transform.parent, hd);
            }
            else
            {
                SkillHitSend(lst_targets[i].transform, hd);
            }
        }
        // The count rises even when no target was hit, so a timed hit is never retried.
        attack_count++;
    }
    public override void Fire(int _skill_grade = 0)
    {
        // Fire has to run before the grade routine is useful, because it zeroes the timer and hit
        // count and sets aliveTime to the particle duration that ArcherProjectile.Update counts
        // down.
        sphereCol = GetComponent<SphereCollider>();
        sphereCol.radius = table_data_skill_level_up.range;
        attack_time = 0;
        aliveTime = GlobalUtil.GetParticleSystemDuration(gameObject);
        attack_count = 0;

        base.Fire();
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_DROP, false));
    }

    protected override void Update()
    {
        // The inherited countdown runs first and may release the object before this frame's grade
        // routine.
        base.Update();
        Del_Update();
    }

    void SetAttackTime()
    {
    }
}
