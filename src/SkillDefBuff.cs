/*
 * Field that gives the level-up state attribute to units while they are inside its range, and only
 * outside the world map. OnEnter adds the attribute and OnExit removes it. life_time comes from
 * SetSkillInfo or SetLifeTime, and once it reaches zero Update releases the effect named by
 * prefabs[1] and removes the attribute from every unit still listed.
 */
using UnityEngine;

public class SkillDefBuff : SkillObject
{
    private float life_time;

    protected override void Update()
    {
        life_time -= Time.deltaTime;
        // The release and removal repeat on every frame after expiry.
        if (life_time <= 0f)
        {
            if (table_data_skill_info != null)
            {
                // 버프 라인이 종료되었음.
                TableDataBaseInfoSkillEffect buff_data = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[1]);
                string[] split_string = buff_data.prefab_path.Split('/');

                EffectManager.instance.Release(split_string[split_string.Length - 1], gameObject);
            }

            for (int i = 0; i < lst_targets.Count; ++i)
            {
                // Only targets whose own object has UnitData are handled. No parent lookup is
                // made, unlike CommonBuff.
                if (table_data_skill_level_up != null && lst_targets[i].GetComponent<UnitData>() != null && GlobalUtil.GetCheckWorldmap() == false)
                {
                    lst_targets[i].GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);
                }
            }
        }
    }   // func : Update

    public override void OnEnter(GameObject object_)
    {
        if (table_data_skill_level_up != null && object_.GetComponent<UnitData>() != null && GlobalUtil.GetCheckWorldmap() == false)
        {
            object_.GetComponent<UnitData>().AddStateAttribute(unitData, 
                table_data_skill_level_up.reference_id, 
                table_data_skill_level_up.status_id, 
                table_data_skill_level_up.status_lifeTime, 
                table_data_skill_level_up.status_value);
        }
    }   // func : OnEnter

    public override void OnExit(GameObject object_)
    {
        if (table_data_skill_level_up != null && object_.GetComponent<UnitData>() != null && GlobalUtil.GetCheckWorldmap() == false)
        {
            object_.GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);
        }
    }   // func : OnExit

    public override void SetSkillInfo(int skill_id_)
    {
        // skill_id_ : 레벨 업 스킬 ID 이다.
        base.SetSkillInfo(skill_id_);

        if (table_data_skill_level_up != null)
        {
            life_time = table_data_skill_level_up.status_lifeTime;
            SetCommonSkillData(table_data_skill_level_up.range, "Player");
        }
    }   // func : SetSkillInfo

    /// <summary>
    /// SetSkillInfo overwrites life_time, so this must be called after it to take effect.
    /// </summary>
    public override void SetLifeTime(float _duration)
    {
        life_time = _duration;
    }   // func : SetLifeTime
}
