/*
 * Runs a boss encounter as one link in a stage's chain of events. Awake gathers the Spawn_Info
 * markers under bossGroup and under each spawnGroups entry. Start hooks the end of the boss
 * cutscene and loads an appear camera for the first boss. ActivateEvent spawns the bosses and,
 * unless linkCutsceneEvent is set, the first guard wave; otherwise the guards wait for
 * FinishBossCut, which also activates the bosses. Each CheckFinishEvent call counts either newly
 * dead bosses or a guard death, restarts waves when repeat is REPEAT, and once bossCount reaches
 * zero clears the stage and hands control to nextEventStage or stageArea.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event_Stage_Boss : Event_Stage
{
    /// <summary>
    /// Parent object; its Spawn_Info children, found in Awake, give each boss's position, rotation
    /// and stage monster index.
    /// </summary>
    public GameObject bossGroup;
    /// <summary>
    /// Each entry becomes one guard wave, keyed by its list position in dic_spawnInfo.
    /// </summary>
    public List<GameObject> spawnGroups;
    /// <summary>
    /// Keys run 0 to Count-1, which lets _SpawnMonster wrap spawnGroupIndex back to 0.
    /// </summary>
    protected Dictionary<int, Spawn_Info[]> dic_spawnInfo = new Dictionary<int, Spawn_Info[]>();
    /// <summary>
    /// When REPEAT, a new guard wave starts each time monsterCount drops to zero or below.
    /// </summary>
    public E_EVENT_STAGE_BOSS_GUARDER_REPEAT repeat;
    /// <summary>
    /// When true, bosses spawn with IsActivate false and guards are not spawned until FinishBossCut
    /// runs.
    /// </summary>
    public bool linkCutsceneEvent = false;
    Spawn_Info[] arr_bossSpawnInfo;
    /// <summary>
    /// Key of the next wave; post-incremented per wave and reset to 0 once it passes the last
    /// group.
    /// </summary>
    int spawnGroupIndex = 0;
    /// <summary>
    /// Guards plus summons still expected to die before the wave counts as over; set per wave,
    /// lowered for failed spawns and in CheckFinishEvent.
    /// </summary>
    int monsterCount = 0;
    /// <summary>
    /// Counts down once for each distinct boss that CheckFinishEvent first sees in DIE.
    /// </summary>
    int bossCount = 0;
    /// <summary>
    /// Once set, CheckFinishEvent returns at once, so the clear sequence runs a single time.
    /// </summary>
    bool isBossClear = false;

    /// <summary>
    /// Guard and summon states; cleared at the start of each wave and swept to DIE when the bosses
    /// are cleared.
    /// </summary>
    List<MonsterStateManager> lst_monsterState = new List<MonsterStateManager>();
    /// <summary>
    /// One entry per boss that actually spawned; entry 0 supplies the unit data for the boss HP UI.
    /// </summary>
    List<MonsterStateManager> lst_bossState = new List<MonsterStateManager>();
    /// <summary>
    /// Bosses already subtracted from bossCount, so a boss that stays in DIE is not counted again
    /// on later calls.
    /// </summary>
    List<MonsterStateManager> lst_deadBoss = new List<MonsterStateManager>();

    /// <summary>
    /// Boss objects, hidden after spawn on GUILD stages and shown again when a cutscene finishes.
    /// </summary>
    List<GameObject> lst_boss;

    /// <summary>
    /// Instance of the per-monster appear camera from SetBossCamera; moved onto each boss as it
    /// spawns, null if no prefab was found.
    /// </summary>
    GameObject appearCam;

    SpacialDirectCamera bossCamSc;

    public override void Awake()
    {
        base.Awake();
        // Marker order sets spawn order; Start reads element 0, so bossGroup needs at least one
        // Spawn_Info.
        arr_bossSpawnInfo = bossGroup.GetComponentsInChildren<Spawn_Info>();
        for (int i = 0, cnt = spawnGroups.Count; i < cnt; i++)
            dic_spawnInfo.Add(i, spawnGroups[i].GetComponentsInChildren<Spawn_Info>());

        lst_boss = new List<GameObject>();
    }

    void Start()
    {
        LogMgr.Log(LogEnum.Default, "Event_Stage_Boss Start");
        LogMgr.Log(LogEnum.Default, "Event_Stage_Boss Start CutSceneEventManager.instance : " + CutSceneEventManager.instance);

        if(CutSceneEventManager.instance != null)
        {
            LogMgr.Log(LogEnum.Default, "Event_Stage_Boss Start CutSceneEventManager.instance != null");

            // In raid mode FinishBossCut is not hooked to the BOSS cutscene here.
            if(!NetworkManager.instance.isRaidMode)
            {
                CutSceneEventInfo cutSceneInfo = CutSceneEventManager.instance.GetCutSceneInfo(E_EVENT_CUT_SCENE_TYPE.BOSS);

                if(cutSceneInfo != null)
                    cutSceneInfo.cutScene.CutsceneEventFinished += FinishBossCut;
            }
            
            // Only the first boss marker decides the displayed boss name and the appear camera.
            TableDataStageMonsters table = TableManager.instance.tableDataStageMonsters.GetData(arr_bossSpawnInfo[0].monsterIndex);
            LogMgr.Log(LogEnum.Default, "Event_Stage_Boss TableDataStageMonsters : " + table);

            // A missing table row ends Start early, leaving appearCam and bossCamSc null; later
            // code checks both before use.
            if(table == null)
                return;

            TableDataBaseMonster baseTable = TableManager.instance.tableBaseMonster.GetData(table.monster_id);
            LogMgr.Log(LogEnum.Default, "Event_Stage_Boss baseMonster : " + baseTable);

            if(baseTable == null)
                return;

            if(UI_Cutscene.instance != null)
                UI_Cutscene.instance.SetBossName(baseTable.image_name);

            // Camera prefab is looked up by monster_id, not by the marker's stage index.
            SetBossCamera(table.monster_id);
        }
    }

    public override void ActivateEvent()
    {
        base.ActivateEvent();

        // Both flags stay raised until FinishBossCut clears them.
        StageManager.instance.isShowEvent = true;
        StageManager.instance.activate_cutscene = true;

        StartCoroutine("_SpawnBoss");

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.BOSS_ENCOUNTER_CINEMATIC, false), 0);

        // Without cutscene linking the guards start right away; with it, FinishBossCut starts the
        // first wave.
        if (!linkCutsceneEvent)
            StartCoroutine("_SpawnMonster", 0.0f);

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.InGameTutorialMonsterSpawn(this);
        }
    }

    public override void DeactivateEvent()
    {
        base.DeactivateEvent();  

        if (CharacterManager.instance != null)
        {
            // Ending the event stops the current player character's AI.
            CharacterManager.instance.StopAI(CharacterManager.instance.GetCurrentCharacter());
        }
    }

    /// <summary>
    /// Fetches a MONSTER_SPAWN effect 0.1 units above the given point, rotated -90 degrees about x.
    /// </summary>
    void SpawnEffect(Vector3 pos)
    {
        pos.y += 0.1f;
        Quaternion rot = Quaternion.Euler(new Vector3(-90, 0, 0));

        EffectManager.instance.Fetch(EffectType.MONSTER_SPAWN, pos, rot, true);
    }
    IEnumerator _SpawnBoss()
    {
        // Set from the marker count, not from how many bosses spawn successfully.
        bossCount = arr_bossSpawnInfo.Length;

        lst_boss.Clear();
        for (int i = 0; i < bossCount; i++)
        {
            Spawn_Info bossInfo = arr_bossSpawnInfo[i];

            GameObject monster = null;
            TableDataStageMonsters stageMonster = null;
            // With the stage table, the marker index selects a row whose monster_id is fetched and
            // whose knockback flag is copied; without it, the marker index goes straight to Fetch
            // and knockback is set to 1.
            if (TableManager.instance.tableDataStageMonsters != null)
            {
                stageMonster = TableManager.instance.tableDataStageMonsters.GetData(bossInfo.monsterIndex);

                if (stageMonster != null)
                {
                    monster = SpawnManager.instance.Fetch(stageMonster.monster_id, bossInfo.transform.position, bossInfo.transform.rotation);
                }
                //몬스터 넉백x 처리
                if (monster != null)
                {
                    MonsterController monControl = monster.GetComponentInChildren<MonsterController>();
                      // stageMonster is non-null here because monster is only fetched when a row
                      // was found.
                      if (monControl) monControl.m_KnockBackIs = stageMonster.monster_IsKnockback;
                   }
            }
            else
            {
                monster = SpawnManager.instance.Fetch(bossInfo.monsterIndex, bossInfo.transform.position, bossInfo.transform.rotation);
                //몬스터 넉백x 처리
                if (monster != null)
                {
                    MonsterController monControl = monster.GetComponentInChildren<MonsterController>();
                    if (monControl) monControl.m_KnockBackIs = 1;
                }
            }

            if (monster != null)
            {
                MonsterStateManager state = monster.GetComponent<MonsterStateManager>();
                state.battleAttribute.monsterType = MonsterType.BOSS;
                // Linked bosses stay inactive until FinishBossCut sets IsActivate to true for
                // every entry.
                state.IsActivate = !linkCutsceneEvent;

                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    state.unit.TutorialEscape(true);
                }

                // Replaces the object's name with its localized text, which the UI later reads
                // through unit data.
                string name = CommonMethod.GetLocalText(state.name);
                state.name = name;
                lst_bossState.Add(state);

                UnitData data = monster.GetComponent<UnitData>();
                if (stageMonster != null)
                {
                    data.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);         
                }
                else
                {
                    // The same fixed id 1501 fallback is used in _SpawnMonster and
                    // _SummonSpawnMonster when no stage table exists.
                    data.Initialize(1501, 1, null, null, null);
                }
                // Keeps the marker's stage index; FinishBossCut uses it to look up the stage row
                // for the HP UI.
                data.spawn_index = bossInfo.monsterIndex;
                // The unit's attribute selects the aura prefab attached to the boss.
                SetBossEffect(monster, data.attribute);

                // The appear camera is set to the boss's local transform before ShowCamera plays.
                if (appearCam != null)
                {
                    appearCam.transform.localPosition = monster.transform.localPosition;
                    appearCam.transform.localRotation = monster.transform.localRotation;
                }

                // One frame passes between setup and ActiveBossState, so each boss takes at least
                // one frame to appear.
                yield return null;

                state.ActiveBossState();
                if (bossCamSc != null)
                    bossCamSc.ShowCamera();

                lst_boss.Add(monster);
            }
        }

        // On GUILD stages the spawned bosses are hidden; FinishBossCut or FinishCutscene sets them
        // active again.
        if(CutSceneManager.instance != null)
        {
            StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
            if (stageEventInfo.stageType == E_StageEventType.GUILD)
            {
                for (int i = 0; i < lst_boss.Count; i++)
                {
                    lst_boss[i].SetActive(false);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Spawns the next guard wave: after waitTime, each marker of the chosen group waits its own
    /// waitTime, spawns a guard and plays a spawn effect, and the whole wave is activated together
    /// at the end.
    /// </summary>
    IEnumerator _SpawnMonster(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // With no spawn groups no wave starts and monsterCount is left unchanged.
        if (dic_spawnInfo.Count <= 0)
            yield break;

        // Example with two groups: successive waves use keys 0, 1, 0, 1.
        if (spawnGroupIndex >= dic_spawnInfo.Count)
            spawnGroupIndex = 0;

        Spawn_Info[] arr_spawnInfo = dic_spawnInfo[spawnGroupIndex++];
        // Starts at the marker count; each failed fetch below subtracts one, so only guards that
        // exist are waited on.
        monsterCount = arr_spawnInfo.Length;

        // Clearing drops earlier waves and summons, so the clear-time DIE sweep only reaches
        // entries added since this wave began.
        lst_monsterState.Clear();

        for (int i = 0; i < arr_spawnInfo.Length; i++)
        {
            Spawn_Info info = arr_spawnInfo[i];

            // Per-marker delay staggers the spawns.
            yield return new WaitForSeconds(info.waitTime);

            GameObject monster = null;
            TableDataStageMonsters stageMonster = null;
            if (TableManager.instance.tableDataStageMonsters != null)
            {
                stageMonster = TableManager.instance.tableDataStageMonsters.GetData(info.monsterIndex);

                if (stageMonster != null)
                {
                    monster = SpawnManager.instance.Fetch(stageMonster.monster_id, info.transform.position, info.transform.rotation);
                }
                //몬스터 넉백x 처리
                if (monster != null)
                {
                    MonsterController monControl = monster.GetComponentInChildren<MonsterController>();
                    if (monControl) monControl.m_KnockBackIs = stageMonster.monster_IsKnockback;
                }
            }
            else
            {
                monster = SpawnManager.instance.Fetch(info.monsterIndex, info.transform.position, info.transform.rotation);
                //몬스터 넉백x 처리
                if (monster != null)
                {
                    MonsterController monControl = monster.GetComponentInChildren<MonsterController>();
                    if (monControl)
                        monControl.m_KnockBackIs = 1;
                }
            }
            if (monster != null)
            {
                // Guards are gathered here but stay inactive until the loop ends.
                lst_monsterState.Add(monster.GetComponent<MonsterStateManager>());
				
				SpawnEffect(info.transform.position);

                UnitData data = monster.GetComponent<UnitData>();
                if (stageMonster != null)
                {                    
                    data.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);    
                }
                else
                {
                    data.Initialize(1501, 1, null, null, null);
                }
                data.spawn_index = info.monsterIndex;
            }
            else
            {
                monsterCount--;
            }
        }
		
		// Every guard in the wave is activated at once, after the last one has spawned.
		lst_monsterState.ForEach(monster => monster.IsActivate = true);		

        yield break;
    }

    /// <summary>
    /// Spawns _count monsters of stage row _index at _con.OldPosion with _con's rotation. They are
    /// activated at once and join lst_monsterState, and monsterCount rises by _count up front so
    /// their deaths count toward ending the wave.
    /// </summary>
    public override  void _SummonSpawnMonster(int _index, int _count, MonsterController _con)
    {
        monsterCount += _count;

        // Summons join the list, so guards a running _SpawnMonster has already added are kept.

        List<GameObject> list = new List<GameObject>();
        // 소환수 소환
        for (int i = 0; i < _count; i++)
        {
            GameObject monster = null;
            TableDataStageMonsters stageMonster = null;
            if (TableManager.instance.tableDataStageMonsters != null)
            {
                stageMonster = TableManager.instance.tableDataStageMonsters.GetData(_index);

                if (stageMonster != null)
                    monster = SpawnManager.instance.Fetch(stageMonster.monster_id, _con.OldPosion, _con.transform.rotation);
                //몬스터 넉백x 처리
                if (monster != null)
                {
                    MonsterController monControl = monster.GetComponentInChildren<MonsterController>();
                    if (monControl) monControl.m_KnockBackIs = stageMonster.monster_IsKnockback;
                }
            }
            else
            {
                monster = SpawnManager.instance.Fetch(_index, _con.OldPosion, _con.transform.rotation);

                //몬스터 넉백x 처리
                if (monster != null)
                {
                    MonsterController monControl = monster.GetComponentInChildren<MonsterController>();
                    if (monControl) monControl.m_KnockBackIs = 1;
                }
            }

            // 몬스터 스폰 후에 캐릭터와 바디 콜라이더 피직스 충돌 이슈를 수정한다.
            GameObject chatater = CharacterManager.instance.GetCurrentCharacter();
            // A summon overlapping the player within its body collider radius gets a trigger
            // collider so the two do not push each other; otherwise the collider stays solid.
            if (chatater != null && monster != null)
            {
                MonsterController con = monster.GetComponentInChildren<MonsterController>();
                if (con)
                {
                    float dis = Vector3.Distance(chatater.transform.transform.position, con.transform.transform.position);
                    if (dis <= con.bodyCol.radius)
                    {
                        con.bodyCol.isTrigger = true;
                    }
                    else 
                    {
                        con.bodyCol.isTrigger = false;
                    }
                }
            }

            if (monster != null)
            {
                MonsterStateManager mon = monster.GetComponent<MonsterStateManager>();

                if (mon != null)
                {
                    // Activated immediately, unlike wave guards, which wait for the whole wave.
                    mon.IsActivate = true;
                    //affine 이슈 수정
                    mon.unit.ActivateBodyCollider(true);
                    // 상태 등록
                    lst_monsterState.Add(mon);
                }

                list.Add(monster);

                UnitData data = monster.GetComponent<UnitData>();
                if (stageMonster != null)
                {
                    data.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);    
                }
                else
                {
                    data.Initialize(1501, 1, null, null, null);
                }
                data.spawn_index = _index;

                // The spawn effect plays at the summoner's position, where the summon appears.
                SpawnEffect(_con.OldPosion);

                // 소환수 바디 콜라이더 난입 방지
                MonsterController ctr = monster.GetComponent<MonsterController>();
                // This disables the body collider through MonsterController; the second pass below
                // enables it again through the unit.
                ctr.ActivateBodyCollider(false);

            }
        }

        // 타이밍 이슈로 인하여 상태 변경 작업을 한번 더 한다.
        for (int i = list.Count, j = 0; j < i; j++)
        {
            MonsterStateManager mon = list[j].GetComponent<MonsterStateManager>();
            if (mon != null)
            {
                mon.IsActivate = true;
                //affine 이슈 수정
                mon.unit.ActivateBodyCollider(true);
            }
        }
    }

    /// <summary>
    /// Handles one notification. Bosses newly in DIE lower bossCount; any other call lowers
    /// monsterCount. Example with two bosses: the first boss death takes bossCount to 1, the second
    /// to 0 and starts the clear sequence.
    /// </summary>
    public override void CheckFinishEvent(object game_object_ = null)
    {
        if (isBossClear == true)
            return;

        // 조건에 따라서 가드는 계속 생성될수 있다.
        // 조건에 따라서 가드 전멸도 할수 있다.
        bool isKillBoss = false;
        // Checks for bosses newly in DIE, counting each boss only once.
        lst_bossState.ForEach(boss =>
        {
            if (boss.curState == E_MonsterState.DIE && !lst_deadBoss.Contains(boss))
            {
                lst_deadBoss.Add(boss);
                bossCount--;
                isKillBoss = true;
            }
        });

        if (isKillBoss)
        {

            // 보스 죽었다	
            if (bossCount <= 0)
            {
                // Setting this first blocks any re-entry into the clear sequence.
                isBossClear = true;

                if (CharacterManager.instance != null)
                {
                    CharacterManager.instance.SetEndStage();
                    // 타입 캔슬에 대한 팝업
					CommonMethod.CreateEventClosePopupTwoButtonCost();
                }

                // Invoke runs on scaled time, so at a timeScale of 0.1 the 0.1 second delay lasts
                // about one real second of slowed, zoomed play.
                Time.timeScale = .1f;
                if (GlobalUtil.GetUseFreeCamera())
                    MainCameraManager.instance.HighlightZoom(true);
                else
                    CameraManager.instance.HighlightZoom(true);

                Invoke("ResetTimeScale", .1f);

                // Remaining active guards and summons are forced to DIE when the last boss falls.
                lst_monsterState.ForEach(monster =>
                {
                    if (monster.gameObject.activeSelf)
                        monster.ChangeState(E_MonsterState.DIE);
                });

                // Deactivates itself before starting the next event, so the chain moves forward
                // cleanly.
                this.DeactivateEvent();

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

                if (UI_MonsterInfo.instance != null)
                {
                    UI_MonsterInfo.instance.Deactivate();
                }

                if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
                {
                    TutorialManager.instance.IngameTutoNext(null);
                }
            }
        }
        else
        {
            // Every notification that finds no newly dead boss counts as a guard death.
            monsterCount--;
        
            // Without REPEAT no new wave starts, and monsterCount can keep going below zero.
            if (monsterCount <= 0)
            {
                if (repeat == E_EVENT_STAGE_BOSS_GUARDER_REPEAT.REPEAT)
                    StartCoroutine("_SpawnMonster", 0.0f);
            }
        }
    }

    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.BOSS;
    }

    /// <summary>
    /// Hooked in Start to the BOSS cutscene's finish. It fills the boss HP UI from the first boss,
    /// activates all bosses, starts guards if linked, clears the show-event flags, reveals hidden
    /// bosses, ends the appear camera and starts the boss music.
    /// </summary>
    public void FinishBossCut()
    {
        // 몬스터 체력을 갱신한다.
        // 몬스터 아이콘이 동작하도록 바껴준다.
        // 보스 컷씬이 끝나면 몬스터 소환 코루틴을 실행한다.
        // 컷씬이 끝나면 몬스터가 동작하도록 한다.

        if (lst_bossState.Count <= 0)
            return;

        UnitData unitData = lst_bossState[0].unit.unitData;

        // Requires a stage table row for the first boss's spawn_index, since table is used without
        // a null check.
        TableDataStageMonsters table = TableManager.instance.tableDataStageMonsters.GetData(unitData.spawn_index);

        if (UI_MonsterInfo.instance != null)
        {
            UI_MonsterInfo.instance.Activate(table.monster_type, unitData.name, 0, 0);
            UI_MonsterInfo.instance.SetHp(unitData.hp, unitData.hp, unitData.maxHp, table.monster_type, 0, true);
        }
        // HP bar refresh event starts with current and previous HP both equal to the boss's
        // current HP.
        var eve = EventManager.instance.CreateEventRegisterT<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None);
        eve.SetInfo(unitData.hp, unitData.hp, unitData);

        lst_bossState.ForEach(boss =>
        {
            boss.IsActivate = true;
        });

        // Starts a wave from spawnGroupIndex unless ActivateEvent already started one.
        if (linkCutsceneEvent)
            StartCoroutine("_SpawnMonster", 0.0f);

        // Clears the flags raised in ActivateEvent.
        StageManager.instance.isShowEvent = false;
        StageManager.instance.activate_cutscene = false;

        // Shows bosses that _SpawnBoss hid on GUILD stages.
        for (int i = 0; i < lst_boss.Count; i++)
        {
            lst_boss[i].SetActive(true);
        }

        if (bossCamSc != null)
            bossCamSc.EndCamera();

        // 보스 BGM
        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BOSS, true, false);

    }

    /// <summary>
    /// Cutscene callback with the same HP UI setup as FinishBossCut, but keyed by unitId. It always
    /// starts a guard wave and resumes the player's AI.
    /// </summary>
    public void FinishCutscene(System.Object sender, CinemaDirector.CutsceneEventArgs e)
    {
        if (lst_bossState.Count <= 0)
            return;

        UnitData unitData = lst_bossState[0].unit.unitData;        

        if (UI_MonsterInfo.instance != null)
        {
            UI_MonsterInfo.instance.Activate(unitData.unitId, unitData.name, 0, 0);
            UI_MonsterInfo.instance.SetHp(unitData.hp, unitData.hp, unitData.maxHp, unitData.unitId, 0, true);
        }
        var eve = EventManager.instance.CreateEventRegisterT<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None);
        eve.SetInfo(unitData.hp, unitData.hp, unitData);

        lst_bossState.ForEach(boss =>
        {
            boss.IsActivate = true;
        });

        StartCoroutine("_SpawnMonster", 0.0f);

        if (CharacterManager.instance != null)
        {
            // Resumes the player AI that DeactivateEvent and ResetTimeScale stop.
            CharacterManager.instance.PlayAI(CharacterManager.instance.GetCurrentCharacter());
        }
        for (int i = 0; i < lst_boss.Count; i++)
        {
            lst_boss[i].SetActive(true);
        }
    }

    /// <summary>
    /// Runs after the clear slow-motion: it ends the highlight zoom on the active camera manager,
    /// restores normal time and stops the player's AI.
    /// </summary>
    void ResetTimeScale()
    {
        if (GlobalUtil.GetUseFreeCamera())
            MainCameraManager.instance.HighlightZoom(false);
        else
            CameraManager.instance.HighlightZoom(false);
        Time.timeScale = 1f;

        if (CharacterManager.instance != null)
        {
            CharacterManager.instance.StopAI(CharacterManager.instance.GetCurrentCharacter());
        }
    }

    /// <summary>
    /// Attaches an aura prefab to the boss at its local origin. Attributes 1 to 4 pick fire, ice,
    /// electric or poison, and anything else picks purple. Example: attribute 2 loads
    /// Prefabs/Effect/FX_Mob_Boss_Ice.
    /// </summary>
    void SetBossEffect(GameObject boss, int attribute)
    {
		string path_ = string.Empty;
		if(attribute == 1)
			path_ = "FX_Mob_Boss_Fire";
		else if(attribute == 2)
			path_ = "FX_Mob_Boss_Ice";
		else if(attribute == 3)
			path_ = "FX_Mob_Boss_Electric";
		else if(attribute == 4)
			path_ = "FX_Mob_Boss_Poison";
		else
			path_ = "FX_Mob_Boss_purple";
		
        Object resource = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/" + path_, false);

        GameObject obj = Instantiate(resource) as GameObject;

        obj.transform.parent = boss.transform;
        obj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Loads the appear camera prefab named from the monster id, for example id 42 gives
    /// .../Boss_Camera_Ani/42_AppearCamera. If no prefab is found, appearCam stays null and no boss
    /// camera plays.
    /// </summary>
    void SetBossCamera(int _id)
    {
        LogMgr.Log(LogEnum.Default, "Event_Stage_Boss SetBossCamera id : {0}", _id);
        GameObject camera_resource = RENNOTIA.AssetBundleManager.instance.Load("Model/DirectCamera/Monster/Boss_Camera_Ani/" + _id.ToString() + "_AppearCamera", false) as GameObject;
        LogMgr.Log(LogEnum.Default, "Event_Stage_Boss SetBossCamera camera_resource : " + camera_resource);
        if (camera_resource == null)
            return;
        appearCam = (GameObject)GameObject.Instantiate(camera_resource);
        LogMgr.Log(LogEnum.Default, "Event_Stage_Boss SetBossCamera appearCam : " + appearCam);
        if (appearCam != null)
        {
            bossCamSc = appearCam.GetComponent<SpacialDirectCamera>();
            bossCamSc.InitCamera(SpecialCameraType.BOSS);
        }
    }

    /// <summary>
    /// Tutorial only: holds or releases every spawned boss through its unit.
    /// </summary>
    public void BossHold(bool value)
    {
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            for (int i = 0; i < lst_boss.Count; i++)
            {
                MonsterStateManager state = lst_boss[i].GetComponent<MonsterStateManager>();
                if (state != null)
                {
                    state.unit.Hold(value);
                }
            }
        }
    }

    /// <summary>
    /// Tutorial only: clears the TutorialEscape state that _SpawnBoss sets on each boss in
    /// tutorials.
    /// </summary>
    public void EscapeSuccess()
    {
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            for (int i = 0; i < lst_boss.Count; i++)
            {
                MonsterStateManager state = lst_boss[i].GetComponent<MonsterStateManager>();
                if (state != null)
                {
                    state.unit.TutorialEscape(false);
                }
            }
        }
    }
}
