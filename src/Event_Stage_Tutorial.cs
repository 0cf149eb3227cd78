using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class Event_Stage_Tutorial : Event_Stage
{
    public int TutorialStep;
    public TutorialType Type;
    public GameObject SpawnGroup;
    public float waitTime;

    protected Spawn_Info[] arr_SpawnInfo;
    protected Spawn_Info[] arr_SummonSpawnInfo;
    protected int monsterCount = 0;
    protected List<GameObject> lst_monsterTemp = new List<GameObject>();

    bool Success = false;
    #region Awake
    public override void Awake()
    {
        base.Awake();
        if (SpawnGroup != null)
        {
            arr_SpawnInfo = SpawnGroup.GetComponentsInChildren<Spawn_Info>();
            arr_SummonSpawnInfo = SpawnGroup.transform.parent.GetComponentsInChildren<Spawn_Info>();
        }
    }
    #endregion

    private List<RangeEffect> RangeObj = new List<RangeEffect>();

    public bool GetSuccessCheck()
    {
        return Success;
    }

    public void SuccessCheckOff()
    {
        Success = false;
    }

    public enum TutorialType
    {
        NONE,
        NPC_TALK,
        CHARGE_ATTACK,
        ESCAPE,
        GRAB_ATTACK,
        SKILL,
        NORMAL_ATTACK,
    }

    public void CurrEventSuccess()
    {
        if (Type.Equals(TutorialType.CHARGE_ATTACK) || Type.Equals(TutorialType.NORMAL_ATTACK))
        {
            Success = true;
        }
        else if(Type.Equals(TutorialType.ESCAPE))
        {
            //몬스터 프리즈 해제 & 몬스터 비틀기 공격 실시
            for (int i = 0; i < lst_monsterTemp.Count; i++)
            {
                MonsterStateManager state = lst_monsterTemp[i].GetComponent<MonsterStateManager>();
                if (state != null)
                {
                    state.unit.TutorialEscape(false);
                }
                MonsterFreeze(false);
            }
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.InGameTutorialEscapeSuccess();
            }
        }
        else if(Type.Equals(TutorialType.GRAB_ATTACK))
        {
            Success = true;
        }
        else if(Type.Equals(TutorialType.SKILL))
        {
            Success = true;
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.InGameTutorialSkillSuccess();
            }
            HoldOff();
        }
    }

    public void MonsterFreeze(bool value)
    {
        if (value)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    #region ActivateEvent
    public override void ActivateEvent()
    {
        base.ActivateEvent();

        if(Type.Equals(TutorialType.NPC_TALK))
        {
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.IngameTutoNext(this);
            }
        }
        else if(Type.Equals(TutorialType.NORMAL_ATTACK) || Type.Equals(TutorialType.CHARGE_ATTACK) || Type.Equals(TutorialType.ESCAPE) || Type.Equals(TutorialType.GRAB_ATTACK) || Type.Equals(TutorialType.SKILL))
        {
            StageManager.instance.isShowEvent = true;
            StartCoroutine(_SpawnMonster());

#if !ARPG_INGAME
            if (!GlobalUtil.GetUseFreeCamera())
            {
                CameraManager.instance.zoomIn = true;
            }
#endif
            if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.InGameTutorialMonsterSpawn(this);
            }
        }
    }
    #endregion

    #region DeactivateEvent
    public override void DeactivateEvent()
    {
        base.DeactivateEvent();
        if (Type.Equals(TutorialType.CHARGE_ATTACK))
        {
#if !ARPG_INGAME
			if (!GlobalUtil.GetUseFreeCamera())
            {
                CameraManager.instance.zoomIn = false;
            }
#endif
		}
        #region TutorialManager
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.AttackAreaDataReset();
        }
        #endregion

    }

    private IEnumerator ChargeSuccessOff()
    {
        yield return new WaitForSeconds(2.5f);
        Success = false;
    }
    #endregion

    #region CheckFinishEvent
    public override void CheckFinishEvent(object game_object_ = null)
    {
        if (Type.Equals(TutorialType.NPC_TALK))
        {
            nextEvent();
        }
        else if (Type.Equals(TutorialType.NORMAL_ATTACK))
        {
            //최소 1마리
            monsterCount--;
            if (monsterCount <= 0)
            {
                for (int i = 0; i < RangeObj.Count; i++)
                {
                    Destroy(RangeObj[i].Obj);
                }
                RangeObj.Clear();
                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    TutorialManager.instance.InGameTutorialNormalAttackSuccess();
                }
                nextEvent();
            }
            Success = false;
        }
        else if (Type.Equals(TutorialType.CHARGE_ATTACK))
        {
            //최소 1마리
            monsterCount--;
            if (monsterCount <= 0)
            {
                
                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    TutorialManager.instance.InGameTutorialChargeAttackSuccess();
                }
                nextEvent();
            }
            else
            {
                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    TutorialManager.instance.ChargeAttackToolTipPush(monsterCount);
                }
            }
            Success = false;
        }
        else if (Type.Equals(TutorialType.GRAB_ATTACK))
        {
            //최소 1마리
            monsterCount--;
            if (monsterCount <= 0)
            {
                for (int i = 0; i < RangeObj.Count; i++)
                {
                    Destroy(RangeObj[i].Obj);
                }
                RangeObj.Clear();
                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    TutorialManager.instance.InGameTutorialGrabSuccess();
                }
                nextEvent();
            }
            Success = false;
        }
        else if (Type.Equals(TutorialType.ESCAPE))
        {
            //최소 1마리
            monsterCount--;
            if (monsterCount <= 0)
            {
                nextEvent();
            }
        }
        else if (Type.Equals(TutorialType.SKILL))
        {
            //최소 1마리
            monsterCount--;
            if (monsterCount <= 0)
            {
                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    TutorialManager.instance.InGameTutorialSkillSuccess();
                }
                nextEvent();
            }
            Success = false;
        }
    }

    private void nextEvent()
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
            if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.IngameTutoNext(null);
            }
        }
    }
    #endregion

    #region Set Event Type for Stage
    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.TUTORIAL;
    }
    #endregion

    public int GetMonsterCount()
    {
        return monsterCount;
    }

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
                if (stageMonster == null)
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
                if (MC)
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

                
                if (TutorialManager.instance != null)
                {
                    Transform tarns = monster.transform.Find("ThrowHit");
                    if (tarns != null)
                    {
                        var throwHit = tarns.GetComponentInChildren<ThrowHitArea>();
                        if (throwHit != null)
                        {
                            Destroy(throwHit);
                        }
                        tarns.gameObject.AddComponent<ThrowHitArea_Tutorial>();
                    }
                }
                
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
                if (Type.Equals(TutorialType.SKILL))
                {
                    //추적 상실 인덱스 저장
                    TutorialManager.instance.ChaseDis = state.battleAttribute.chaseDistance;
                    state.battleAttribute.chaseDistance = 0;
                }
                else if (Type.Equals(TutorialType.ESCAPE))
                {
                    state.unit.TutorialEscape(true);
                }
                else if (Type.Equals(TutorialType.GRAB_ATTACK))
                {
                    //몬스터 t-pose처럼 굳음
                    GameObject tmpChar = CharacterManager.instance.GetCurrentCharacter();
                    if(tmpChar != null)
                    {
                        UnitData characterData = tmpChar.GetComponent<UnitData>();
                        if(characterData != null)
                        {
                            //추적 상실 인덱스 저장
                            TutorialManager.instance.ChaseDis = state.battleAttribute.chaseDistance;
                            state.battleAttribute.chaseDistance = 0;

                            state.unit.battleAttribute.canBackHold = true;

                            GameObject rangeEff = GameObject.Instantiate(AssetBundleManager.instance.Load("Prefabs/Effect/FX_Mob_TargetMark001")) as GameObject;
                            rangeEff.transform.parent = state.transform;
                            rangeEff.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                            rangeEff.transform.localPosition = Vector3.zero;

                            yield return new WaitForSeconds(2.8f);

                            //몬스터 스턴
                            state.ChangeState(E_MonsterState.STUN);
                            state.unit.unitData.AddStateAttribute(characterData, 3109, 10000, 9999, 0);
                            state.unit.TutorialStun(true);
                            RangeEffect eff = new RangeEffect();
                            eff.idx = i;
                            eff.Obj = rangeEff;

                            RangeObj.Add(eff);
                        }
                    }
                }
            }
        }

        if (this.monsterCount <= 0)
        {
            nextEvent();
        }
        StageManager.instance.isShowEvent = false;
    }
    #endregion
    public void HoldOff()
    {
        int monsterCount = lst_monsterTemp.Count;
        for (int i = 0; i < monsterCount; i++)
        {
            MonsterStateManager state = lst_monsterTemp[i].GetComponent<MonsterStateManager>();
            if (state != null)
            {
                //몬스터 추격 시작
                state.battleAttribute.chaseDistance =  TutorialManager.instance.ChaseDis;
                state.unit.Hold(false);
            }
        }
    }

    #region SetMonsterCount
    public virtual void SetMonsterCount()
    {
        monsterCount = arr_SpawnInfo.Length;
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

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con)
    {
    }

    public class RangeEffect
    {
        public int idx;
        public GameObject Obj;
    }
}
