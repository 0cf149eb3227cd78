/*
 * Flies forward as a projectile and, on contact while enabled, drops an explosion marker on the
 * touched object, passing on its owner, direction, skill and grade, then releases itself.
 */
using UnityEngine;

public class ExplosionArrow : ArcherProjectile
{
    private int skill_grade;

    public ExplosionArrow()
    {
       
    }

    protected override void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap())
        {
            enabled = false;
        }
    }

    protected override void Update()
    {
        // Moves at moveSpeed along its facing in world space; Fire sets the speed to 10 units per
        // second.
        transform.Translate(transform.forward * moveSpeed * Time.deltaTime, Space.World);

        base.Update();
    }

    public override void Fire(int _skill_grade = 0)
    {
        aliveTime = 3f;
        moveSpeed = 10f;
        skill_grade = _skill_grade;
        
    }

    public override void OnEnter(GameObject object_)
    {
        if (!enabled)
            return;

        // A negative grade is raised to 0 before it is passed to the marker.
        if (skill_grade < 0) skill_grade = 0;
        // 이펙트 폭죽 생성
        GameObject obj = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_EXPLOSION_MARKER, object_.transform.position, Quaternion.identity, false);
        if (obj != null)
        {
            SkillObject skillObj = obj.GetComponent<SkillObject>();
            if (skillObj != null)
            {
                skillObj.Activate(this.unitData);

                skillObj.SetData(this.transform.forward);

                skillObj.SetSkillInfo(this.table_data_skill_info.reference_id);

                skillObj.target_transform = object_.transform;

                skillObj.Fire(this.skill_grade);
            }
        }

        this.Release();
    }    
}
