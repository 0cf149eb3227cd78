/*
 * Launcher that lives one second once fired. It picks the arrow rain effect for its skill
 * reference id and spawns it at the controller's target, or one unit in front of the caster. It
 * then fires each enabled SkillObject on the spawned effect with this launcher's caster, facing
 * and skill id.
 */
using UnityEngine;

public class ArrowRain_Launcher : ArcherProjectile
{
    public override void Fire(int _skill_grade = 0)
    {
        aliveTime = 1.0f;

        EffectType type = EffectType.PLAYER_ATTACK;
        // Reference id 3401 selects the first-grade effect, 3402 the second, and any other id the
        // third, so the PLAYER_ATTACK default is always replaced.
        switch (table_data_skill_info.reference_id)
        {
            case 3401:
                type = EffectType.SKILL_ARCHER_ARROW_RAIN_1ST;
                break;
            case 3402:
                type = EffectType.SKILL_ARCHER_ARROW_RAIN_2ND;
                break;
            default:
                type = EffectType.SKILL_ARCHER_ARROW_RAIN_3TH;
                break;
        }

        Transform pos = GetTargetTransformInController(unitData.transform);
        Vector3 skillEffectPos = new Vector3();
        if (pos != null)
        {
            skillEffectPos = pos.position;
        }
        else
        {
            // 캐릭터가 바로앞에 있는 대상을 공격하는 경우.
            skillEffectPos = unitData.transform.position + unitData.transform.forward;
        }


        GameObject eft = EffectManager.instance.Fetch(type, skillEffectPos, transform.rotation);
        if (eft != null)
        {
            // 이펙트에 붙어있는 SkillData가 없을 수 있다. ㄷㄷ
            SkillObject[] objs = eft.GetComponents<SkillObject>();
            // Each enabled SkillObject on the effect is activated for the caster, then given
            // direction and skill id, and fired last.
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] != null && objs[i].enabled)
                {
                    objs[i].Activate(unitData);
                    objs[i].SetData(transform.forward);
                    objs[i].SetSkillInfo(table_data_skill_info.reference_id);
                    objs[i].Fire();
                }
            }
        }
    }
}
