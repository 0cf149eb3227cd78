/*
 * Projectile that moves in a flat straight line and hits everything in lst_targets at fixed
 * intervals. Activate splits the particle duration by hitCount and primes hitTime so the first
 * Update already hits. SetData then gives the direction and takes the start position from the
 * current transform. Each Update adds time, hits, moves, and calls Destroy once aliveTime is
 * reached.
 */
using UnityEngine;

public class LineMoveSkill : SkillObject
{
    #region PUBLIC MEMBER
    public int hitCount;

    #endregion

    #region PROTECTED MEMBER
    protected int skillId;
    protected Vector3 moveForward;

    protected float hitInterval = 0;           // 타격주기
    protected float curTime = 0f;              // 현재 시간
    protected float effectPlayTime;

    protected float hitTime = 0;               // 타격시간 체크용

    /// <summary>
    /// Position tracked separately and written to the transform each frame.
    /// </summary>
    protected Vector3 expos = Vector3.zero;    // 생성 위치
    #endregion

    public LineMoveSkill()
    {
    }

    #region MONO FUNCTION
    protected override void Awake()
    {
        base.Awake();
    }
    #endregion

    #region PUBLIC FUNCTION
    public override void Activate(UnitData data)
    {
        base.Activate(data);

        lst_targets.Clear();

        curTime = 0;
        effectPlayTime = GlobalUtil.GetParticleSystemDuration(gameObject) + 0.1f;
        hitInterval = effectPlayTime / hitCount;
        // Starting at a full interval makes the first UpdateHit fire immediately.
        hitTime = hitInterval;

        skillId = data.currentUseSkillID;
        unitData = data;
    }
    public override void SetData(Vector3 forward)
    {
        moveForward = forward;
        // Must be called after the object is placed, because the start point is read from the
        // transform here.
        expos = transform.position;
    }

    protected override void Update()
    {
        curTime += Time.deltaTime;
        UpdateHit();
        Move();

        if (curTime >= aliveTime)
        {
            // Destroy is called on every frame after aliveTime. It is empty here, so subclasses
            // decide what ending means.
            Destroy();
        }
    }

    protected override void Move()
    {
        Vector3 vec = moveForward;

        vec *= Time.deltaTime * moveSpeed;
        // Example: forward (0, 0.5, 1), moveSpeed 4 and a 0.02 s frame give (0, 0.04, 0.08), and
        // dropping y leaves a 0.08 step along z.
        vec.y = 0;

        expos += vec;
        transform.position = expos;
    }
    #endregion

    //타격 처리
    protected virtual void UpdateHit()
    {
        bool bIsHit = false;
        hitTime += Time.deltaTime;
        if (hitTime >= hitInterval)
        {
            hitTime = 0;

            Hit_Data data_ = new Hit_Data(unitData, gameObject, skillId);

            // The list is not cleared after a hit, so a unit is hit every interval for as long as
            // lst_targets still holds it.
            for (int i = 0; i < lst_targets.Count; i++)
            {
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
        }
    }

    protected virtual void Destroy()
    {

    }
}
