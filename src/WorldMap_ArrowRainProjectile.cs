/*
 * Off the world map the component destroys itself. On it, Fire spawns the skill's second effect
 * prefab by file name at the owner controller's current target and gathers the active monsters
 * within 3 units of that point. It then records the skill as the owner's current one.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMap_ArrowRainProjectile : ArcherProjectile
{
    protected override void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap() == false)
            GameObject.Destroy(this);
    }

    public override void Fire(int _skill_grade = 0)
    {
        // prefabs must have at least two entries, since index 1 is read.
        TableDataBaseInfoSkillEffect table_data = TableManager.instance.tableDataInfoSkillEffect.GetData(this.table_data_skill_info.prefabs[1]);
        string[] splits = table_data.prefab_path.Split('/');

        if (splits.Length <= 0)
            return;

        // The resource name is the last path segment: "a/b/name" gives "name", and a path without
        // '/' is used whole.
        string resFileName = splits[splits.Length - 1];

        if (null == unitData)
            return;
        
        WorldMap_PC_Controller pcCtrl = unitData.transform.GetComponent<WorldMap_PC_Controller>();
        
        if (pcCtrl == null)
            return;


        if (pcCtrl.target_transform == null)
            return;

        // ########## 이펙트 생성 node ##########
        pcCtrl.FetchEffect(resFileName, pcCtrl.target_transform.position, transform.rotation, false);

        GameObject[] aliveMonsterData = SpawnManager.instance.GetActivateMonster();

        if (aliveMonsterData == null || aliveMonsterData.Length <= 0)
            return;

        List<GameObject> lst_alive_monster = new List<GameObject>();
        for (int i = 0; i < aliveMonsterData.Length; i++)
        {
            // The distance test is strict, so a monster exactly 3.0 units away is left out.
            if (Vector3.Distance(pcCtrl.target_transform.position, aliveMonsterData[i].transform.position) < 3.0f)
            {
                lst_alive_monster.Add(aliveMonsterData[i]);
            }
        }

        unitData.currentUseSkillID = table_data_skill_info.reference_id;

        for (int i = 0; i < lst_alive_monster.Count; i++)
        {
            if (GetMonsterAlive(lst_alive_monster[i]) == false)
                continue;
        }
    }   
}
