/*
 * Sets up a battle stage when its scene loads, driven by static stage info written beforehand
 * through SetStageInfo. Awake picks the single-player UI for certain stage types, starts the sound
 * coroutine, and instantiates the stage prefab plus any inspector prefabs, tracking each copy in
 * tempinsobj. Start then hooks the pause button and tells the tutorial the scene is ready.
 * OnDestroy and AllCleararr destroy the tracked copies and clear the static instance.
 */
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle 스테이지 입장 시 가장 먼저 실행되어 관련 초기화 작업을 수행하는 스크립트 
/// </summary>
public class Main : MonoBehaviour
{
    public static Main instance;
    /// <summary>
    /// Asset path of the stage prefab, set by SetStageInfo; when non-empty it wins over
    /// stageEventPrefabName_.
    /// </summary>
    public static string stageEventPrefabName = string.Empty;
    /// <summary>
    /// Inspector fallback name, loaded with the Prefabs/New_Stage/ prefix added in front.
    /// </summary>
    public string stageEventPrefabName_;
    public static int stageId;
    public static E_StageEventType stageType = E_StageEventType.NONE;
    
    public static bool bossRaid = false;

    public List<GameObject> lst_prefab;
    public static eStageModeType mode_type;
    public bool monster_pause;
    /// <summary>
    /// Every object Awake instantiates goes here so OnDestroy and AllCleararr can destroy it later.
    /// </summary>
    public List<GameObject> tempinsobj;
    private void Awake()
    {
        instance = this;
        CommonMethod.MonsterPause(false);

        // Outside the world map, a stage is looked up only after CheckStage confirms it exists. On
        // the world map the lookup runs unchecked, and only guild stages or an active tutorial get
        // the single UI.
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            if(TableManager.instance.stageEventBaseData.CheckStage(stageId))
            {
                var data = TableManager.instance.stageEventBaseData.GetStageEventData(stageId);

                if (data.stageType == E_StageEventType.PVE ||
                    data.stageType == E_StageEventType.GUILD ||
                    data.stageType == E_StageEventType.ORDEAL ||
                    data.stageType == E_StageEventType.WAYOFASCETICISM ||
                    data.stageType == E_StageEventType.WARRIOR ||
                    data.stageType == E_StageEventType.ARCHER ||
                    data.stageType == E_StageEventType.MACHO ||
                    data.stageType == E_StageEventType.SORCERER ||
					data.stageType == E_StageEventType.STORY ||
					data.stageType == E_StageEventType.TUTORIAL)
                    SingleUISetting();
            }

        }
        else
        {
            var data = TableManager.instance.stageEventBaseData.GetStageEventData(stageId);
            if(data.stageType == E_StageEventType.GUILD)
            {
                SingleUISetting();
            }
            // 튜토리얼일때도 싱글UI
            else if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            {
                SingleUISetting();
			}
        }

        // Started by name, which routes to MonoBehaviour's string overload rather than the Func
        // overloads defined below.
        StartCoroutine("LoadSoundManager");

        // 스테이지 별 로딩해야할 Prefab 로드
        GameObject obj = null;
        if (!string.IsNullOrEmpty(stageEventPrefabName))
        {
            obj = AssetBundleManager.instance.Load(stageEventPrefabName) as GameObject;
        }
        else if (!string.IsNullOrEmpty(stageEventPrefabName_))
        {
            obj = AssetBundleManager.instance.Load("Prefabs/New_Stage/" + stageEventPrefabName_) as GameObject;
        }

        // 인스턴스 생성
        if (obj != null)
        {
            tempinsobj.Add(Instantiate(obj));
        }

        // Copies keep the prefab's name instead of Unity's Clone suffix; null slots in the list
        // are skipped.
        for(int i = 0, loop = lst_prefab.Count; i < loop; ++i)
        {
            if(lst_prefab[i] != null)
            {
                var ins = Instantiate(lst_prefab[i]);
                ins.name = lst_prefab[i].name;
                tempinsobj.Add(ins);
            }
        }
    }

    private void OnDestroy()
    {
        // Slots are set to null, not removed, so the list keeps its count after cleanup.
        for(int i = 0, loop = tempinsobj.Count; i < loop; ++i)
        {
            Destroy(tempinsobj[i]);
            tempinsobj[i] = null;
        }
        instance = null;
    }

    private void SingleUISetting()
    {
        // The joystick is searched for under three names, and each one found is destroyed before
        // the in-game manager prefab is instantiated.
        GameObject obj = GameObject.Find("UI_Joystick");

        if (obj != null)
            Destroy(obj);

        obj = GameObject.Find("UI_joystick");

        if (obj != null)
            Destroy(obj);

        obj = GameObject.Find("UI_Joystick_Ordeal");

        if (obj != null)
            Destroy(obj);

        GameObject objs = AssetBundleManager.instance.Load("Prefabs/InGameUIPart/InGameManager") as GameObject;

        Instantiate(objs);
    }

    /// <summary> 배틀 입장 전 스테이지 관련 정보 세팅 들어가기 </summary>
    public static void SetStageInfo(StageEventInfo table_data_)
    {
        Main.stageEventPrefabName = table_data_.prefabName;
        Main.stageId = table_data_.stageID;
        Main.stageType = table_data_.stageType;
        Main.mode_type = table_data_.mode_type;
    }
    
    /// <summary>
    /// Reads the table row for the id and stores it through the other overload. Call this before
    /// the battle scene loads, since Awake reads stageId and stageEventPrefabName.
    /// </summary>
    public static void SetStageInfo(int stage_id_)
    {
        StageEventInfo data =
            TableManager.instance.stageEventBaseData.GetStageEventData(stage_id_);
        SetStageInfo(data);
    }

    IEnumerator LoadSoundManager()
    {
        // 스테이지 진입시 사운드매니저가 없으면 여기서 생성
        if(SoundManager.instance == null)
        {
            Instantiate(AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager"));
        }

        // Waits one frame, then chooses the background music: the tutorial track while a tutorial
        // is running, otherwise the normal BGM.
        yield return null;
        if (TutorialManager.instance != null)
        {
            if (TutorialManager.instance.IsTutorial())
            {
                SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM_Tutorial, true, false);
            }
            else
            {
                SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM, true, false);
            }
        }
        else
        {
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM, true, false);
        }
    }

    private void Start()
    {
        Holoville.HOTween.HOTween.Init();
        Invoke("Test", 0.1f);

        // The pause button is wired only off the world map, and only when the button bar and its
        // pause listener both exist.
        if (GlobalUtil.GetCheckWorldmap() == false
            && UI_Buttons.instance != null
            && UI_Buttons.GetEventListener(E_BUTTONS.PAUSE) != null)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.PAUSE).onClick = OnClickButtonPause;
        }

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TutorialSceneLoadEnd();
        }
    }

    private void Update()
    {
    }

    public void OnClickButtonPause(GameObject btn)
    {
    }

    /// <summary>
    /// Starts whatever enumerator the delegate returns; the generic form passes its one argument to
    /// the delegate first.
    /// </summary>
    public void StartCoroutine(Func<IEnumerator> func)
    {
        StartCoroutine(func());
    }

    public void StartCoroutine<T>(Func<T, IEnumerator> func, T arg)
    {
        StartCoroutine(func(arg));
    }

    public void Test()
    {
        if (NetworkManager.instance.isRaidMode == true)
        {
        }
    }
    // 우디르 이동 방지 용
    public void AllCleararr()
    {
        // Destroys the tracked objects and then this object itself; that in turn runs OnDestroy,
        // which nulls the list slots.
        for(int i = 0, loop = tempinsobj.Count; i < loop; ++i)
        {
            Destroy(tempinsobj[i]);
        }
        instance = null;
        Destroy(gameObject);

    }

}
