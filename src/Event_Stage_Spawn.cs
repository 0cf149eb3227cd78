using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class Event_Stage_Spawn : Event_Stage
{
    public GameObject SpawnGroup;
    public float waitTime;

    protected Spawn_Info[] arr_SpawnInfo;
    protected Spawn_Info[] arr_SummonSpawnInfo;
    protected int monsterCount = 0;
    protected List<GameObject> lst_monsterTemp = new List<GameObject>();

    #region Awake
    public override void Awake()
    {
        base.Awake();
        arr_SpawnInfo = SpawnGroup.GetComponentsInChildren<Spawn_Info>();
        arr_SummonSpawnInfo = SpawnGroup.transform.parent.GetComponentsInChildren<Spawn_Info>();
    }
    #endregion

    #region ActivateEvent
    public override void ActivateEvent()
    {
        base.ActivateEvent();
        StageManager.instance.isShowEvent = true;
		StartCoroutine(_SpawnMonster());
#if !ARPG_INGAME
		if (!GlobalUtil.GetUseFreeCamera())
		{
			CameraManager.instance.zoomIn = true;
		}
#endif
    }
    #endregion

    #region DeactivateEvent
    public override void DeactivateEvent()
    {
        base.DeactivateEvent();
#if !ARPG_INGAME
		if (!GlobalUtil.GetUseFreeCamera())
		{
			CameraManager.instance.zoomIn = false;
		}
#endif
	}
    #endregion

    #region SpawnEffect
    protected void SpawnEffect(Vector3 pos)
    {
        pos.y += 0.1f;
        Quaternion rot = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
        EffectManager.instance.Fetch(EffectType.MONSTER_SPAWN, pos, rot);
    }
    #endregion

    #region _SpawnMonster

    public virtual IEnumerator _SpawnMonster()
    {
        yield return new WaitForSeconds(waitTime);
        SetMonsterCount();

        lst_monsterTemp.Clear();
        int spawnInfoCount = arr_SpawnInfo.Length;
        for (int i = 0, imax = spawnInfoCount; i < imax; i++)
        {
            Spawn_Info info = arr_SpawnInfo[i];
            
			yield return new WaitForSeconds(info.waitTime);
            GameObject monster = null;
            TableDataStageMonsters stageMonster = null;
            if (TableManager.instance.tableDataStageMonsters != null)
            {
                // 기획팀으로부터 정해진 몬스터 테이블에서 데이터를 다시 가져온다.
                // 클라이언트에서 적당한 몬스터 정보를 넣어주는 경우 서버와 데이터가 꼬일수 있다.
                stageMonster = TableManager.instance.tableDataStageMonsters.GetData(info.monsterIndex);
                if(stageMonster == null)
                {
                    monsterCount--;
                    continue;
                }

                monster = SpawnManager.instance.Fetch(stageMonster.monster_id, info.transform.position, info.transform.rotation);
                if (monster == null)
                {
                    monsterCount--;
                    continue;
                }
                
                MonsterController MC = monster.GetComponentInChildren<MonsterController>();
                if(MC)
                {
                    MC.m_KnockBackIs = stageMonster.monster_IsKnockback;
                }
            }
            else
            {
                monster = SpawnManager.instance.Fetch(info.monsterIndex, info.transform.position, info.transform.rotation);
                if (monster == null)
                {
                    monsterCount--;
                    continue;
                }

                MonsterController MC = monster.GetComponentInChildren<MonsterController>();
                if (MC)
                {
                    MC.m_KnockBackIs = 1;
                }
            }
            //몬스터가 스폰될때마다 이펙트를 생성한다.
            GameObject target = CharacterManager.instance.GetCurrentCharacter();
            if (target != null)
            {
                MonsterController monsterController = monster.GetComponentInChildren<MonsterController>();
                if (monsterController)
                {
                    float dis = Vector3.Distance(target.transform.transform.position, monsterController.transform.transform.position);
                    if (dis <= monsterController.bodyCol.radius)
                    {
                        monsterController.bodyCol.isTrigger = true;
                    }
                    else
                    {
                        monsterController.bodyCol.isTrigger = false;
                    }
                }
            }

            if (monster != null)
            {
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    LogMgr.Log(LogEnum.Default, "==================================");
                    LogMgr.Log(LogEnum.Default, "몬스터 정보");
                    LogMgr.Log(LogEnum.Default, "----------------------------------");
                    if (stageMonster != null)
                    {
                        LogMgr.Log(LogEnum.Default, "이름 : {0}", stageMonster.monster_name);
                        LogMgr.Log(LogEnum.Default, "적용 인덱스 : {0}", stageMonster.reference_id);
                    } 
                }

                UnitData unitData = monster.GetComponent<UnitData>();
                if(stageMonster != null)
                {
                    unitData.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);
                }
                else
                {
                    // 예외적인 상황을 대비해 강제 초기화 처리.
                    unitData.Initialize(1501, 1, null, null, null);
                }

                unitData.spawn_index = info.monsterIndex;
                lst_monsterTemp.Add(monster);
                SpawnEffect(info.transform.position);
                monster.GetComponent<MonsterController>().ActivateBodyCollider(false);

                #region TutorialManager
                if (TutorialManager.instance != null)
                {
                    Transform tarns = monster.transform.Find("ThrowHit");
                    if (tarns != null)
                    {
                        var throwHit = tarns.GetComponentInChildren<ThrowHitArea>();
                        if(throwHit != null)
                        {
                            Destroy(throwHit);
                        }
                        tarns.gameObject.AddComponent<ThrowHitArea_Tutorial>();
                    }                 
                }
                #endregion
            }
		}
        


        int spawnedCount = lst_monsterTemp.Count;
        for (int i = 0; i < spawnedCount; i++)
        {
            MonsterStateManager state = lst_monsterTemp[i].GetComponent<MonsterStateManager>();
            if (state != null)
            {
                state.IsActivate = true;
                state.unit.ActivateBodyCollider(true);
            }
        }

        if(this.monsterCount <= 0)
        {
            NextStage();
        }
        StageManager.instance.isShowEvent = false;
    }

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con)
    {
        monsterCount += _count;
        int firstNewIndex = lst_monsterTemp.Count;
        for (int i = 0; i < _count; ++i)
        {
            GameObject monster = null;
            TableDataStageMonsters stageMonster = null;
            if (TableManager.instance.tableDataStageMonsters != null)
            {
                
                stageMonster = TableManager.instance.tableDataStageMonsters.GetData(_index);

                monster = SpawnManager.instance.Fetch(stageMonster.monster_id, _con.OldPosion, _con.transform.rotation);
                if (monster == null)
                {
                    monsterCount--;
                    continue;
                }

                MonsterController MC = monster.GetComponentInChildren<MonsterController>();
                if (MC)
                {
                    MC.m_KnockBackIs = stageMonster.monster_IsKnockback;
                }
            }
            else
            {
                monster = SpawnManager.instance.Fetch(_index, _con.OldPosion, _con.transform.rotation);
                if (monster == null)
                {
                    monsterCount--;
                    continue;
                }

                MonsterController MC = monster.GetComponentInChildren<MonsterController>();
                if (MC)
                {
                    MC.m_KnockBackIs = 1;
                }
            }
            //몬스터가 스폰될때마다 이펙트를 생성한다.
            GameObject target = CharacterManager.instance.GetCurrentCharacter();
            if (target != null)
            {
                MonsterController monsterController = monster.GetComponentInChildren<MonsterController>();
                if (monsterController)
                {
                    float dis = Vector3.Distance(target.transform.transform.position, monsterController.transform.transform.position);
                    if (dis <= monsterController.bodyCol.radius)
                    {
                        monsterController.bodyCol.isTrigger = true;
                    }
                    else
                    {
                        monsterController.bodyCol.isTrigger = false;
                    }
                }
            }

            if (monster != null)
            {
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    LogMgr.Log(LogEnum.Default, "==================================");
                    LogMgr.Log(LogEnum.Default, "몬스터 정보");
                    LogMgr.Log(LogEnum.Default, "----------------------------------");
                    if (stageMonster != null)
                    {
                        LogMgr.Log(LogEnum.Default, "이름 : {0}", stageMonster.monster_name);
                        LogMgr.Log(LogEnum.Default, "적용 인덱스 : {0}", stageMonster.reference_id);
                    }
                }

                UnitData unitData = monster.GetComponent<UnitData>();
                if (stageMonster != null)
                {
                    unitData.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);
                }
                else
                {
                    // 예외적인 상황을 대비해 강제 초기화 처리.
                    unitData.Initialize(1501, 1, null, null, null);
                }

                unitData.spawn_index = _index;
                lst_monsterTemp.Add(monster);
                SpawnEffect(_con.OldPosion);
                monster.GetComponent<MonsterController>().ActivateBodyCollider(false);
            }
        }

        int spawnedCount = lst_monsterTemp.Count;
        for (int j = firstNewIndex; j < spawnedCount; j++)
        {
            MonsterStateManager state = lst_monsterTemp[j].GetComponent<MonsterStateManager>();
            if (state != null)
            {
                state.IsActivate = true;
                state.unit.ActivateBodyCollider(true);
            }
        }
    }
    #endregion

    #region SetMonsterCount
    public virtual void SetMonsterCount()
    {
        monsterCount = arr_SpawnInfo.Length;
    }
    #endregion

    #region CheckFinishEvent
    public override void CheckFinishEvent(object game_object_ = null)
    {
        monsterCount--;
        if (monsterCount <= 0)
        {
            NextStage();
        }
    }
    #endregion

    #region Set Event Type for Stage
    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.SPAWN;
    }
    #endregion

    #region NextStage
    public void NextStage()
    {
        DeactivateEvent();
        if (nextEventStage != null)
        {
            stageArea.currentActiveEvent = nextEventStage;
            nextEventStage.ActivateEvent();
        }
        else
        {
            stageArea.NotifyFinishEvent();
            stageArea.targetObject = null;
        }

        #region TutorialManager
        if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.AttackAreaDataReset();
        }
        #endregion
    }
    #endregion
    public void AllClearArr()
    {
        lst_monsterTemp.Clear();
    }
}
