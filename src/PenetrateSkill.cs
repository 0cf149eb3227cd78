/*
 * Piercing projectile that moves its parent object along a flat line and hits the collected
 * targets at fixed intervals. Activate and SetData work as in LineMoveSkill, with the first Update
 * hitting at once. After each hit pass the target list is emptied, so a unit is hit again only if
 * it is collected again. Update never ends the skill by itself.
 */
using UnityEngine;

public class PenetrateSkill : SkillObject
{
    #region PUBLIC MEMBER
    public int hitCount;
    #endregion

    #region PRIVATE MEMBER
    private int skillId;
    private Vector3 moveForward;

    private float hitInterval = 0;           // 타격주기
    private float curTime = 0f;              // 현재 시간
    private float effectPlayTime;

    private float hitTime = 0;               // 타격시간 체크용

    private Vector3 expos = Vector3.zero;    // 생성 위치
    #endregion

    public PenetrateSkill()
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
        expos = transform.position;
    }

    protected override void Update()
    {
        curTime += Time.deltaTime;
        UpdateHit();
        Move();
    }

    protected override void Move()
    {
        Vector3 vec = moveForward;

        vec *= Time.deltaTime * moveSpeed;
        vec.y = 0;

        expos += vec;
        // Moves the parent rather than this object, so this component needs a parent transform.
        transform.parent.position = expos;
    }
    #endregion

    //타격 처리
    private void UpdateHit()
    {
        bool bIsHit = false;
        hitTime += Time.deltaTime;
        if (hitTime >= hitInterval)
        {
            hitTime = 0;
            // Sets the caster's current skill id to this skill before Hit_Data is built.
            unitData.currentUseSkillID = skillId;

            Hit_Data data_ = new Hit_Data(unitData, gameObject, skillId);

            for (int i = 0; i < lst_targets.Count; i++)
            {
                if (lst_targets[i].transform.name == "BodyCollider")
                    SkillHitSend(lst_targets[i].transform.parent, data_);
                else
                    SkillHitSend(lst_targets[i].transform, data_);

                bIsHit = true;
            }

            if (bIsHit)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
            }

            // Emptying the list after each pass means units that stay inside are not hit again
            // unless they are re-added to lst_targets.
            lst_targets.Clear();
        }
    }
}
