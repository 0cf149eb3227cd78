/*
 * Object pool for stage monsters, keyed by monster id. Awake reads every stage-monster table row,
 * skips duplicate ids, keeps type 2 rows as the boss list, and prebuilds three inactive, scaled
 * instances per id under a Pool_Monster root, replacing material 0 when the table names one. Fetch
 * and FetchSealStone dequeue an instance, or instantiate one when the queue is empty, then place
 * it and apply table settings; Release and ReleaseSealStone put instances back. dic_activateUnits
 * tracks what Fetch hands out for GetActivateMonster and ClearCurState, and GetBossMonsterInfo
 * steps through the boss list one call at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RENNOTIA;
using UnityEngine.AI;
using UnityEngine.UI;
using FrameWork.Event;
using static EventManager;

public class SpawnManager : MonoBehaviour {
    public static SpawnManager instance;

    /// <summary>
    /// Inactive instances ready for reuse, per monster id; Fetch pops from here and Release pushes
    /// back.
    /// </summary>
    private Dictionary<int, Queue<GameObject>> dic_unitPools = new Dictionary<int, Queue<GameObject>>();
    /// <summary>
    /// Instances handed out by Fetch and not yet released; FetchSealStone does not add to these
    /// lists.
    /// </summary>
    private Dictionary<int, List<GameObject>> dic_activateUnits = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Boss rows in table order; currentBossIndex is the cursor GetBossMonsterInfo advances.
    /// </summary>
    private List<TableDataStageMonsters> lst_monInfo = new List<TableDataStageMonsters>();

    private int currentBossIndex = 0;

    public string tempstagename = "Data/Table/StageMonster/StageMonster_testmap";

    private void Awake() {
        instance = this;

        // Parent of all pool roots; Fetch and FetchSealStone find it again by this exact name, so
        // the names must match.
        GameObject objPool = new GameObject();
        objPool.name = "Pool_Monster";

        int tableCount = 0;

        // Loads a default stage-monster table when none is loaded yet, so Awake still has rows to
        // pool.
        if (TableManager.instance.tableDataStageMonsters == null)
            TableManager.instance.LoadStageMonster("Data/Table/StageMonster/StageMonster_testmap");

        tableCount = TableManager.instance.tableDataStageMonsters.GetCount();

        for (int i = 0; i < tableCount; i++) {
            TableDataStageMonsters tableDataStageMonsters = TableManager.instance.tableDataStageMonsters.GetDataByIndex(i);

            // The first row for an id wins; later rows with the same monster_id are skipped, so
            // their size is not used here.
            if (dic_unitPools.ContainsKey(tableDataStageMonsters.monster_id))   //중복처리 방어
                continue;

            // Type 3 rows get no pool and no active list here, so Fetch returns null for those ids
            // and FetchSealStone builds their pool on first use.
            if (tableDataStageMonsters.monster_type == 3)   // SealStone 일경우 passs : SpawnManager.FetchSealStone()에서 처리
                continue;

            if (tableDataStageMonsters.monster_type == 2) {   // Boss 리스트 개수 구하기
                lst_monInfo.Add(tableDataStageMonsters);
            }

            // 생성중인 몬스터 관리리스트 추가
            dic_activateUnits.Add(tableDataStageMonsters.monster_id, new List<GameObject>());

            // 풀리스트 몬스터 정보 얻어오기
            TableDataBaseMonster tableDataBaseMonster = TableManager.instance.tableBaseMonster.GetData(tableDataStageMonsters.monster_id);

            // Per-monster root named Pool_ plus name_kor; the new-instance paths look it up with
            // the same format.
            GameObject objRoot = new GameObject();
            objRoot.transform.parent = objPool.transform;
            objRoot.name = string.Format("Pool_{0}", tableDataBaseMonster.name_kor);

            // 몬스터 이름
            string strPrefabName = tableDataBaseMonster.prefabname;
            
            GameObject obj = ResourceManager.instance.ResourceLoad(E_PoolType.TYPE_MONSTER , tableDataStageMonsters.monster_id , strPrefabName);

            // On a failed prefab load the editor pauses and this id keeps its active list but gets
            // no pool, so Fetch returns null for it.
            if (obj == null) {
                LogMgr.LogError(LogEnum.Default , "[SpawnManager : Awake] Not Found Prefab" + strPrefabName);
                Debug.Break();
                continue;
            }

            // 큐 초기화           
            Queue<GameObject> queObj = new Queue<GameObject>();

            // Unit 생성
            for (int j = 0; j < 3; j++) {
                // Three instances are prebuilt per id; more are created on demand once the queue
                // runs dry.
                GameObject objUnit = Instantiate(obj);

                // A material_name of "0" keeps the prefab's materials; otherwise only slot 0 is
                // replaced. The array is reassigned because Renderer.materials hands back a copy.
                if (tableDataBaseMonster.material_name.Equals("0") == false) {
                    SkinnedMeshRenderer skinnedMeshRenderer = objUnit.GetComponentInChildren<SkinnedMeshRenderer>();

                    Material[] materials = skinnedMeshRenderer.materials;
                    materials[0] = AssetBundleManager.instance.Load(tableDataBaseMonster.material_name) as Material;
                    skinnedMeshRenderer.materials = materials;
                }

                objUnit.name = tableDataBaseMonster.name_kor;
                objUnit.transform.parent = objRoot.transform;
                // Size multiplies the prefab's own scale, e.g. prefab scale 1 with size 1.5 gives
                // 1.5.
                objUnit.transform.localScale *= tableDataStageMonsters.size;

                objUnit.SetActive(false);
                queObj.Enqueue(objUnit);        // 큐에 생성된 오브젝트 삽입
            }

            dic_unitPools.Add(tableDataStageMonsters.monster_id, queObj);
        }
    }

    private void OnDestroy() {
        instance = null;
    }

    



    /// <summary>
    /// 일반몬스터를 소환합니다.
    /// </summary>
    /// <param name="monsterid">몬스터 ID</param>
    /// <param name="pos">소환 위치</param>
    /// <param name="rot">방향</param>
    /// <returns></returns>
    public GameObject Fetch(int monsterid , Vector3 pos , Quaternion rot) {
        // Ids with no pool get null: type 3 rows, failed prefab loads, ids not in the table.
        if (dic_unitPools.ContainsKey(monsterid) == false)
            return null;

        Queue<GameObject> queue = dic_unitPools[monsterid];
        GameObject returnObj;

        TableDataStageMonsters currentTableDataStage = null;

        // An empty queue instantiates a fresh unit; it joins the queue only when released, so the
        // pool grows to the peak number in use.
        if (queue.Count <= 0) {
            // 해당 몬스터 끝까지 출격했을경우 newpool에서 추가 생성
            TableDataBaseMonster tableDataBaseMonster = TableManager.instance.tableBaseMonster.GetData(monsterid);

            Transform objPool = GameObject.Find("Pool_Monster").transform;
            string strRootObjName = string.Format("Pool_{0}" , tableDataBaseMonster.name_kor);
            Transform objRootObj = objPool.Find(strRootObjName);

            // 몬스터 이름                        
            string strPrefabName = tableDataBaseMonster.prefabname;

            returnObj = Instantiate(ResourceManager.instance.ResourceLoad(E_PoolType.TYPE_MONSTER , monsterid , strPrefabName));

            //추가로 소환몬스터 사이즈 설정에 필요한 size 정보를 매칭해줘야됨
            int maxCount = TableManager.instance.tableDataStageMonsters.GetCount();
            // Rows are read here by key 1 to GetCount(), not by Awake's GetDataByIndex. The first
            // row whose monster_id matches supplies size and attack range, and the new unit's
            // naming, parenting, scaling and activation happen only inside that match.
            for (int i = 1; i <= maxCount; i++) {
                currentTableDataStage = TableManager.instance.tableDataStageMonsters.GetData(i);
                if (currentTableDataStage != null) {
                    if (currentTableDataStage.monster_id == monsterid) {
                        if (tableDataBaseMonster.material_name.Equals("0") == false) {
                            SkinnedMeshRenderer skinnedMeshRenderer = returnObj.GetComponentInChildren<SkinnedMeshRenderer>();

                            Material[] materials = skinnedMeshRenderer.materials;
                            materials[0] = AssetBundleManager.instance.Load(tableDataBaseMonster.material_name) as Material;
                            skinnedMeshRenderer.materials = materials;
                        }

                        returnObj.name = tableDataBaseMonster.name_kor;
                        returnObj.transform.parent = objRootObj;
                        returnObj.transform.localScale *= currentTableDataStage.size;
                        returnObj.SetActive(true);
                        break;
                    }
                }
            }

        }
        else {
            returnObj = queue.Dequeue();            // 큐에 있는 오브젝트를 Pop => 비활성화 상태
            returnObj.SetActive(true);              // 활성화

            // 추가로 소환몬스터 사이즈 설정에 필요한 size 정보를 매칭해줘야됨
            int maxCount = TableManager.instance.tableDataStageMonsters.GetCount();
            for (int i = 1; i <= maxCount; i++) {
                currentTableDataStage = TableManager.instance.tableDataStageMonsters.GetData(i);
                if (currentTableDataStage != null) {
                    if (currentTableDataStage.monster_id == monsterid) {
                        break;
                    }
                }
                // Clearing the row on each miss leaves it null when nothing matches, which selects
                // the zero cooldown below.
                currentTableDataStage = null;
            }

        }
        returnObj.transform.position = pos;
        returnObj.transform.rotation = rot;

        MonsterController mctrl = returnObj.GetComponent<MonsterController>();
        // With no matching row the cooldown is Random.Range(0, 0), which is 0; otherwise it falls
        // between normalattack_min and normalattack_max.
        if (currentTableDataStage == null) {
            if (mctrl != null)
                mctrl.m_AttackMaxCoolTime = UnityEngine.Random.Range(0f, 0f);
        }
        else {
            if (mctrl != null)
                mctrl.m_AttackMaxCoolTime = UnityEngine.Random.Range(currentTableDataStage.normalattack_min, currentTableDataStage.normalattack_max);
        }

        // Recorded so GetActivateMonster and ClearCurState can reach the unit until Release
        // removes it.
        dic_activateUnits[monsterid].Add(returnObj);            // 현 상태 관리리스트 추가
        return returnObj;
    }

    /// <summary>
    /// 봉인석 몬스터를 소환합니다.
    /// </summary>
    /// <param name="monsterid">몬스터 id</param>
    /// <param name="pos">소환할 포지션 값</param>
    /// <param name="rot">방향</param>
    /// <returns></returns>
    public GameObject FetchSealStone(int monsterid, Vector3 pos, Quaternion rot, int monster_index_ = -1) {
        // Awake never builds a pool for type 3 rows, so an empty one is made here on first use.
        if (dic_unitPools.ContainsKey(monsterid) == false) {
            // An id with an active list but no pool had its prefab load fail in Awake, so null is
            // returned instead of making a pool.
            if (dic_activateUnits.ContainsKey(monsterid))
                return null;
            dic_unitPools.Add(monsterid, new Queue<GameObject>());
        }

        Queue<GameObject> queue = dic_unitPools[monsterid];
        GameObject returnObj;

        TableDataStageMonsters currentTableDataStage = null;

        if (queue.Count <= 0) {
            // 해당 몬스터 끝까지 출격했을경우 newpool에서 추가 생성
            TableDataBaseMonster tableDataBaseMonster = TableManager.instance.tableBaseMonster.GetData(monsterid);

            Transform objPool = GameObject.Find("Pool_Monster").transform;
            string strRootObjName = string.Format("Pool_{0}" , tableDataBaseMonster.name_kor);
            Transform objRootObj = objPool.Find(strRootObjName);
            
            // 몬스터 이름
            string strPrefabName = tableDataBaseMonster.prefabname;
            
            // As in Fetch, the fresh unit is named, parented and scaled only when a table row
            // matches monsterid.
            returnObj = Instantiate(ResourceManager.instance.ResourceLoad(E_PoolType.TYPE_MONSTER , monsterid , strPrefabName));

            //추가로 소환몬스터 사이즈 설정에 필요한 size 정보를 매칭해줘야됨
            int maxCount = TableManager.instance.tableDataStageMonsters.GetCount();
            for (int i = 1; i <= maxCount; i++) {
                currentTableDataStage = TableManager.instance.tableDataStageMonsters.GetData(i);
                if (currentTableDataStage != null) {
                    if (currentTableDataStage.monster_id == monsterid) {
                        if (tableDataBaseMonster.material_name.Equals("0") == false) {
                            SkinnedMeshRenderer skinnedMeshRenderer = returnObj.GetComponentInChildren<SkinnedMeshRenderer>();

                            Material[] materials = skinnedMeshRenderer.materials;
                            materials[0] = AssetBundleManager.instance.Load(tableDataBaseMonster.material_name) as Material;
                            skinnedMeshRenderer.materials = materials;
                        }

                        returnObj.name = tableDataBaseMonster.name_kor;
                        returnObj.transform.parent = objRootObj;
                        returnObj.transform.localScale *= currentTableDataStage.size;
                        break;
                    }
                }
            }
        }
        else {
            returnObj = queue.Dequeue();            // 큐에 있는 오브젝트를 Pop => 비활성화 상태
            returnObj.SetActive(true);              // 활성화

            // 추가로 소환몬스터 사이즈 설정에 필요한 size 정보를 매칭해줘야됨
            int maxCount = TableManager.instance.tableDataStageMonsters.GetCount();
            for (int i = 1; i <= maxCount; i++) {
                currentTableDataStage = TableManager.instance.tableDataStageMonsters.GetData(i);
                if (currentTableDataStage != null) {
                    if (currentTableDataStage.monster_id == monsterid) {
                        break;
                    }
                }
                currentTableDataStage = null;
            }

        }
        returnObj.transform.position = pos;
        returnObj.transform.rotation = rot;

        // unitdata initialize 공통
        if (returnObj != null) {
            UnitData unitData = returnObj.GetComponent<UnitData>();
            if (unitData != null) {
                
                // Initialization uses the row keyed by monster_index_, which the caller passes
                // separately from monsterid.
                TableDataStageMonsters tableDataStage = TableManager.instance.tableDataStageMonsters.GetData(monster_index_);
                if (tableDataStage != null) {
                    unitData.Initialize(tableDataStage.monster_id, 1, null, tableDataStage, null);
                }
            }
            // The caller's index is stored on the unit regardless of whether a row was found.
            unitData.spawn_index = monster_index_;

            // The monster info panel is updated only when a UI_MonsterInfo instance exists.
            if (UI_MonsterInfo.instance != null) {
                UI_MonsterInfo.instance.Activate(unitData.unitId , CommonMethod.GetLocalText(unitData.name) , 0 , 0);
                UI_MonsterInfo.instance.SetHp(unitData.hp , unitData.hp , unitData.maxHp, unitData.unitId );
            }

            // A GW-module switch-monster-info event carries the unit's hp and data to the in-game
            // UI.
            UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo event_param = EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(
                            Component_EventHandler.EVENT_MODULE.GW,
                            Component_EventHandler.E_UI_EVENT_INGAME_SWITCH_MONSTER_INFO,
                            EventManager.eEventDisseminate.None).event_param as UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo;
            event_param.SetInfo( unitData.hp, unitData.hp, unitData );
        }

        return returnObj;
    }

    /// <summary>
    /// Release expects an id that has both a pool and an active list, since both dictionaries are
    /// indexed directly. The object goes back on the queue and off the active list.
    /// </summary>
    public void Release(int id , GameObject obj) {
        dic_unitPools[id].Enqueue(obj);     // 비활성화 된 오브젝트를 큐에 저장
        obj.SetActive(false);
        dic_activateUnits[id].Remove(obj);
    }

    /// <summary>
    /// Seal stones are not in the active lists, so only the queue is updated.
    /// </summary>
    public void ReleaseSealStone(int id_, GameObject obj_) {
        dic_unitPools[id_].Enqueue(obj_);     // 비활성화 된 오브젝트를 큐에 저장
        obj_.SetActive(false);
    }

    /// <summary>
    /// Returns a copy of the list, so callers can release units while iterating it.
    /// </summary>
    public GameObject[] GetActivateMonster(int id) {
        return dic_activateUnits[id].ToArray();
    }

    /// <summary>
    /// 소환되어 사용 중인 몬스터 정보를 반환합니다.
    /// </summary>
    /// <returns></returns>
    public GameObject[] GetActivateMonster() {
        List<GameObject> objects = new List<GameObject>();

        foreach (List<GameObject> v in dic_activateUnits.Values) {
            objects.AddRange(v);            // 목록 리스트 내용을 추가
        }

        return objects.ToArray();
    }

    /// <summary>
    /// 보스몬스터 정보를 반환합니다.
    /// </summary>
    /// <returns></returns>
    public TableDataStageMonsters GetBossMonsterInfo() {
        // Each boss row is returned once in table order, then null; e.g. with two bosses the calls
        // give first, second, null.
        if(currentBossIndex >= lst_monInfo.Count) {
            return null;
        }

        int currentIndex = currentBossIndex;
        currentBossIndex++;
        return lst_monInfo[currentIndex];
    }

    public void ClearCurState() {
        GameObject[] gameObjects = GetActivateMonster( );
        for(int i=0,max= gameObjects.Length; i< max; ++i ) {
            // The loop runs over a snapshot array, so changes to the active lists during Killed do
            // not affect it.
            gameObjects[i].GetComponentInChildren<MonsterController>().Killed();
        }
    }

    /// <summary>
    /// Drops all pool and tracking references without destroying the instances; currentBossIndex is
    /// left as it is.
    /// </summary>
    public void AllClearArr() {
        dic_unitPools.Clear();
        dic_activateUnits.Clear();
        lst_monInfo.Clear();
    }

    /// <summary>
    /// Sets every public instance field of the object to null through reflection; non-public fields
    /// and properties are left untouched.
    /// </summary>
    public static void DeleteMemberPointValue(object inTarget) {
        System.Type targetType = inTarget.GetType();
        FieldInfo[] fieldInfo = targetType.GetFields(BindingFlags.Instance | BindingFlags.Public);
        for(int j = 0; j < fieldInfo.Length; j++) {
            fieldInfo[j].SetValue(inTarget , null);
        }
    }
}
