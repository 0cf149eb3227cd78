/*
 * Field effect that lasts 2.4 seconds after Activate. While it is alive, the base trigger handlers
 * collect units matching targetTag into lst_targets. When the timer ends, AdjustSkill attaches or
 * refreshes a SkillAtkSpdBody on each collected unit, and the field is then released to
 * EffectManager.
 */
using UnityEngine;

public class SkillAtkSpdField : SkillObject
{
    float life_time;

    protected override void Update()
    {
        base.Update();

        life_time -= Time.deltaTime;

        if (life_time <= 0)
        {
            for(int i = 0; i < lst_targets.Count; ++i)
            {
                // Only units still inside the field at expiry receive the body effect. Units that
                // left earlier were removed by OnTriggerExit.
                AdjustSkill(lst_targets[i]);
            }
            EffectManager.instance.Release(EffectType.SKILL_ATTACK_SPEED_FIELD, gameObject);
        }
    }
    public void AdjustSkill(GameObject object_)
    {
        UnitData data = object_.GetComponent<UnitData>();

        if (table_data_skill_info != null && data)
        {
            // The body is spawned at the unit's "SkillEffectParent" child. Units without that
            // child get nothing.
            Transform parent_transform = object_.transform.Find("SkillEffectParent");
            TableDataSkillInfo skill_info_2nd = TableManager.instance.tableDataSkillInfo.GetData(table_data_skill_info.reference_id);
            if (skill_info_2nd != null && parent_transform != null && skill_info_2nd.prefabs.Count > 0)
            {
                TableDataBaseInfoSkillEffect data_ = TableManager.instance.tableDataInfoSkillEffect.GetData(skill_info_2nd.prefabs[1]);

                // The effect name is the last segment of the prefab path, so a path a/b/c is
                // looked up as c.
                string[] data_name_arr = data_.prefab_path.Split('/');
                // 이펙트 중복 검색을 위한 리스트
                SkillAtkSpdBody _skill_body = null;
                System.Collections.Generic.List<GameObject> effect_list = EffectManager.instance.GetActiveEffectList(data_name_arr[data_name_arr.Length - 1]);
                // An active body that already follows this unit is reused instead of fetching a
                // second one. Its SetSkillInfo call below then restarts its life time, so the buff
                // is refreshed rather than stacked.
                GameObject new_skill = effect_list.Find(x =>
                {
                    _skill_body = x.GetComponent<SkillAtkSpdBody>();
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

                new_skill = (new_skill != null) ? new_skill : EffectManager.instance.Fetch(data_name_arr[data_name_arr.Length - 1], parent_transform.position, transform.rotation, false);

                if(new_skill == null)
                {
                    return;
                }

                SkillAtkSpdBody new_skill_controller = new_skill.GetComponent<SkillAtkSpdBody>();

                if (new_skill_controller != null)
                {
                    // The field's caster is passed on, so the body applies the buff as coming from
                    // the same unit.
                    new_skill_controller.Activate(unitData);
                    new_skill_controller.SetData(transform.forward);
                    new_skill_controller.SetSkillInfo(table_data_skill_info.reference_id);
                    // parent_object is set last. The body starts following the unit from its next
                    // Update.
                    new_skill_controller.parent_object = object_;
                }
            }
        }
    }
    public override void Activate(UnitData data)
    {
        base.Activate(data);

        life_time = 2.4f;
    }
}
