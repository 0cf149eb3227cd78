/*
 * Effect that follows one unit (parent_object) each frame and gives it the level-up state
 * attribute once, when it enters the collider. SetSkillInfo sets life_time from status_lifeTime
 * and the tag "Player". When life_time runs out, Update releases the effect named by prefabs[1]
 * and, outside the world map, removes the attribute and re-enables the collider. It then drops
 * parent_object. SkillDeBuff3rdField creates or reuses these bodies and sets parent_object last.
 */
using UnityEngine;

public class SkillDeBuff3rdBody : SkillObject
{
    /// <summary>
    /// Unit being followed. When it is null, the body stays where it is and OnEnter applies
    /// nothing.
    /// </summary>
    public GameObject parent_object;

    private float life_time;

    void Start()
    {
    }

    void OnEnable()
    {
        if (sphereCol != null)
            sphereCol.enabled = true;
    }

    protected override void Update()
    {
        base.Update();

        if (parent_object != null)
            transform.position = parent_object.transform.position;

        life_time -= Time.deltaTime;
        if (life_time <= 0f)
        {
            if (table_data_skill_info != null)
            {
                TableDataBaseInfoSkillEffect buff_data = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[1]);
                // The effect name is the last path segment, so "A/B/C" gives "C".
                string[] split_string = buff_data.prefab_path.Split('/');

                EffectManager.instance.Release(split_string[split_string.Length - 1], gameObject);

                // 지속스킬이 있을 경우 해제.
                if (table_data_skill_level_up != null && parent_object != null && parent_object.GetComponent<UnitData>() != null)
                {
                    if(GlobalUtil.GetCheckWorldmap() == false)
                    {
                        parent_object.GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);

                        // 버프폼을 찾을수 있는 방법이 없어 콜라이드를 계속 켜놓고 있습니다.
                        if (sphereCol != null)
                            sphereCol.enabled = true;
                    }
                }
            }
            // Cleared on every expired frame, so the body stops following and later expired frames
            // skip the attribute removal.
            parent_object = null;
        }
    }   // func : Update

    public override void OnEnter(GameObject object_)
    {
        if (table_data_skill_level_up != null && parent_object != null && parent_object.GetComponent<UnitData>() != null && GlobalUtil.GetCheckWorldmap() == false)
        {
            // Disables the collider on the first qualifying overlap so the attribute is not added
            // again. The expiry step re-enables it.
            if (sphereCol != null)
                sphereCol.enabled = false;

            // Matching is by object name, not reference, so another unit with the same name would
            // also qualify.
            if (parent_object.name.Equals(object_.name))
            {
                parent_object.GetComponent<UnitData>().AddStateAttribute(unitData,
                    table_data_skill_level_up.reference_id,
                    table_data_skill_level_up.status_id,
                    table_data_skill_level_up.status_lifeTime,
                    table_data_skill_level_up.status_value);
            }
        }
    }   // func : OnEnter

    public override void SetSkillInfo(int skill_id_)
    {
        // skill_id_ : 레벨 업 스킬 ID 이다.
        base.SetSkillInfo(skill_id_);

        if (table_data_skill_level_up != null)
        {
            life_time = table_data_skill_level_up.status_lifeTime;
        }

        // Set after the base call so it overrides any tag the base assigned.
        targetTag = "Player";
    }   // func : SetSkillInfo
}
