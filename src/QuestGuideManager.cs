/*
 * Keeps the client-side quest state for a Unity singleton. It turns the MMO quest table into
 * chains keyed by their head quest: each head has no prerequisite, and its chain is followed
 * through next_quest_id. Scroll quests, episodes and categories are built alongside. Each server
 * quest packet is copied into ReceivedQuestInfo, then passed in a fixed order through the
 * completed-ID list, the per-quest flags and the sorted slot dictionary CurrentQuestInfo, before
 * Register_Quest hands the shown quests to the HUD. Outgoing requests, completion rewards, NPC
 * quest choice and autopilot pathfinding all read that shared state, and many searches reuse the
 * scratch field _resultItem.
 */
#define ENABLE_LOGS2
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using MMO;

/// <summary>
/// Quest
/// </summary>
public class QuestGuideManager : MonoBehaviour
{
    // Quest ids Call_UnlockMessage takes for a call with no completed quest: a level-up matches the rows of quest 0.
    public static class UnlockMessageCallType { public const int LEVEL = 0; }

    /// <summary>
    /// Event values registered in CreateEventState. Both are attached under the same EventManager
    /// ID, and this value is what tells the open handler from the close handler.
    /// Close_ExceptionTutorial takes the next value, 1.
    /// </summary>
    public enum QuestGuideManagerEvent : int
    {
        //Tutorial
        Open_ExceptionTutorial = 0,
        Close_ExceptionTutorial,
    }

    /// <summary>
    /// The only state this manager uses when it registers its event state and event functions. The
    /// predicate registered for it always returns true.
    /// </summary>
    public enum QuestGuideManagerState : int
    {
        Default = 0,
    }

    //SingleTon
    static private QuestGuideManager   instance_;                       // singleton
    /// <summary>
    /// Reusable output list. Register_Quest fills it with the quest shown for each slot and passes
    /// it to the HUD. FindQuestInfo_RepeatType clears and returns this same instance.
    /// Exception_ShowGuideUI reads whatever was last put in it.
    /// </summary>
    private List<QuestInfo>            _resultQInfo;
    /// <summary>
    /// Scratch slot for list searches. Most lookup methods set it to null and then to the node they
    /// find. Its value only means something right after the call that set it, and the next search
    /// overwrites it.
    /// </summary>
    private QuestNodeInfo              _resultItem;
    /// <summary>
    /// Buffer of equipment converted from a quest-complete packet's item list.
    /// Received_QuestComplete and Reward_Quest each clear and refill it before use.
    /// </summary>
    private List<BaseEquipItem>        _convertEquipItem;

    //맵테이블 -> 퀘스트정보
    //퀘스트정보 = 에피소드/퀘스트/NPC
    private Dictionary<int, List<QuestNodeInfo>>        listQuestInfo = new Dictionary<int, List<QuestNodeInfo>>();

    //첫번째 Index = QuestID Title / 각 QuestID마다 퀘스트 진행 순서 
    private Dictionary<int, List<QuestNodeInfo>>        CurrentQuestInfo = new Dictionary<int, List<QuestNodeInfo>>();

    //첫번째 인덱스 : QuestID Title / 각 QuestID마다 진행순서안에 있는 Order
    private Dictionary<int, List<int>>                  listQuestOrder = new Dictionary<int, List<int>>();

    //유저에게 받은 답변
    public  RES_QuestInfoDataContainer                  ReceivedQuestInfo;
    /// <summary>
    /// IDs treated as finished, rebuilt by MakeCompleteList from the server lists. Membership here
    /// is what marks a quest Reward in Update_ServerData, and what IsCompleteQuest and
    /// IsComplete_PreQuest report. Scroll IDs are never added, because only the MMO chains are
    /// searched.
    /// </summary>
    private List<int>                                   listQuestComplete = new List<int>();

    //스크롤 퀘스트
    private List<QuestNodeInfo>                         listScroll = new List<QuestNodeInfo>();

    //에피소드
    private Dictionary<int, List<EpisodeInfo>>          listEpisode = new Dictionary<int, List<EpisodeInfo>>();

    //퀘스트 Category
    private SortedDictionary<int, SortedList<int, List<int>>>   mapCategory = new SortedDictionary<int, SortedList<int, List<int>>>();

    //Value Check
    private int                           localPlayer_Level;
    /// <summary>
    /// Quest the player is sent back to while battle-first is active. -1 means none, and
    /// IsUserForceGoto treats only values above 0 as set. SetUserForceGoto and ResetUserForceGoto
    /// change it only when the game option is BATTLE.
    /// </summary>
    private int                           UserForceGoto_QuestID = -1;
    /// <summary>
    /// Quest to select after a direct-move warp, -1 when none. It is armed together with
    /// QuestWarpAfter_AutoStart and cleared by FuncQuestWarpAfter_AutoStart.
    /// </summary>
    private int                           QuestWarp_Quest_ID = -1;

    //Const
    private const int                     MAX_ACCEPTABLE_QUEST  = 4;       //퀘스트를 받을 수 있는 공간은 최대 4개
    /// <summary>
    /// Seconds Complete_Process3 waits before Reward_Quest runs; AutoPilot_DelayTime also returns
    /// it to callers.
    /// </summary>
    private const float                   AUTOPILOT_DELAYTIME   = 0.3f;    //자동조종 To PathFind
    private const float                   QUESTCOMPLETE_FX_DELAY = 0.3f;    //다음 에피소드 넘어갈 때 보상텍스트가 나오면서 - 연출에 사용
    /// <summary>
    /// Seconds the Set_LevelUp coroutines wait before they apply goods and the level-up
    /// presentation.
    /// </summary>
    private const float                   QUESTCOMPLETE_UI_DELAY = 0.4f;    //다음 에피소드 넘어갈 떄 - 연출에 사용

    //Local Value
    private int                           TalkNpcID = 0;
    /// <summary>
    /// Set from the _bRefresh argument of the four-parameter Request_QuestProgress. When true, the
    /// next accept or progress reply asks for fresh quest info. Both reply handlers clear it, so
    /// one setting covers one reply.
    /// </summary>
    private bool                          bRefresh = false;
    /// <summary>
    /// Result of IsNeedRefresh for the latest login-style quest packet. False selects the partial
    /// paths of MakeCompleteList, Update_ServerData and UpdateSortQuest.
    /// </summary>
    private bool                          bNeedAllRefresh = true;
    /// <summary>
    /// Quest IDs whose tutorial guide object was dismissed through Exception_ShowGuideUI(false).
    /// These IDs are skipped when a guide is chosen again.
    /// </summary>
    private List<int>                     ShowGuideClickList = new List<int>();

    //Tutorial
    private bool                          IsTutorial_Purchase_Posion;
    private bool                          IsTutorial_Purchase_Gacha;
    private bool                          IsTutorial_Change_Skill;
    private bool                          IsTutorial_Weapon_Equip;
    private bool                          IsTutorial_Posion_Equip;
    private bool                          IsTutorial_Stat;
    private bool                          IsTutorial_BuffEquip;
    private bool                          IsTutorial_Quest_Equip;
    private bool                          IsTutorial_Marble;
    private bool                          IsTutorial_QuestCharge;
    /// <summary>
    /// Raised by Check_Proceed_TutorialQuest when the quest with tutorial value 205 is seen in
    /// progress but not complete. Read by Exception_TutorialProceed and cleared only by Reset.
    /// </summary>
    private bool                          IsTutorial_AlreadyComplete_Change_Skill;
    /// <summary>
    /// Same as the flag above, for the quest with tutorial value 215.
    /// </summary>
    private bool                          IsTutorial_AlreadyComplete_Weapon_Equip;
    /// <summary>
    /// Quest set by ExceptionQuest_Tutorial for ProgressQuest_TutorialComplete to push forward; 0
    /// means not set.
    /// </summary>
    private int                           tutorial_questID = 0;

    //Cheat Working
    private bool                          isCheatWorking = false;
    /// <summary>
    /// True while a quest-complete request waits for its quest-info reply. Request_QuestComplete
    /// sets it, and PacketResult_QuestInfo clears it on both its null path and its normal path.
    /// </summary>
    private bool                          waitResponse_Server;
    /// <summary>
    /// Armed by Request_QuestInfo(true). The next ReveivedQuest_Set consumes it by running the warp
    /// and autopilot follow-ups, then clears it.
    /// </summary>
    private bool                          PortalEnterAfter_AutoStart = false;
    /// <summary>
    /// In this class it is only stored and read through SetWarpEnterAfter_AutoStart and
    /// GetWarpEnterAfter_AutoStart.
    /// </summary>
    private bool                          WarpEnterAfter_AutoStart = false;
    /// <summary>
    /// Armed with a quest ID by SetQuestWarpAfter_AutoStart after a direct-move request.
    /// FuncQuestWarpAfter_AutoStart acts on it once and then clears it.
    /// </summary>
    private bool                          QuestWarpAfter_AutoStart = false;

    //예외처리 사냥우선일때 가라는 NPC가 퀘스트 시작가능 NPC가 아니거나 , 
    private bool                          bUserForceReturnHunt;
    /// <summary>
    /// Set by Reset so that the next IsNeedRefresh that reaches its count check forces a full
    /// refresh. That check clears it again.
    /// </summary>
    private bool                          bReseted;

    //Quest Param
    public  bool                          isAutoQuestScroll = false;

    //Hint
    private GameObject                    GuideObject;
    /// <summary>
    /// True while the single tutorial guide object is shown. Exception_ShowGuideUI creates no
    /// second guide until this is cleared.
    /// </summary>
    private bool                          IsShowGuideObject;
    /// <summary>
    /// Quest the current guide object belongs to, 0 when none. Only a hide call for this ID
    /// destroys the guide.
    /// </summary>
    private int                           CurrentGuideQuestId;
    /// <summary>
    /// Within this class only Awake and Reset assign it, and both set it to NONE.
    /// </summary>
    public QuestRepeatType                autoProcessQuestType;    

    //=====================================================================
    //Instance
    //=====================================================================
    static public QuestGuideManager instance
    {
        // Lazy lookup. The cached reference is used when set; otherwise a component found in the
        // loaded scenes is used. Only when none exists is a new GameObject named QuestGuideManager
        // created to hold one.
        get
        {
            if (instance_ == null)
            {
                instance_ = FindObjectOfType(typeof(QuestGuideManager)) as QuestGuideManager;

                if (instance_ == null)
                {
                    GameObject go = new GameObject();
                    go.name = "QuestGuideManager";
                    instance_ = go.gameObject.AddComponent<QuestGuideManager>() as QuestGuideManager;
                }
            }
            return instance_;
        }
    }

    //=====================================================================
    //Cycle Event
    //=====================================================================
    private void Awake()
    {
        // Any other component that is not the one the getter returns destroys its own GameObject.
        // The returned manager stays the only live one.
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // Kept across scene loads, so the built tables and the server quest state survive scene
        // changes.
        DontDestroyOnLoad(gameObject);

        localPlayer_Level = 0;
        TalkNpcID = 0;
        bRefresh  = false;

        listQuestInfo.Clear();
        CurrentQuestInfo.Clear();
        listQuestOrder.Clear();
        listQuestComplete.Clear();
        listScroll.Clear();
        mapCategory.Clear();

        // Created here as well because Init_MMO returns before recreating it when the MMO table is
        // not loaded. Later readers of its lists expect a container to exist.
        ReceivedQuestInfo = new RES_QuestInfoDataContainer();
        // Starts at level 1. The real level arrives later through Refresh_LocalPlayerLevel,
        // ResetQuestInfo or a reward level-up.
        Init_MMO(1);

        //Cheat Initialize
        isCheatWorking = false;
        waitResponse_Server = false;
        PortalEnterAfter_AutoStart = false;
        bUserForceReturnHunt = false;
        WarpEnterAfter_AutoStart = false;
        // Clears both the warp auto-start flag and its quest ID, which goes back to -1.
        ResetQuestWarpAfter_AutoStart();

        _resultQInfo     = new List<QuestInfo>();
        _resultItem      = null;
        _convertEquipItem = new List<BaseEquipItem>();

        autoProcessQuestType = QuestRepeatType.NONE;
    }

    // Use this for initialization
    void Start()
    {
        // Registers the tutorial exception handlers with EventManager.
        CreateEventState();
    }

    /// <summary>
    /// Registers one event state keyed by this type's hash, with a predicate that always returns
    /// true. It then registers two event objects under OPEN_EXCEPTION_TUTORIAL, whose Open and
    /// Close event values route to OpenException_Tutorial and CloseException_Tutorial.
    /// </summary>
    private void CreateEventState()
    {
        EventManager.instance.CreateEventState(typeof(QuestGuideManager).GetHashCode(), (int)QuestGuideManagerState.Default, 0, delegate()
        {
            return true;
        });
        EventManager.EventObject eventObj;

        eventObj = EventManager.instance.CreateEventObject((int)EventManager.ID.OPEN_EXCEPTION_TUTORIAL, (int)QuestGuideManagerEvent.Open_ExceptionTutorial, gameObject);
        eventObj.SetEventFunc(typeof(QuestGuideManager).GetHashCode(),
                              (int)QuestGuideManagerState.Default, OpenException_Tutorial, true);
        eventObj = EventManager.instance.CreateEventObject((int)EventManager.ID.OPEN_EXCEPTION_TUTORIAL, (int)QuestGuideManagerEvent.Close_ExceptionTutorial, gameObject);
        eventObj.SetEventFunc(typeof(QuestGuideManager).GetHashCode(),
                              (int)QuestGuideManagerState.Default, CloseException_Tutorial, true);
    }

    /// <summary>
    /// A plain method, not a Unity message, so it runs only when called. It clears every cache,
    /// destroys this GameObject and releases the event object and event state registered in
    /// CreateEventState.
    /// </summary>
    void Destroy()
    {
        listQuestInfo.Clear();
        CurrentQuestInfo.Clear();
        listQuestOrder.Clear();
        listQuestComplete.Clear();
        listScroll.Clear();
        mapCategory.Clear();
        _resultQInfo.Clear();

        // Fully qualified so that it reaches UnityEngine.Object.Destroy rather than this
        // parameterless method.
        UnityEngine.Object.Destroy(gameObject);
        EventManager.instance.ReleaseEventObject((int)EventManager.ID.OPEN_EXCEPTION_TUTORIAL);
        EventManager.instance.ReleaseEventState(typeof(QuestGuideManager).GetHashCode());
    }

    //=====================================================================
    //Reset
    //=====================================================================
    public void Reset()
    {
        #region [Quest Data Reset]
        // Resets the runtime data of every chain node but keeps the nodes. The table-derived
        // structures (chains, scroll list, episodes, categories) are therefore not rebuilt
        // afterwards.
        if (listQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator e = listQuestInfo.GetEnumerator();

            while (e.MoveNext())
            {
                List<QuestNodeInfo> tmpList = e.Current.Value;
                if (tmpList != null)
                {
                    int tmpCount = tmpList.Count;
                    for (int j = 0; j < tmpCount; j++)
                    {
                        tmpList[j]._qinfo.ResetData();
                    }
                }
            }
        }
        #endregion

        #region [Scroll Quest Data Reset]
        // Scroll nodes live outside listQuestInfo, so they need their own reset pass.
        if (listScroll.Count > 0)
        {
            for (int i = 0; i < listScroll.Count; ++i)
            {
                QuestNodeInfo node = listScroll[i];
                if (node != null)
                {
                    node._qinfo.ResetData();
                }
            }
        }
        #endregion

        CurrentQuestInfo.Clear();
        // ReceivedQuestInfo must be recreated before code that reads its lists runs again;
        // Init_MMO and ReveivedQuest_Set both do so.
        ReceivedQuestInfo = null;

        IsTutorial_Purchase_Posion = false;
        IsTutorial_Purchase_Gacha = false;
        IsTutorial_Change_Skill = false;
        IsTutorial_Weapon_Equip = false;
        IsTutorial_Posion_Equip = false;
        IsTutorial_Stat = false;
        IsTutorial_BuffEquip = false;
        IsTutorial_Quest_Equip = false;
        IsTutorial_Marble = false;
        IsTutorial_QuestCharge = false;   
        IsTutorial_AlreadyComplete_Change_Skill = false;
        IsTutorial_AlreadyComplete_Weapon_Equip = false;
        tutorial_questID = 0;
 
        waitResponse_Server = false;
        PortalEnterAfter_AutoStart = false;

        // Makes the next IsNeedRefresh report a full refresh even if the quest counts match.
        bReseted = true;

        // Resolves to Unity's static Object.Destroy, because this class's own Destroy takes no
        // arguments.
        Destroy(GuideObject);
        IsShowGuideObject = false;
        CurrentGuideQuestId = 0;
        ShowGuideClickList.Clear();

        autoProcessQuestType = QuestRepeatType.NONE;

        // Completed-tutorial marks are set again by MakeCompleteList on the next full refresh.
        TutorialManager.instance.ResetTutorialComplete();

        // The battle-first return target is kept while a quest is still selected. It is dropped
        // only when no quest is selected (-1).
        if (NetworkData.UserInfo.instance != null)
        {
            //예외처리 사냥 우선일때 되돌아가기
            if (NetworkData.UserInfo.instance.GetCurrentQuestID() == -1)
            {
                UserForceGoto_QuestID = -1;
                LogMgr.LogWarning(LogEnum.Default, "[Reset] 사냥 우선일때 되돌아가기 UserForceGoto_QuestID = -1 ");
            }
        }
    }

    //=====================================================================
    //ResetQuestInfo
    //=====================================================================
    public void ResetQuestInfo()
    {
        // Full client-side reset. It stops navigation for the loaded scene type, deselects the
        // quest, wipes runtime data and re-initialises with the player's real level. Init_MMO then
        // skips the table build because listQuestInfo still holds the chains. Only the server
        // container and the level are renewed; the scroll and episode lists were already built and
        // are left as they are.
        if (NetworkData.UserInfo.instance == null) return;

        // Only the controllers of private lobby, lobby, base and field are stopped. Other scene
        // types fall through with nothing to stop.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    PC_LobbyController pc = Lobby.instance.GetPCController();
                    if (pc != null)
                    {
                        pc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE);
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController world_pc = WorldMapLobby.instance.GetLocalPlayerController();
                if (world_pc != null)
                {
                    world_pc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE);
                }
                break;
            case E_SceneType.FIELD:
                WorldMap_PC_Controller field_pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (field_pc != null)
                {
                    field_pc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE,false);
                }
                break;
            default:
                break;
        }

        // Reset reads GetCurrentQuestID to decide whether to drop UserForceGoto_QuestID.
        // Deselecting first makes Reset always clear it on this path.
        NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
        Reset();
        Init_MMO(NetworkData.UserInfo.instance.GetLevel());
    }

    //==============================================================================
    // 슬롯에서 선택된 퀘스트
    // HUD에서 사용함.
    //==============================================================================
    public void Select_QuestSlot(int _selectedQuestID)
    {
        // Nothing can be selected while no slots exist.
        if (CurrentQuestInfo.Count == 0)
        {
            return;
        }

        bool bUpdate = false;

        //데이타 갱신
        if (CurrentQuestInfo.Count > 0)
        {
            // Walks every node of every slot. The node with the chosen ID is marked Clicked and
            // becomes the current quest, and every other node loses its Clicked mark. Only a node
            // that was not already Clicked sets bUpdate, so selecting the same quest again does
            // not register the HUD again.
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                int indexKey = value.Current.Key;
                List<QuestNodeInfo> tmpList = value.Current.Value;
                if (tmpList != null)
                {
                    for (int j = 0, count = tmpList.Count; j < count; ++j)
                    {
                        if (tmpList[j]._qinfo.QuestID == _selectedQuestID)
                        {
                            if (tmpList[j]._qinfo.Clicked == false)
                            {
                                tmpList[j]._qinfo.Clicked = true;
                                // The selection is stored on the user info, which is where the
                                // rest of this class reads the current quest from.
                                NetworkData.UserInfo.instance.SetCurrentQuestID(tmpList[j]._qinfo.QuestID);
                                LogMgr.LogWarning(LogEnum.Default, "선택된 슬롯 인덱스 - {0} / Quest ID - {1}", indexKey, tmpList[j]._qinfo.QuestID);
                                bUpdate = true;
                            }
                        }
                        else
                        {
                            if (tmpList[j]._qinfo.Clicked == true)
                            {
                                tmpList[j]._qinfo.Clicked = false;
                            }
                        }
                    }
                }
            }
        }

        if (bUpdate == true)
        {
            Register_Quest();
        }
    }

    //=====================================================================
    //초기화 (MMO Ver.)
    //=====================================================================
    public void Init_MMO(int _playerLevel)
    {
        // Nothing can be built before the MMO quest table is loaded. In that case the container,
        // the level and the scroll and episode lists are left as they are.
        if (TableManager.instance.tableDataQuestMMO == null)
        {
            return;
        }

        // Table Data
        if (listQuestInfo.Count == 0)
        {
            // The build runs only once. After the first run listQuestInfo is non-empty, and later
            // calls go straight to the per-session part below.
            LogMgr.LogWarning(LogEnum.Default, "[QuestGuideManger] 퀘스트 Manager 생성....");

            // Make_QuestOrder fills listQuestOrder with each chain's IDs in play order, and the
            // loop turns each ID into a node under its chain's head key. Example: chain 100 -> 101
            // -> 102 yields listQuestInfo[100] holding nodes 100, 101 and 102 in that order.
            Make_QuestOrder();

            if (listQuestOrder.Count > 0)
            {
                Dictionary<int, List<int>>.Enumerator value = listQuestOrder.GetEnumerator();

                while (value.MoveNext())
                {
                    int indexKey = value.Current.Key;
                    List<int> tmpList = value.Current.Value;
                    if (tmpList != null)
                    {
                        for (int j = 0, count = tmpList.Count; j < count; j++)
                        {
                            int _questID = tmpList[j];
                            TableDataQuestMMO tableQuestMMO = TableManager.instance.tableDataQuestMMO.GetData(_questID);

                            if (tableQuestMMO != null)
                            {
                                //listQuestInfo
                                QuestNodeInfo node = new QuestNodeInfo(tableQuestMMO.questID, tableQuestMMO.episode_refID, tableQuestMMO);
                                // Chain nodes are MMO quests. PreQuestID and NextQuestID are
                                // copied from the table row, so later walks do not need to consult
                                // the table.
                                node._qinfo.eQuestType = QuestType.MMO;
                                node.PreQuestID = tableQuestMMO.questid_prequest;
                                node.NextQuestID = NextQuestID(tableQuestMMO.questID);
                                // Keyed by indexKey, the chain head, not by this quest's own ID.
                                Quest_Insert(indexKey, node);

                                //카테고리 추가
                                Category_Insert(tableQuestMMO.category_GroupID, tableQuestMMO.category_Group_SubID, tableQuestMMO.questID);
                            }
                        }
                    }
                }
            }
        }

        // Recreated on every call, so a fresh session starts with empty server lists.
        ReceivedQuestInfo = new RES_QuestInfoDataContainer();

        // Levels of 0 or less are stored as 1, so the quest_level filters always compare against
        // at least 1.
        if (_playerLevel <= 0) { localPlayer_Level = 1; }
        else { localPlayer_Level = _playerLevel; }

        // Episodes are linked through the quests in listQuestInfo, so they must be built after the
        // chains above.
        Init_Scroll();
        Init_Episode();
    }

    //=====================================================================
    //스크롤 퀘스트 테이블 Quest List 생성 
    //=====================================================================
    public void Init_Scroll()
    {
        // Built once from every row of the scroll table; rows that read back as null are skipped.
        if (TableManager.instance.tableDataQuestScroll == null)
        {
            return;
        }

        if (listScroll.Count == 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[QuestGuideManger] 스크롤 퀘스트 생성....");
            int count = TableManager.instance.tableDataQuestScroll.GetCount();
            for (int i = 0; i < count; ++i)
            {
                TableDataQuestScroll scrollData = TableManager.instance.tableDataQuestScroll.GetDataByIndex(i);
                if (scrollData != null)
                {
                    // Scroll nodes carry episode 0 and are kept only in listScroll, so chain
                    // searches such as FindQuest_ID never return them.
                    QuestNodeInfo node = new QuestNodeInfo(scrollData.questID, 0, scrollData);
                    node._qinfo.eQuestType = QuestType.SCROLL;
                    listScroll.Add(node);
                }
            }
        }
    }

    //=====================================================================
    //에피소드 초기화
    //=====================================================================
    public void Init_Episode()
    {
        // Needs the chains, because each episode row is linked to the quest whose EpisodeActionID
        // equals the row's reference_id.
        if (TableManager.instance.tableDataQuestEpisode == null || listQuestInfo.Count <= 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Episode List 생성실패...");
            return;
        }

        // Built once; Reset does not clear listEpisode.
        if (listEpisode.Count == 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Episode] Episode List 생성....");

            int episodeCount = TableManager.instance.tableDataQuestEpisode.GetCount();
            for (int i = 0; i < episodeCount; ++i)
            {
                TableDataQuestEpisode episodeTable = TableManager.instance.tableDataQuestEpisode.GetDataByIndex(i);
                if (episodeTable != null)
                {
                    EpisodeInfo episodeInfo = new EpisodeInfo();
                    episodeInfo._tableEpisode = episodeTable;
                    // When no chain quest carries this episode, QuestRefID and eQuestHudType are
                    // left unset.
                    QuestInfo linkQInfo = FindQuest_EpisodeID(episodeTable.reference_id);
                    if (linkQInfo != null)
                    {
                        episodeInfo.QuestRefID = linkQInfo.QuestID;
                        episodeInfo.eQuestHudType = (eQuestHudType)linkQInfo.QuestMMO.hudType;
                    }

                    // The first failure stops the whole build, so rows after a mis-ordered step
                    // are never added. Because listEpisode is then non-empty, later calls do not
                    // retry.
                    if( Add_Episode(episodeTable.episode_groupid, episodeInfo) == false)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "[Error] Episode List Add 실패...Ref_ID = {0}", episodeTable.reference_id);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rejects group IDs of 0 or less and null entries. A group's first row is added whatever its
    /// current_step. Every later row must have a current_step equal to the number of rows already
    /// stored. Example: rows with steps 0, 1, 2 in table order are accepted; steps 0 then 2 fail at
    /// the second row.
    /// </summary>
    private bool Add_Episode(int _epID, EpisodeInfo _epInfo)
    {
        if (_epInfo == null || _epID <= 0)
        {
            return false;
        }

        if (!listEpisode.ContainsKey(_epID))
        {
            List<EpisodeInfo> tmpList = new List<EpisodeInfo>();
            tmpList.Add(_epInfo);
            listEpisode.Add(_epID, tmpList);
        }
        else
        {
            List<EpisodeInfo> existList = null;

            if(listEpisode.TryGetValue(_epID,out existList))
            {
                if (existList.Count == _epInfo._tableEpisode.current_step)
                { 
                    existList.Add(_epInfo);
                }
                else
                {
                    return false ;
                }
            }
        }

        return true;
    }
            
    //=====================================================================
    // listQuestComplete 리스트 만들기
    // 서버에 받은 스킬 성공시 리스트를 만든다.
    // 퀘스트 완료시 데이타를 리스트에서 삭제시킴.
    //=====================================================================
    private bool MakeCompleteList(RES_QuestInfoDataContainer _data, bool _bNeedAllRefresh = true)
    {
        // With a partial refresh the previous list is kept and nothing is recomputed.
        if (_bNeedAllRefresh == false)
        {
            return false;
        }

        // For each in-progress quest, the chain members before it count as finished. For each done
        // quest, the chain members up to and including it count as finished. Example: for chain
        // 100, 101, 102, quest 102 in progress adds 100 and 101; quest 101 done also adds 100 and
        // 101.
        listQuestComplete.Clear();

        int count = _data.questList.Count;
        for (int i = 0; i < count; i++)
        {
            int completeQuestID = _data.questList[i].tableId;
            // FindQuest_NodeList returns the whole chain that holds the ID, so only MMO quests can
            // add entries.
            List<QuestNodeInfo> completeQuestNodeList = FindQuest_NodeList(completeQuestID);
            if (completeQuestNodeList != null)
            {
                Add_QuestCompleteList(completeQuestNodeList, completeQuestID);
            }
        }

        count = _data.questDoneList.Count;
        for (int i = 0; i < count; i++)
        {
            int completeQuestID = _data.questDoneList[i].tableId;
            List<QuestNodeInfo> completeQuestNodeList = FindQuest_NodeList(completeQuestID);
            if (completeQuestNodeList != null)
            {
                Add_QuestCompleteList_Preview(completeQuestNodeList, completeQuestID);
            }
        }

        return true;
    }

    /// <summary>
    /// Adds the chain's IDs in order until it reaches the in-progress quest itself, which is not
    /// added. Each newly added ID also marks its tutorial value complete in TutorialManager.
    /// </summary>
    private void Add_QuestCompleteList(List<QuestNodeInfo> _list, int _questID_Process)
    {
        for (int i = 0; i < _list.Count; ++i)
        {
            QuestNodeInfo node = _list[i];
            if (node != null)
            {
                if (node._qinfo.QuestID == _questID_Process)
                {
                    // 리스트에 등록시 현재 퀘스트 이전까지만 Complete로 인식.
                    return;
                }

                // Contains keeps the list free of duplicates when several server entries share a
                // chain.
                if (listQuestComplete.Contains(node._qinfo.QuestID) == false)
                {
                    listQuestComplete.Add(node._qinfo.QuestID);

                    //튜토리얼 체크
                    TutorialManager.instance.SetTutorialComplete(node._qinfo.QuestMMO.tutorial);
                }
            }
        }
    }

    /// <summary>
    /// Same walk as Add_QuestCompleteList, except that the done quest itself is included and no
    /// tutorial marks are set.
    /// </summary>
    private void Add_QuestCompleteList_Preview(List<QuestNodeInfo> _list, int questID_Complete)
    {
        for (int i = 0; i < _list.Count; ++i)
        {
            QuestNodeInfo node = _list[i];
            if (node != null)
            {
                if (node._qinfo.QuestID == questID_Complete)
                {
                    //완료했으나, 아직 보상받지 않음.
                    if (listQuestComplete.Contains(node._qinfo.QuestID) == false)
                    {
                        listQuestComplete.Add(node._qinfo.QuestID);
                    }

                    return;
                }

                if (listQuestComplete.Contains(node._qinfo.QuestID) == false)
                {
                    listQuestComplete.Add(node._qinfo.QuestID);
                }
            }
        }
    }

    private void SetTutorialComplete(QuestInfo _qInfo)
    {       

    }

    //=====================================================================
    //ReveivedQuest_CurrentQuest
    //진행되는 퀘스트 정렬 및 만들기
    //=====================================================================
    public int QuestSortOrder(QuestRepeatType _type)
    {
        // Maps a repeat type to its slot rank, and UpdateSortQuest puts lower ranks first. The
        // ranks are: main missions 1, events 2, class change 3, sub missions 4, castle 6, single
        // scroll 7, party scroll 8. Any other type gets 0 and so sorts ahead of main missions.
        int idx = 0;
        switch(_type)
        {
            case QuestRepeatType.EVENT:
                idx = 2;
                break;
            case QuestRepeatType.MISSION_MAIN:
                idx = 1;
                break;
            case QuestRepeatType.MISSION_SUB:
                idx = 4;
                break;
            case QuestRepeatType.SCROLL_SINGLE:
                idx = 7;
                break;
            case QuestRepeatType.SCROLL_PARTY:
                idx = 8;
                break;
            case QuestRepeatType.CASTLE:
                idx = 6;
                break;
            case QuestRepeatType.CLASS_CHANGE:
                idx = 3;
                break;
        }

        return idx;
    }

    public void UpdateSortQuest(bool _bNeedAllRefresh = true)
    {
        // Needs the chains; a missing slot dictionary also ends the call.
        if (listQuestInfo.Count <= 0 || CurrentQuestInfo == null)
        {
            return;
        }

        //Quest_mmo.cs에 정의된 Order
        List<QuestSort>     Listidx = new List<QuestSort>();
        // order is reused for each slot's rank, and Listidx pairs each slot key with that rank.
        int  order = 0;

        //퀘스트 다시 Order 등록하기
        if (CurrentQuestInfo.Count > 0)
        {
            // Existing slots keep their keys. Each is ranked by the repeat type of its first node,
            // read from the scroll or the MMO table row depending on the node type.
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                if (value.Current.Value.Count > 0)
                {
                    if (value.Current.Value[0]._qinfo.eQuestType == QuestType.SCROLL)
                    {
                        order = QuestSortOrder((QuestRepeatType)value.Current.Value[0]._qinfo.QuestScroll.repeatType);
                    }
                    else
                    {
                        order = QuestSortOrder((QuestRepeatType)value.Current.Value[0]._qinfo.QuestMMO.repeatType);
                    }
                         
                    Listidx.Add(new QuestSort(value.Current.Key, order));
                }
            }
        }

        //CurrentQuestInfo에 등록하기 - 현재 등록된 퀘스트에서 Received에 진행되는 퀘스트 넣기
        int KeyIndex = CurrentQuestInfo.Count;
        // New keys start above every existing key and never below the count, so adding a slot
        // cannot collide with an existing key. Example: keys 0 and 3 give KeyIndex 4.
        foreach (int existKey in CurrentQuestInfo.Keys)
        {
            if (existKey >= KeyIndex) { KeyIndex = existKey + 1; }
        }
        // Adds the chain of every in-progress server quest that is not in a slot yet. This reads
        // ReceivedQuestInfo, so it must be set when this runs.
        if (ReceivedQuestInfo.questList.Count > 0)
        {
            int count1 = ReceivedQuestInfo.questList.Count;
            for (int i = 0; i < count1; i++)
            {
                RES_QuestProgressEntity receivedQuest = ReceivedQuestInfo.questList[i];
                List<QuestNodeInfo>     nodeList = FindQuest_NodeList(receivedQuest.tableId);
                    
                if (nodeList != null && IsContainQuest(receivedQuest.tableId) == false)
                {
                    order = QuestSortOrder((QuestRepeatType)nodeList[0]._qinfo.QuestMMO.repeatType);
                    Listidx.Add(new QuestSort(KeyIndex, order));
                    CurrentQuestInfo.Add(KeyIndex++, nodeList);
                }
            }

            // Each scroll quest in progress gets a slot of its own holding just that node.
            if (listScroll.Count > 0)
            {
                for (int i = 0, count = ReceivedQuestInfo.questList.Count; i < count; i++)
                {
                    RES_QuestProgressEntity receivedQuest = ReceivedQuestInfo.questList[i];
                    QuestNodeInfo node = FindScroll_ID(receivedQuest.tableId);
                    if (node != null && IsContainQuest(receivedQuest.tableId) == false)
                    {
                        List<QuestNodeInfo> tmpList = new List<QuestNodeInfo>();
                        tmpList.Add(node);
                        order = QuestSortOrder((QuestRepeatType)tmpList[0]._qinfo.QuestScroll.repeatType);
                        Listidx.Add(new QuestSort(KeyIndex, order));
                        CurrentQuestInfo.Add(KeyIndex++, tmpList);
                    }
                }
            }
        }

        //CurrentQuestInfo에 등록하기 - 현재 등록된 퀘스트에서 첫번째 퀘스트 넣기
        if (_bNeedAllRefresh == true)
        {
            // On a full refresh at most one more chain is added. It is the first chain, in
            // listQuestInfo order, whose first unrewarded quest is within the player's level and
            // not already in a slot.
            _resultItem = null;
            if (listQuestInfo.Count > 0)
            {
                Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();
                while (value.MoveNext())
                {
                    List<QuestNodeInfo> item = value.Current.Value;
                    if (item != null)
                    {
                        // Find returns the chain's first node that is not rewarded and whose
                        // quest_level is at most the player's level. Later nodes of the same chain
                        // are not considered.
                        _resultItem = item.Find(delegate(QuestNodeInfo item_) 
                                                { 
                                                    return (item_._qinfo.Reward == false && item_._qinfo.QuestMMO != null && item_._qinfo.QuestMMO.quest_level <= localPlayer_Level);
                                                });
                    }

                    if (_resultItem != null)
                    {
                        // RENEWAL quests are not offered in the private lobby; continue moves on
                        // to the next chain.
                        if (UI_WorldMap.instance.GetLoaded_SceneType() == E_SceneType.PRIVATELOBBY)
                        {
                            if (_resultItem._qinfo.QuestMMO.repeatType == (int)QuestRepeatType.RENEWAL)
                            {
                                continue;
                            }
                        }                     

                        // A quest with no prerequisite is a chain head, so its chain is fetched by
                        // direct key. Otherwise the chain is found by scanning for the quest's ID.
                        // Both branches add the chain and then stop the walk.
                        if (_resultItem._qinfo.QuestMMO.questid_prequest == 0)
                        {
                            //최초 퀘스트 찾기
                            List<QuestNodeInfo> itemList = FindQuest_NodeList_First(_resultItem._qinfo.QuestMMO.questID);
                            if (itemList != null && IsContainQuest(_resultItem._qinfo.QuestMMO.questID) == false)
                            {
                                order = QuestSortOrder((QuestRepeatType)itemList[0]._qinfo.QuestMMO.repeatType);
                                Listidx.Add(new QuestSort(KeyIndex, order));
                                CurrentQuestInfo.Add(KeyIndex++, itemList);
                                break;
                            }                          
                        }
                        else
                        {
                            //다음 퀘스트 찾기
                            List<QuestNodeInfo> itemList = FindQuest_NodeList(_resultItem._qinfo.QuestMMO.questID);
                            if (itemList != null && IsContainQuest(_resultItem._qinfo.QuestMMO.questID) == false)
                            {
                                order = QuestSortOrder((QuestRepeatType)itemList[0]._qinfo.QuestMMO.repeatType);
                                Listidx.Add(new QuestSort(KeyIndex, order));
                                CurrentQuestInfo.Add(KeyIndex++, itemList);
                                break;
                            }
                            
                        }
                    }
                }
            }
        }

        //Sort
        Dictionary<int, List<QuestNodeInfo>> backUp = new Dictionary<int, List<QuestNodeInfo>>();
        // Lower rank comes first. The backUp dictionary is filled in that order and replaces
        // CurrentQuestInfo, and later walks over the slots enumerate this new dictionary.
        Listidx.Sort(delegate (QuestSort left_, QuestSort right_)
        {
            return left_.order < right_.order ? -1 : 1;
        });

        for (int i = 0; i < Listidx.Count; ++i)
        {
            // Slot keys stay the same; only their position in the new dictionary follows the rank.
            backUp.Add(Listidx[i].index, CurrentQuestInfo[Listidx[i].index]);
        }
       
        CurrentQuestInfo = backUp;

        // Applies the current selection again to the reordered slots. Select_QuestSlot may already
        // call Register_Quest, and the call below registers again regardless.
        if (NetworkData.UserInfo.instance.GetCurrentQuestID() > 0)
        {
            Select_QuestSlot(NetworkData.UserInfo.instance.GetCurrentQuestID());
        }

        Register_Quest();
    }
    // class for sort
    class QuestSort
    {
        public int index;       // CurrentQuestInfo's index
        public int order;       // questRepeatType

        public QuestSort(int _index, int _order)
        {
            index = _index;
            order = _order;
        }
    }
    /// <summary>
    /// Returns the first slot whose nodes include one with the given MMO repeat type, or null. It
    /// reads QuestMMO on every node it tests.
    /// </summary>
    private List<QuestNodeInfo> Find_CurrentQuestNode(QuestRepeatType _eRepeatType)
    {
        _resultItem = null;
        if (CurrentQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                { return item_._qinfo.QuestMMO.repeatType == (int)_eRepeatType; });

                    if (_resultItem != null)
                    {
                        return item;
                    }
                }
            }
        }

        return null;
    }

    //=====================================================================
    //ReveivedQuest_IsContainQuest - 현재 진행되는 퀘스트에 포함되었는지
    //Current QuestList에서 찾기
    //=====================================================================
    public bool IsContainQuest(int _questID)
    {
        // True when any slot holds a node with this ID. UpdateSortQuest calls it before each new
        // slot is added, which keeps a chain from entering two slots.
        _resultItem = null;

        if (CurrentQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                { return item_._qinfo.QuestID == _questID; });

                    if (_resultItem != null)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //=====================================================================
    //ReveivedQuest_IsContainQuest - 현재 진행되는 퀘스트에 포함되었는지
    //Received Data로 Quest찾기
    //=====================================================================
    public bool IsContainReceivedQuest(int _questID)
    {
        // Searches only the in-progress list, not the done list. It reads ReceivedQuestInfo
        // directly, so the container must exist.
        if (ReceivedQuestInfo.questList.Count == 0)
        {
            return false;
        }

        RES_QuestProgressEntity item = null;
        item = ReceivedQuestInfo.questList.Find(delegate (RES_QuestProgressEntity item_) { return item_.tableId == _questID; });

        if (item != null)
        {
            return true;
        }

        return false;
    }

    //=====================================================================
    //MakeQuestList - 첫번째 Index .questid_prequest == 0 시작.
    //=====================================================================
    public void Make_QuestOrder()
    {
        // Rebuilds the chain order from the MMO table in three passes. Pass one makes a list for
        // every row with no prerequisite. Pass two extends each list along next_quest_id until
        // NextQuestID returns 0. Pass three checks that the chains cover as many IDs as the table
        // has rows.
        int count = TableManager.instance.tableDataQuestMMO.GetCount();

        //시작인덱스 찾기
        for (int i = 0; i < count; ++i)
        {
            TableDataQuestMMO data = TableManager.instance.tableDataQuestMMO.GetDataByIndex(i);
            if (data.questid_prequest == 0)
            {
                List<int> tmpList = new List<int>();
                tmpList.Add(data.questID);

                // A duplicate head ID keeps its first list.
                if (listQuestOrder.ContainsKey(data.questID) == false)
                {
                        listQuestOrder.Add(data.questID, tmpList);
                }
            }
        }

        //퀘스트 순서배치.
        if (listQuestOrder.Count > 0)
        {
            Dictionary<int, List<int>>.Enumerator value = listQuestOrder.GetEnumerator();

            while (value.MoveNext())
            {
                List<int> tmpList = value.Current.Value;
                // Appends the next ID of the current tail until there is none. Example: head 100
                // with next 101, 101 with next 102, and 102 with next 0 gives the list 100, 101,
                // 102.
                while (true)
                {
                    int NextQuest = NextQuestID(tmpList[tmpList.Count - 1]);
                    if (NextQuest > 0)
                    {
                        tmpList.Add(NextQuest);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        //검즘
        int valueCount = 0;
        if (listQuestOrder.Count > 0)
        {
            Dictionary<int, List<int>>.Enumerator value = listQuestOrder.GetEnumerator();

            while (value.MoveNext())
            {
                List<int> tmpList = value.Current.Value;
                valueCount += tmpList.Count;
            }
        }

        // Example: 5 table rows but chains of 3 and 1 IDs (one row reachable from no head) count
        // 4, so the warning is logged. The build still goes on with the chains it found.
        if (count != valueCount)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Quest Table의 Order 확인이 필요합니다.");
        }
    }

    //=====================================================================
    //ReveivedQuest_QuestInfo_Insert - listQuestInfo에 Insert
    //서로 중복된 퀘스트는 한 개의 리스트 목록으로 묶는다.
    //Information 현황 --> Select NPCs -> Quest -> Mission , Select NPCs -> Quest /
    //=====================================================================
    private void Quest_Insert(int _questID, QuestNodeInfo _questNode)
    {
        // Adds the node to the chain stored under the head key, and creates that chain on first
        // use. The existing list is located through FindQuest_NodeList, which returns the first
        // chain holding a node with this ID.
        if (listQuestInfo.ContainsKey(_questID))
        {
            List<QuestNodeInfo> list = FindQuest_NodeList(_questID);
            if (list != null)
            {
                list.Add(_questNode);
            }
        }
        else
        {
            List<QuestNodeInfo> tmpList = new List<QuestNodeInfo>();
            tmpList.Add(_questNode);
            listQuestInfo.Add(_questID, tmpList);
        }
    }
    //=====================================================================
    //PQuestManager_Add - mapCategory에 Insert
    //=====================================================================
    private void Category_Insert(int _groupID, int _subID, int _questID)
    {
        // Two-level index: group ID, then sub ID, then quest IDs in insertion order. The sorted
        // containers keep group and sub IDs ascending. A missing group or sub ID is created with
        // this quest as its first entry.
        SortedList<int, List<int>> tmpList = null;
        List<int> tmpListQuestID = null;

        if (mapCategory.ContainsKey(_groupID))
        {
            if (mapCategory.TryGetValue(_groupID, out tmpList))
            {
                if (tmpList.ContainsKey(_subID))
                {
                    if (tmpList.TryGetValue(_subID, out tmpListQuestID))
                    {
                        tmpListQuestID.Add(_questID);
                    }
                }
                else
                {
                    tmpListQuestID = new List<int>();
                    tmpListQuestID.Add(_questID);
                    tmpList.Add(_subID, tmpListQuestID);
                }
            }
            else
            {
                tmpList = new SortedList<int, List<int>>();
                tmpListQuestID = new List<int>();
                tmpListQuestID.Add(_questID);
                tmpList.Add(_subID, tmpListQuestID);
                mapCategory.Add(_groupID, tmpList);
            }
        }
        else
        {
            tmpList = new SortedList<int, List<int>>();
            tmpListQuestID = new List<int>();
            tmpListQuestID.Add(_questID);
            tmpList.Add(_subID, tmpListQuestID);
            mapCategory.Add(_groupID, tmpList);
        }
    }

    //=====================================================================
    //Find_QuestGategory - 퀘스트 목록 리턴
    //=====================================================================
    public List<int> Find_QuestGategory(int _groupID, int _subID)
    {
        // Returns the stored list itself, not a copy, so changing the returned list changes the
        // category index. Returns null when the group or sub ID is absent.
        SortedList<int, List<int>> tmpList = null;
        List<int> tmpListQuestID = null;

        if (mapCategory.ContainsKey(_groupID))
        {
            if (mapCategory.TryGetValue(_groupID, out tmpList))
            {
                if (tmpList.ContainsKey(_subID))
                {
                    tmpList.TryGetValue(_subID, out tmpListQuestID);
                }
            }
        }

        return tmpListQuestID;
    }

    //=====================================================================
    //QuestTableMMO에서 nextQuestID를 리턴
    //=====================================================================
    public int NextQuestID(int _questID)
    {
        // 0 marks the end of a chain. It is also returned for ID 0, for an unknown ID, and before
        // the table is loaded.
        if (TableManager.instance.tableDataQuestMMO == null || _questID == 0)
        {
            return 0;
        }

        TableDataQuestMMO data = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (data != null)
        {
            return data.next_quest_id;
        }

        return 0;
    }

    //=====================================================================
    //현재 선택된 퀘스트 등록
    //=====================================================================
    public void Register_Quest()
    {
        // Nothing is registered without the HUD manager.
        if (UI_WorldQuest_Manager.instance == null)
        {
            return;
        }

        if (CurrentQuestInfo.Count > 0)
        {
            // For each slot, in slot order, the HUD gets the first node not yet rewarded, provided
            // the player's level meets its MMO or scroll quest_level. A slot whose chain is all
            // rewarded, or whose next quest is above the player's level, adds nothing.
            _resultItem = null;
            _resultQInfo.Clear();

            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate(QuestNodeInfo item_) { return item_._qinfo.Reward == false; });
                    if (_resultItem != null)
                    {
                        if ((_resultItem._qinfo.QuestMMO != null) && (_resultItem._qinfo.QuestMMO.quest_level <= localPlayer_Level))
                        {
                            _resultQInfo.Add(_resultItem._qinfo);
                        }
                        else if ((_resultItem._qinfo.QuestScroll != null) && (_resultItem._qinfo.QuestScroll.quest_level <= localPlayer_Level))
                        {
                            _resultQInfo.Add(_resultItem._qinfo);
                        }
                    }
                }
            }

            // The HUD receives the shared _resultQInfo instance.
            UI_WorldQuest_Manager.instance.SetQuestData_MMO(_resultQInfo);
        }
        else
        {
            // When no slot exists the HUD is cleared.
            UI_WorldQuest_Manager.instance.ResetQuestAll();
        }
    }

    //=====================================================================
    //QuestInfo 정보 리턴
    //각 퀘스트 리스트에서 선행 퀘스트가 완료되지 않은 첫 퀘스트를 찾는다. 없으면 NULL
    //=====================================================================
    public QuestInfo GetQuestInfo(List<QuestNodeInfo> _qlist)
    {
        // Returns the first node whose own QuestID is not in listQuestComplete. Returns null for a
        // null list or when every node is listed. Example: chain 100, 101, 102 with 100 complete
        // returns quest 101.
        if (_qlist == null)
        {
            return null;
        }

        for (int i = 0, count = _qlist.Count; i < count; ++i)
        {
            QuestNodeInfo node = _qlist[i];
            if (IsComplete_PreQuest(node._qinfo.QuestID) == false)
            {
                // 아직 받을 수 있다.
                return node._qinfo;
            }
        }

        return null;
    }

    //=====================================================================
    //IsCleardQuestID() 함수
    //클리어, 보상받아지지 않은 퀘스트
    //=====================================================================
    public bool IsCompleteQuest(int _questID)
    {
        // Same membership test as IsComplete_PreQuest.
        if (listQuestComplete.Contains(_questID))
        {
            return true;
        }

        return false;
    }

    //=====================================================================
    //서버에 받은 주는 데이타 관리
    //=====================================================================
    private void ConvertDataEX(RES_QuestInfoDataContainer _from)
    {
        // Appends every list of _from into ReceivedQuestInfo, so the target must be fresh.
        // Progress entries are rebuilt with their last flag false; done entries are added as they
        // are.
        if (_from == null)
        {
            return;
        }

        //Quest 진행 정보 = 일반 퀘스트 / 반복 퀘스트
        for (int i = 0; i < _from.questList.Count; i++)
        {
            ReceivedQuestInfo.questList.Add(new RES_QuestProgressEntity
                                            (_from.questList[i].tableId,
                                            _from.questList[i].questValue,
                                            _from.questList[i].questGrade,
                                            _from.questList[i].resetCount,
                                            false));
        }

        //Quest Complete 일반 퀘스트 / scrollQuestDoneList
        for (int i = 0; i < _from.questDoneList.Count; i++)
        {
            ReceivedQuestInfo.questDoneList.Add(_from.questDoneList[i]);
        }

        //Quest Achive 진행 정보 = 업적 퀘스트
        for (int i = 0; i < _from.achiveQuestList.Count; i++)
        {
            ReceivedQuestInfo.achiveQuestList.Add(new RES_QuestProgressEntity(_from.achiveQuestList[i].tableId,
                                                  _from.achiveQuestList[i].questValue, 
                                                  false));
        }

        //Quest Archive 정보 = 업적 퀘스트
        for (int i = 0; i < _from.achiveQuestDoneList.Count; i++)
        {
            ReceivedQuestInfo.achiveQuestDoneList.Add(_from.achiveQuestDoneList[i]);
        }

        //Quest Reapeat
        for (int i = 0; i < _from.repeatQuestList.Count; i++)
        {
            ReceivedQuestInfo.repeatQuestList.Add(new RES_QuestProgressEntity(_from.repeatQuestList[i].tableId,
                                                  _from.repeatQuestList[i].questValue,
                                                  false));
        }

        //Quest Repeat Complete
        for (int i = 0; i < _from.repeatQuestDoneList.Count; i++)
        {
            ReceivedQuestInfo.repeatQuestDoneList.Add(_from.repeatQuestDoneList[i]);
        }

        //Quest Scroll Regist
        for (int i = 0; i < _from.scrollQuestList.Count; i++)
        {
            ReceivedQuestInfo.scrollQuestList.Add(new RES_QuestProgressEntity(_from.scrollQuestList[i].tableId,
                                              _from.scrollQuestList[i].questValue,
                                              false));
        }
    }

    //=====================================================================
    //ReveivedQuest_Set()
    // 매개변수 _data = receivedata
    // 변경된 서버의 데이타를 받아 listQuestInfo에 저장한다.
    //=====================================================================
    public void ReveivedQuest_Set(RES_QuestInfoDataContainer _data)
    {
        // Each packet replaces the server container before the conversion appends to it.
        if (ReceivedQuestInfo != null)
        {
            ReceivedQuestInfo = null;
        }

        ReceivedQuestInfo = new RES_QuestInfoDataContainer();

        ConvertDataEX(_data);
        // Runs before the slots are cleared and before Update_ServerData. It looks quests up in
        // the old slots and compares each new value with the CurCount still stored there.
        UpdateQuest_Message(ReceivedQuestInfo);
        CurrentQuestInfo.Clear();
        // The completed list must exist before Update_ServerData, which marks Reward from it.
        MakeCompleteList(ReceivedQuestInfo);
        // Server ranks are set before Update_ServerData, where ReceivedQuest_GradeException can
        // override them for tutorial quests.
        UpdateQuest_Data(ReceivedQuestInfo);
        // Moves the selection only while the cheat flag is set.
        Auto_NextSlot();
        Update_ServerData();
        // Rebuilds and sorts the slots from the flags just set, then registers them with the HUD.
        UpdateSortQuest();
        Refresh_QuestInfo();

        // The NPC last asked through NPCPossible_QuestID gets its marker refreshed, unless the
        // quest info window is open.
        if (TalkNpcID != 0)
        {
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.PRIVATELOBBY:
                    if (Lobby.instance != null)
                    {
                        NPC_LobbyController npc = Lobby.instance.GetNPCController(TalkNpcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNew_Alarm();
                            }
                        }
                    }
                    break;
                case E_SceneType.LOBBY:
                case E_SceneType.GUILDLOBBY:
                case E_SceneType.BASE:
                    if (WorldMapLobby.instance != null)
                    {
                        NPC_LobbyController npc = WorldMapLobby.instance.GetNPCController(TalkNpcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNew_Alarm();
                            }
                        }
                    }
                    break;
                case E_SceneType.FIELD:
                    if (WorldMap_FieldManager.instance != null)
                    {
                        NPC_LobbyController npc = WorldMap_FieldManager.instance.GetPlayerMgr().GetNPCController(TalkNpcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNew_Alarm();
                            }
                        }
                    }
                    break;
            }
        }

        //예외처리 튜토리얼 퀘스트
        if (UI_WorldQuest_Manager.instance != null)
        {
            UI_WorldQuest_Manager.instance.Exception_TutorialQuest(false);
        }

        //예외처리 사냥 우선일때 되돌아가기
        Decision_ReturnNPC();

        //Portal Enter 분산처리시 여기서 퀘스트가 종료됨.
        if (PortalEnterAfter_AutoStart == true)
        {
            //주로 필드에서 호출됨.
            //연속으로 텔: 퀘스트 받기 이동 처리시.
            FuncQuestWarpAfter_AutoStart();

            // The warp follow-up runs first, then autopilot resumes for the selected quest. The
            // flag is dropped afterwards, so one armed request triggers this once.
            FuncPortalEnterAfter_AutoStart();
            PortalEnterAfter_AutoStart = false;
        }
    }

    //=====================================================================
    //서버에 답변받은 데이타를 listQuestInfo에 저장한다.
    //=====================================================================
    public void Update_ServerData(bool _bNeedAllRefresh = true)
    {
        // Partial path: only quests in the received in-progress list are updated, chain nodes
        // first and scroll nodes otherwise. Flags are only raised here, never lowered; ResetData
        // is what clears them.
        if (_bNeedAllRefresh == false)
        {
            for (int i = 0, countServer = ReceivedQuestInfo.questList.Count; i < countServer; ++i)
            {
                RES_QuestProgressEntity serverQuest = ReceivedQuestInfo.questList[i];
                QuestNodeInfo node = FindQuest_ID(serverQuest.tableId);
                QuestNodeInfo nodeScroll = FindScroll_ID(serverQuest.tableId);

                // 일반 Quest Attach
                if (node != null && node._qinfo != null)
                {
                    //퀘스트 완료처리
                    if (ReveivedQuest_IsComplete(node._qinfo.QuestID) == true)
                    {
                        node._qinfo.Complete = true;
                    }

                    //퀘스트 보상상태
                    if (ReveivedQuest_IsReward(node._qinfo.QuestID) == true)
                    {
                        node._qinfo.Reward = true;
                    }

                    //퀘스트 진행상태
                    if (ReveivedQuest_IsProceeding(node._qinfo.QuestID) == true)
                    {
                        node._qinfo.Proceeding = true;
                    }

                    //진행정보 - 반복, 목숨카운트, 스킬,몬스터 처리 카운트, 신무,마블경험치
                    node._qinfo.CurCount = ReveivedQuest_CurCount(node._qinfo.QuestID);

                    //초과 반복 처리 - 시작 부터 ok 주신다함
                    ReveivedQuest_IsOverType(node._qinfo.QuestID);

                    //튜토리얼 퀘스트 제외처리 ( 등급 높아도 보상 낮게 처리 ) - XML 설정 보다 코딩작업이 더빠르다고하심
                    ReceivedQuest_GradeException(node._qinfo);

                    //진행中 튜토리얼 - 정보창 제외처리
                    Check_Proceed_TutorialQuest(node._qinfo);

                    //NPC Hud 알림
                    ReceivedQuest_NPCAlarm(node._qinfo);
                }
                // 스크롤 Quest Attach
                else if (nodeScroll != null && nodeScroll._qinfo != null)
                {
                    // 소지한 스크롤퀘스트 서버 업데이트
                    QuestInfo qInfo = nodeScroll._qinfo;

                    //퀘스트 완료처리
                    if (ReveivedQuest_IsComplete(qInfo.QuestID) == true)
                    {
                        qInfo.Complete = true;
                    }

                    //퀘스트 보상상태
                    if (ReveivedQuest_IsReward(qInfo.QuestID) == true)
                    {
                        qInfo.Reward = true;
                    }

                    //퀘스트 진행상태
                    if (ReveivedQuest_IsProceeding(qInfo.QuestID) == true)
                    {
                        qInfo.Proceeding = true;
                    }

                    //진행정보 - 반복, 목숨카운트, 스킬,몬스터 처리 카운트, 신무,마블경험치
                    qInfo.CurCount = ReveivedQuest_CurCount(qInfo.QuestID);
                }
            }
        }
        else
        {
            // Full path: every chain node is updated whether or not the server mentions it.
            // Unmentioned quests keep any flags raised earlier and get CurCount 0.
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    //일반 퀘스트 목록
                    for (int i = 0, count = item.Count; i < count; ++i)
                    {
                        QuestInfo qInfo = item[i]._qinfo;

                        //퀘스트 완료처리
                        if (ReveivedQuest_IsComplete(qInfo.QuestID) == true)
                        {
                            qInfo.Complete = true;
                        }

                        //퀘스트 보상상태
                        if (ReveivedQuest_IsReward(qInfo.QuestID) == true)
                        {
                            qInfo.Reward = true;
                        }

                        //퀘스트 진행상태
                        if (ReveivedQuest_IsProceeding(qInfo.QuestID) == true)
                        {
                            qInfo.Proceeding = true;
                        }

                        //진행정보 - 반복, 목숨카운트, 스킬,몬스터 처리 카운트, 신무,마블경험치
                        qInfo.CurCount = ReveivedQuest_CurCount(qInfo.QuestID);

                        //초과 반복 처리 - 시작 부터 ok 주신다함
                        ReveivedQuest_IsOverType(qInfo.QuestID);

                        //튜토리얼 퀘스트 제외처리 ( 등급 높아도 보상 낮게 처리 ) - XML 설정 보다 코딩작업이 더빠르다고하심
                        ReceivedQuest_GradeException(qInfo);

                        //진행中 튜토리얼 - 정보창 제외처리
                        Check_Proceed_TutorialQuest(qInfo);

                        //NPC Hud 알림
                        ReceivedQuest_NPCAlarm(qInfo);
                    }
                }
            }

            // Scroll quests are updated only for IDs the server lists as in progress.
            if (listScroll.Count > 0)
            {
                for (int i = 0, countServer = ReceivedQuestInfo.questList.Count; i < countServer; i++)
                {
                    RES_QuestProgressEntity serverQuest = ReceivedQuestInfo.questList[i];
                    // 소지한 스크롤 퀘스트
                    QuestNodeInfo nodeScroll = FindScroll_ID(serverQuest.tableId);
                    if (nodeScroll != null && nodeScroll._qinfo != null)
                    {
                        QuestInfo qInfo = nodeScroll._qinfo;

                        //퀘스트 완료처리
                        if (ReveivedQuest_IsComplete(qInfo.QuestID) == true)
                        {
                            qInfo.Complete = true;
                        }

                        //퀘스트 보상상태
                        if (ReveivedQuest_IsReward(qInfo.QuestID) == true)
                        {
                            qInfo.Reward = true;
                        }

                        //퀘스트 진행상태
                        if (ReveivedQuest_IsProceeding(qInfo.QuestID) == true)
                        {
                            qInfo.Proceeding = true;
                        }

                        //진행정보 - 반복, 목숨카운트, 스킬,몬스터 처리 카운트, 신무,마블경험치
                        qInfo.CurCount = ReveivedQuest_CurCount(qInfo.QuestID);
                    }
                }
            }
        }
    }

    //=====================================================================
    //완료 받고 나서 보너스를 받으면 다음 퀘스트 슬롯을 선정함
    //Network로 보낸 에피소드 시작시 퀘스트 완료시에 호출됨.
    //=====================================================================
    public void Auto_NextSlot()
    {
        // Acts only while the cheat flag is set and a quest is selected. If the selected quest is
        // in the completed list, the selection moves to its next chain quest, and the loop keeps
        // comparing with the updated selection. Example with chain 100 -> 101 -> 102: completed
        // [100, 101] and selection 100 end at 102, while completed [101, 100] end at 101.
        if (isCheatWorking == false || NetworkData.UserInfo.instance.GetCurrentQuestID() <= 0)
        {
            return;
        }

        for (int i = 0, count = listQuestComplete.Count; i < count; ++i)
        {
            if (listQuestComplete[i] == NetworkData.UserInfo.instance.GetCurrentQuestID())
            {
                int result = NextQuestID(NetworkData.UserInfo.instance.GetCurrentQuestID());
                if (result != 0)
                {
                    NetworkData.UserInfo.instance.SetCurrentQuestID(result);
                    LogMgr.LogWarning(LogEnum.Default, "[자동선택] 선택된 QuestId는 {0}", result);
                }
            }
        }
    }

    //=====================================================================
    //ClearCahceData 함수
    //로그아웃시에 리셋한다.
    //=====================================================================
    public void ReveivedQuest_Reset()
    {
        // Leaves ReceivedQuestInfo null; it must be recreated before methods that read its lists
        // run.
        ReceivedQuestInfo = null;
        CurrentQuestInfo.Clear();
    }

    //=====================================================================
    //현재 완료된 퀘스트 안에 있는 NPC가 다른 퀘스트를 줄수 있는지 
    //completeQuestID (퀘스트를 주는 NPC)
    //=====================================================================
    private int GetNextQuestID(int completeQuestID)
    {
        // Returns the next chain quest's ID only when that quest is itself in listQuestInfo,
        // otherwise 0.
        QuestNodeInfo node = FindQuest_ID(completeQuestID);
        if (node != null)
        {
            if ((instance != null))
            {
                if (node.NextQuestID != 0)
                {
                    QuestNodeInfo nextNode = FindQuest_ID(node.NextQuestID);
                    if (nextNode != null)
                    {
                        return nextNode._qinfo.QuestID;
                    }
                }
            }
        }

        return 0;
    }

    //=====================================================================
    // 예외처리 정보를 추가 한다.
    //=====================================================================
    //예외처리 - 등급에 따라서 _Max값 버려지는 부분이 생긴다. ( 최대 100% )
    //=====================================================================
    private bool ReveivedQuest_IsOverType(int _questID)
    {
        // Only BATTLE and MONSTER quests get their over-count step updated. Other types return
        // false. An ID missing from the MMO table returns true without doing anything.
        if (ReceivedQuestInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ServerData가 null 입니다.");
            return false;
        }

        //초과 보상 받을 광폭 반복 조건 체크
        TableDataQuestMMO data = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (data != null)
        {
            switch ((QuestTitleType)data.questType)
            {
                case QuestTitleType.BATTLE:
                case QuestTitleType.MONSTER:
                    //초과 반복에 도전하고 있는 타입인지 퀘스트 정보를 가져오고,  등급따라 최대값을 넘지 못하도록 한다.
                    QuestNodeInfo node = FindQuest_ID(_questID);
                    if (node != null)
                    {
                        SetOverType_Count(node._qinfo);
                    }
                    break;
                default:
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Tutorial quests (tutorial value above 1) whose questType is not 1 are held at GRADE_B,
    /// whatever rank the server sent. This runs after UpdateQuest_Data has set the server rank.
    /// </summary>
    private void ReceivedQuest_GradeException(QuestInfo _qInfo)
    {
        //튜토리얼 퀘스트는 3등급을 넘지 못한다
        if (_qInfo.QuestMMO.tutorial > 1 && _qInfo.QuestMMO.questType != 1)
        {
            _qInfo.eRank = eQuestRank.GRADE_B;
        }
    }

    //Over 타입 Count --> Message
    private void SetOverType_Count(QuestInfo _questInfo)
    {
        // Quests with no count target, or with no over-type row, are left alone.
        TableDataQuestMMO table = TableManager.instance.tableDataQuestMMO.GetData(_questInfo.QuestID);
        if (table == null || table.count_condition == 0)
        {
            return;
        }

        TableDataQuestOverType tableOverType = TableManager.instance.tableDataQuestOverType.GetData(table.OverRefID);
        if (tableOverType == null)
        {
            return;
        }

        eQuestCompleteSTEP setp_Pre = _questInfo.eCompleteStep;
        int tryUpgradeCount = _questInfo.TryUpgradeCount;

        int needCount = table.count_condition;
        int accruedCount = _questInfo.CurCount;

        // Each threshold is the target plus a share given in units of 1/10000. Example: target 20
        // with step rates 5000, 10000 and 15000 gives thresholds 30, 40 and 50. A count of 20
        // gives NONE, 25 STEP_1, 35 STEP_2 and 45 STEP_3; 50 or more gives STEP_3 with bFullCount.
        // A count below 20 matches no branch and keeps the previous step.
        float step1_rates = needCount + needCount * ((float)tableOverType.step1_rates * 0.0001f);
        float step2_rates = needCount + needCount * ((float)tableOverType.step2_rates * 0.0001f);
        float step3_rates = needCount + needCount * ((float)tableOverType.step3_rates * 0.0001f);

        //초기화
        if (accruedCount == needCount)
        {
            _questInfo.eCompleteStep = eQuestCompleteSTEP.NONE;
            LogMgr.LogWarning(LogEnum.Default, "[OverType] eQuestCompleteSTEP.NONE");
        }
        else if (accruedCount > needCount && accruedCount <= step1_rates)
        {
            _questInfo.eCompleteStep = eQuestCompleteSTEP.SETP_1;
            LogMgr.LogWarning(LogEnum.Default, "[OverType] eQuestCompleteSTEP.SETP_1");
        }
        else if (accruedCount > step1_rates && accruedCount <= step2_rates)
        {
            _questInfo.eCompleteStep = eQuestCompleteSTEP.SETP_2;
            LogMgr.LogWarning(LogEnum.Default, "[OverType] eQuestCompleteSTEP.SETP_2");
        }
        else if (accruedCount > step2_rates && accruedCount < step3_rates)
        {
            _questInfo.eCompleteStep = eQuestCompleteSTEP.SETP_3;
            LogMgr.LogWarning(LogEnum.Default, "[OverType] eQuestCompleteSTEP.SETP_3");
        }
        else if (accruedCount >= step3_rates)
        {
            _questInfo.eCompleteStep = eQuestCompleteSTEP.SETP_3;
            _questInfo.bFullCount = true;
        }

        // The over-count alarm is shown only when the step changed.
        if (setp_Pre != _questInfo.eCompleteStep)
        {
            UI_QuestAlarm_Over.instance.Visible(true);
        }
    }

    //=====================================================================
    //폼의 퀘스트 데이타가 완료(Complete)되었는지  listQuestInfo에서 해당 값 체크
    //=====================================================================
    private bool ReveivedQuest_IsComplete(int _questID)
    {
        // Complete means the server lists the quest as in progress with a value that reaches its
        // count target; with a target of 0, being listed is enough. The MMO table is checked
        // before the scroll table. Example: with target 10, a value of 7 is not complete and a
        // value of 10 is.
        if (ReceivedQuestInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ServerData가 null 입니다.");
            return false;
        }

        //일반 Quest
        TableDataQuestMMO _questTable = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (_questTable != null)
        {
            // 최대말 보상이 아닌 기본 보상을 위함.
            if (_questTable.count_condition > 0)
            {
                int completeIndex = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                {
                    return item_.tableId == _questID && item_.questValue >= _questTable.count_condition;
                });

                if (completeIndex >= 0)
                {
                    return true;
                }
            }
            else
            {
                int completeIndex = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                {
                    return item_.tableId == _questID;
                });

                if (completeIndex >= 0)
                {
                    return true;
                }
            }
        }

        //스크롤 Quest
        TableDataQuestScroll _scrollTable = TableManager.instance.tableDataQuestScroll.GetData(_questID);
        if (_scrollTable != null)
        {
            // 최대말 보상이 아닌 기본 보상을 위함.
            if (_scrollTable.count_condition > 0)
            {
                int completeIndex = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                {
                    return item_.tableId == _questID && item_.questValue >= _scrollTable.count_condition;
                });

                if (completeIndex >= 0)
                {
                    return true;
                }
            }
            else
            {
                int completeIndex = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                {
                    return item_.tableId == _questID;
                });

                if (completeIndex >= 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //=====================================================================
    //완료된 quest
    //서버 보상전 상태
    //=====================================================================
    private bool ReveivedQuest_IsReward(int _questID)
    {
        // Reward here means the ID is in listQuestComplete. As a side effect, reaching the
        // battle-first return quest clears that return target, which ResetUserForceGoto does only
        // under the BATTLE option.
        if (ReceivedQuestInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ServerData가 null 입니다.");
            return false;
        }

        int completeIndex = listQuestComplete.FindIndex(delegate (int item_)
                                                        {
                                                            return item_ == _questID;
                                                        });
        if (completeIndex >= 0)
        {
            //예외처리 사냥 우선일때 가라는 NPC가 퀘스트 시작가능 NPC가 아니거나 
            if (IsUserForceGoto() == true)
            {
                if (UserForceGoto_QuestID == _questID)
                {
                    ResetUserForceGoto();
                    LogMgr.LogWarning(LogEnum.Default, "[예외처리 사냥 우선일때 되돌아가기 222] Reset~~");
                }
            }

            return true;
        }

        return false;
    }

    //=====================================================================
    //IsProceeding
    //진행 중인 상태
    //=====================================================================
    private bool ReveivedQuest_IsProceeding(int _questID)
    {
        // In progress means the ID appears in the received in-progress list, whatever its value.
        if (ReceivedQuestInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ServerData가 null 입니다.");
            return false;
        }

        int index = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                                                          { 
                                                              return item_.tableId == _questID;
                                                          });
       
        if (index >= 0)
        {
            return true;
        }

        return false;
    }

    //=====================================================================
    //QuestID로 ServerData에서 반복/스킬사용횟수/몬스터 카운트/신무 카운트를 리턴
    // 업적은 레벨에 따라 반복횟수에 영향이 없으므로 제외
    //=====================================================================
    private int ReveivedQuest_CurCount(int _questID)
    {
        // Returns the received value only for quests with a count target. Everything else,
        // including an unlisted ID, reads 0.
        int tmpValue = 0;
        if (ReceivedQuestInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestListAll ServerData가 null 입니다.");
            return 0;
        }

        TableDataQuestMMO _questTable = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (_questTable != null && _questTable.count_condition > 0)
        {
            int index = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                                                                { return item_.tableId == _questID; });
            if (index >= 0)
            {
                return ReceivedQuestInfo.questList[index].questValue;
            }
        }
        
        TableDataQuestScroll _questTableScroll = TableManager.instance.tableDataQuestScroll.GetData(_questID);
        if (_questTableScroll != null && _questTableScroll.count_condition > 0)
        {
            int index = ReceivedQuestInfo.questList.FindIndex(delegate (RES_QuestProgressEntity item_)
                                                                { return item_.tableId == _questID; });
            if (index >= 0)
            {
                return ReceivedQuestInfo.questList[index].questValue;
            }
        }

        return tmpValue;
    }
    
    //=====================================================================
    //이전 관련퀘스트를 클리어했는지 여부
    ///한꺼번에 클리어 했을 때 선행과제보내고 문제 
    //listQuestInfoComplete
    //=====================================================================
    public bool IsComplete_PreQuest(int _preQuestID)
    {
        // Used for prerequisite checks; true only when the ID is in listQuestComplete.
        if (listQuestComplete.Count > 0)
        {
            int result = listQuestComplete.FindIndex(delegate (int item_)
                                                     {
                                                         return item_ == _preQuestID;
                                                     });
            if (result >= 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 처음 퀘스트 찾기 - questid_prequest == 0
    /// </summary>
    public List<QuestNodeInfo> FindQuest_NodeList_First(int _questID_First)
    {
        // Direct key lookup, so it works only for chain heads; any other ID returns null.
        if (listQuestInfo.ContainsKey(_questID_First))
        {
            return listQuestInfo[_questID_First];
        }

        return null;
    }

    /// <summary>
    /// 퀘스트 찾기 - 완료된 과제가 있다면 통과된다.  [필터-바인딩 공유]
    /// </summary>
    public List<QuestNodeInfo> FindQuest_NodeList(int _questID)
    {
        // Linear scan over all chains that returns the whole chain holding the ID. Chains are
        // keyed by their head, so this is how non-head IDs are located.
        if (listQuestInfo.Count > 0)
        {
            _resultItem = null;
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                { return item_._qinfo.QuestID == _questID; });

                    if (_resultItem != null)
                    {
                        return item;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 퀘스트ID찾기 - 완료된 과제가 있다면 통과된다.
    /// </summary>
    public QuestNodeInfo FindQuest_ID(int _questID)
    {
        // Returns the node rather than its chain and does not touch _resultItem.
        if (listQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    int index = item.FindIndex(delegate (QuestNodeInfo item_)
                                               { return item_._qinfo.QuestID == _questID; });

                    if (index >= 0)
                    {
                        return item[index];
                    }
                }
            }
        }
        return null;
    }

    public QuestType Find_QuestType(int _questID)
    {
        // Only the chains are searched, so scroll IDs and unknown IDs return NONE.
        _resultItem = null;
        if (listQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                            { return item_._qinfo.QuestID == _questID; });
                    if (_resultItem != null)
                    {
                        return _resultItem._qinfo.eQuestType;
                    }
                }
            }
        }

        return QuestType.NONE;
    }

    /// <summary>
    /// 에피소드 찾기 - Ref_ID로 검출가능
    /// </summary>
    public QuestInfo FindQuest_EpisodeID(int _episodeID)
    {
        // Matches the node's EpisodeActionID, not its quest ID; the first chain with a match wins.
        _resultItem = null;
        if (listQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                            { return item_.EpisodeActionID == _episodeID; });

                    if (_resultItem != null)
                    {
                        return _resultItem._qinfo;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 보여지는 에피소드를 찾기.
    /// </summary>
    public EpisodeInfo Find_EpisodeID(int _episodeActionID)
    {
        // Scans every episode group for the row whose reference_id matches; returns null when none
        // does.
        if (listEpisode.Count > 0)
        {
            EpisodeInfo item = null;

            Dictionary<int, List<EpisodeInfo>>.Enumerator value = listEpisode.GetEnumerator();

            while (value.MoveNext())
            {
                List<EpisodeInfo> items = value.Current.Value;
                if (items != null)
                {
                    item = items.Find(delegate (EpisodeInfo item_)
                                      { return item_._tableEpisode.reference_id == _episodeActionID; });

                    if (item != null)
                    {
                        return item;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 보유중인 에피소드 그룹을 찾기.
    /// </summary>
    public List<EpisodeInfo> GetEpisodeList(int _episodeGroupID)
    {
        // Returns the stored group list itself, or null.
        List<EpisodeInfo> tmpList = null;
        if (listEpisode.TryGetValue(_episodeGroupID, out tmpList))
        {
            return tmpList;
        }
        return null;
    }

    /// <summary>
    /// 스크롤 퀘스트 찾기
    /// </summary>
    public QuestNodeInfo FindScroll_ID(int _questID)
    {
        // Finds the scroll node by quest ID; returns null when the ID is not a scroll quest.
        QuestNodeInfo node = null;

        node = listScroll.Find(delegate (QuestNodeInfo item_)
                               { return item_._qinfo.QuestID == _questID; });

        return node;
    }

    /// <summary>
    /// 스크롤 퀘스트 완료 리셋
    /// </summary>
    public void CompleteScrollQuest(int _questID)
    {
        // Clears the scroll node's runtime data, so the same scroll can be taken again.
        QuestNodeInfo node = null;
        node = listScroll.Find(delegate (QuestNodeInfo item_)
                               { return item_._qinfo.QuestID == _questID; });

        if (node != null)
        {
            node._qinfo.ResetData();

            //선택퀘스트 지우기
            int currentQuestID = NetworkData.UserInfo.instance.GetCurrentQuestID();
            // currentQuestID keeps the value read before the reset, so the field check below still
            // sees whether this quest was selected.
            if (currentQuestID != -1 && currentQuestID == _questID)
            {
                NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
            }

            E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
            switch (eSceneType)
            {
                // Field autopilot stops only when it was running for this quest.
                case E_SceneType.FIELD:
                    WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (pc != null)
                    {
                        if (pc.IsAuto() == true)
                        {
                            if (currentQuestID == _questID)
                            {
                                pc.AutoStop();
                            }
                        }
                    }
                    break;
            }
        }
    }

    //=====================================================================
    //NPC에게 가능한 퀘스트인지 체크
    //=====================================================================
    public QuestInfo NPCPossible_QuestID(int _npcID)
    {
        //예외처리 돌코인 제련소 한개의 퀘스트 진행 / 국내
        if (UI_WorldQuest_Manager.instance != null)
        {
            // When the HUD manager exists and reports this NPC as not linked, no quest is offered.
            if (UI_WorldQuest_Manager.instance.IsLinkNPC(_npcID) == false)
            {
                return null;
            }
        }

        if (CurrentQuestInfo.Count > 0)
        {
            //예외처리 현재 진행중인 퀘스트 리스트 Order 순서에 맞게 출력
            UpdateSortQuest(false);

            // Remembered so that ReveivedQuest_Set can refresh this NPC's marker after the next
            // packet. It is set only when slots exist.
            TalkNpcID = _npcID;
            bool bSelectQuestID = false;

            // Any positive current quest ID counts as a selection for the first two passes.
            if (NetworkData.UserInfo.instance.GetCurrentQuestID() > 0)
            {
                bSelectQuestID = true;
            }

            _resultItem = null;

            //ProceedingMMO 1 완료, 선택, 진행, End NPC ID (완료된 퀘스트)
            if (bSelectQuestID == true)
            {
                // Four passes in priority order, each returning its first match. (1) The selected
                // quest, completed but unrewarded, ending at this NPC. (2) The selected quest
                // still in progress and ending here. (3) With no selection, any unrewarded quest
                // in progress that ends here or has no end NPC. (4) An unstarted quest starting at
                // this NPC whose prerequisite is finished.
                if (CurrentQuestInfo.Count > 0)
                {
                    Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

                    while (value.MoveNext())
                    {
                        List<QuestNodeInfo> item = value.Current.Value;
                        if (item != null)
                        {
                            _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                    {
                                        return item_._qinfo.QuestMMO != null &&
                                               item_._qinfo.eQuestType == QuestType.MMO &&
                                               item_._qinfo.Reward == false &&
                                               item_._qinfo.Complete == true &&
                                               item_._qinfo.Proceeding == true &&
                                               item_._qinfo.QuestMMO.npc_end_id == _npcID &&
                                               item_._qinfo.QuestID == NetworkData.UserInfo.instance.GetCurrentQuestID();
                                                    });
                            if (_resultItem != null)
                            {
                                return _resultItem._qinfo;
                            }
                        }
                    }
                }
            }

            //ProceedingMMO 2 미완료, 선택, 진행, End NPC ID
            if (bSelectQuestID == true)
            {
                if (CurrentQuestInfo.Count > 0)
                {
                    // Runs after the first pass, so a finished selected quest wins over an
                    // unfinished one at the same NPC.
                    Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

                    while (value.MoveNext())
                    {
                        List<QuestNodeInfo> item = value.Current.Value;
                        if (item != null)
                        {
                            _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                    {
                                        return item_._qinfo.QuestMMO != null &&
                                               item_._qinfo.eQuestType == QuestType.MMO &&
                                               item_._qinfo.Reward == false &&
                                               item_._qinfo.Complete == false &&
                                               item_._qinfo.Proceeding == true &&
                                               item_._qinfo.QuestMMO.npc_end_id == _npcID &&
                                               item_._qinfo.QuestID == NetworkData.UserInfo.instance.GetCurrentQuestID();
                                                    });
                            if (_resultItem != null)
                            {
                                return _resultItem._qinfo;
                            }
                        }
                    }
                }
            }

            //ProceedingMMO 3 완료, 미선택, 진행, End NPC ID (완료된 퀘스트)
            if (CurrentQuestInfo.Count > 0)
            {
                // bSelectQuestID is part of the predicate, so this pass finds nothing while a
                // quest is selected.
                Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

                while (value.MoveNext())
                {
                    List<QuestNodeInfo> item = value.Current.Value;
                    if (item != null)
                    {
                        _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                {
                                                    return item_._qinfo.QuestMMO != null &&
                                                           item_._qinfo.eQuestType == QuestType.MMO &&
                                                           bSelectQuestID == false &&
                                                           item_._qinfo.Reward == false &&
                                                           item_._qinfo.Proceeding == true &&
                                                           (item_._qinfo.QuestMMO.npc_end_id == 0 || item_._qinfo.QuestMMO.npc_end_id == _npcID);
                                                });
                        // Find returns only one node per slot. A non-ASK match that is not
                        // complete skips the rest of that slot and moves on to the next slot.
                        if (_resultItem != null)
                        {
                            //대화 퀘스트가 아니면 완료된 경우만 처리
                            if (_resultItem._qinfo.QuestMMO.questType != (int)QuestTitleType.ASK &&
                                _resultItem._qinfo.Complete == false)
                            {
                                continue;
                            }

                            return _resultItem._qinfo;
                        }
                    }
                }
            }

            //ProceedingMMO 4 완료, 미선택, 비진행, Start NPC ID (완료된 퀘스트)
            if (CurrentQuestInfo.Count > 0)
            {
                Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

                while (value.MoveNext())
                {
                    List<QuestNodeInfo> item = value.Current.Value;
                    if (item != null)
                    {
                        _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                {
                                                    return item_._qinfo.QuestMMO != null &&
                                                           item_._qinfo.eQuestType == QuestType.MMO &&
                                                           item_._qinfo.Reward == false &&
                                                            item_._qinfo.Complete == false &&
                                                            item_._qinfo.Proceeding == false &&
                                                           item_._qinfo.QuestMMO.npc_start_id == _npcID;
                                                });
                        // A quest whose prerequisite is not finished yet is passed over, and the
                        // walk moves on to the next slot.
                        if (_resultItem != null)
                        {
                            //선행과제를 클리어
                            if (_resultItem._qinfo.QuestMMO.questid_prequest > 0)
                            {
                                if (IsComplete_PreQuest(_resultItem._qinfo.QuestMMO.questid_prequest) == true)
                                {
                                    return _resultItem._qinfo;
                                }
                            }
                            else
                            {
                                return _resultItem._qinfo;
                            }
                        }
                    }
                }
            }
        }

        // Null when no slot exists or no pass matched.
        return null;
    }

    //==========================================================================
    //ReveivedQuest_Accept()
    //퀘스트를 받음으로 처리한다.
    //==========================================================================
    public void ReveivedQuest_Accept(RES_QuestProgressEntity result)
    {
        // Marks the accepted quest in progress locally. Fresh info is requested only when bRefresh
        // was set by the request.
        if (result == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ReveivedQuest_Accept() ServerData가 null 입니다.");
            return;
        }

        QuestNodeInfo node = FindQuest_ID(result.tableId);
        if (node != null)
        {
            node._qinfo.Proceeding = true;

            //강제연출
            if (node._qinfo.QuestMMO.questType == (int)QuestTitleType.SERVER && node._qinfo.QuestMMO.repeatType == (int)QuestRepeatType.TUTORIAL)
            {
                // Accepting a SERVER quest of TUTORIAL repeat type also calls StageOpenCheat with
                // 1.
                CommonMethod.StageOpenCheat(1);
            }

            if (bRefresh == true)
            {
                Request_QuestInfo();
            }
        }

        // Scroll quests are marked separately, because they are not in the chains.
        QuestNodeInfo nodeScroll = FindScroll_ID(result.tableId);
        if (nodeScroll != null)
        {
            nodeScroll._qinfo.Proceeding = true;
            if (bRefresh == true)
            {
                Request_QuestInfo();
            }
        }

        // Cleared after every reply, so each refresh request covers one reply.
        bRefresh = false;
    }

    /// <summary>
    /// Progress reply: marks the quest in progress, then either requests fresh info (when bRefresh
    /// is set) or applies the quest types the client finishes itself.
    /// </summary>
    public void ReveivedQuest_Progress(MMO.Receive_Quest_Progress _data)
    {
        if (_data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ReveivedQuest_Accept() ServerData가 null 입니다.");
            return;
        }

        QuestNodeInfo node = FindQuest_ID((int)_data.questID);
        if (node != null)
        {
            node._qinfo.Proceeding = true;

            if (bRefresh == true)
            {
                Request_QuestInfo();
            }
            else
            {
                //튜토리얼/리뉴얼 퀘스트는 클라이언트에서 Complete를 돌려준다.
                if (node._qinfo.QuestMMO.repeatType == (int)QuestRepeatType.RENEWAL)
                {
                    // A RENEWAL quest requests info and returns at once, skipping the NPC alarm
                    // and the scroll handling below.
                    Request_QuestInfo();
                    return;
                }
                else if (node._qinfo.QuestMMO.questType == (int)QuestTitleType.ASK)
                {
                    //클라이언트 종료 
                    node._qinfo.IsMeet = true;
                    // ASK quests finish on the client: meeting the NPC sets IsMeet and Complete
                    // without waiting for the server.
                    node._qinfo.Complete = true;
                }
                else if (node._qinfo.QuestMMO.tutorial > 1 && 
                         node._qinfo.QuestMMO.questType == (int)QuestTitleType.TUTORIAL_CLOSE)
                {
                    //예외처리 (튜토리얼)
                    node._qinfo.Complete = true;
                    // Tutorial-close quests (tutorial value above 1) also complete locally, and
                    // the HUD is asked to handle its tutorial-quest exception.
                    if (UI_WorldQuest_Manager.instance != null)
                    {
                        UI_WorldQuest_Manager.instance.Exception_TutorialQuest_ReguestInfo();
                    }
                }

                //강제연출
                if (node._qinfo.QuestMMO.questType == (int)QuestTitleType.SERVER && node._qinfo.QuestMMO.repeatType == (int)QuestRepeatType.TUTORIAL)
                {
                    CommonMethod.StageOpenCheat(1);
                }
            }

            // Refreshes the end NPC's marker when the quest is now complete and unrewarded.
            ReceivedQuest_NPCAlarm(node._qinfo);
        }

        QuestNodeInfo nodeScroll = FindScroll_ID((int)_data.questID);
        if (nodeScroll != null)
        {
            nodeScroll._qinfo.Proceeding = true;
            if (bRefresh == true)
            {
                Request_QuestInfo();
            }
        }

        bRefresh = false;
    }

    /// <summary>
    /// 싱글던젼 강제로 문열기 - FieldManager에서 처리
    /// </summary>
    public void ReveivedQuest_SingleOpen(RES_QuestInfoDataContainer result)
    {
        // For each quest in the packet that is a SERVER quest of TUTORIAL repeat type,
        // StageOpenCheat runs with that quest's exception_condition.
        if (result == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ReveivedQuest_SingleOpen() ServerData가 null 입니다.");
            return;
        }

        //메인타이틀 퀘스트 - questType == 11
        //강제연출 던전 랭크 트리거
        int countResult = result.questList.Count;
        for (int i = 0; i < countResult; ++i)
        {
            int tableID = result.questList[i].tableId;
            QuestNodeInfo node = FindQuest_ID(tableID);

            if (node != null)
            {
                if (node._qinfo.QuestMMO.questType == (int)QuestTitleType.SERVER &&
                    node._qinfo.QuestMMO.repeatType == (int)QuestRepeatType.TUTORIAL)
                {
                    CommonMethod.StageOpenCheat(node._qinfo.QuestMMO.exception_condition);
                }
            }
        }
    }

    /// <summary>
    /// 스크롤 퀘스트를 받음으로 처리한다.
    /// </summary>
    public void ReceivedQuest_ScrollItem(RES_QuestProgressEntity _data)
    {
        if (_data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ReceivedQuest_ScrollItem() ServerData가 null 입니다.");
            return;
        }

        // Appends the new scroll entry with grade and reset count 0, without looking for an
        // existing entry of the same ID. MakeCompleteList is not run, so the completed list stays
        // as it was.
        ReceivedQuestInfo.questList.Add(new RES_QuestProgressEntity(_data.tableId,
                                  _data.questValue, 0, 0, false));

        //스크롤 관련 리셋값 업데이트.
        CurrentQuestInfo.Clear();

        //데이타 테이블 상태 업데이트 완료.
        UpdateQuest_Data(ReceivedQuestInfo);
        //서버의 데이타를 갱신
        Update_ServerData();

        // Slots are cleared, ranks and flags applied again and the slots rebuilt, in the same
        // order as ReveivedQuest_Set.
        UpdateSortQuest();
        Refresh_QuestInfo();

        //Display message
        DisplayScrollQuest(_data.tableId, eQuestScroll_Message.REGIST);
    }

    /// <summary>
    /// Item-use reply: each scroll in the packet updates the value of its existing in-progress
    /// entry, or adds a new entry.
    /// </summary>
    public void ReceivedQuest_ScrollItem(MMO.Receive_Item_Use _data)
    {
        if (_data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] QuestGuideManager ReceivedQuest_ScrollItem() ServerData가 null 입니다.");
            return;
        }

        // After the loop it holds the last scroll's ID, or -1 for an empty list. The message and
        // the auto-execute use only that ID. Example: scrolls 501 then 502 announce only 502.
        int _scrollID = -1;
        int countScrollInfo = _data.lst_scrollInfo.Count;
        for (int i = 0; i < countScrollInfo; ++i)
        {
            _scrollID = (int)_data.lst_scrollInfo[i].questID;

            RES_QuestProgressEntity server_data = ReceivedQuestInfo.questList.Find(delegate(RES_QuestProgressEntity x)
            {
                return x.tableId == _scrollID;
            });

            if (server_data != null)
            {
                server_data.questValue = (int)_data.lst_scrollInfo[i].value;
            }
            else
            {
                ReceivedQuestInfo.questList.Add(new RES_QuestProgressEntity((int)_data.lst_scrollInfo[i].questID, (int)_data.lst_scrollInfo[i].value, false));
            }
        }

        //스크롤 관련 리셋값 업데이트.
        CurrentQuestInfo.Clear();

        //데이타 테이블 상태 업데이트 완료.
        UpdateQuest_Data(ReceivedQuestInfo);
        //서버의 데이타를 갱신
        Update_ServerData();

        UpdateSortQuest();
        Refresh_QuestInfo();

        //Display message
        DisplayScrollQuest(_scrollID, eQuestScroll_Message.REGIST);

        //자동스킬 매크로 해제 및 즉시 실행.
        if (isAutoQuestScroll)
        {
           // With isAutoQuestScroll set, the last scroll's slot is executed at once and the flag
           // is cleared, so it applies to one use.
           UI_WorldQuest_Manager.instance.ExecuteQuestSlot(_scrollID, QuestType.SCROLL);
           isAutoQuestScroll = false;
        }
    }

    /// <summary>
    /// Shows the register or delete tooltip with the scroll's localized title. An unknown ID or any
    /// other message type shows nothing.
    /// </summary>
    private void DisplayScrollQuest(int _scrollQuestID, eQuestScroll_Message _display)
    {
        TableDataQuestScroll scrollData = TableManager.instance.tableDataQuestScroll.GetData(_scrollQuestID);
        if (scrollData != null)
        {
            string questname = CommonMethod.GetQuestLocalText(scrollData.localize_title);
            string[] message = new string[] { questname };

            string display = string.Empty;
            switch (_display)
            {
                case eQuestScroll_Message.REGIST:
                    display = CommonMethod.GetLocalText("IDS_QuestScroll_Regist", message);
                    break;
                case eQuestScroll_Message.DELETE:
                    display = CommonMethod.GetLocalText("IDS_QuestScroll_Delete", message);
                    break;
                default:
                    return;
            }  

            CommonMethod.CreateEventOpenTooltip(display);
        }
    }

    //=====================================================================
    //RequestProgress()
    //퀘스트는 진행처리한다 ( 서버에 요청한다.)
    //=====================================================================
    public void Request_QuestProgress(int _questID, QuestType _eQuestType, int _npcID, bool _bRefresh = false)
    {
        // Nothing is sent from the private lobby, and bRefresh is left unchanged there. In the
        // other scenes bRefresh records whether the reply should trigger a quest-info request.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                bRefresh = _bRefresh;
                // mmo 적용 ///////////////////////////////////////////////
                WorldMap_PacketManager.instance.SendPacket(new Request_Quest_Progress(WorldMap_CM_Protocol.CM_QUEST_PROGRESS, (uint)_questID, (uint)_npcID));
                // /////////////////////////////////////////////////////////
                break;
        }
    }
    /// <summary>
    /// Ignores parameters that are not a progress entity.
    /// </summary>
    public void PacketResult_QuestAccept(object param_)
    {
        RES_QuestProgressEntity result = param_ as RES_QuestProgressEntity;
        if (result == null)
        {
            return;
        }
        ReveivedQuest_Accept(result);
    }

    //=====================================================================
    //RequestInformation()
    //Quest or Mission 요청한다.
    //일일리셋시간에 대한 정보를 동기화 시킨다.
    //=====================================================================
    public void Request_QuestInfo(bool _PortalEnterAfter_AutoStart = false, bool _PrivateLobbySend = false)
    {
        // With _PrivateLobbySend true, no packet is sent from any scene and only the portal flag
        // is handled. From the private lobby nothing is sent either way.
        if (!_PrivateLobbySend)
        {
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.PRIVATELOBBY:
                    break;
                case E_SceneType.LOBBY:
                case E_SceneType.GUILDLOBBY:
                case E_SceneType.BASE:
                case E_SceneType.FIELD:
                    // mmo 적용 ///////////////////////////////////////////////
                    if (WorldMap_PacketManager.instance != null)
                    {
                        WorldMap_PacketManager.instance.SendPacket(new Request_Quest_Info(WorldMap_CM_Protocol.CM_QUEST_INFO));
                    }
                    // /////////////////////////////////////////////////////////

                    break;
            }
        }

        //Portal Enter 분산처리시 여기서 퀘스트가 종료됨.
        if (_PortalEnterAfter_AutoStart == true)
        {
            // Only arms the flag; a false argument never clears an armed one.
            PortalEnterAfter_AutoStart = _PortalEnterAfter_AutoStart;
        }
    }
    /// <summary>
    /// Reply handler for quest info. The wait flag is cleared whether or not the payload converts.
    /// </summary>
    public void PacketResult_QuestInfo(object param_)
    {
        RES_QuestInfoDataContainer result = param_ as RES_QuestInfoDataContainer;

        if (result == null)
        {
            instance.SetWaitResponseServer(false);
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("퀘스트 정보 RES_QuestInfoDataContainer가 NULL 입니다."));
            return;
        }

        // Applies the data first, then runs the stage-open trigger over the same packet.
        ReveivedQuest_Set(result);
        ReveivedQuest_SingleOpen(result);
        instance.SetWaitResponseServer(false);
    }
    /// <summary>
    /// Ignores parameters that are not a progress entity.
    /// </summary>
    public void PacketResult_QuestProgress(object param_)       
    {
        RES_QuestProgressEntity result = param_ as RES_QuestProgressEntity;
        if (result == null)
        {
            return;
        }

        QuestProgressComplete(result);
    }
    /// <summary>
    /// 엔피씨 마다의 진행할 수 있는 퀘스트인지 판별하는 정보.
    /// </summary>
    public void QuestProgressComplete(RES_QuestProgressEntity _result)
    {
        // Marks the NPC as met. Complete is raised only when the reply says accept, and it is
        // never lowered here.
        if (_result != null && _result.tableId > 0)
        {
            QuestNodeInfo node = FindQuest_ID(_result.tableId);
            if (node != null)
            {
                node._qinfo.IsMeet = true;

                //튜토리얼
                if (_result.accept == true)
                {
                    node._qinfo.Complete = _result.accept;
                }
            }
        }
    }
    /// <summary>
    /// 엔피씨 마다의 진행할 수 있는 퀘스트인지 판별하는 정보.
    /// </summary>
    public void QuestProgressComplete(RES_QUEST_PROGRESS _result)
    {
        // Same handling for the other reply type.
        if (_result != null && _result.QuestID > 0)
        {
            QuestNodeInfo node = FindQuest_ID(_result.QuestID);
            if (node != null)
            {
                node._qinfo.IsMeet = true;

                //튜토리얼
                if (_result.Accepted == true)
                {
                    node._qinfo.Complete = _result.Accepted;
                }
            }
        }
    }

    //========================================================
    // 신무 / 마블 완료시에 확인처리 전에 서버 쉽안 요청을 하지 않는다.
    //========================================================
    public void Request_QuestGradeRenewal(int _questID)
    {
        // Sends a grade-change request from the world scenes; nothing is sent from the private
        // lobby.
        LogMgr.LogWarning(LogEnum.Default, "[QuestGradeRenewal] 요청 QuestID = {0}", _questID);
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                // mmo 적용 ///////////////////////////////////////////////
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Quest_Grade_Change(MMO.WorldMap_CM_Protocol.CM_QUEST_GRADE_CHANGE, (uint)_questID));
                // /////////////////////////////////////////////////////////
                break;
        }
    }

    //========================================
    //보상 받기를 서버에 답변
    //========================================
    public void Request_QuestComplete(int _questID, QuestType _eQuestType, int _npcID)
    {
        // Sends the reward request from the world scenes; the last field is 1 for scroll quests
        // and 0 otherwise. The wait flag is set before sending and cleared by the next quest-info
        // reply.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                SetWaitResponseServer(true);
                bool is_scroll = IsQuest_Scroll(_questID);
                if (is_scroll == false)
                {
                    // mmo 적용 ///////////////////////////////////////////////
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Quest_Complete(MMO.WorldMap_CM_Protocol.CM_QUEST_COMPLETE,
                                                                                                (uint)_questID,        
                                                                                                (uint)_npcID,
                                                                                                (uint)0));
                    // /////////////////////////////////////////////////////////
                }
                else
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Quest_Complete(MMO.WorldMap_CM_Protocol.CM_QUEST_COMPLETE,
                                                                                                (uint)_questID,
                                                                                                (uint)_npcID,
                                                                                                (uint)1));
                }

                //Tutorial End
                if (TutorialManager.instance != null)
                {
                    // An active tutorial is ended once the reward is requested.
                    if (TutorialManager.instance.IsTutorial() == true)
                    {
                        TutorialManager.instance.TutorialEnd();
                    }
                }

                break;
        }
    }

    //=====================================================================
    //Request_QuestProgress 요청
    //퀘스트 타이틀 타입에 따른 시스템 내용을 실행 시켜준다.
    //_npcID 0 일때 퀘스트 모두 관련 퀘스트를 실행
    //MMO 적용 --------------------------------------------------
    //_npcID 0 일때 Quest의 start_id( 퀘스트 시작  NPC ID )의 퀘스트를 선택해 시작한다.
    //=====================================================================
    public void Request_QuestProgress(int _titleType, int _questID, int _npcID)
    {
        // Overload taking three ints. Unlike the four-parameter version it leaves bRefresh alone.
        // Calls passing an int title type bind here; calls passing a QuestType bind to the other
        // overload.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                // mmo 적용 ///////////////////////////////////////////////
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Quest_Progress(MMO.WorldMap_CM_Protocol.CM_QUEST_PROGRESS, (uint)_questID, (uint)_npcID));
                // /////////////////////////////////////////////////////////
                break;
        }
    }

    //========================================
    //Scroll 포기하기
    //========================================
    public void Request_QuestScroll_GiveUp(int _questID)
    {
        // Only scroll quests can be given up; other IDs send nothing.
        if (IsQuest_Scroll(_questID) == false)
        {
            return;
        }

        LogMgr.LogWarning(LogEnum.Default, "[QuestScroll_GiveUp] 요청 QuestID = {0}", _questID);
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                // mmo 적용 ///////////////////////////////////////////////
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Quest_GiveUp(MMO.WorldMap_CM_Protocol.CM_QUEST_GIVEUP,
                                                                                                (uint)_questID));
                // /////////////////////////////////////////////////////////
                break;
        }
    }

    //========================================
    // 퀘스트 빠른 이동(순간이동 AOE) 요청
    //========================================
    public void Request_Quest_DirectMove(int _questID)
    {
        // Direct move is sent only from lobby, base and field. On send, the warp follow-up is
        // armed with this quest for FuncQuestWarpAfter_AutoStart to select later.
        LogMgr.LogWarning(LogEnum.Default, "[Quest_DirectMove] 요청 QuestID = {0}", _questID);

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                //개인서버 / 기지 단일서버 - 순간이동 타입 Part 없음
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                //AOE 통신 마법 9501
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Quest_DirectMove(MMO.WorldMap_CM_Protocol.CM_QUEST_DIRECTMOVE, (uint)_questID));

                //Warp Event 분산처리
                SetQuestWarpAfter_AutoStart(true, _questID);
                break;
        }
    }

    //=====================================================================
    //퀘스트에 받은 서버 데이타를 정리한다.
    //=====================================================================
    public void UpdateQuest_Message(RES_QuestInfoDataContainer _data)
    {
        // Announces progress for in-progress quests that sit in a current slot; quests not in a
        // slot are skipped. BATTLE, MONSTER and ITEM quests with a count target above 1 show a
        // notice when the new value exceeds the stored CurCount. Example: CurCount 3, value 4 and
        // target 10 show the notice with 4 and 10.
        if (_data == null)
        {
            return;
        }

        for (int i = 0, count = _data.questList.Count; i < count; ++i)
        {
            int tableId = _data.questList[i].tableId;
            int value = _data.questList[i].questValue;

            QuestInfo findQInfo = GetCurrentQuestInfo(tableId);
            if (findQInfo == null)
            {
                continue;
            }

            //메시지 알림 (전투/몬스터 타입 /  20회 이상)
            if (findQInfo.QuestMMO != null && findQInfo.QuestMMO.count_condition > 1)
            {
                switch ((QuestTitleType)findQInfo.QuestMMO.questType)
                {
                    case QuestTitleType.BATTLE:
                    case QuestTitleType.MONSTER:
                    case QuestTitleType.ITEM:
                        if (findQInfo.CurCount < value)
                        {
                            string[] parameter = new string[] { CommonMethod.GetQuestLocalText
                                                                (findQInfo.QuestMMO.localize_description),
                                                                (value).ToString(),
                                                                findQInfo.QuestMMO.count_condition.ToString()};

                            string result = CommonMethod.GetLocalText("IDS_Notice2_QuestProgress", parameter);
                            CommonMethod.CreateEventOpenSystemNotice(result);
                        }
                        break;
                }
            }

            //메시지 알림(전투/몬스터 타입 / 20회 이상)
            if (findQInfo.QuestScroll != null && findQInfo.QuestScroll.count_condition > 1)
            {
                switch ((QuestTitleType)findQInfo.QuestScroll.questType)
                {
                    case QuestTitleType.BATTLE:
                    case QuestTitleType.MONSTER:
                    case QuestTitleType.ITEM:
                        if (findQInfo.CurCount < value)
                        {
                            string[] parameter = new string[] { CommonMethod.GetQuestLocalText
                                                                (findQInfo.QuestScroll.localize_description),
                                                                (value).ToString(),
                                                                findQInfo.QuestScroll.count_condition.ToString()};

                            string result = CommonMethod.GetLocalText("IDS_Notice2_QuestProgress", parameter);
                            CommonMethod.CreateEventOpenSystemNotice(result);
                        }

                        //자동 Scroll 아이템 사용 처리 !!!
                        if (GameOption.instance.isAutoQuestScroll == true && 
                            (value >= findQInfo.QuestScroll.count_condition && GameItem.instance.GetInventoryItem_QuestID(findQInfo.QuestID) != null))
                        {
                            // Auto-completes a scroll quest when the auto-scroll option is on, the
                            // target is reached and the inventory still holds this quest's scroll
                            // item.
                            instance.Request_QuestComplete(findQInfo.QuestID, findQInfo.eQuestType, 0);
                        }
                        break;
                }
            }
        }
    }

    //=====================================================================
    //서버에 요청하는 퀘스트 데이타 (실제 MMO 데이타를 통신데이타 Converting)
    //=====================================================================
    private void ConvertData(Receive_Quest_Info _from)
    {
        // Converts the raw quest packet. Regular and scroll progress both go into questList
        // (scroll entries carry no grade or change count), and done IDs go into questDoneList. It
        // appends, so ReceivedQuestInfo must be fresh.
        if (_from == null)
        {
            return;
        }


        for (int i = 0; i < _from.lst_info.Count; ++i)
        {
            ReceivedQuestInfo.questList.Add(new RES_QuestProgressEntity((int)_from.lst_info[i].ID,
                                                  (int)_from.lst_info[i].value,
                                                  (int)_from.lst_info[i].grade,
                                                  (int)_from.lst_info[i].changeCount,
                                                  false));
        }

        for (int i = 0; i < _from.lst_scrollInfo.Count; ++i)
        {
            ReceivedQuestInfo.questList.Add(new RES_QuestProgressEntity((int)_from.lst_scrollInfo[i].questID,
                                                  (int)_from.lst_scrollInfo[i].value,
                                                  false));
        }

        for (int i = 0; i < _from.lst_Doneinfo.Count; ++i)
        {
            ReceivedQuestInfo.questDoneList.Add(new RES_QuestDoneEntity((int)_from.lst_Doneinfo[i].questID));
        }
    }

    //=====================================================================
    //진행된 퀘스트의 리프레쉬 조건
    //일단은 개수가 다를때 + 모든 퀘스트셋을 갱신한다.
    //=====================================================================
    private bool IsNeedRefresh(Receive_Quest_Info _from)
    {
        //@Note : 아직 세팅안된 최초 패킷 정보이면서 서버 정보가 없을떄.
        if (_from.lst_info.Count == 0 || UI_WorldQuest_Manager.instance == null)
        {
            // An empty quest list in the packet, or a missing HUD, always asks for a full refresh;
            // bReseted stays set on this path.
            return true;
        }

        //전체 리셋쳐리 되어 ClearAll로 클라가 내렸음에도 기존값을 들고 있을 경우
        //튜토리얼/일반/전투/신무/망블/마블/스크롤 - 갯수 비교
        if (bReseted ||
            UI_WorldQuest_Manager.instance.OnGetQuest_Count(QuestType.MMO) > _from.lst_info.Count ||
            UI_WorldQuest_Manager.instance.OnGetQuest_Count(QuestType.SCROLL) > _from.lst_scrollInfo.Count)
        {
            // A full refresh is also chosen after Reset, or when the HUD holds more MMO or scroll
            // quests than the packet lists. Example: the HUD shows 3 MMO quests and the packet
            // lists 2, so the result is true. The reset mark is consumed here.
            bReseted = false;
            return true;
        }

        //일반 Quest 비교
        for (int i = 0; i < _from.lst_info.Count; i++)
        {
            // Any packet quest the HUD does not know yet forces a full refresh. The partial path
            // is used only when every quest is known.
            QuestInfo qinfo = UI_WorldQuest_Manager.instance.FindQuest_ID((int)_from.lst_info[i].ID);
            if (qinfo == null)
            {
                // 새로운 퀘스트가 추가 되면 리프레쉬한다.
                return true;
            }
        }

        // Scroll Quest 비교
        for (int i = 0; i < _from.lst_scrollInfo.Count; ++i)
        {
            QuestInfo qinfo = UI_WorldQuest_Manager.instance.FindQuest_ID((int)_from.lst_scrollInfo[i].questID);
            if (qinfo == null)
            {
                // 새로운 스크롤 퀘스트가 추가 되면 리프레쉬한다.
                return true;
            }
        }
        return false;
    }

    //==================================================================
    //ReveivedQuest_Set()
    //로그인(CM_QUEST_INFO)서버에 받은 데이타를 listQuestInfo에 저장한다.
    //==================================================================
    public void ReveivedQuest_Set(Receive_Quest_Info _qlist)
    {
        // Handler for the login-style quest packet. Same pipeline as the container overload, but
        // full or partial depending on IsNeedRefresh.
        if (ReceivedQuestInfo != null)
        {
            ReceivedQuestInfo = null;
        }

        // 완료되거나 클리어한 이후의 받는 첫번째의 퀘스트.
        // 로그인중 사망시 로비로 갈 때.
        if (_qlist.result == 2)
        {
            // This result code triggers ResetQuestInfo, which stops navigation, clears runtime
            // data and re-initialises before the conversion below.
            ResetQuestInfo();
        }

        ReceivedQuestInfo = new RES_QuestInfoDataContainer();

        ConvertData(_qlist);
        UpdateQuest_Message(ReceivedQuestInfo);
        CurrentQuestInfo.Clear();

        // Quest 변경사항 들어 왔는지 체크.
        bNeedAllRefresh = IsNeedRefresh(_qlist);

        // With a partial refresh the previous completed list is kept.
        MakeCompleteList(ReceivedQuestInfo, bNeedAllRefresh);
        UpdateQuest_Data(ReceivedQuestInfo);
        Auto_NextSlot();

        Update_ServerData(bNeedAllRefresh);

        // A partial refresh rebuilds the slots only from the quests the packet lists.
        UpdateSortQuest(bNeedAllRefresh);
        Refresh_QuestInfo();

        // Refreshes the marker of the NPC nearest to the player.
        UpdateNPC_Alarm();

        //NoticeManager에 RefreshNotice 호출
        NoticeManager.instance.RefreshNotice(NoticeType.NONE, true, true);

        // @Note : 퀘스트 슬롯의 연관된 예외 처리 해결.
        if (UI_WorldQuest_Manager.instance != null)
        {
            UI_WorldQuest_Manager.instance.Exception_TutorialQuest(false);
        }

        //예외처리 사냥 우선일때 되돌아가기
        Decision_ReturnNPC();

        //Portal Enter 분산처리시 여기서 퀘스트가 종료됨.
        if (PortalEnterAfter_AutoStart == true)
        {
            //주로 필드에서 호출됨.
            //연속으로 텔: 퀘스트 받기 이동 처리시.
            FuncQuestWarpAfter_AutoStart();

            FuncPortalEnterAfter_AutoStart();
            PortalEnterAfter_AutoStart = false;
        }

        // Runs last, after Register_Quest has filled _resultQInfo with the shown quests.
        Exception_ShowGuideUI(true);
    }

    //=====================================================================
    //ReveivedQuest_Set() 호출시
    //MMO 테이블 데이타에 연관된 퀘스트 단계 체크
    //=====================================================================
    private void UpdateQuest_Data(RES_QuestInfoDataContainer _data)
    {
        // Maps server grades 0 to 3 to ranks S, A, B and C, and change counts 0 to 3 to renewal
        // steps 1 to 4; counts of 4 or more all give step 5. Other grades, negative counts and IDs
        // outside the chains leave the node unchanged. Example: grade 2 with change count 7 gives
        // GRADE_B and SETP_5.
        for (int i = 0, count = _data.questList.Count; i < count; ++i)
        {
            int tableId = _data.questList[i].tableId;
            int grade = _data.questList[i].questGrade;
            int ChangeCnt = _data.questList[i].resetCount;

            QuestNodeInfo node = FindQuest_ID(tableId);
            if (node != null)
            {
                switch (grade)
                {
                    case 0:
                        node._qinfo.eRank = eQuestRank.GRADE_S;
                        break;
                    case 1:
                        node._qinfo.eRank = eQuestRank.GRADE_A;
                        break;
                    case 2:
                        node._qinfo.eRank = eQuestRank.GRADE_B;
                        break;
                    case 3:
                        node._qinfo.eRank = eQuestRank.GRADE_C;
                        break;
                    default:
                        //Nothing to do~
                        break;
                }

                switch (ChangeCnt)
                {
                    case 0:
                        node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_1;
                        break;
                    case 1:
                        node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_2;
                        break;
                    case 2:
                        node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_3;
                        break;
                    case 3:
                        node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_4;
                        break;
                    case 4:
                    case 5:
                        node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_5;
                        break;
                }

                //무한 갱신처리
                if (ChangeCnt >= 5)
                {
                    node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_5;
                }
            }
        }
    }

    //=====================================================================
    //Quest Complete 상태 갱신
    //Response CM_QUEST_COMPLETE
    //=====================================================================
    /// <summary>
    /// Receive Quest Complete 연출
    /// </summary>
    public void Received_QuestComplete(MMO.Receive_Quest_Complete result)
    {
        //일반 / 평판 / 스크롤 Quest만 연산처리
        if (result.QuestType == (uint)QuestType.MMO || result.IsScrollType == (uint)1)
        {
            if (IsQuest_MMO((int)result.CompleteQuestID) == true || IsQuest_Scroll((int)result.CompleteQuestID) == true)
            {
                if (result.IsScrollType == (uint)1)
                {
                    // The scroll node is reset before the reward steps, so the scroll can be taken
                    // again.
                    CompleteScrollQuest((int)result.CompleteQuestID);
                }

                // Starts the slot effect now and the delayed Reward_Quest.
                CompleteStep(result);

                //예외처리 사냥 우선일때 가라는 NPC가 퀘스트 시작가능 NPC가 아니거나 
                Reset_UserForceReturnHunt();

                // Converts each item to its equipment form for the auto-equip step; the raw list
                // goes to the inventory.
                _convertEquipItem.Clear();
                for (int i = 0; i < result.lst_BaseItemInfo.Count; ++i)
                {
                    CommonClass.ItemInfo convertItem = new CommonClass.ItemInfo(result.lst_BaseItemInfo[i]);
                    _convertEquipItem.Add(convertItem.equip_item);
                }
                GameItem.instance.AddInventoryItemData(result.lst_BaseItemInfo);

                //장비 퀘스트 완료시 장비 즉시 착용
                if (_convertEquipItem.Count > 0)
                {
                    // Auto-equip is tied to quest 11020: the received equipment is put on only
                    // when that quest's node is already rewarded.
                    int equip_questID = 11020;
                    QuestNodeInfo node = FindQuest_ID(equip_questID);
                    if (node._qinfo.Reward == true)
                    {
                        NetworkData.UserInfo.instance.OnEquipChange(_convertEquipItem, (int)result.CompleteQuestID);
                    }
                }

                // Goods are applied only for positive amounts.
                if (result.Gold > 0)
                {
                    NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, result.Gold);
                }

                if (result.Crystal > 0)
                {
                    NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, result.Crystal);
                }

                if (UI_PanelEXP.instance != null)
                {
                    // m_nCurrentLevel은 3부터 시작한다. .
                    int _level = (int)result.m_nCurrentLevel - 1;
                    // The gauge shows the experience within the current level: total experience
                    // minus the table entry at index level - 1. Example: level 5 with total 12000
                    // and lst_levelExp[4] of 10000 gives 2000.
                    long total_EXP = (long)result.m_nLevelExp - TableManager.instance.lst_levelExp[_level];
                    LogMgr.LogWarning(LogEnum.Default, "Exp : {0}, cur EXP : {1}", result.m_nLevelExp, total_EXP);
                    UI_PanelEXP.instance.SetEXPGauge(total_EXP, NetworkData.UserInfo.instance.data.LeaderCharater, (int)result.m_nCurrentLevel);
                }
            }
        }
        else
        {
            // Other quest types only apply goods and the experience gauge.
            if (result.Gold > 0)
            {
                NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, result.Gold);
            }

            if (result.Crystal > 0)
            {
                NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, result.Crystal);
            }

            if (UI_PanelEXP.instance != null)
            {
                int _level = (int)result.m_nCurrentLevel - 1;
                long total_EXP = (long)result.m_nLevelExp - TableManager.instance.lst_levelExp[_level];
                LogMgr.LogWarning(LogEnum.Default, "Exp : {0},  cur EXP : {1}", result.m_nLevelExp, total_EXP);
                UI_PanelEXP.instance.SetEXPGauge(total_EXP, NetworkData.UserInfo.instance.data.LeaderCharater, (int)result.m_nCurrentLevel);
            }
        }

        //예외처리 - 던전에서 과부하 경고 끄기.
        UI_QuestAlarm_Over.instance.Visible(false);

        //보상 텍스트 출력
        CommonMethod.ShowEpilogue(IsShowEpilogue((int)result.CompleteQuestID));
    }

    /// <summary>
    /// 퀘스트 완료 후 - 스텝 프로세싱
    /// </summary>
    /// <param name="_data"></param>
    public void CompleteStep(MMO.Receive_Quest_Complete _data)
    {
        // Ignores a null packet.
        if (_data == null)
        {
            return;
        }

        // Both coroutines start together. The slot effect plays at once, while Complete_Process3
        // waits AUTOPILOT_DELAYTIME before the reward step.
        StartCoroutine(Complete_Process1(_data));
        StartCoroutine(Complete_Process3(_data));
    }

    /// <summary>
    /// 연출 1 - 슬롯아이템 톡 쏘는 연출
    /// </summary>
    private IEnumerator Complete_Process1(MMO.Receive_Quest_Complete _data)
    {
        if (_data.CompleteQuestID <= 0)
        {
            yield return null;
        }

        // Plays the completion effect on this quest's HUD slot.
        if (UI_WorldQuest_Manager.instance != null)
        {
            UI_WorldQuest_Manager.instance.Complete_SlotFX((int)_data.CompleteQuestID);
        }
    }

    /// <summary>
    /// 연출 3 - 다음 Step으로
    /// </summary>
    private IEnumerator Complete_Process3(MMO.Receive_Quest_Complete _data)
    {
        // Reward_Quest runs AUTOPILOT_DELAYTIME seconds after the completion arrives.
        yield return new WaitForSeconds(AUTOPILOT_DELAYTIME);
        if (_data.CompleteQuestID <= 0)
        {
            yield return null;
        }

        Reward_Quest(_data);
    }

    /// <summary>
    /// Deselects the quest unless autopilot is on, then requests progress on the next chain quest
    /// at its start NPC. Returns true only when that request is sent. The (int, QuestType, int)
    /// arguments bind to the four-parameter Request_QuestProgress with bRefresh false.
    /// </summary>
    private bool NextQuest_Accept(int completeQuestID)
    {
        if (NetworkData.UserInfo.instance.IsAutoPilot() == false)
        {
            NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
        }

        QuestNodeInfo tuqNode = FindQuest_ID(completeQuestID);
        if (tuqNode != null)
        {
            if ((instance != null))
            {
                if (tuqNode.NextQuestID != 0)
                {
                    QuestNodeInfo tuqNext = FindQuest_ID(tuqNode.NextQuestID);
                    if (tuqNext != null)
                    {
                        instance.Request_QuestProgress(tuqNext._qinfo.QuestID, tuqNext._qinfo.eQuestType, tuqNext._qinfo.QuestMMO.npc_start_id);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 보상 담당 루틴 CM_QUEST_REWARD - (미사용)
    /// </summary>
    public void Reward_Quest(int _questID)
    {
        // Starts the episode or completion display and asks for fresh quest info.
        StartCoroutine(Display_Episode(_questID));
        Request_QuestInfo();
    }

    /// <summary>
    /// 퀘스트 보상 및 다음 퀘스트 리팰쉬 연출.
    /// </summary>
    public void Reward_Quest(MMO.Receive_Quest_Complete _data)
    {
        // In lobby, base and field the level-up and goods step runs after QUESTCOMPLETE_UI_DELAY;
        // other scenes skip it.
        if (_data == null)
        {
            return;
        }

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                StartCoroutine(Set_LevelUp_Field(_data));
                break;
            default:
                //nothing to do~~
                break;
        }

        // The reward items are converted again and added as new items. This refills the buffer
        // Received_QuestComplete used.
        _convertEquipItem.Clear();
        for (int i = 0; i < _data.lst_BaseItemInfo.Count; ++i)
        {
            CommonClass.ItemInfo convertItem = new CommonClass.ItemInfo(_data.lst_BaseItemInfo[i]);
            _convertEquipItem.Add(convertItem.equip_item);
        }

        if (_convertEquipItem.Count > 0)
        {
            GameItem.instance.AddNewItem(_convertEquipItem);
        }

        //Notice - 리스트 갱신
        Request_QuestInfo();
    }

    /// <summary>
    /// Applies goods after the UI delay, then runs either the full level-up sequence or just the
    /// episode and unlock messages.
    /// </summary>
    private IEnumerator Set_LevelUp_Field(MMO.Receive_Quest_Complete _data)
    {
        yield return new WaitForSeconds(QUESTCOMPLETE_UI_DELAY);

        if (WorldMap_FieldManager.instance == null)
        {
            yield return null;
        }

        if (_data.Gold > 0)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, _data.Gold);
        }

        if (_data.Crystal > 0)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, _data.Crystal);
        }

        if (_data.levelUp)
        {
            UI_UserInfo_mmo.instance.SetLevel((int)_data.m_nCurrentLevel);

            //Level Up 표시
            AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME, string.Empty);

            //MMO Change.						
            StartCoroutine(Display_Episode((int)_data.CompleteQuestID));

            //Guest 펫 활성화
            GuestPalyer_LevelUP((int)_data.m_nCurrentLevel);

            //Level Up 연출
            LevelUP_FX((int)_data.m_nCurrentLevel);

            //UnlockMessage (에피소드 후 메시지위해 딜레이)
            StartCoroutine(UnlockMessage((int)_data.CompleteQuestID, (int)_data.m_nCurrentLevel));
            // The level is stored before UpdateSortQuest, so quests unlocked by the new level pass
            // the quest_level filter.
            localPlayer_Level = (int)_data.m_nCurrentLevel;
            UpdateSortQuest();

            //NoticeManager에 RefreshNotice 호출
            if (NoticeManager.instance != null)
            {
                NoticeManager.instance.RefreshNotice(NoticeType.NONE, false, true);
            }
        }
        else
        {
            // 임시로 메세지만 호출 
            StartCoroutine(Display_Episode((int)_data.CompleteQuestID));
            //UnlockMessage
            StartCoroutine(UnlockMessage((int)_data.CompleteQuestID, (int)_data.m_nCurrentLevel));
        }
        yield return null;
    }

    /// <summary>
    /// 필드 - 퀘스트 완료 연출 (보상 패킷)
    /// </summary>
    private IEnumerator Set_LevelUp_Field(RES_QUEST_REWARD _data)
    {
        // Reward-packet variant: a level-up is detected by comparing the stored character level
        // with the packet's level.
        yield return new WaitForSeconds(QUESTCOMPLETE_UI_DELAY);

        if (_data.Character == null || WorldMap_FieldManager.instance == null)
        {
            yield return null;
        }

        if (_data.Gold > 0)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, _data.Gold);
        }

        if (_data.Crystal > 0)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, _data.Crystal);
        }

        bool isLevelUp = false;
        // The comparison must happen before UpdateCharacter below overwrites the stored level.
        if (NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level < _data.Character.Level)
        {
            LogMgr.LogWarning(LogEnum.Default, "PreLevel = {0} / NextLevel = {1}",
                            NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level,
                            _data.Character.Level);
            isLevelUp = true;
        }
        else
        {
            isLevelUp = false;
        }

        NetworkData.UserInfo.instance.UpdateCharacter(_data.Character, true);

        if (isLevelUp)
        {
            UI_UserInfo_mmo.instance.SetLevel(_data.Character.Level);
            //Level Up 표시
            AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME, string.Empty);

            //MMO Change.
            StartCoroutine(Display_Episode(_data.QuestID));

            //Guest 펫 활성화
            GuestPalyer_LevelUP(_data.Character.Level);

            //Level Up 연출
            LevelUP_FX(_data.Character.Level);
            // Stored before UpdateSortQuest, so the new level applies to the quest_level filter.
            localPlayer_Level = _data.Character.Level;

            UpdateSortQuest();

            //NoticeManager에 RefreshNotice 호출
            if (NoticeManager.instance != null)
            {
                NoticeManager.instance.RefreshNotice(NoticeType.NONE, false, true);
            }
        }
        else
        {
            // 임시로 메세지만 호출 
            StartCoroutine(Display_Episode(_data.QuestID));
        }

        yield return null;
    }

    /// <summary>
    /// Sends the input-limitation event with false and 0.1 seconds.
    /// </summary>
    public void EndPopup_LevelUp_Field()
    {
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    /// <summary>
    /// 월드맵 - 퀘스트 완료 연출(루틴이 필드와 다르다.)
    /// MMO 테이블 데이타에 연관된 퀘스트 단계 체크
    /// </summary>
    private IEnumerator Set_LevelUp_World(RES_QUEST_REWARD _data)
    {
        // World-map variant: the previous level comes from WorldMapLobby rather than from the user
        // info.
        yield return new WaitForSeconds(QUESTCOMPLETE_UI_DELAY);

        if (_data.Character == null || WorldMapLobby.instance == null)
        {
            yield return null;
        }

        if (_data.Gold > 0)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, _data.Gold);
        }

        if (_data.Crystal > 0)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, _data.Crystal);
        }

        bool isLevelUp = false;
        // Read before UpdateCharacter below runs.
        if (WorldMapLobby.instance.GetLocalCharacter_PreLevel() < _data.Character.Level)
        {
            LogMgr.LogWarning(LogEnum.Default, "PreLevel = {0} / NextLevel = {1}",
                            WorldMapLobby.instance.GetLocalCharacter_PreLevel(),
                            _data.Character.Level);
            isLevelUp = true;
        }
        else
        {
            isLevelUp = false;
        }

        NetworkData.UserInfo.instance.UpdateCharacter(_data.Character, true);

        if (isLevelUp)
        {
            UI_UserInfo_mmo.instance.SetLevel(_data.Character.Level);
            //Level Up 표시
            AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME, string.Empty);

            //MMO Change.
            StartCoroutine(Display_Episode(_data.QuestID));

            //Guest 펫 활성화
            GuestPalyer_LevelUP(_data.Character.Level);

            //Level Up 연출
            LevelUP_FX(_data.Character.Level);
            // Updated ahead of the resort, for the same reason as in the field variant.
            localPlayer_Level = _data.Character.Level;

            UpdateSortQuest();

            //NoticeManager에 RefreshNotice 호출
            if (NoticeManager.instance != null)
            {
                NoticeManager.instance.RefreshNotice(NoticeType.NONE, false, true);
            }
        }
        else
        {
            // 임시로 메세지만 호출 
            StartCoroutine(Display_Episode(_data.QuestID));
        }

        yield return null;
    }

    public void EndPopup_LevelUp_World()
    {
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    //=====================================================================
    //QuestManager에서 유저 레벨을 관리하는데 변경될 시 리프레쉬 시킬 수 있게 ...
    //=====================================================================
    public void Refresh_LocalPlayerLevel(int _playerLevel)
    {
        // Levels of 0 or less become 1. The slots are then resorted, so newly reachable quests can
        // enter on a full refresh.
        if (_playerLevel <= 0) { localPlayer_Level = 1; }
        else { localPlayer_Level = _playerLevel; }

        //레벨에 따른 퀘스트 갱신
        UpdateSortQuest();
    }

    /// <summary>
    /// 선행 퀘스트 완료시 MenuPanel에 Unlock Visible 표시 (에피소드 신)에서 분리 요청
    /// MMO 테이블 데이타에 연관된 퀘스트 단계 체크
    /// </summary>
    public void Call_UnlockMessage(int _completeQuestID, int _currentLevel)
    {
        // Quest ID 0 (UnlockMessageCallType.LEVEL) matches the rows meant for a plain level-up.
        StartCoroutine(UnlockMessage(_completeQuestID, _currentLevel));
    }

    /// <summary>
    /// Shows every unlock row whose questId is the completed quest and whose level equals the
    /// character's current level; _currentLevel is used only for the dungeon unlock check. Nothing
    /// is awaited before the end, so it runs to completion in the frame it is started.
    /// </summary>
    private IEnumerator UnlockMessage(int _completeQuestID, int _currentLevel)
    {
        int playerLevel = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;
        int tableCount = TableManager.instance.tableDataUnlockMessage.GetCount();

        TableDataUnlockMessage _tableDataUnlockMsg = null;
        for (int i = 0; i < tableCount; i++)
        {
            _tableDataUnlockMsg = TableManager.instance.tableDataUnlockMessage.GetDataByIndex(i);
            if (_tableDataUnlockMsg == null)
            {
                continue;
            }

            if (_tableDataUnlockMsg.questId == _completeQuestID && _tableDataUnlockMsg.level == playerLevel)
            {
                // Rows whose localized text is empty show no alarm.
                string message = CommonMethod.GetLocalText(_tableDataUnlockMsg.localize_str);
                if (AlarmMessageManager.instance != null && message.Length > 0)
                {
                    AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_UNLOCK, eDialogType.ONLY_TIME, message, null, null, 0, _tableDataUnlockMsg.eventId);
                }
            }
        }

        //예외처리 스테이지 열리는 부분 Noti 신규 표시
        if (UI_SingleDungeon.instance != null)
        {
            // A non-empty rank string means a single-dungeon stage opened with this quest, and the
            // dungeon notice is refreshed.
            string dungeonRank = UI_SingleDungeon.instance.IsUnLock_Quest(_completeQuestID, _currentLevel);
            if (dungeonRank != string.Empty)
            {
                if (NoticeManager.instance != null)
                {
                    NoticeManager.instance.RefreshNotice(NoticeType.DUNGEON_SINGLE, true, false);
                }
            }
        }

        yield return null;
    }

    public void LevelUP_FX(int _playerLevel)
    {
        // Plays the level-up effect on the local player for the loaded scene; in lobby and field
        // the controller's level is also updated. Base scenes are not handled here.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                if (Lobby.instance != null)
                {
                    PC_LobbyController pc = Lobby.instance.GetPCController();
                    if (pc != null)
                    {
                        CommonMethod.AttachEffect(pc.gameObject, "FX_CH_LevelUp");
                    }
                }
                break;
            case E_SceneType.LOBBY:
                if (WorldMapLobby.instance != null)
                {
                    WorldMap_PC_LobbyController pc = WorldMapLobby.instance.GetLocalPlayerController();
                    if (pc != null)
                    {
                        pc.level = _playerLevel;
                        CommonMethod.AttachEffect(pc.gameObject, "FX_CH_LevelUp");
                    }
                }
                break;
            case E_SceneType.FIELD:
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (pc != null)
                    {
                        pc.SetLevel(_playerLevel);
                        CommonMethod.AttachEffect(pc.gameObject, "FX_CH_LevelUp");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// True when the ID has a row in the MMO quest table.
    /// </summary>
    public bool IsQuest_MMO(int _questID)
    {
        TableDataQuestMMO data = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (data != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 퀘스트 아이디를 통해 에필로그 표시 유무를 판별합니다.
    /// </summary>
    public int IsShowEpilogue(int _questID)
    {
        // Epilogue index from the MMO table; 0 for scroll or unknown IDs.
        TableDataQuestMMO data = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (data != null)
        {
            return data.show_epilogue_index;
        }
        return 0;
    }

    /// <summary>
    /// True when the ID has a row in the scroll quest table.
    /// </summary>
    public bool IsQuest_Scroll(int _questID)
    {
        TableDataQuestScroll data = TableManager.instance.tableDataQuestScroll.GetData(_questID);
        if (data != null)
        {
            return true;
        }

        return false;
    }

    //CurrentQuestInfo에 등록된 Quest를 찾음
    public QuestInfo GetCurrentQuestInfo(int _questID)
    {
        // Searches only the current slots, so quests outside them return null.
        if (CurrentQuestInfo.Count == 0)
        {
            return null;
        }

        _resultItem = null;
        Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();
        while (value.MoveNext())
        {
            List<QuestNodeInfo> item = value.Current.Value;
            if (item != null)
            {
                _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                        { return item_._qinfo.QuestID == _questID; });

                if (_resultItem != null)
                {
                    return _resultItem._qinfo;
                }
            }
        }

        return null;
    }

    //CurrentQuestInfo에 등록된 Quest를 찾음
    public int GetCurrentQuestIndex(int _questID)
    {
        // Returns the key of the slot holding this quest, or -1. RemoveQuestScroll uses it to
        // delete that slot.
        if (CurrentQuestInfo.Count == 0)
        {
            return -1;
        }

        _resultItem = null;
        Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();
        while (value.MoveNext())
        {
            int indexKey = value.Current.Key;
            List<QuestNodeInfo> item = value.Current.Value;
            if (item != null)
            {
                _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                        { return item_._qinfo.QuestID == _questID; });

                if (_resultItem != null)
                {
                    return indexKey;
                }
            }
        }

        return -1;
    }

    //=====================================================================
    //Naigation_Stop
    //진행되는 이동 및 길찾기 멈추기
    //=====================================================================
    public void Naigation_Stop(eSTATUSPLAYER_AUTOPILOT _stopStatus = eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK,
                               int _questID = -1,
                               bool _autoReturnNPC = false,
                               bool _UserForceReturnNPC = true)
    {
        //유저 프리 퀘스트 예외처리
        if (_questID != -1 && _autoReturnNPC)
        {
            // With a quest ID and auto-return, navigation stops only when that quest is selected
            // or no quest is.
            int currentQuestID = NetworkData.UserInfo.instance.GetCurrentQuestID();
            if ( currentQuestID != -1 && currentQuestID != _questID)
            { 
                return;
            }
        }

        // Both return flags false mark an explicit stop, which also clears the slot effect and the
        // battle-first return flag.
        bool bStop = false;

        //사냥우선 끝나고 코루틴 실행.
        if (_autoReturnNPC == false && _UserForceReturnNPC == false)
        {
            bStop = true;
        }

        // Guild lobby and other scenes have no controller to stop here.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    PC_LobbyController pc = Lobby.instance.GetPCController();
                    if (pc != null)
                    {
                        pc.Navigation_Stop(_stopStatus);
                        if (bStop)
                        {
                            UI_WorldQuest_Manager.instance.Reset_SlotFX();
                            instance.Reset_UserForceReturnHunt();
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController world_pc = WorldMapLobby.instance.GetLocalPlayerController();
                if (world_pc != null)
                {
                    world_pc.Navigation_Stop(_stopStatus);
                    if (bStop)
                    {
                        UI_WorldQuest_Manager.instance.Reset_SlotFX();
                        instance.Reset_UserForceReturnHunt();
                    }
                }
                break;
            case E_SceneType.FIELD:
                WorldMap_PC_Controller field_pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (field_pc != null)
                {
                    field_pc.Navigation_Stop(_stopStatus, false);
                    if (bStop)
                    {
                        UI_WorldQuest_Manager.instance.Reset_SlotFX();
                        instance.Reset_UserForceReturnHunt();
                    }
                }
                break;
            default:
                break;
        }
    }

    //==========================================
    //선택, 완료되지 않고 n번째 출력된 슬롯을 선별해서 길찾기 처리함.
    //==========================================
    public void Call_PathFind_Auto(int _questID)
    {
        // Acts only during autopilot.
        if (NetworkData.UserInfo.instance.IsAutoPilot() == false)
        {
            return;
        }

        //찾기 처리.
        QuestInfo questInfo = GetCurrentQuestInfo(_questID);
        // A quest that is not in the slots falls back to the stored go-to target. A zero position
        // from NextPathPoint means no point was found.
        if (questInfo == null)
        {
            if (NetworkData.UserInfo.instance.IsAutoPilot_GoTo() == true)
            {
                if (PathGuideManager.instance != null)
                {
                    PointInfo findPathed_go = PathGuideManager.instance.NextPathPoint(NetworkData.UserInfo.instance.GetPathGoTo());
                    if (findPathed_go.position != Vector3.zero && instance != null)
                    {
                        PathGuideManager.instance.PathFind_Start(findPathed_go);
                        return;
                    }
                }
                return;
            }
            else
            {
                LogMgr.LogWarning(LogEnum.Default, "[Error] 선택되어 있던 퀘스트의 정보가 CurrentQuestList에 없습니다.");
                return;
            }
        }

        //MMO
        TableDataQuestMMO table = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        // LEVELUP quests do not start pathfinding until they are complete.
        if (table != null)
        {
            //레벨퀘스트 아닌경우 Complete가 아니면 길찾기 취소
            if (table.questType == (int)QuestTitleType.LEVELUP && questInfo.Complete == false)
            {
                LogMgr.LogWarning(LogEnum.Default, "[PathFind Skip] LevelUp/MAKEITEM Quest미며, Complete false이다");
                return;
            }

            if (PathGuideManager.instance != null)
            {
                // bUserForceReturnHunt is passed through, so the path point can take a
                // battle-first return into account.
                PointInfo findPathed = PathGuideManager.instance.NextPathPoint(questInfo, _UserForceReturnHunt: bUserForceReturnHunt);
                if (findPathed.position != Vector3.zero && instance != null)
                {
                    PathGuideManager.instance.PathFind_Start(findPathed);
                    // Only MMO quests mark their target NPC.
                    UI_WorldQuest_Alarm.instance.ExecuteTargetNPC(_questID);
                }
            }
        }

        //Scroll
        TableDataQuestScroll table_scroll = TableManager.instance.tableDataQuestScroll.GetData(_questID);
        // Scroll quests path-find the same way but mark no target NPC.
        if (table_scroll != null)
        {
            if (PathGuideManager.instance != null)
            {
                PointInfo findPathed = PathGuideManager.instance.NextPathPoint(questInfo, _UserForceReturnHunt: bUserForceReturnHunt);
                if (findPathed.position != Vector3.zero && instance != null)
                {
                    PathGuideManager.instance.PathFind_Start(findPathed);
                }
            }
        }
    }

    public float AutoPilot_DelayTime()
    {
        return AUTOPILOT_DELAYTIME;
    }

    public bool Call_PathFind(PathGoTo _pathGoTo)
    {
        // Stops navigation for the selected quest with both return flags false, which also clears
        // the slot effect and the return flag. It then stores the go-to target and starts
        // pathfinding. Returns true only when a path start point was found.
        if (instance == null) return false;

        //예외: 스크롤 퀘스트 상호 자동 예외처리
        int currentQuestID = NetworkData.UserInfo.instance.GetCurrentQuestID();
        if ( currentQuestID != -1)
        {
            Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, currentQuestID, false, false);
        }

        //여따 갈곳정보 정리해주고 길찾기 호출 하세요.
        NetworkData.UserInfo.instance.SetAutoPilot_GoTo(_pathGoTo);

        //찾기 처리.
        if (NetworkData.UserInfo.instance.IsAutoPilot_GoTo() == true)
        {
            if (PathGuideManager.instance != null)
            {
                PointInfo findPathed = PathGuideManager.instance.NextPathPoint(NetworkData.UserInfo.instance.GetPathGoTo());
                if (findPathed.position != Vector3.zero && instance != null)
                {
                    PathGuideManager.instance.PathFind_Start(findPathed);
                    return true;
                }
            }
        }    


        return false;
    }

    public void Naigation_Stop(int _questID)
    {
        // Stops navigation only when this quest is the selected one.
        if (NetworkData.UserInfo.instance.GetCurrentQuestID() != _questID)
        {
            return;
        }

        //찾기 처리.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    PC_LobbyController pc = Lobby.instance.GetPCController();
                    if (pc != null)
                    {
                        if (pc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK) == true)
                        {
                            return;
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController world_pc = WorldMapLobby.instance.GetLocalPlayerController();
                if (world_pc != null)
                {
                    if (world_pc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK) == true)
                    {
                        return;
                    }
                }
                break;
            case E_SceneType.FIELD:
                WorldMap_PC_Controller field_pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (field_pc != null)
                {
                    if (field_pc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, false) == true)
                    {
                        return;
                    }
                }
                break;
            default:
                break;
        }
    }

    public List<QuestInfo> FindQuestInfo_RepeatType(QuestRepeatType _questRepeatType, int _selectedArea)
    {
        // Clears and returns the shared _resultQInfo, replacing what Register_Quest left in it.
        // MMO quests must match both the repeat type and the map reference ID.
        _resultQInfo.Clear();

        if (listQuestInfo.Count > 0)
        {
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i]._qinfo != null)
                        {
                            QuestInfo qInfo = item[i]._qinfo;
                            if (qInfo != null)
                            {
                                switch (qInfo.eQuestType)
                                {
                                    case QuestType.MMO:
                                        if (qInfo.QuestMMO.repeatType == (int)_questRepeatType && qInfo.QuestMMO.mapTableReferenceID == _selectedArea)
                                        {
                                            _resultQInfo.Add(qInfo);
                                        }
                                        break;
                                    case QuestType.SCROLL:
                                        if (qInfo.QuestMMO.repeatType == (int)_questRepeatType)
                                        {
                                            _resultQInfo.Add(qInfo);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        return _resultQInfo;
    }

    //==========================================
    //등급을 리턴
    //==========================================
    public eQuestRank GetQuestGrade(int _questID)
    {
        // Rank of a chain quest; GRADE_B when the ID is not found.
        if (listQuestInfo.Count > 0)
        {
            _resultItem = null;
            Dictionary<int, List<QuestNodeInfo>>.Enumerator value = listQuestInfo.GetEnumerator();

            while (value.MoveNext())
            {
                List<QuestNodeInfo> item = value.Current.Value;
                if (item != null)
                {
                    _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                            { return item_._qinfo.QuestID == _questID; });

                    if (_resultItem != null)
                    {
                        return _resultItem._qinfo.eRank;
                    }
                }
            }
        }

        return eQuestRank.GRADE_B;
    }

    // 인스턴스의 던젼 ( 한번만하고 완료표시하는 타입 : 인트로 )
    // 완료하고 NPC에 알림이 끝났는지에 대한 정보.
    public bool IsInstanceComplete(int _questID)
    {
        // For a chain quest: false if the alarm UI is missing, and true when the quest is not the
        // target NPC's quest and has no end NPC. Any scroll quest counts as complete. Example: an
        // untargeted chain quest with end NPC 0 returns true.
        QuestNodeInfo node = FindQuest_ID(_questID);
        if (node != null)
        {
            if (UI_WorldQuest_Alarm.instance == null)
            {
                return false;
            }

            bool bActive = UI_WorldQuest_Alarm.instance.IsTargetNPC(node._qinfo.QuestMMO.questID);
            if (bActive == false && node._qinfo.QuestMMO.npc_end_id == 0)
            {
                return true;
            }
        }

        QuestNodeInfo nodeScroll = FindScroll_ID(_questID);
        if (nodeScroll != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 퀘스트 신규 / 갱신 등급 확인
    /// </summary>
    /// <param name="_qInfo">Q info.</param>
    public void Received_GradeChange(MMO.Receive_Quest_Grade_Change _qInfo)
    {
        // Applies a grade-change reply with the same mappings as UpdateQuest_Data, then goods, a
        // resort and an info-window refresh with the grade flag. Unknown IDs change nothing.
        QuestNodeInfo node = FindQuest_ID((int)_qInfo.questInfo.ID);
        if (node != null)
        {
            switch ((int)_qInfo.questInfo.grade)
            {
                case 0:
                    node._qinfo.eRank = eQuestRank.GRADE_S;
                    break;
                case 1:
                    node._qinfo.eRank = eQuestRank.GRADE_A;
                    break;
                case 2:
                    node._qinfo.eRank = eQuestRank.GRADE_B;
                    break;
                case 3:
                    node._qinfo.eRank = eQuestRank.GRADE_C;
                    break;
                default:
                    //nothing to do~~
                    break;
            }

            LogMgr.LogWarning(LogEnum.Default, "등급 갱신 카운트 : {0}", _qInfo.questInfo.changeCount);
            switch (_qInfo.questInfo.changeCount)
            {
                case 0:
                    node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_1;
                    break;
                case 1:
                    node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_2;
                    break;
                case 2:
                    node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_3;
                    break;
                case 3:
                    node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_4;
                    break;
                case 4:
                case 5:
                    node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_5;
                    break;
            }

            //무한 갱신처리
            if ((int)_qInfo.questInfo.changeCount >= 5)
            {
                node._qinfo.eRenewalStep = eQuestRenewalSTEP.SETP_5;
            }

            //골드/젬/큐브 재화표시 추가/국내
            if (_qInfo.Gold > 0)
            {
                NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, _qInfo.Gold);
            }

            if (_qInfo.Crystal > 0)
            {
                NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, _qInfo.Crystal);
            }

            UpdateSortQuest();
            Refresh_QuestInfo(node, true);
        }
    }

    private void Refresh_QuestInfo(QuestNodeInfo _qNodeinfo, bool _gradeRefresh = false)
    {
        // Refreshes the info window only while it is active.
        if (UI_WorldQuest_Info.instance != null)
        {
            //지원 데이터 갱신
            if (UI_WorldQuest_Info.instance.gameObject.activeSelf == true)
            {
                //정보 데이터 갱신
                UI_WorldQuest_Info.instance.RefreshQuest(_qNodeinfo, _gradeRefresh);
            }
        }
    }

    private void Refresh_QuestInfo()
    {
        // Finds the slot node for the quest the info window shows and refreshes it once. A quest
        // outside the slots is not refreshed.
        if (UI_WorldQuest_Info.instance != null)
        {
            //지원 데이터 갱신
            if (UI_WorldQuest_Info.instance.gameObject.activeSelf == true)
            {
                _resultItem = null;
                if (CurrentQuestInfo.Count > 0)
                {
                    Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

                    while (value.MoveNext())
                    {
                        int indexKey = value.Current.Key;
                        List<QuestNodeInfo> item = value.Current.Value;
                        if (item != null)
                        {
                            _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                    { return item_._qinfo.QuestID == UI_WorldQuest_Info.instance.questInfo.QuestID; });

                            if (_resultItem != null)
                            {
                                //정보 데이터 갱신
                                UI_WorldQuest_Info.instance.RefreshQuest(_resultItem, false);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    //=====================================================================
    //스크롤 퀘스트 포기 - Receive_Quest_GiveUp 처리 루틴
    //=====================================================================
    public void Received_QuestScroll_GiveUp(MMO.Receive_Quest_GiveUp _result)
    {
        // A zero ID is ignored. The close, sound and message run only when a scroll was actually
        // removed.
        if (_result.questID != 0)
        {
            if (RemoveQuestScroll((int)_result.questID) == true)
            {
                UI_QuestInfo_Scroll.instance.OnClicked_Close();

                //스크롤 해제 연출 + Display Message
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_TAKE_ORBTHROW));
                DisplayScrollQuest((int)_result.questID, eQuestScroll_Message.DELETE);
            }
        }
    }

    //=====================================================================
    //Received_QuestScroll_GiveUp 에서 사용
    //=====================================================================
    private bool RemoveQuestScroll(int _questID)
    {
        // Removes one in-progress scroll: resets its node, deletes its slot, removes its server
        // entry and tells the HUD. It returns right after RemoveAt, so the loop does not continue
        // over the shifted list.
        if (ReceivedQuestInfo == null || UI_WorldQuest_Manager.instance == null)
        {
            return false;
        }

        for (int i = 0, count = ReceivedQuestInfo.questList.Count; i < count; ++i)
        {
            RES_QuestProgressEntity serverQuest = ReceivedQuestInfo.questList[i];
            QuestNodeInfo nodeScroll = FindScroll_ID(serverQuest.tableId);
            if (nodeScroll != null && nodeScroll._qinfo != null)
            {
                if (nodeScroll._qinfo.QuestID != _questID)
                {
                    continue;
                }

                nodeScroll._qinfo.ResetData();
                int curQuestid = GetCurrentQuestIndex(serverQuest.tableId);
                if (curQuestid != -1)
                {
                    CurrentQuestInfo.Remove(curQuestid);
                }

                ReceivedQuestInfo.questList.RemoveAt(i);
                UI_WorldQuest_Manager.instance.RemoveQuest(serverQuest.tableId);

                return true;
            }
        }

        return false;
    }

    //========================================
    //NPC 알림 처리
    //========================================
    /// <summary>
    /// Hud 명령
    /// 줄 간판 업데이트(받을 수 있는 퀘스트 유무)
    /// 화면에 보여지는 상황체크하여 알림 표시
    /// </summary>
    private void UpdateNPC_Alarm()
    {
        // Refreshes the marker of the NPC nearest to the player in the loaded scene; skipped while
        // the quest info window is active.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    int npcID = Lobby.instance.GetNPCID_PlayerCloser();
                    if (npcID > 0)
                    {
                        NPC_LobbyController npc = Lobby.instance.GetNPCController(npcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNew_Alarm();
                            }
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                if (WorldMapLobby.instance != null)
                {
                    int npcID = WorldMapLobby.instance.GetNPCID_PlayerCloser();
                    if (npcID > 0)
                    {
                        NPC_LobbyController npc = WorldMapLobby.instance.GetNPCController(npcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNew_Alarm();
                            }
                        }
                    }
                }
                break;
            case E_SceneType.FIELD:
                if (WorldMap_FieldManager.instance != null)
                {
                    int npcID = WorldMap_FieldManager.instance.GetPlayerMgr().GetNPCID_PlayerCloser();
                    if (npcID > 0)
                    {
                        NPC_LobbyController npc = WorldMap_FieldManager.instance.GetPlayerMgr().GetNPCController(npcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNew_Alarm();
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// NPC ID로 강제로 NPC Hud 알림 갱신,
    /// WorldMap_PC_Controller 도 처리 중
    /// </summary>
    private void ForceUpdate_NPCAlarm(int _npcID)
    {
        // NPC ID 0 means no NPC.
        if (_npcID == 0)
        {
            return;
        }

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    NPC_LobbyController npc = Lobby.instance.GetNPCController(_npcID);
                    if (npc != null)
                    {
                        if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                        {
                            npc.UpdateNew_Alarm();
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                if (WorldMapLobby.instance != null)
                {
                    NPC_LobbyController npc = WorldMapLobby.instance.GetNPCController(_npcID);
                    if (npc != null)
                    {
                        if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                        {
                            npc.UpdateNew_Alarm();
                        }
                    }
                }
                break;
            case E_SceneType.FIELD:
                if (WorldMap_FieldManager.instance != null)
                {
                    NPC_LobbyController npc = WorldMap_FieldManager.instance.GetPlayerMgr().GetNPCController(_npcID);
                    if (npc != null)
                    {
                        if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                        {
                            npc.UpdateNew_Alarm();
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// CurrentQuestListSort로 -> NPC 퀘스트 알림 - 각 신에서 첫번째 NPC만 체크한다
    /// </summary>
    public void UpdateFirstNPC_Alarm()
    {
        // Like UpdateNPC_Alarm, but calls UpdateNewFirst_Alarm on the nearest NPC.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    int npcID = Lobby.instance.GetNPCID_PlayerCloser();
                    if (npcID > 0)
                    {
                        NPC_LobbyController npc = Lobby.instance.GetNPCController(npcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNewFirst_Alarm();
                            }
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                if (WorldMapLobby.instance != null)
                {
                    int npcID = WorldMapLobby.instance.GetNPCID_PlayerCloser();
                    if (npcID > 0)
                    {
                        NPC_LobbyController npc = WorldMapLobby.instance.GetNPCController(npcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNewFirst_Alarm();
                            }
                        }
                    }
                }
                break;
            case E_SceneType.FIELD:
                if (WorldMap_FieldManager.instance != null)
                {
                    int npcID = WorldMap_FieldManager.instance.GetPlayerMgr().GetNPCID_PlayerCloser();
                    if (npcID > 0)
                    {
                        NPC_LobbyController npc = WorldMap_FieldManager.instance.GetPlayerMgr().GetNPCController(npcID);
                        if (npc != null)
                        {
                            if (UI_WorldQuest_Info.instance.isActiveAndEnabled == false)
                            {
                                npc.UpdateNewFirst_Alarm();
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 완료된 퀘스트는 다음 퀘스트의 Start NPC 자리로 알림 표시
    ///  distSQR의 추가 표시 - 진행중인 퀘스트의 End NPC 자리로 알림 표시.
    /// </summary>
    public void ReceivedQuest_NPCAlarm(QuestInfo _quest)
    {
        // Only a completed, unrewarded MMO quest refreshes the marker of its end NPC.
        if (_quest == null)
        {
            return;
        }

        //완료단계, 보상단계에서 체크 ( 단 보상단계이면서 다시 진행하는 경우도 있음 _ePreStatus != eQuestReward.CLEAR )
        if (_quest.Complete == true && _quest.Reward == false)
        {
            switch (_quest.eQuestType)
            {
                case QuestType.MMO:
                    ForceUpdate_NPCAlarm(_quest.QuestMMO.npc_end_id);
                    break;
                case QuestType.SCROLL:
                    //ScrollType은 퀘스트를 받는 곳이 없음으로 넘어간다
                    break;
            }
        }
    }

    public QuestTitleType GetQuestTitleType(int _questID)
    {
        // Checks the MMO table first, then the scroll table; NONE when neither has the ID.
        TableDataQuestMMO questtable = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        if (questtable != null)
        {
            return (QuestTitleType)questtable.questType;
        }
        else
        {
            TableDataQuestScroll scrolltable = TableManager.instance.tableDataQuestScroll.GetData(_questID);
            if (scrolltable != null)
            {
                return (QuestTitleType)scrolltable.questType;
            }
        }

        return QuestTitleType.NONE;
    }

    public bool IsTutorialComplete(QuestInfo _qInfo)
    {
        return false;
    }

    public bool IsTutorialQuest(int _questID)
    {       
        return false;
    }

    public void Call_Display_Episode(int _completQuestID)
    {
        // Starts the episode or completion display for a finished quest.
        StartCoroutine(Display_Episode(_completQuestID));
    }

    private IEnumerator Display_Episode(int _completQuestID)
    {
        // A chain quest with an episode shows the episode alarm; a chain quest whose episode is
        // not found shows nothing. Quests without an episode show a completion alarm titled with
        // the quest name.
        QuestInfo qInfo = null;
        QuestNodeInfo _completedQuestInfo = FindQuest_ID(_completQuestID);
        if (_completedQuestInfo != null && _completedQuestInfo.EpisodeActionID > 0)
        {
            EpisodeInfo headEpisodeInfo = Find_EpisodeID(_completedQuestInfo.EpisodeActionID);
            if (headEpisodeInfo != null)
            {
                QuestNodeInfo node = FindQuest_ID(_completQuestID);
                if (node != null)
                {
                    qInfo = node._qinfo;
                }

                // Example: with max_step 3, current_step 3 uses the episode-end alarm and step 2
                // uses the normal one.
                if (headEpisodeInfo._tableEpisode.current_step == headEpisodeInfo._tableEpisode.max_step)
                {
                    //에피소드 마지막 단계
                    AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_EPISODE_END, eDialogType.ONCE_PLAY,
                                                            _completedQuestInfo.EpisodeActionID, headEpisodeInfo._tableEpisode.current_step, headEpisodeInfo._tableEpisode.max_step, qInfo);
                }
                else
                {
                    //일반 에피스드
                    AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_EPISODE, eDialogType.ONCE_PLAY,
                                                            _completedQuestInfo.EpisodeActionID, headEpisodeInfo._tableEpisode.current_step, headEpisodeInfo._tableEpisode.max_step, qInfo);
                }
            }
        }
        else
        {
            //연관된 에피스드 없으나, Alway 띄워줘야한다 - 일일퀘스트 등 등등
            TableDataQuestMMO td = TableManager.instance.tableDataQuestMMO.GetData(_completQuestID);
            TableDataQuestScroll ts = TableManager.instance.tableDataQuestScroll.GetData(_completQuestID);

            string questTitle = string.Empty;
            // MMO rows take priority. A scroll quest is also reset, so it can be taken again.
            if (td != null)
            {
                string quesetname = CommonMethod.GetQuestLocalText(td.localize_questtitle);
                questTitle = "[" + quesetname + "]" + CommonMethod.GetLocalText("IDS_QuestInfo_Npc_Name");
                QuestNodeInfo node = FindQuest_ID(_completQuestID);
                
                if ( node != null)
                {
                    qInfo = node._qinfo;
                }
            }
            else if (ts != null)
            {
                string quesetname = CommonMethod.GetQuestLocalText(ts.localize_questtitle);
                questTitle = "[" + quesetname + "]" + CommonMethod.GetLocalText("IDS_QuestInfo_Npc_Name");

                QuestNodeInfo node = FindScroll_ID(_completQuestID);
                if (node != null)
                {
                    qInfo = node._qinfo;
                }

                CompleteScrollQuest(_completQuestID);
            }

            // With neither table row, the alarm is shown with an empty title and no quest info.
            AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_QUESTCOMPLETE, eDialogType.ONLY_TIME, questTitle, qInfo);
        }

        yield return null;
    }

    /// <summary>
    /// 예외처리 : 보상요청 과부화 Condition 추가 - 보상텍스트 표시 후 남아지 갯수보상 처리
    /// </summary>
    public int GetOverType_Gold(QuestInfo _questInfo, bool bSummary = false)
    {
        // Gold for the over-count steps. The base is the rank's entry (S at index 0, A 1, B 2, C
        // 3). Each step's share is the base times its rate in units of 1/10000, and the result is
        // truncated to int on return. Without an over-type row the base alone is returned; a rank
        // outside S to C gives a base of 0.
        float value = 0.0f;
        TableDataQuestMMO table = TableManager.instance.tableDataQuestMMO.GetData(_questInfo.QuestID);
        if (table == null)
        {
            return (int)value;
        }

        //등급보상 골드 리턴
        int _gold = 0;
        switch (_questInfo.eRank)
        {
            case eQuestRank.GRADE_S:
                _gold = table.gradeRewardGold[0];
                break;
            case eQuestRank.GRADE_A:
                _gold = table.gradeRewardGold[1];
                break;
            case eQuestRank.GRADE_B:
                _gold = table.gradeRewardGold[2];
                break;
            case eQuestRank.GRADE_C:
                _gold = table.gradeRewardGold[3];
                break;
        }

        TableDataQuestOverType tableOverType = TableManager.instance.tableDataQuestOverType.GetData(table.OverRefID);
        if (tableOverType == null)
        {
            return _gold;
        }

        float setp1_rates = _gold * ((float)tableOverType.step1_gold_rates * 0.0001f);
        float setp2_rates = _gold * ((float)tableOverType.step2_gold_rates * 0.0001f);
        float setp3_rates = _gold * ((float)tableOverType.step3_gold_rates * 0.0001f);

        // Summary gives the total to show: the base for NONE and STEP_1, the base plus the STEP_1
        // share for STEP_2, and for STEP_3 the base plus the STEP_3 share when bFullCount is set,
        // else the base plus the STEP_2 share. Example: base 1000 with rates 1000, 2500 and 5000
        // gives shares 100, 250 and 500; STEP_2 shows 1100 and a full STEP_3 shows 1500.
        if (bSummary)
        {
            switch (_questInfo.eCompleteStep)
            {
                case eQuestCompleteSTEP.NONE:
                case eQuestCompleteSTEP.SETP_1:
                    value = _gold;
                    break;
                case eQuestCompleteSTEP.SETP_2:
                    value = _gold + setp1_rates;
                    break;
                case eQuestCompleteSTEP.SETP_3:
                    {
                        //SETP3 MAX 값시에는 Over Gold는 1회만 받는다.
                        if (_questInfo.bFullCount)
                        {
                            value = _gold + setp3_rates;
                        }
                        else
                        {
                            value = _gold + setp2_rates;
                        }
                    }
                    break;
            }
        }
        else
        {
            // Otherwise returns the increment for reaching the current step: the STEP_1 share,
            // then the difference from the previous share. In the same example STEP_2 gives 150
            // and STEP_3 gives 250; NONE gives 0.
            switch (_questInfo.eCompleteStep)
            {
                case eQuestCompleteSTEP.NONE:
                    //초기화
                    break;
                case eQuestCompleteSTEP.SETP_1:
                    value = setp1_rates;
                    break;
                case eQuestCompleteSTEP.SETP_2:
                    value = setp2_rates - setp1_rates;
                    break;
                case eQuestCompleteSTEP.SETP_3:
                    value = setp3_rates - setp2_rates;
                    break;
            }
        }

        return (int)value;
    }

    /// <summary>
    /// 예외처리 : 보상요청 과부화 Condition 추가 - 보상텍스트 표시 후 남아지 갯수보상 처리
    /// </summary> 
    public int GetOverType_Exp(QuestInfo _questInfo, bool bSummary = false)
    {
        // Experience counterpart of GetOverType_Gold, using the exp rate columns; the steps
        // combine the same way.
        float value = 0.0f;
        TableDataQuestMMO table = TableManager.instance.tableDataQuestMMO.GetData(_questInfo.QuestID);
        if (table == null)
        {
            return (int)value;
        }

        //등급보상 경험치 리턴
        int _expValue = 0;
        switch (_questInfo.eRank)
        {
            case eQuestRank.GRADE_S:
                _expValue = table.gradeRewardExp[0];
                break;
            case eQuestRank.GRADE_A:
                _expValue = table.gradeRewardExp[1];
                break;
            case eQuestRank.GRADE_B:
                _expValue = table.gradeRewardExp[2];
                break;
            case eQuestRank.GRADE_C:
                _expValue = table.gradeRewardExp[3];
                break;
        }

        TableDataQuestOverType tableOverType = TableManager.instance.tableDataQuestOverType.GetData(table.OverRefID);
        if (tableOverType == null)
        {
            return _expValue;
        }

        float setp1_rates = _expValue * ((float)tableOverType.step1_exp_rates * 0.0001f);
        float setp2_rates = _expValue * ((float)tableOverType.step2_exp_rates * 0.0001f);
        float setp3_rates = _expValue * ((float)tableOverType.step3_exp_rates * 0.0001f);

        // Example: base 2000 with exp rates 500, 1000 and 2000 gives shares 100, 200 and 400. A
        // summary at STEP_2 is 2100, and a full STEP_3 is 2400.
        if (bSummary)
        {
            switch (_questInfo.eCompleteStep)
            {
                case eQuestCompleteSTEP.NONE:
                case eQuestCompleteSTEP.SETP_1:
                    value = _expValue;
                    break;
                case eQuestCompleteSTEP.SETP_2:
                    value = _expValue + setp1_rates;
                    break;
                case eQuestCompleteSTEP.SETP_3:
                    {
                        //SETP3 MAX 값시에는 Over Gold는 1회만 받는다.
                        if (_questInfo.bFullCount)
                        {
                            value = _expValue + setp3_rates;
                        }
                        else
                        {
                            value = _expValue + setp2_rates;
                        }
                    }
                    break;
            }
        }
        else
        {
            // Increments work as in the gold version; NONE falls through to 0.
            switch (_questInfo.eCompleteStep)
            {
                case eQuestCompleteSTEP.SETP_1:
                    value = setp1_rates;
                    break;
                case eQuestCompleteSTEP.SETP_2:
                    value = setp2_rates - setp1_rates;
                    break;
                case eQuestCompleteSTEP.SETP_3:
                    value = setp3_rates - setp2_rates;
                    break;
            }
        }

        return (int)value;
    }

    /// <summary>
    /// 반복 타입?
    /// </summary>
    public int GetQuest_RepeatType(int _questID)
    {
        // MMO repeat type first, then scroll; 0 when neither table has the ID.
        TableDataQuestMMO tableMMO = TableManager.instance.tableDataQuestMMO.GetData(_questID);
        TableDataQuestScroll tableScroll = TableManager.instance.tableDataQuestScroll.GetData(_questID);

        if (tableMMO != null)
        {
            return tableMMO.repeatType;
        }

        if (tableScroll != null)
        {
            return tableScroll.repeatType;
        }

        return 0;
    }

    public void ExceptionQuest_Tutorial(int _questID)
    {
        // Sets the quest that ProgressQuest_TutorialComplete will push.
        tutorial_questID = _questID;
    }


    //========================================
    // Cheat
    //========================================
    /// <summary>
    /// 튜토리얼 마블 / 강화 처리 ticket 강제 완료 여부
    /// </summary>
    public void ProgressQuest_TutorialComplete()
    {
        // Needs tutorial_questID to be set; a quest that is already complete sends nothing.
        if (tutorial_questID == 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] ExceptionQuest_TutorialMarble ID가 설정되지 않았습니다.");
            return;
        }

        QuestNodeInfo node = FindQuest_ID(tutorial_questID);
        // Passes the quest's title type first, which matches the three-int Request_QuestProgress
        // that leaves bRefresh unchanged.
        if (node != null)
        {
            if (node._qinfo.Complete == true)
            {
                return;
            }

            //퀘스트 진행 사이클~~
            instance.Request_QuestProgress(node._qinfo.QuestMMO.questType, node._qinfo.QuestID, node._qinfo.NpcID);
            LogMgr.LogWarning(LogEnum.Default, "[Send] ProgressQuest_TutorialMarble~~~~~~~~~~~~");
        }
    }

    /// <summary>
    /// 치트 Auto 중복 방지
    /// </summary>
    public void SetCheatWorking(bool _work)
    {
        // Gates Auto_NextSlot.
        isCheatWorking = _work;
    }

    public bool GetCheatWorking()
    {
        return isCheatWorking;
    }

    /// <summary>
    /// 서버 요청 중
    /// </summary>
    public void SetWaitResponseServer(bool _wait)
    {
        // Set by Request_QuestComplete and cleared by PacketResult_QuestInfo.
        waitResponse_Server = _wait;
    }
    public bool GetWaitResponseServer()
    {
        return waitResponse_Server;
    }

    /// <summary>
    /// 에피소드 찾아서 완료 상황별 표시 
    /// </summary>
    public string FinishedEpisodeStep(int _questID)
    {
        //Q1 --> Q2 --> Q3 --> QuestStartID 역순.
        QuestNodeInfo node = FindQuest_ID(_questID);
        // Unknown quests give an empty string.
        if (node == null)
        {
            return string.Empty;
        }

        // Walks back through prerequisites until it finds a quest with an episode action, taking
        // at most 100 steps; if the start quest already has one, the loop does not run. A chain
        // that runs out of prerequisites (FindQuest_ID returns null) or uses up the budget returns
        // an empty string.
        int allofAccumulate = 100;
        int findQuestID = 0;
        while (node.EpisodeActionID == 0)
        {
            findQuestID = node._qinfo.QuestMMO.questid_prequest;
            node = FindQuest_ID(findQuestID);

            if (node == null)
            {
                break;
            }

            if (node.EpisodeActionID > 0)
            {
                break;
            }

            //100회 찾으면 루틴 탈출.
            if ((allofAccumulate -= 1) == 0)
            {
                break;
            }
        }

        if (allofAccumulate <= 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Quest Episode 찾기를 100회 이상해서 찾지 못했음 While loop 탈출함");
            return string.Empty;
        }

        if (node == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] 해당 에피소드가 없습니다");
            return string.Empty;
        }


        //리워드가 없는 스크롤 타입 값들의 강제로 지정할 경우 에피소드 값이 없을 수 있다.

        string currentEpisode = string.Empty;
        TableDataQuestEpisode tableEpisode = TableManager.instance.tableDataQuestEpisode.GetData(node.EpisodeActionID);
        if (tableEpisode != null)
        {
            // Formats the group and a one-based step. Example: group 2 with current_step 0 gives
            // 2-1.
            currentEpisode = string.Format("{0}-{1}", tableEpisode.episode_groupid, tableEpisode.current_step + 1);
            LogMgr.LogWarning(LogEnum.Default, "[Find Last Episode] Episode = {0}", currentEpisode);
        }

        return currentEpisode;
    }

    /// <summary>
    /// 필드 맵 오브젝트 자동조종 시작
    /// </summary>
    private void FuncPortalEnterAfter_AutoStart()
    {
        // Resumes autopilot after a portal when autopilot is enabled; the coroutine is started by
        // name.
        if (NetworkData.UserInfo.instance != null)
        {
            if (NetworkData.UserInfo.instance.IsAutoPilot() == true)
            {
                StartCoroutine("AutoPilot_Player");         //떨어져 있는 콜백
            }
        }
    }

    private IEnumerator AutoPilot_Player()
    {
        // Path-finds for whichever quest is selected when it runs.
        if (NetworkData.UserInfo.instance == null)
        {
            yield return null;
        }
        instance.Call_PathFind_Auto(NetworkData.UserInfo.instance.GetCurrentQuestID());

        yield return null;
    }

    private void OpenException_Tutorial(EventManager.EventParam param_)
    {
        // Lets the HUD apply its tutorial-quest exception, then raises the close event.
        if (UI_WorldQuest_Manager.instance != null)
        {
            UI_WorldQuest_Manager.instance.Exception_TutorialQuest(true);
        }
        CommonMethod.CreateEventCloseExceptionTutorial();
    }

    private void CloseException_Tutorial(EventManager.EventParam param_)
    {
        // Close event handler; raises the next beginning-notice event.
        CommonMethod.CreateEventImplementNextBeginingNotice();
    }

    private bool Decision_ReturnNPC()
    {
        // Acts only in the field, in auto mode, and not after the player switched auto hunting off
        // by click. It executes the slot of the selected quest when that quest is complete and
        // unrewarded. Returns true when a slot was executed.
        WorldMap_PC_Controller pc = null;
        bool bAutoMode = false;

        E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (eSceneType)
        {           
            //강제로 복귀 트리거이므로 인스턴스 룸에서는 처리가 없다.
            case E_SceneType.FIELD:
                pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (pc != null)
                {
                    bAutoMode = pc.IsAutoMode();
                }
                break;
        }

        if (bAutoMode == true && pc != null)
        {
            //사용자 강제로 자동 사냥을 종료시킬경우
            if (pc.isCkicked_AutoHunting == true)
            {
                return false;
            }

            LogMgr.LogWarning(LogEnum.Default, "[Pass1] Auto_ReturnNPC IN~~");

            //완료된 퀘스트에 Server 패킷으로 NPC Return정보 Trigger 활성화 
            _resultItem = null;
            if (CurrentQuestInfo.Count > 0)
            {
                Dictionary<int, List<QuestNodeInfo>>.Enumerator value = CurrentQuestInfo.GetEnumerator();

                while (value.MoveNext())
                {
                    List<QuestNodeInfo> item = value.Current.Value;
                    if (item != null)
                    {
                        _resultItem = item.Find(delegate (QuestNodeInfo item_)
                                                { return item_._qinfo != null && item_._qinfo.QuestMMO != null &&
                                                        item_._qinfo.Reward == false && item_._qinfo.Complete == true &&
                                                        (NetworkData.UserInfo.instance.GetCurrentQuestID() == item_._qinfo.QuestID); });

                        if (_resultItem != null)
                        {
                            if (UI_WorldQuest_Manager.instance != null)
                            {
                                UI_WorldQuest_Manager.instance.ExecuteQuestSlot(_resultItem._qinfo.QuestID, _resultItem._qinfo.eQuestType);
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    public bool IsOverHunting_Condition(int _questID)
    {
        // True only for a chain quest whose over count reached the top step (bFullCount).
        QuestNodeInfo node = FindQuest_ID(_questID);
        
        if ( node == null )
        {
            return false;
        }

        if ( node._qinfo.QuestMMO != null)
        {
            return node._qinfo.bFullCount;
        }

        return false;
    }
    // 사냥 우선일때 되돌아갈 플래그를 얻어오기 위한 것.
    public bool IsUserForceGoto()
    {
        // Any positive quest ID counts as set.
        return (UserForceGoto_QuestID > 0)?true:false;
    }

    public void ResetUserForceGoto()
    {
        // Clears the target only under the BATTLE option, and only when the user info exists.
        if (GameOption.instance != null && NetworkData.UserInfo.instance != null)
        {
            //배틀우선 한정으로 동작
            e_Option_QuestProgressType option = (e_Option_QuestProgressType)GameOption.instance.BattleType;
            if (option == e_Option_QuestProgressType.BATTLE)
            {
                UserForceGoto_QuestID = -1;
            }
        }
    }

    //배틀우선 한정으로 동작
    public void SetUserForceGoto(int _questID)
    {
        // Stores the target only under the BATTLE option; otherwise the call does nothing.
        if (GameOption.instance != null)
        {
            //배틀우선 한정으로 동작
            e_Option_QuestProgressType option = (e_Option_QuestProgressType)GameOption.instance.BattleType;
            if (option == e_Option_QuestProgressType.BATTLE)
            {
                UserForceGoto_QuestID = _questID;
            }
        }
    }

    public int GetUserForceGoto()
    {
        return UserForceGoto_QuestID;
    }

    //포탈 진입후 자동시작
    public void SetWarpEnterAfter_AutoStart(bool _reStart)
    {
        WarpEnterAfter_AutoStart = _reStart;
    }

    public bool GetWarpEnterAfter_AutoStart()
    {
        return WarpEnterAfter_AutoStart;
    }

    /// <summary>
    /// 퀘스트 빠른 이동 after Start Auto
    /// </summary>
    public void SetQuestWarpAfter_AutoStart(bool _reStart, int _questID = -1)
    {
        // Arms the warp follow-up. The default -1 arms it without a quest to select.
        QuestWarpAfter_AutoStart = _reStart;
        QuestWarp_Quest_ID = _questID;
    }

    public void ResetQuestWarpAfter_AutoStart()
    {
        QuestWarpAfter_AutoStart = false;
        QuestWarp_Quest_ID = -1;
    }

    /// <summary>
    /// 퀘스트 빠른 이동 서버 프로세스
    /// </summary>
    /// <param name="_warp">If set to <c>true</c> warp.</param>
    public void FuncQuestWarpAfter_AutoStart(bool _warp = false)
    {
        // When not armed, only the stored ID is cleared. When armed, the slot effects are reset,
        // and the warp quest, if any, becomes the selection with its slot highlighted and the
        // nearest NPC's first marker refreshed. Autopilot restarts only when _warp is true. The
        // follow-up is disarmed at the end.
        if (QuestWarpAfter_AutoStart == false)
        {
            ResetQuestWarpAfter_AutoStart();
            return;
        }

        UI_WorldQuest_Manager.instance.Reset_SlotFX();

        if (QuestWarp_Quest_ID != -1)
        {
            NetworkData.UserInfo.instance.SetCurrentQuestID(QuestWarp_Quest_ID);
            UI_WorldQuest_Manager.instance.Set_SlotFX(QuestWarp_Quest_ID);

            //알림 @HUD.
            UpdateFirstNPC_Alarm();
        }

         //포탈로 이동했을 때 길찾기 루틴이 오작동 하므로 처리하게 수정.
        if (_warp == true)
        {
            if (NetworkData.UserInfo.instance != null)
            {
                StartCoroutine("AutoPilot_Player");         
            }           
        }

        QuestWarp_Quest_ID = -1;
        QuestWarpAfter_AutoStart = false;
    }

    /// <summary>
    /// 사냥우선에서 되돌아갈 여부
    /// </summary>
    public void Set_UserForceReturnHunt(bool _flag)
    {
        // Passed to NextPathPoint by Call_PathFind_Auto.
        bUserForceReturnHunt = _flag;
    }

    /// <summary>
    /// 사냥우선 되돌아갈 여부 상황 리셋
    /// </summary>
    public void Reset_UserForceReturnHunt()
    {
        bUserForceReturnHunt = false;
    }

    /// <summary>
    /// 미션퀘스트 완료 처리
    /// </summary>
    public bool IsReward_Mission(int _questID)
    {
        // Negative IDs and a missing quest list UI give false.
        if (_questID < 0)
        {
            return false;
        }

        if(UI_QuestListAll.instance!=null)
        {
            if (UI_QuestListAll.instance.IsReward(_questID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 현재 받은 퀘스트 슬롯중 메인퀘스트 ID
    /// </summary>
    public int GetCurrent_MainQuestID()
    {
        // -1 without the HUD manager; otherwise the HUD's main quest ID.
        if (CurrentQuestInfo == null || UI_WorldQuest_Manager.instance == null)
        {
            return -1;
        }

        return UI_WorldQuest_Manager.instance.GetID_ProgressMainQuest();
    }

    //이펙트 부착/해제
    public void Display_NaigationFX(bool _visible = false)
    {
        // Shows or hides the navigation effect on the local player for the loaded scene; guild
        // lobby is not handled.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                if (Lobby.instance != null)
                {
                    PC_LobbyController pc = Lobby.instance.GetPCController();
                    if (pc != null)
                    {
                        pc.Display_NavigationFX(_visible);
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController world_pc = WorldMapLobby.instance.GetLocalPlayerController();
                if (world_pc != null)
                {
                    world_pc.Display_NavigationFX(_visible);
                }
                break;
            case E_SceneType.FIELD:
                WorldMap_PC_Controller field_pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (field_pc != null)
                {
                    field_pc.Display_NavigationFX(_visible);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 서버에서 받은 스크롤 퀘스트중 현재 갯수 확인
    /// </summary>
    public int CurrentCount_ScrollQuest()
    {
        // Counts the received in-progress entries that are scroll quests; an entry listed twice
        // counts twice.
        int count = 0;
        for (int i = 0, countResult = ReceivedQuestInfo.questList.Count; i < countResult; ++i)
        {
            RES_QuestProgressEntity serverQuest = ReceivedQuestInfo.questList[i];
            QuestNodeInfo node = FindScroll_ID(serverQuest.tableId);
            if (node == null)
            {
                continue;
            }

            if (node._qinfo != null)
            {
                count++;
            }
        }
        return count;
    }

    public bool IsContain_ScrollType(QuestRepeatType _eScrollType)
    {
        // True when any in-progress scroll quest has the given repeat type.
        for (int i = 0, countResult = ReceivedQuestInfo.questList.Count; i < countResult; ++i)
        {
            RES_QuestProgressEntity serverQuest = ReceivedQuestInfo.questList[i];
            QuestNodeInfo node = FindScroll_ID(serverQuest.tableId);
            if (node == null)
            {
                continue;
            }

            if (node._qinfo != null && node._qinfo.QuestScroll.repeatType == (int)_eScrollType)
            {
                return true;
            }
        }

        return false;
    }

    private void Check_Proceed_TutorialQuest(QuestInfo _qInfo)
    {
        // Raises the tutorial-205 or tutorial-215 flag when that quest is in progress but not
        // complete. The flags stay raised until Reset.
        if (_qInfo == null)
        {
            return;
        }

        //진행中 튜토리얼 - 정보창 제외처리
        if (_qInfo.Proceeding == true && _qInfo.Complete == false)
        {
            if (_qInfo.QuestMMO.tutorial == 205)
            {
                IsTutorial_AlreadyComplete_Change_Skill = true;
            }
            else if (_qInfo.QuestMMO.tutorial == 215)
            {
                IsTutorial_AlreadyComplete_Weapon_Equip = true;
            }
        }
    }

    /// <summary>
    /// 예외: 튜토리얼 5단계 진행 중 받은 경우 예외처리
    /// </summary>
    public bool Exception_TutorialProceed(QuestInfo _qInfo)
    {
        // For the 205 and 215 tutorials, returns the flag raised by Check_Proceed_TutorialQuest;
        // any other quest returns true.
        if (_qInfo.QuestMMO.tutorial == 205)    //스킬변경
        {
            return IsTutorial_AlreadyComplete_Change_Skill;
        }
        else if (_qInfo.QuestMMO.tutorial == 215)   //장비교체
        {
            return IsTutorial_AlreadyComplete_Weapon_Equip;
        }

        return true;
    }

    /// <summary>
    /// 예외: 튜토리얼 UI 가이드 표시 및 숨김
    /// </summary>
    public void Exception_ShowGuideUI(bool value, int questId = 0)
    {
        // Showing creates at most one guide, and only when none exists. It walks _resultQInfo in
        // HUD order, skips dismissed quests and builds the guide for the first of quests 30507,
        // 30204 or 30208 it meets.
        if (value)
        {
            //처음 1회 접속시만 적용 ( 튜토리얼 진행중이며 아직 완료 하지 않은 튜토리얼만 표시
            if (GuideObject == null && !IsShowGuideObject)
            {
                for (int i = 0; i < _resultQInfo.Count; ++i)
                {
                    // List<int>.Find returns 0 when nothing matches, so a non-zero result means
                    // this quest's guide was dismissed before.
                    if (ShowGuideClickList.Find(delegate (int id) { return id == _resultQInfo[i].QuestID; }) != 0)
                    {
                        continue;
                    }

                    //충전: 가운데 물음표로 마블충전 가이드 문구 표시
                    if (_resultQInfo[i].QuestID == 30507)
                    {
                        // Quest 30507 gets a finger effect placed under the charge button.
                        GuideObject = EffectManager.instance.Fetch(EffectType.TUTORIAL_FINGER, transform.position, transform.rotation);
                        if (GuideObject != null && UI_Buttons.instance != null)
                        {
                            GuideObject.transform.parent = UI_Buttons.instance.transform.Find("btn_Charge");
                            GuideObject.transform.localPosition = new Vector3(0f, -30f, 0f);
                            GuideObject.transform.localScale = Vector3.one;
                        }

                        IsShowGuideObject = true;
                        CurrentGuideQuestId = _resultQInfo[i].QuestID;
                        break;
                    }
                    //변경/장비: 스킬변경 CM_TUTORIAL 텍스트 라인
                    else if (_resultQInfo[i].QuestID == 30204 || _resultQInfo[i].QuestID == 30208)
                    {
                        // Quests 30204 and 30208 get the skill tutorial prefab under the first
                        // skill button, with a different label text for each quest.
                        GuideObject = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/TutorialObj/UseSkillTutorial", false, false)) as GameObject;
                        if (GuideObject != null && UI_Buttons.instance != null)
                        {
                            GuideObject.transform.parent = UI_Buttons.instance.transform.Find("btn_Skill1");
                            GuideObject.transform.localPosition = new Vector3(110f, 132f, 0f);
                            GuideObject.transform.localScale = Vector3.one;

                            if (_resultQInfo[i].QuestID == 30204)
                            {
                                GuideObject.transform.Find("ButtonBox/txt_ButtonBox").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Tutorial_Notice_11");
                            }
                            else
                            {
                                GuideObject.transform.Find("ButtonBox/txt_ButtonBox").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Tutorial_Notice_12");
                            }
                        }

                        IsShowGuideObject = true;
                        CurrentGuideQuestId = _resultQInfo[i].QuestID;
                        break;
                    }

                    //변경/장비: 변신 변경 CM_TUTORIAL 텍스트 라인
                    if (_resultQInfo[i].QuestID == 30208)
                    {
                        GuideObject = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/TutorialObj/UseSkillTutorial", false, false)) as GameObject;
                        if (GuideObject != null && UI_Shinmu.instance != null)
                        {
                            GuideObject.transform.parent = UI_Shinmu.instance.transform.Find("btn_Shinmu");
                            GuideObject.transform.localPosition = new Vector3(150f, 217f, 0f);
                            GuideObject.transform.localScale = new Vector3(1.6f, 1.6f, 0f);

                            GuideObject.transform.Find("ButtonBox/txt_ButtonBox").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_14");
                        }

                        IsShowGuideObject = true;
                        CurrentGuideQuestId = _resultQInfo[i].QuestID;
                        break;
                    }
                }
            }
        }
        else
        {
            // Hiding removes only the guide of the given quest. Its ID is recorded, so that guide
            // is not shown again.
            if (GuideObject != null)
            {
                //Answer by Npc Talk
                if (CurrentGuideQuestId == questId)
                {
                    Destroy(GuideObject);
                    
                    IsShowGuideObject = false;
                    CurrentGuideQuestId = 0;

                    ShowGuideClickList.Add(questId);
                }
            }
        }
    }

    //Guest 펫 처리
    public void GuestPalyer_LevelUP(int _currentLevel)
    {
        // Levels of 0 or less are ignored.
        if (_currentLevel <= 0)
        {
            return;
        }

        // Every fifth level (5, 10, 15 and so on) raises the guest level-up alarm, once quest
        // 20014 is in the completed list.
        if (_currentLevel % 5 == 0)
        {
            //서브 퀘스트 - 게스트 친구 이벤트 전송.(완료 20014 이후 부터 )
            if (IsCompleteQuest(20014))
            {
                AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_GUEST_LEVELUP, eDialogType.ONLY_TIME, string.Empty);
            }
        }
    }
}
