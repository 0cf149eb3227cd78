/*
 * Area skill that hits units around it, either once per OneAttack call or repeatedly during a
 * continuous run. Activate records the skill id and target tag from the caster and turns the
 * SphereCollider into an enabled trigger. OneAttack asks GetTargets for targets, while the
 * continuous path reads lst_targets. Every hit pass builds one Hit_Data, skips target-tagged units
 * whose state is DIE, sends the hit to the unit root and plays one "Hit" sound. A continuous run
 * starts with PlayContinuousAttack and is advanced by Update until curAttackCount reaches
 * hitCount.
 */
using UnityEngine;

public class CommonSkill : SkillObject
{
    #region PUBLIC MEMBER
    /// <summary>
    /// Number of hits in a continuous run, set by PlayContinuousAttack and zeroed by
    /// StopContinuousAttack.
    /// </summary>
    public int hitCount;
    #endregion

    #region PRIVATE MEMBER
    protected int skillId;

    /// <summary>
    /// While true, Update calls UpdateContinuousHit. It is cleared when the run's hits are used up
    /// or when StopContinuousAttack is called.
    /// </summary>
    public bool isContinuous = false;          // 지속 스킬여부

    protected float curTime = 0f;              // 현재 시간
    /// <summary>
    /// Particle duration plus 0.1 s. It is split evenly into hitInterval.
    /// </summary>
    protected float effectPlayTime;
    protected float hitInterval = 0;           // 타격주기

    /// <summary>
    /// Accumulates frame time between continuous hits. It is reset at each hit and when a run
    /// finishes.
    /// </summary>
    protected float hitTime = 0;               // 타격시간 체크용
    /// <summary>
    /// Hits made so far in the current run. Only PlayContinuousAttack resets it.
    /// </summary>
    protected int curAttackCount;
    /// <summary>
    /// Last angle given to OneAttack.
    /// </summary>
    public float skillAngle = 0f;
    public float skillRange = 0f;
    #endregion

    public CommonSkill()
    {
    }

    #region MONO FUNCTION
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Pooled objects are re-enabled, so the collider is switched back on here and looked up first
    /// if it is not yet cached.
    /// </summary>
    private void OnEnable()
    {
        if (sphereCol == null)
        {
            sphereCol = GetComponent<SphereCollider>();
        }

        if(sphereCol != null)
        {
            sphereCol.enabled = true;
        }
    }

    private void OnDisable()
    {
        // Clearing the list stops a reused object from starting with targets from its previous
        // use. Disabling the collider stops new ones being collected.
        lst_targets.Clear();

        if (sphereCol == null)
        {
            sphereCol = GetComponent<SphereCollider>();
        }

        if(sphereCol != null)
        {
            sphereCol.enabled = false;
        }
    }

    void Start()
    {
    }
    #endregion

    #region PUBLIC FUNCTION
    public override void Activate(UnitData data)
    {
        base.Activate(data);

        skillId = data.currentUseSkillID;
        // The target tag comes from the caster, so the same prefab can hit either side.
        targetTag = data.GetTargetTag_String();

        sphereCol = GetComponent<SphereCollider>();
        if (sphereCol != null)
        {
            sphereCol.enabled = true;
            // Setting isTrigger makes overlaps raise trigger events instead of physical
            // collisions.
            sphereCol.isTrigger = true;
        }
    }

    public override void Activate(WorldMap_UnitData data)
    {
        base.Activate(data);

        skillId = data.currentUseSkillID;
        // The world-map overload always targets "Enemy".
        targetTag = "Enemy";

        sphereCol = GetComponent<SphereCollider>();
        if (sphereCol != null)
        {
            sphereCol.enabled = true;
            sphereCol.isTrigger = true;
        }
    }

    protected override void Update()
    {
        if (isContinuous)
            UpdateContinuousHit();
    }

    /// <summary>
    /// Stores the angle in skillAngle and passes it to GetTargets through UpdateOneHit_Angle. The
    /// default is 360.
    /// </summary>
    public virtual void OneAttack(float angle = 360f)
    {
        skillAngle = angle;
        UpdateOneHit_Angle(angle);
    }

    /// <summary>
    /// 지속 스킬 공격(한대 한대 공격할대마다 스킬 발동 구조)
    /// </summary>
    /// <param name="hitCnt"></param>
    public void PlayContinuousAttack(int hitCnt)
    {
        hitCount = hitCnt;
        curAttackCount = 0;
        // Example: a 1.9 s particle gives effectPlayTime 2.0, and hitCount 4 then gives
        // hitInterval 0.5 s.
        effectPlayTime = GlobalUtil.GetParticleSystemDuration(gameObject) + 0.1f;
        hitInterval = effectPlayTime / hitCount;
        isContinuous = true;
    }

    public void StopContinuousAttack()
    {
        // curAttackCount is left unchanged. PlayContinuousAttack resets it on the next run.
        hitCount = 0;
        effectPlayTime=0;
        hitInterval = 0f;
        isContinuous = false;
    }

    #endregion

    //타격 처리
    private void UpdateOneHit()
    {
        bool bIsHit = false;
        // Sets the caster's current skill id to this skill before Hit_Data is built from the
        // caster.
        unitData.currentUseSkillID = skillId;

        Hit_Data data_ = new Hit_Data(unitData, gameObject, skillId);

        for (int i = 0; i < lst_targets.Count; i++)
        {
            // Only target-tagged units are checked for death. A missing MonsterStateManager logs a
            // warning, but the unit is still hit.
            if (lst_targets[i].tag == targetTag)
            {
                MonsterStateManager monster_ = lst_targets[i].GetComponentInParent<MonsterStateManager>();
                if (monster_ == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                }
                else if (monster_.curState == E_MonsterState.DIE)
                    continue;
            }

            // A child collider named "BodyCollider" forwards the hit to its parent transform.
            if(lst_targets[i].transform.name == "BodyCollider")
                SkillHitSend(lst_targets[i].transform.parent, data_);
            else
                SkillHitSend(lst_targets[i].transform, data_);

            bIsHit = true;
        }

        if(bIsHit)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

        lst_targets.Clear();
    }

    /// <summary>
    /// Same checks as the list pass, but for one given object. A dead monster returns before any
    /// hit or sound.
    /// </summary>
    public void OneHitOneTarget(GameObject target_)
    {
        unitData.currentUseSkillID = skillId;

        Hit_Data data_ = new Hit_Data(unitData, gameObject, skillId);

        bool bIsHit = false;

        if (target_.tag == targetTag)
        {
            MonsterStateManager monster_ = target_.GetComponentInParent<MonsterStateManager>();
            if (monster_ == null)
            {
                LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", target_.name);
            }
            else if (monster_.curState == E_MonsterState.DIE)
                return;
        }


        if (target_.transform.name == "BodyCollider")
            SkillHitSend(target_.transform.parent, data_);
        else
            SkillHitSend(target_.transform, data_);

        bIsHit = true;

        if (bIsHit)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }
    }


    protected virtual void UpdateOneHit_Angle(float angle)
    {
        // Does nothing when there is no caster, because Hit_Data is built from unitData.
        if (unitData == null)
            return;

        GameObject[] targets = GetTargets(angle);

        if (targets.Length > 0)
        {
            bool bIsHit = false;

            unitData.currentUseSkillID = skillId;

            Hit_Data data_ = new Hit_Data(unitData, gameObject, skillId);

            for (int i = 0; i < targets.Length; i++)
            {
                // Unlike the list-based passes, a missing MonsterStateManager is not logged here.
                if (targets[i].tag != null && targets[i].tag == targetTag)
                {
                    MonsterStateManager monster_ = targets[i].GetComponentInParent<MonsterStateManager>();
                    if (monster_ != null)
                    {
                        if (monster_.curState == E_MonsterState.DIE)
                            continue;
                    }
                }

                if (targets[i].transform.name == "BodyCollider")
                    SkillHitSend(targets[i].transform.parent, data_);
                else
                    SkillHitSend(targets[i].transform, data_);

                bIsHit = true;
            }

            // The sound is played only when at least one target was hit and SoundManager exists.
            if (bIsHit && SoundManager.instance != null)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
            }
        }
    }

    /// <summary>
    /// 지속 스킬 공격(한대 한대 공격할대마다 스킬 발동 구조)
    /// </summary>
    protected virtual void UpdateContinuousHit()
    {
        if (!isContinuous)
            return;

        // curAttackCount starts at 0 and is tested before it is incremented. So hitCount 4 gives 4
        // hits before the run stops.
        if (curAttackCount >= hitCount)
        {
            isContinuous = false;
            hitTime = 0;
            return;
        }

        bool bIsHit = false;
        hitTime += Time.deltaTime;
        // One hit pass per interval. Example: with a 0.5 s interval at 60 fps, a pass runs about
        // every 30 frames.
        if (hitTime >= hitInterval)
        {
            hitTime = 0;
            curAttackCount++;

            Hit_Data data_ = new Hit_Data(unitData, gameObject, skillId);

            for (int i = 0; i < lst_targets.Count; i++)
            {
                if (lst_targets[i].tag == targetTag)
                {
                    // For "Enemy", a unit with no MonsterStateManager is checked as a PC instead.
                    // For "Player", only the PC state is checked.
                    if (targetTag == "Enemy")
                    {
                        MonsterStateManager monster_ = lst_targets[i].GetComponentInParent<MonsterStateManager>();
                        if (monster_ != null)
                        {
                            if (monster_.curState == E_MonsterState.DIE)
                                continue;
                        }
                        else
                        {
                            PC_StateManager pcState = lst_targets[i].GetComponentInParent<PC_StateManager>();
                            if (pcState == null)
                            {
                                LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                            }
                            else if (pcState.state == E_PC_State.DIE)
                                continue;
                        }
                    }
                    else if (targetTag == "Player")
                    {
                        PC_StateManager pcState = lst_targets[i].GetComponentInParent<PC_StateManager>();
                        if (pcState == null)
                        {
                            LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                        }
                        else if (pcState.state == E_PC_State.DIE)
                            continue;
                    }
                }

                if (lst_targets[i].transform.name == "BodyCollider")
                    SkillHitSend(lst_targets[i].transform.parent, data_);
                else
                    SkillHitSend(lst_targets[i].transform, data_);

                bIsHit = true;
            }

            // One sound per pass, no matter how many targets were hit.
            if (bIsHit)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
            }
        }
    }
}
