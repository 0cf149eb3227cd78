/*
 * Follower effect for the warrior buff, with three empty subclasses sharing the base behaviour.
 * The body tracks parent_object's position and takes its life time from the skill table in
 * SetSkillInfo, which also forces the target tag to "Player". In single-scene mode OnEnter applies
 * the status attribute once, when the followed unit enters the sphere. When time runs out, Update
 * releases the effect under its prefab name and removes the attribute again.
 */
using UnityEngine;

public class SkillWarriorBooldLustBody1st : SkillWarriorBooldLustBodyBase
{
}

public class SkillWarriorBooldLustBody2th : SkillWarriorBooldLustBodyBase
{
}

public class SkillWarriorBooldLustBody3rd : SkillWarriorBooldLustBodyBase
{
}

public class SkillWarriorBooldLustBodyBase : SkillObject
{
    //조종 당하는 몬스터
    public GameObject parent_object;

    float life_time;

    private void OnEnable()
    {
        // Pooled reuse turns the collider back on, because OnEnter switched it off after applying
        // the buff.
        if(sphereCol != null)
        {
            sphereCol.enabled = true;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (parent_object != null)
        {
            transform.position = parent_object.transform.position;
        }

        // The timer keeps decreasing after expiry, so the release block runs on every later frame
        // the component still updates.
        if ((life_time -= Time.deltaTime) <= 0)
        {
            if (table_data_skill_info != null)
            {
                // The second prefab entry is the body effect. Its path's last segment is the name
                // used to release it.
                TableDataBaseInfoSkillEffect data_ = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[1]);

                string[] data_name_arr = data_.prefab_path.Split('/');

                EffectManager.instance.Release(data_name_arr[data_name_arr.Length - 1], gameObject);

                // The attribute is only removed in single-scene mode, matching OnEnter, which only
                // adds it there.
                if (table_data_skill_level_up != null && parent_object != null && parent_object.GetComponent<UnitData>() != null && !GlobalUtil.GetCheckWorldmap())
                {
                    parent_object.GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);
                    if(sphereCol != null)
                    {
                        sphereCol.enabled = true;
                    }
                }
            }
            parent_object = null;
        }
    }

    public override void OnEnter(GameObject object_)
    {
        if (table_data_skill_level_up != null && parent_object != null && parent_object.GetComponent<UnitData>() != null && !GlobalUtil.GetCheckWorldmap())
        {
            // 몬스터 오브젝트 이름이 동일한지 체크
            if(parent_object.name.Equals(object_.name))
            {
                if (sphereCol != null)
                {
                    // The collider is switched off so that re-entering the sphere cannot apply the
                    // attribute again during this life time.
                    sphereCol.enabled = false;
                }
                // Unlike the attack-speed body, this passes the table's status_lifeTime as the
                // duration and also removes the attribute on expiry.
                parent_object.GetComponent<UnitData>().AddStateAttribute(unitData, table_data_skill_level_up.reference_id, table_data_skill_level_up.status_id, table_data_skill_level_up.status_lifeTime, table_data_skill_level_up.status_value);
            }
        }
    }

    public override void SetSkillInfo(int skill_id_)
    {
        base.SetSkillInfo(skill_id_);

        if (table_data_skill_level_up != null)
        {
            life_time = table_data_skill_level_up.status_lifeTime;
        }

        // Forcing "Player" means only colliders tagged Player, gadgets, or everything with an
        // "all" tag reach OnEnter.
        targetTag = "Player";
    }
}
