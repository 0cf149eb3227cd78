/*
 * Starts a coroutine that spawns the support-arrow effect for the current grade at the owner's
 * skill effect anchor. It fires each enabled SkillObject on that effect, pausing 0.2 s after each.
 * The grade comes from animationParamater in cycles of three, and the launcher lives 1.3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SupportArrow_Launcher : ArcherProjectile
{
    private EffectType _effectname;

    private List<Vector3> lst_start_pos = new List<Vector3>();

    public SupportArrow_Launcher()
    {
    }

    public override void Fire(int _skill_grade = 0)
    {
        this.aliveTime = 1.3f;
        
        int skill_grade = this.table_data_skill_info.animationParamater % 100;
        int multi_num = ((skill_grade - 1) / 3) * 3;

        skill_grade = skill_grade - multi_num;

        lst_start_pos.Clear();
        Vector3 start_position = unitData.skillEffectParent.position;
        lst_start_pos.Add(start_position);

        // Grade 1 picks SKILL_ARCHER_SUPPORTARROW_1ST; grades 2 and 3 pick the following enum
        // values.
        _effectname = (EffectType)((int)EffectType.SKILL_ARCHER_SUPPORTARROW_1ST + (skill_grade - 1));
 
        if (null == unitData)
            return;

        // The coroutine reads lst_start_pos and _effectname across its waits, so another Fire
        // before it ends changes what its remaining steps use.
        StartCoroutine(FireMake());
        

    }

    private IEnumerator FireMake()
    {
        WaitForSeconds delay = new WaitForSeconds(0.2f);
        GameObject _effect = null;
        for (int i = 0; i < lst_start_pos.Count; i++)
        {
            _effect = EffectManager.instance.Fetch(_effectname, lst_start_pos[i], unitData.transform.rotation, false);
            if (_effect != null)
            {
                SkillObject[] objects = _effect.GetComponents<SkillObject>();
                for (int x = 0; x < objects.Length; x++)
                {
                    if (objects[x] != null && objects[x].enabled == true)
                    {
                        objects[x].Activate(unitData);
                        // The direction comes from this launcher's forward, while the spawn
                        // rotation comes from the owner.
                        objects[x].SetData(this.transform.forward);
                        objects[x].SetSkillInfo(this.table_data_skill_info.reference_id);
                        objects[x].Fire(0);
                        yield return delay;
                    }
                }
            }

        }
    }
}
