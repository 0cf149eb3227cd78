/*
 * Buff effect that follows a unit. Each frame it copies parent_object's position. OnEnter adds the
 * table's status attribute to that unit, and when the life time from the skill table runs out,
 * Update removes the attribute and releases the effect back to EffectManager.
 */
using UnityEngine;

public class SkillAtkSpdBody : SkillObject
{
    public GameObject parent_object;

    float life_time;
    private void Start()
    {

    }

    protected override void Update()
    {
        base.Update();

        if (parent_object != null)
        {
            transform.position = parent_object.transform.position;
        }

        // The countdown starts from status_lifeTime, which SetSkillInfo sets. A fresh call to
        // SetSkillInfo therefore restarts the buff.
        if ((life_time -= Time.deltaTime) <= 0)
        {
            if (table_data_skill_level_up != null && parent_object != null && parent_object.GetComponent<UnitData>() != null)
            {
                parent_object.GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);
            }
            // parent_object is cleared so the pooled object stops following the unit after
            // release.
            parent_object = null;
            EffectManager.instance.Release(EffectType.SKILL_ATTACK_SPEED_BUFF_BODY, gameObject);
        }
    }

    public override void OnEnter(GameObject object_)
    {
        // The attribute goes to parent_object, not to the object that entered the trigger. The
        // duration passed is 0, and removal happens in Update when life_time runs out.
        if (table_data_skill_level_up != null && parent_object.GetComponent<UnitData>() != null)
        {
            parent_object.GetComponent<UnitData>().AddStateAttribute(unitData, table_data_skill_level_up.reference_id, table_data_skill_level_up.status_id, 0f, table_data_skill_level_up.status_value);
        }
    }

    public override void SetSkillInfo(int skill_id_)
    {
        base.SetSkillInfo(skill_id_);

        if (table_data_skill_level_up != null)
        {
            life_time = table_data_skill_level_up.status_lifeTime;
        }
    }
}
