/*
 * On the world map, Fire turns the skill into a placed catapult. It picks one of three prefabs by
 * skill id and loads it as a turret through the owner's skill manager, half a unit in front of
 * this object, then links the owner's data. For a Bow_SkillTurretObj it also sets the skill id, a
 * long lifetime and a trigger box, then registers the turret as a gimmick under the owner's object
 * id. SetObjectID must run before Fire for the turret to get the right catapult id.
 */
using UnityEngine;

public class WorldMap_Catapult_Launcher : ArcherProjectile
{
    public GameObject prefab_catapult_1;
    public GameObject prefab_catapult_2;
    public GameObject prefab_catapult_3;

    private GameObject prefab_catapult;
    public uint objectID;

    protected override void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            this.enabled = false;
        }
    }

    public override void Fire(int _skill_grade = 0)
    {
        if (table_data_skill_info == null || unitData == null)
            return;

        //스킬 그레이드에 따른 캐터펄트 프리팹 설정
        prefab_catapult = GetCatapultPrefab(table_data_skill_info.reference_id - 3413);


        if (prefab_catapult != null)
        {
            GameObject obj = unitData.m_skillmanager.LoadSkillPrefabs_Turret(this.table_data_skill_info.reference_id, prefab_catapult);

            if (obj != null)
            {
                Vector3 _pos = GlobalUtil.GetWorldPosition(transform.position);
                obj.transform.position = new Vector3(_pos.x, _pos.y, _pos.z) + transform.forward * 0.5f;

                //CatapultSkill 발사할 때 UnitController에서 unitData 연결시켜주는 부분이 없어서 생성하면서 서버쪽 Mine 스킬처럼 데이터 연결시켜 준다.
                UnitController skillController = obj.GetComponent<UnitController>();
                if (skillController != null)
                {
                    skillController.unitData = this.unitData;
                }

                Bow_SkillTurretObj jaws = obj.GetComponent<Bow_SkillTurretObj>();
                if (jaws != null)
                {
                    jaws.mySkill_ID = this.table_data_skill_info.reference_id;
                    jaws.lifeTime = 9999.9f;
                    BoxCollider col = obj.GetComponent<BoxCollider>();
                    if (col != null)
                        col.isTrigger = true;
                    
                    WorldMap_PC_Controller playerCtrl = this.unitData.GetComponent<WorldMap_PC_Controller>();
                    if (playerCtrl != null)
                    {
                        // The catapult id and gimmick registration happen only when the owner has
                        // a world-map player controller.
                        jaws.catapultObjectID = this.objectID;
                        if (WorldMap_GimmickManager.instance != null)
                        {
                            WorldMap_GimmickManager.instance.AddGimmickObject(playerCtrl.objectID, jaws);
                        }
                    }
                }
            }
            
        }
    }
    
    private GameObject GetCatapultPrefab(int _skillGrade)
    {
        switch (_skillGrade)
        {
            case 0: return prefab_catapult_1;
            case 1: return prefab_catapult_2;
            case 2: return prefab_catapult_3;

            default: return prefab_catapult_3;
        }
        
    }

    public override void SetObjectID(uint _objectID)
    {
        objectID = _objectID;
    }    
}    
