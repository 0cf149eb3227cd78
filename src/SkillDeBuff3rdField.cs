/*
 * Ground field that, after a delay, attaches a SkillDeBuff3rdBody effect to the units it has
 * collected. Activate sets adjust_time to 1.38 s, life_time to 2.4 s and clears is_make_body. Once
 * adjust_time runs out, Update calls AdjustSkill for every target each frame until a body has been
 * made. When life_time ends, the field effect named by prefabs[0] is released. SetSkillInfo
 * restricts collection to "Player".
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDeBuff3rdField : SkillObject
{
    private float life_time;
    private float adjust_time;

    private string effect_name;
    /// <summary>
    /// Set inside AdjustSkill but checked only before Update's loop, so every target collected on
    /// the frame of the first success still gets a body.
    /// </summary>
    private bool is_make_body = false;

    protected override void Update()
    {
        base.Update();

        life_time -= Time.deltaTime;
        adjust_time -= Time.deltaTime;

        if (adjust_time <= 0f && is_make_body == false)
        {
            for (int i = 0; i < lst_targets.Count; ++i)
                AdjustSkill(lst_targets[i]);
        }

        // This runs on every frame after life_time reaches zero.
        if (life_time <= 0f)
        {
            TableDataBaseInfoSkillEffect effect_data = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[0]);
            string[] split_string = effect_data.prefab_path.Split('/');

            EffectManager.instance.Release(split_string[split_string.Length - 1], gameObject);
        }
    }

    public void AdjustSkill(GameObject object_)     // 중첩 해야하는 스킬.
    {
        if (object_ == null)
            return;

        UnitData data = object_.GetComponent<UnitData>();
        if (data == null)
            return;

        // On the world map, only units whose WorldMap_BuffState reports INCREASE_DEF get a body.
        if(GlobalUtil.GetCheckWorldmap() == true)
        {
            WorldMap_BuffState buffState = object_.GetComponent<WorldMap_BuffState>();
            if(buffState.CheckBuff(StateAttribute.INCREASE_DEF) == false)
            {
                return;
            }
        }

        if (table_data_skill_info != null && data != null)
        {
            // Units without a child named "SkillEffectParent" get no body.
            Transform make_point = object_.transform.Find("SkillEffectParent");
            // This skill's reference_id selects another skill-info row, whose prefabs[1] names the
            // body effect.
            TableDataSkillInfo skill_data = TableManager.instance.tableDataSkillInfo.GetData(table_data_skill_info.reference_id);

            if (skill_data != null && make_point != null)
            {
                if (skill_data.prefabs.Count > 0)
                {
                    TableDataBaseInfoSkillEffect buff_data = TableManager.instance.tableDataInfoSkillEffect.GetData(skill_data.prefabs[1]);
                    string[] split_string = buff_data.prefab_path.Split('/');

                    List<GameObject> find_ = EffectManager.instance.GetActiveEffectList(split_string[split_string.Length - 1]);
                    SkillDeBuff3rdBody _skill_body = null;

                    GameObject find_body_effect = null;
                    if(find_ != null)
                    {
                        // Looks for an active body already following this unit, so a second one is
                        // not stacked on the same unit.
                        find_body_effect = find_.Find(x => 
                        {
                            _skill_body = x.GetComponent<SkillDeBuff3rdBody>();
                            if (_skill_body == null)
                                return false;

                            if (_skill_body.parent_object == object_)
                                return true;

                            return false;
                        });
                    }

                    effect_name = split_string[split_string.Length - 1];
                    // If none exists, a new body is fetched at the make point with the field's
                    // rotation.
                    find_body_effect = find_body_effect != null ? find_body_effect : EffectManager.instance.Fetch(effect_name, make_point.position, transform.rotation, false);
               
                    if (find_body_effect == null)
                        return;

                    SkillDeBuff3rdBody __skill_body = find_body_effect.GetComponent<SkillDeBuff3rdBody>();

                    if (__skill_body != null)
                    {
                        // Activate, SetData and SetSkillInfo run before parent_object is assigned.
                        __skill_body.Activate(unitData);
                        __skill_body.SetData(transform.forward);

                        if (GlobalUtil.GetCheckWorldmap() == false)
                            __skill_body.SetSkillInfo(table_data_skill_info.reference_id);
                        else
                            __skill_body.SetSkillInfo(table_data_skill_info.reference_id);

                        // 어떤 몬스터의 버프 인지 확인하게 하는 장치.
                        __skill_body.parent_object = object_;
                        is_make_body = true;
                    }
                }
            }
        }
    }

    public override void SetSkillInfo(int skill_id_)
    {
        base.SetSkillInfo(skill_id_);            // skill_id_ : 레벨 업 스킬 ID 이다.

        if (table_data_skill_level_up != null)
        {
            // 적이 타겟이여야 한다.
            SetCommonSkillData(table_data_skill_level_up.range, "Player");
        }
    }   // func : SetSkillInfo

    public override void Activate(UnitData data)
    {
        base.Activate(data);

        // Timings are fixed here, not read from the table.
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
