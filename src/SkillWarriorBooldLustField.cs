/*
 * Field effect for the warrior buff, in three empty variants. Activate starts two timers: after
 * 1.38 seconds the field attaches a follower body to the caster through AdjustSkill, and after 2.4
 * seconds it releases itself under the name of its first prefab. SetSkillInfo sizes the sphere to
 * the table range and targets Player. is_make_body keeps the body from being attached more than
 * once per activation.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillWarriorBooldLustField1st : SkillWarriorBooldLustFieldBase
{
}

public class SkillWarriorBooldLustField2th : SkillWarriorBooldLustFieldBase
{
}

public class SkillWarriorBooldLustField3rd : SkillWarriorBooldLustFieldBase
{
}

public class SkillWarriorBooldLustFieldBase : SkillObject
{
    protected float life_time;
    protected float adjust_time;
    protected string effect_name;

    private bool is_make_body;

    protected override void Update()
    {
        base.Update();

        life_time -= Time.deltaTime;
        adjust_time -= Time.deltaTime;

        // AdjustSkill is retried on every frame until a body controller has actually been set up.
        if (adjust_time <= 0 && !is_make_body)
        {
            // The body goes on the caster itself, not on the targets collected by the field.
            AdjustSkill(unitData.gameObject);
        }

        if (life_time <= 0)
        {
            // The first prefab entry names the field effect itself, and the second, used in
            // AdjustSkill, names the body.
            TableDataBaseInfoSkillEffect data_2nd = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[0]);
            string[] data_name_arr_2nd = data_2nd.prefab_path.Split('/');
            EffectManager.instance.Release(data_name_arr_2nd[data_name_arr_2nd.Length - 1], gameObject);
        }
    }
    public void AdjustSkill(GameObject object_)
    {
        if(object_ == null)
        {
            return;
        }

        UnitData data = object_.GetComponent<UnitData>();

        if (table_data_skill_info != null && data)
        {
            Transform parent_transform = object_.transform.Find("SkillEffectParent");
            TableDataSkillInfo skill_info_2nd = TableManager.instance.tableDataSkillInfo.GetData(table_data_skill_info.reference_id);
            if (skill_info_2nd != null && parent_transform != null && skill_info_2nd.prefabs.Count > 0)
            {
                TableDataBaseInfoSkillEffect data_ = TableManager.instance.tableDataInfoSkillEffect.GetData(skill_info_2nd.prefabs[1]);

                string[] data_name_arr_ = data_.prefab_path.Split('/');
                // 이펙트 중복 검색을 위한 리스트
                SkillWarriorBooldLustBodyBase _skill_body = null;
                List<GameObject> effect_list = EffectManager.instance.GetActiveEffectList(data_name_arr_[data_name_arr_.Length - 1]);
                GameObject new_skill = null;

                if(effect_list != null)
                {
                    // An active body already following this unit is reused. Re-running its
                    // SetSkillInfo restarts its life time instead of spawning a duplicate.
                    new_skill = effect_list.Find(x =>
                    {
                    _skill_body = x.GetComponent<SkillWarriorBooldLustBodyBase>();
                    if (_skill_body == null)
                    {
                        return false;
                    }

                    if (_skill_body.parent_object == object_)
                    {
                        return true;
                    }

                    return false;
                    });
                }

                // The name is kept in effect_name after the lookup.
                effect_name = data_name_arr_[data_name_arr_.Length - 1];

                new_skill = (new_skill != null) ? new_skill : EffectManager.instance.Fetch(effect_name, parent_transform.position, transform.rotation, false);

                if (new_skill == null)
                {
                    return;
                }

                SkillWarriorBooldLustBodyBase new_skill_controller = new_skill.GetComponent<SkillWarriorBooldLustBodyBase>();

                if (new_skill_controller != null)
                {
                    new_skill_controller.Activate(unitData);
                    new_skill_controller.SetData(transform.forward);
                    new_skill_controller.SetSkillInfo(table_data_skill_info.reference_id);
                    new_skill_controller.parent_object = object_;
                    // The flag is set only after a body controller is configured. A failed fetch
                    // or a missing component leaves it false so the next frame tries again.
                    is_make_body = true;
                }
            }
        }
    }

    public override void SetSkillInfo(int skill_id_)
    {
        base.SetSkillInfo(skill_id_);

        if(table_data_skill_level_up != null)
        {
            // If no level-up row was found, the sphere radius and the target tag stay as they
            // were.
            SetCommonSkillData(table_data_skill_level_up.range, "Player");
        }
    }

    public override void Activate(UnitData data)
    {
        base.Activate(data);

        // The timers are reset on every activation so a pooled field starts fresh. The body
        // appears at 1.38 s and the field ends at 2.4 s.
        adjust_time = 1.38f;
        life_time = 2.4f;

        is_make_body = false;
    }

    public override void Activate(WorldMap_UnitData data)
    {
        base.Activate(data);

        adjust_time = 1.38f;
        life_time = 2.4f;

        is_make_body = false;
    }
}
