/*
 * Runs the ready screen for ranking battles and tier-up challenges: it places rival character
 * models in a 3D view, shows info labels above them, and starts a combat with a chosen rival.
 * Start sets layout constants and calls InitPVE, which either offers a reset when every rival is
 * already beaten or passes PVE_Data.listRivals to SetRivalData. SetRivalData turns rival packets
 * into PVE_ChallengeReadyInfo lists and a nickname-to-status map, returns the old models to a
 * per-model-id pool, and one frame later sorts the teams by point and places them through
 * CreateCharacter. SetUIState is the single switch between screens: it records the previous state
 * and sets the panels, top menu, labels and camera. Server calls send a packet and register a
 * callback keyed by the response protocol name; the callbacks write into PVE_Data and rebuild the
 * view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using RENNOTIA;

/// <summary>
/// Screen states, also sent to the server as ints in combat-start and rival packets and compared
/// with the rival type in responses, so reordering members changes the values sent and received.
/// NONE is 0, PVE_RANKING 1, PVE_CHALLENGE_TIER_UP 2 and PVE_BATTLE_READY 3; READY is a second name
/// for 0.
/// </summary>
public enum PVE_READY_STATE
{
    NONE,
    PVE_RANKING,              // 랭킹전
    PVE_CHALLENGE_TIER_UP,    // 승급전
    PVE_BATTLE_READY,         // 랭킹전&승급전 캐릭터 표시
    READY = NONE,             // PVE_Data's start value: no battle type chosen yet
}

/// <summary>
/// One pooled display unit: a character model and the info label that follows it. modelId is the
/// key Release uses to return the unit to its pool queue.
/// </summary>
public class PVE_ReadyObject
{
    public GameObject modelObject = null;      // 캐릭터 모델
    public UI_PVE_EnemyInfo enemyInfo = null;  // 캐릭터 정보
    public string nick;                        // 닉네임
    public int modelId;                        // 캐릭터 ID
}

/// <summary>
/// Value type, so a new array of these starts with every field zeroed and char_skill null, and
/// writes through char_data[i].field change the stored element in place.
/// </summary>
public struct PVE_ChallengeCharactersData
{
    public long         char_guid;
    public int          char_id;
    public int          char_lv;
    public float        char_power;
    public int[]        char_skill;
}

/// <summary>
/// One team row for the rival lists, the battle-ready panel and the sort. team_name is the lookup
/// key everywhere: it keys the status dictionary, GetBattleEmenyData and the rank write-back, so
/// two teams with the same nickname cannot be told apart.
/// </summary>
public class PVE_ChallengeReadyInfo
{
    public long user_idx = 0;
    public string server_name = "";

    public long rank = 0;
    public int leader_id = 0;
    public string team_name = "";
    public float team_power = 0.0f;
    public long point = 0;

    public bool isMyTeam = false;
    public bool isWin = false;

    /// <summary>
    /// Filled per character slot by SetRivalData and OpenBattleReady; slots with no matching status
    /// stay at default values.
    /// </summary>
    public PVE_ChallengeCharactersData[] char_data = null;
}

/// <summary>
/// Scene singleton for the PVE ready screen. It owns the model pool, the rival lists and the reward
/// popup, and all state changes go through SetUIState.
/// </summary>
public class UI_PVE : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static UI_PVE instance;

    /// <summary>
    /// Inspector-assigned resources; orgEnemyInfoObj is cloned once for every new pooled unit in
    /// Fetch.
    /// </summary>
    [Header("Resource")]
    public UI_PVE_EnemyInfo orgEnemyInfoObj;    // 적군 정보 모델
    public UI_TopMenu topMenu;               // 상단메뉴

    /// <summary>
    /// This panel is dereferenced without a null check in Start and once in InitPVE, so it must be
    /// assigned.
    /// </summary>
    public UI_PVEReady_RankInfo    panel_rank_info;             // 랭킹 UI
    public UI_PVE_ChallengeInfo    panel_challenge_info;        // 승급 UI
    public UI_PVE_ChallengeReady   panel_challenge_Ready;       // 결전이 시작되었습니다. 상대를 골라 대결하세요
    public UI_PVE_VIEW             viewCharCamera;              // 캐릭터 표현 카메라
    public Camera                  uiCam;                       // UI 카메라
    /// <summary>
    /// In the ranking state these two points are the camera's start pose and its drag limits.
    /// </summary>
    public Vector3                 ranking_Camera_startPos;     // 캐릭터 표현 카메라 시작위치
    public Vector3                 ranking_Camera_endPos;       // 캐릭터 표현 카메라 End 위치
    /// <summary>
    /// Used only in the tier-up state, where dragging is turned off.
    /// </summary>
    public Vector3                 challenge_Camera_pos;        // 캐릭터 표현 카메라 승급전 결전 화면
    public GameObject Reward_Popup;

    /// <summary>
    /// Indices 0, 1 and 2 are the day, week and season tabs in PopupTabSetting, so each array needs
    /// at least three entries.
    /// </summary>
    public UIButton[]              PopupTabButton;
    public UILabel[]               PopupTabLabel;

    /// <summary>
    /// Rows are added under RewardGrid; both are reset after each rebuild of the list.
    /// </summary>
    public UIScrollView            RewardScrollView;
    public UIGrid                  RewardGrid;

    /// <summary>
    /// Set in Start, not in the inspector; CreateCharacter lays models out from these bases and
    /// steps.
    /// </summary>
    Vector3 startModelPos;            // 캐릭터 모델 Start 포지션
    Vector3 startModelPos_Challenge;  // 승급전 캐릭터 모델 Start 포지션
    float interval_pos_x;             // 캐릭터 모델 Start 간격 포지션
    float interval_pos_y;             // 캐릭터 모델 Start 간격 포지션
    /// <summary>
    /// Captured in Start before the first SetUIState so that ranking and battle-ready can restore
    /// the camera's authored rotation.
    /// </summary>
    Quaternion ranking_Camera_rot;    // 카메라 rot 정보
    /// <summary>
    /// Applied only to ranking models; challenge models use a fixed 180 degrees.
    /// </summary>
    public float CharRotate_Y = 180f; // 캐릭터가 랭킹에서 보이는 방향

    /// <summary>
    /// Left unchanged while the current state is PVE_BATTLE_READY, so BackButton can return to the
    /// list screen that opened the battle panel.
    /// </summary>
    public PVE_READY_STATE               preUIstate;            // 이전 준비화면
    public PVE_READY_STATE               curUIstate;            // 현재 준비화면
    /// <summary>
    /// Re-entry guards for the two paid refresh flows. They are set on click and cleared on cancel,
    /// on not enough funds, on the offline path, or when SetRivalData rebuilds that list.
    /// </summary>
    public bool 		                 isRefresh { get; set; }
    public bool 		                 isRefresh_Challenge { get; set; }
    /// <summary>
    /// Set to a constant in Start and exposed through the property.
    /// </summary>
    public float                         remainSeasonTime { get; set; }
	
	/// <summary>
	/// Row prefab loaded in RewardDataSetting and cloned by RewardPopupListSetting.
	/// </summary>
	GameObject listitemobj;                                           // 보상 리스트 아이템 Object
	/// <summary>
	/// Rows currently in the reward grid; destroyed and rebuilt on every tab change.
	/// </summary>
	List<GameObject> listObj;
	/// <summary>
	/// Outer key is the reward type (day, week, season); inner key is the row's reference_id.
	/// </summary>
	Dictionary<int, Dictionary<int, TableDataResultRankSeason>> dicResultRank;

    /// <summary>
    /// Set by InitObjectLink so that the back-button delegate is attached only once.
    /// </summary>
    private bool                isInit = false;                 // 초기화
    /// <summary>
    /// Set when a reward request is about to be sent and cleared if the count condition fails.
    /// </summary>
    public bool isClickedDaily { get; set; }             // 일일보상 클릭했는지
    public bool isClickedSeason { get; set; }            // 시즌보상 클릭했는지

    /// <summary>
    /// Ranking models currently on screen, in sorted order; emptied into the pool by
    /// ResetCharacter.
    /// </summary>
    List<PVE_ReadyObject> listCharModels = new List<PVE_ReadyObject>();     // 실제 화면에 출력되는 캐릭터 모델 개수
    /// <summary>
    /// Tier-up models currently on screen; emptied into the pool by ResetChallenge.
    /// </summary>
    List<PVE_ReadyObject> listChallengeModels = new List<PVE_ReadyObject>();

    /// <summary>
    /// A queue for each model id holding released units; the queue is created on the first Fetch
    /// for that id.
    /// </summary>
    Dictionary<int, Queue<PVE_ReadyObject>> pool_dicTeamObject = new Dictionary<int, Queue<PVE_ReadyObject>>();

    /// <summary>
    /// Rebuilt by SetRivalData for ranking and tier-up respectively. InitCharacterInfo also appends
    /// the player's own row to the ranking list.
    /// </summary>
    List<PVE_ChallengeReadyInfo> list_combat_info = new List<PVE_ChallengeReadyInfo>();
    List<PVE_ChallengeReadyInfo> list_grade_combat_info = new List<PVE_ChallengeReadyInfo>();

    /// <summary>
    /// Stage id used on combat start to look up the StageEventInfo passed to Main.SetStageInfo.
    /// </summary>
    int pve_stage_id = 40000001;

    /// <summary>
    /// Runs before Start, so instance and the back-button hook exist before any panel or callback
    /// uses them.
    /// </summary>
    void Awake()
    {
        instance = this;

        // Falls back to a child named Panel_TopMenu when the inspector field is empty;
        // InitObjectLink needs topMenu.
        if (topMenu == null)
        {
            Transform topMenuObj = transform.Find("Panel_TopMenu");
            if (topMenuObj != null)
            {
                topMenu = topMenuObj.GetComponent<UI_TopMenu>();
            }
        }

        // object link
        if (!isInit)
            InitObjectLink();
    }

    /// <summary>
    /// Start order matters: layout constants and the camera rotation must be set before SetUIState
    /// and InitPVE use them.
    /// </summary>
    void Start()
    {
        // Ranking models go up a diagonal from startModelPos in steps of interval_pos_x and
        // interval_pos_y; challenge models go in a row from startModelPos_Challenge.
        startModelPos           = new Vector3(11f, 0.66f, 4.1f);
        startModelPos_Challenge = new Vector3(-9.6f, -0.55f, -210f);
        interval_pos_x = 0.86f;
        interval_pos_y = 0.32f;

        remainSeasonTime = 92313;

        if (viewCharCamera != null)
        {
            ranking_Camera_rot = viewCharCamera.transform.rotation;
        }

        // Refresh stays disabled until InitPVE enables it at the end of Start.
        if (panel_rank_info.btn_refresh != null)
            panel_rank_info.btn_refresh.isEnabled = false;

        panel_rank_info.EnabledChallengeBtn(false);

        // Set here as well as inside SetUIState; PVE_START sends this value as the battle type.
        PVE_Data.pve_battleType = PVE_READY_STATE.PVE_RANKING;
        SetUIState(PVE_READY_STATE.PVE_RANKING);
        if(TutorialManager.instance != null)
        {
            TutorialManager.instance.ContentDungeonTutorialStart(204);
        }

        // Clears the support manager's escape data and single-dungeon mode;
        // PacketResultHeroCombatStart later sets the mode to MUTU when a combat starts.
        SupportManager.instance.EscapeDataInit();   // 이탈 초기화
        SupportManager.instance.Single_D_TypeSetting(SINGLE_MODE_TYPE.NONE);    // 싱글던전 초기화

        // Called last, after the default ranking state is shown.
        InitPVE();
    }

    /// <summary>
    /// Fills the ranking screen from PVE_Data: it builds the rival models or offers a reset, fills
    /// the rank panel and its buttons, shows the ranking state again and loads the reward tables.
    /// </summary>
    public void InitPVE()
    {
        if (topMenu != null)
        {
            topMenu.GameCountSetting(SingleDungeonType.HEROCOMBAT);
        }

        // The loop stops at the first rival not won, so isAllWin is true only when every rival has
        // nIsWin == 1. Example: [1, 1, 0] ends false at index 2. An empty list never enters the
        // loop and leaves false, so no popup appears.
        bool isAllWin = false;
        for (int index = 0; index < PVE_Data.listRivals.Count; index++)
        {
            isAllWin = PVE_Data.listRivals[index].nIsWin == 1 ? true : false;
            if (isAllWin == false)
                break;
        }

        // When everything is won, no models are built here. The popup's button calls
        // AllWinResetRival, and its response rebuilds the list through SetRivalData.
        if (isAllWin)
        {
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(
                CommonMethod.GetLocalText("IDS_Battle_AllVictiory"),
                CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                false,
                AllWinResetRival,
                null,
                CommonMethod.GetLocalText("IDS_Battle_Reset")
                );
        }
        else
        {
            SetRivalData(PVE_READY_STATE.PVE_RANKING, PVE_Data.listRivals);
        }

        if (panel_rank_info != null)
        {
            // Every value shown in the rank panel comes from PVE_Data; team power is truncated to
            // int.
            panel_rank_info.InitRankInfo(PVE_Data.curCharId, PVE_Data.curTierId, PVE_Data.curGroupRank, PVE_Data.curRankPoint, PVE_Data.curWinCount, PVE_Data.curWinStreakCount, PVE_Data.curBattleRewardCnt, PVE_Data.curSeasonRewardCnt, (int)PVE_Data.curTeamPower);
        }

        // The challenge button follows the server's isChallenge flag, overriding the false set in
        // Start.
        panel_rank_info.EnabledChallengeBtn(PVE_Data.isChallenge);

        if (panel_rank_info != null)
        {
            // Reward buttons are enabled only while the reward has not yet been collected.
            panel_rank_info.EnableDailyBtn(PVE_Data.isGetDailyReward == false ? true : false);
        }

        if (panel_rank_info != null)
        {
            panel_rank_info.EnableSeasonBtn(PVE_Data.isGetSeasonReward == false ? true : false);
        }

        // SetUIState is called again so the panels, labels and camera match the data that was just
        // loaded.
        SetUIState(PVE_READY_STATE.PVE_RANKING);
        if (panel_rank_info != null)
        {
            panel_rank_info.EnabledRefreshBtn(true);
        }

        // 보상 리스트 초기화
        RewardDataSetting();

    }

    // UI 변경 함수
    public void SetUIState(PVE_READY_STATE _uiState)
    {
        // Example: RANKING to BATTLE_READY stores RANKING. OpenBattleReady then enters
        // BATTLE_READY a second time (once through GetBattleEmenyData and once directly), and this
        // check keeps RANKING instead of overwriting it with BATTLE_READY, which would leave
        // BackButton with nowhere to go.
        if (curUIstate != PVE_READY_STATE.PVE_BATTLE_READY)
            preUIstate = curUIstate;

        curUIstate = _uiState;

        // Only the two list states write pve_battleType. BATTLE_READY keeps the type of the list
        // it came from, and PVE_START sends that type.
        switch (_uiState)
        {
            case PVE_READY_STATE.PVE_RANKING:
                PVE_Data.pve_battleType = _uiState;
                if (topMenu != null)
                {
                    topMenu.gameObject.SetActive(true);
                    topMenu.SetPageName("IDS_Battle_Title");
                }
                ShowState_RankingBattle();
                break;
            case PVE_READY_STATE.PVE_CHALLENGE_TIER_UP:
                PVE_Data.pve_battleType = _uiState;
                if (topMenu != null)
                {
                    topMenu.gameObject.SetActive(true);
                    topMenu.SetPageName("IDS_Battle_Tier");
                }
                ShowState_ChallengeBattle();
                break;
            case PVE_READY_STATE.PVE_BATTLE_READY:
                if (topMenu != null)
                {
                    topMenu.gameObject.SetActive(false);
                }
                ShowState_BattleReady();
                break;
        }

        // 상단 캐릭터 정보 활성화/비활성화
        SetVisibleCharInfoObject(_uiState);

        // 캐릭터 카메라
        SetPVE_Camera(_uiState);
    }

    // 상단 캐릭터 정보 활성화/비활성화
    public void SetVisibleCharInfoObject(PVE_READY_STATE _uiState)
    {
        // Shows the labels of only the active list: ranking labels for ranking, challenge labels
        // for tier-up, neither for battle-ready. Only the labels change; the models stay active. A
        // state outside the switch changes nothing.
        switch (_uiState)
        {
            case PVE_READY_STATE.PVE_RANKING:
                if (listCharModels != null)
                {
                    for (int i = 0; i < listCharModels.Count; i++)
                    {
                        if (listCharModels[i] == null)
                            continue;

                        if (listCharModels[i].enemyInfo == null)
                            continue;

                        listCharModels[i].enemyInfo.gameObject.SetActive(true);
                    }
                }

                if(listChallengeModels != null)
                {
                    for (int i = 0; i < listChallengeModels.Count; i++)
                    {
                        if (listChallengeModels[i] == null)
                            continue;

                        if (listChallengeModels[i].enemyInfo == null)
                            continue;

                        listChallengeModels[i].enemyInfo.gameObject.SetActive(false);
                    }
                }
                break;
            case PVE_READY_STATE.PVE_CHALLENGE_TIER_UP:
                if (listCharModels != null)
                {
                    for (int i = 0; i < listCharModels.Count; i++)
                    {
                        if (listCharModels[i] == null)
                            continue;

                        if (listCharModels[i].enemyInfo == null)
                            continue;

                        listCharModels[i].enemyInfo.gameObject.SetActive(false);
                    }
                }

                if (listChallengeModels != null)
                {
                    for (int i = 0; i < listChallengeModels.Count; i++)
                    {
                        if (listChallengeModels[i] == null)
                            continue;

                        if (listChallengeModels[i].enemyInfo == null)
                            continue;

                        listChallengeModels[i].enemyInfo.gameObject.SetActive(true);
                    }
                }
                break;
            case PVE_READY_STATE.PVE_BATTLE_READY:
                if (listCharModels != null)
                {
                    for (int i = 0; i < listCharModels.Count; i++)
                    {
                        if (listCharModels[i] == null)
                            continue;

                        if (listCharModels[i].enemyInfo == null)
                            continue;

                        listCharModels[i].enemyInfo.gameObject.SetActive(false);
                    }
                }

                if (listChallengeModels != null)
                {
                    for (int i = 0; i < listChallengeModels.Count; i++)
                    {
                        if (listChallengeModels[i] == null)
                            continue;

                        if (listChallengeModels[i].enemyInfo == null)
                            continue;

                        listChallengeModels[i].enemyInfo.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    // 캐릭터 카메라 위치 조절
    public void SetPVE_Camera(PVE_READY_STATE _uiState)
    {
        // With no character camera assigned, camera setup is skipped for every state.
        if (viewCharCamera == null)
            return;

        // Ranking uses a skybox, the authored rotation and drag between the start and end points.
        // Tier-up clears depth only, faces along identity rotation at challenge_Camera_pos and
        // cannot be dragged. Battle-ready reuses the ranking pose with dragging off.
        switch (_uiState)
        {
            case PVE_READY_STATE.PVE_RANKING:
                viewCharCamera.SetCameraFlag(CameraClearFlags.Skybox);
                viewCharCamera.SetCameraPos(ranking_Camera_startPos);
                viewCharCamera.SetCameraRot(ranking_Camera_rot);
                viewCharCamera.SetMoveLimit(ranking_Camera_startPos, ranking_Camera_endPos);
                SetCameraMove(true);
                break;
            case PVE_READY_STATE.PVE_CHALLENGE_TIER_UP:
                viewCharCamera.SetCameraFlag(CameraClearFlags.Depth);
                viewCharCamera.SetCameraPos(challenge_Camera_pos);
                viewCharCamera.SetCameraRot(Quaternion.identity);
                SetCameraMove(false);
                break;
            case PVE_READY_STATE.PVE_BATTLE_READY:
                viewCharCamera.SetCameraFlag(CameraClearFlags.Skybox);
                viewCharCamera.SetCameraPos(ranking_Camera_startPos);
                viewCharCamera.SetCameraRot(ranking_Camera_rot);
                SetCameraMove(false);
                break;
        }
    }

    // 투기장 스타트 버튼
    public void PVE_START(long _user_idx, string _nick)
    {
        // The start button is disabled so a second tap cannot send another request;
        // PacketResultHeroCombatStart turns it back on.
        if(UI_PVE_ChallengeReady.instance != null)
        {
            UI_PVE_ChallengeReady.instance.StartButtonEnable(false);
        }

        // The rival's id and nickname are stored in PVE_Data for code that runs after the scene
        // change.
        PVE_Data.pve_enemy_user_idx = _user_idx;
        PVE_Data.pve_enemy_nick_name = _nick;

        // Records the tier at the moment of starting, separately from curTierId, which can change
        // later.
        PVE_Data.pve_startTierId = PVE_Data.curTierId;

        // 패킷 보내기
        MMO.Request_Game_Start_Combat packet = new MMO.Request_Game_Start_Combat(MMO.WorldMap_CM_Protocol.CM_GAME_START_COMBAT, (int)PVE_Data.pve_battleType, _user_idx);
        // The packet carries the current battle type as an int and the rival's user index. The
        // response handler is registered by the response protocol's name right after sending.
        WorldMap_PacketManager.instance.SendPacket(packet);
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_START_COMBAT.ToString(), PacketResultHeroCombatStart);
    }

    // 카메라 드래그 가능 여부 설정
    public void SetCameraMove(bool _isMove)
    {
        if (viewCharCamera != null)
        {
            viewCharCamera.SetPossibleMove(_isMove);
        }
    }

    /// <summary>
    /// 밀리투기장&결전기록 UI에 캐릭터 정보 셋팅
    /// </summary>
    /// <param name="_index">캐릭터 배치 인덱스</param>
    /// <param name="_nick">유저 닉네임</param>
    /// <param name="_rank">순위</param>
    /// <param name="_power">전투력</param>
    /// <param name="_point">투기장 포인트</param>
    /// <param name="_isWin">승/패 여부</param>
    public PVE_ReadyObject CreateCharacter(int _index, string _nick, int _rank, int _power, long _point, bool _isWin, CharacterStatus _status, PVE_READY_STATE _uiState, bool isMyChar = false)
    {
        // Gets a pooled or new unit for the character id and positions it by state. Ranking
        // example, index 2: x = 11 + 2 × 0.86 = 12.72, y = 0.66 + 2 × 0.32 = 1.30, z = 4.1, so
        // higher indexes go up and to the right. Challenge example, index 3: x = -9.6 + 3 × 1.2 =
        // -6.0, y = -0.55.
        float start_x = 0.0f;

        PVE_ReadyObject obj = Fetch(_status.ID);
        // Fetch is checked for null, though the Fetch code itself always returns an object.
        if (obj == null)
            return null;

        obj.nick = _nick;
        // modelId must match the id used by Fetch, because Release looks up the pool queue by it.
        obj.modelId = _status.ID;

        if (_uiState == PVE_READY_STATE.PVE_RANKING)
        {
            start_x = startModelPos.x + (_index * interval_pos_x);
            obj.modelObject.transform.localPosition = new Vector3(start_x, startModelPos.y + (_index * (interval_pos_y)), startModelPos.z);
            obj.modelObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, CharRotate_Y, 0.0f));
            obj.modelObject.transform.localScale = Vector3.one;
        }
        else
        {
            start_x = startModelPos_Challenge.x + (_index * 1.2f);
            obj.modelObject.transform.localPosition = new Vector3(start_x, startModelPos_Challenge.y, startModelPos.z);
            obj.modelObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            obj.modelObject.transform.localScale =  new Vector3(1.15f, 1.15f, 1.0f);
        }

        // Equipment is applied only when the model has a PlayerParts component; otherwise it stays
        // in its default look.
        var partsscript = obj.modelObject.GetComponent<PlayerParts>();
        if (partsscript)
        {
            uint[] equips = _status.GetCurrentCharEquipInfo();
            partsscript.InitCharacterParts(equips , _status.ID);
        }

        if (obj.enemyInfo != null)
        {
            // The label is reparented under this UI object; ranking labels are scaled to 0.8 to
            // suit the denser diagonal layout.
            obj.enemyInfo.transform.parent = transform;
            if (_uiState == PVE_READY_STATE.PVE_RANKING)
                obj.enemyInfo.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            else
                obj.enemyInfo.transform.localScale = Vector3.one;
            // Every label is given the player's own current tier id, whatever team it shows.
            obj.enemyInfo.InitEnemyInfo(PVE_Data.curTierId, _nick, _power, _rank, _point, _isWin, _uiState, isMyChar);

            // Binds the label to the model so the label can track it on screen.
            obj.enemyInfo.SetTargetPos(obj.modelObject);
        }

        return obj;
    }

    // 결전시작 UI 오픈
    public void OpenBattleReady(string _nick)
    {
        // Builds enemy and own team rows for the battle panel, switches to battle-ready and opens
        // the panel as a popup.
        if (panel_challenge_Ready == null)
            return;

        // Looks up the team by nickname in the list for the current state; as a side effect a
        // successful lookup enters BATTLE_READY.
        PVE_ChallengeReadyInfo challenge_emenyData = GetBattleEmenyData(_nick, curUIstate);
        challenge_emenyData.isMyTeam = false;

        // 내팀 정보
        int index = 0;
        // The player's own row is built from the user info and PVE_Data, not from the rival lists.
        PVE_ChallengeReadyInfo challenge_myData = new PVE_ChallengeReadyInfo();
        challenge_myData.isMyTeam = true;
        challenge_myData.team_name = NetworkData.UserInfo.instance.data.NickName;
        challenge_myData.rank = PVE_Data.curGroupRank;
        challenge_myData.team_power = PVE_Data.curTeamPower;
        challenge_myData.leader_id = NetworkData.UserInfo.instance.data.LeaderCharater;
        challenge_myData.point = PVE_Data.curRankPoint;
        // Four fixed slots. Each owned character is written to the slot for its class id (see the
        // id comments); entries with id 0 are skipped.
        challenge_myData.char_data = new PVE_ChallengeCharactersData[4];
        index = 0;
        for (int i = 0; i < SingleDungeonData.instance.listMyStatusData.Count; i++)
        {
            if (SingleDungeonData.instance.listMyStatusData[i].ID == 0)
                continue;

            if (SingleDungeonData.instance.listMyStatusData[i].ID == 10101001) // 전사(니간)
                index = 0;
            else if (SingleDungeonData.instance.listMyStatusData[i].ID == 10102001) // 마법사(아칸)
                index = 1;
            else if (SingleDungeonData.instance.listMyStatusData[i].ID == 10103001) // 도적(루리웰)
                index = 2;
            else if (SingleDungeonData.instance.listMyStatusData[i].ID == 10104001) // 힐러(시하)
                index = 3;

            challenge_myData.char_data[index].char_id = SingleDungeonData.instance.listMyStatusData[i].ID;
            challenge_myData.char_data[index].char_lv = SingleDungeonData.instance.listMyStatusData[i].Level;
            challenge_myData.char_data[index].char_power = SingleDungeonData.instance.listMyStatusData[i].TotalPower;
            // Three skill slots, filled in the enumeration order of SelectSkills; slots with no
            // skill stay 0.
            challenge_myData.char_data[index].char_skill = new int[3];
            int skill_index = 0;
            foreach (var item in SingleDungeonData.instance.listMyStatusData[i].SelectSkills)
            {
                challenge_myData.char_data[index].char_skill[skill_index] = item.Value;
                skill_index++;
            }
        }

        // The state switch comes before the panel opens so that labels and camera are already
        // hidden and posed.
        SetUIState(PVE_READY_STATE.PVE_BATTLE_READY);
        if (panel_challenge_Ready != null)
        {
            panel_challenge_Ready.gameObject.SetActive(true);
            panel_challenge_Ready.InitChallengeReady(challenge_emenyData, challenge_myData);   // 결전시작 UI 오픈
            // Registering CloseEvent makes closing this popup go through BackButton.
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.PVE_READY, new EventDelegate(CloseEvent));
        }
    }
    public void CloseChallengeReady()
    {
        SupportManager.instance.CloseUI(0);
    }
    /// <summary>
    /// Delegate registered when the battle-ready popup opens; from BATTLE_READY, BackButton returns
    /// to preUIstate.
    /// </summary>
    private void CloseEvent()
    {
        BackButton();
    }

    // 캐릭터 정보 세팅
    public void InitCharacterInfo(Dictionary<string, CharacterStatus> _info, List<PVE_ChallengeReadyInfo> _combatRival)
    {
        // Adds the player's own team, clamps points to the tier cap, sorts with insertion sort and
        // places the ranking models. Every team_name in _combatRival must be a key of _info,
        // because _info[key] is read directly.
        List<PVE_ChallengeReadyInfo> listSort = new List<PVE_ChallengeReadyInfo>();

        bool isAdd = false;
        bool isMy = false;
        string name = NetworkData.UserInfo.instance.data.NickName;
        // With no nickname, the player's row and status key use the literal "MyTeam".
        if (name == null)
            name = "MyTeam";  
        CharacterStatus myStatus = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();
        // Adds the player's status only when no rival already uses that nickname as a key.
        if (!_info.ContainsKey(name))
            _info.Add(name, myStatus);

        PVE_ChallengeReadyInfo myInfo = new PVE_ChallengeReadyInfo();
        myInfo.team_name = name;
        myInfo.team_power = PVE_Data.curTeamPower;
        myInfo.rank = PVE_Data.curRank;
        myInfo.point = PVE_Data.curRankPoint;
        // _combatRival is the list_combat_info field passed in by SetRivalData, so the player's
        // row stays in that list afterwards.
        _combatRival.Add(myInfo);

        TableDataRankTier rankData = TableManager.instance.tableDataRankTier.GetData(PVE_Data.curTierId);

        for (int i = 0; i < _combatRival.Count; i++)
        {
            // Caps points at the current tier's rank_point. Example: cap 1000 and 1200 points
            // gives 1000. With no tier row nothing is capped.
            if (rankData != null && _combatRival[i].point > rankData.rank_point)
            {
                _combatRival[i].point = rankData.rank_point;
            }

            if (listSort.Count == 0)
            {
                listSort.Add(_combatRival[i]);
            }
            else
            {
                // Sorts in ascending point order. On equal points, the new entry goes before the
                // first entry with higher team_power; otherwise it is appended. The player's own
                // row skips every equal-point entry, so it lands after all teams with the same
                // points.
                for (int index = 0; index < listSort.Count; index++)
                {
                    if (_combatRival[i].point < listSort[index].point)
                    {
                        listSort.Insert(index, _combatRival[i]);
                        isAdd = true;
                        break;
                    }
                    else if (_combatRival[i].point == listSort[index].point)
                    {
                        if (_combatRival[i].team_name == name)
                            continue;

                        if (_combatRival[i].team_power < listSort[index].team_power)
                        {
                            listSort.Insert(index, _combatRival[i]);
                            isAdd = true;
                            break;
                        }
                    }
                }

                // isAdd records whether the inner loop inserted; it is reset after each entry.
                if (!isAdd)
                {
                    listSort.Add(_combatRival[i]);
                }
                isAdd = false;
            }
        }

        // Rank is Count − index, so the last (highest-point) entry is rank 1. Example: points 300,
        // 600, 900 give ranks 3, 2, 1, and the 900 team is placed at index 2, highest on the
        // diagonal.
        for (int index = 0; index < listSort.Count; index++)
        {
            // Writes the rank back to the first row with that nickname; listSort holds the same
            // objects as _combatRival.
            PVE_ChallengeReadyInfo rivalData = _combatRival.Find(x => x.team_name == listSort[index].team_name);
            if (rivalData != null)
            {
                rivalData.rank = listSort.Count - index;
            }

            string key = listSort[index].team_name;

            // The player's own position also updates PVE_Data.curGroupRank, which the battle-ready
            // panel shows.
            if (key == name)
            {
                isMy = true;
                PVE_Data.curGroupRank = listSort.Count - index;
            }

            int charIndex = index; 
            PVE_ReadyObject obj = CreateCharacter(charIndex, listSort[index].team_name, listSort.Count - index, (int)listSort[index].team_power, listSort[index].point, listSort[index].isWin, _info[key], PVE_READY_STATE.PVE_RANKING, isMy);
            // Rows whose unit cannot be fetched are skipped, so listCharModels can hold fewer
            // entries than listSort.
            if (obj == null)
                continue;
            listCharModels.Add(obj);
            // isMy is cleared after each placement so only the player's model gets the own-team
            // flag.
            isMy = false;
        };
    }

    // 모델 삭제
    public void ResetCharacter()
    {
        // Returns every ranking unit to its pool queue, which deactivates it; the queue exists
        // because Fetch created it for that id.
        for (int i = 0; i < listCharModels.Count; i++)
        {
            Release(listCharModels[i].modelId, listCharModels[i]);
        }
    
        listCharModels.Clear();
    }

    // challenge 캐릭터 정보 세팅
    public void InitChallengeInfo(Dictionary<string, CharacterStatus> _info, List<PVE_ChallengeReadyInfo> _combatRival)
    {
        // Same clamp and sort as InitCharacterInfo, but the player's team is not added, ties have
        // no own-team rule, and ranks are not written back. Models use the tier-up layout and
        // never get the own-team flag.
        List<PVE_ChallengeReadyInfo> listSort = new List<PVE_ChallengeReadyInfo>();

        bool isAdd = false;

        TableDataRankTier rankData = TableManager.instance.tableDataRankTier.GetData(PVE_Data.curTierId);
        for (int i = 0; i < _combatRival.Count; i++)
        {
            if (rankData != null && _combatRival[i].point > rankData.rank_point)
            {
                _combatRival[i].point = rankData.rank_point;
            }

            if (listSort.Count == 0)
            {
                listSort.Add(_combatRival[i]);
            }
            else
            {
                for (int index = 0; index < listSort.Count; index++)
                {
                    if (_combatRival[i].point < listSort[index].point)
                    {
                        listSort.Insert(index, _combatRival[i]);
                        isAdd = true;
                        break;
                    }
                    else if (_combatRival[i].point == listSort[index].point)
                    {
                        if (_combatRival[i].team_power < listSort[index].team_power)
                        {
                            listSort.Insert(index, _combatRival[i]);
                            isAdd = true;
                            break;
                        }
                    }
                }

                if (!isAdd)
                {
                    listSort.Add(_combatRival[i]);
                }
                isAdd = false;
            }
        }

        for (int index = 0; index < listSort.Count; index++)
        {
            string key = listSort[index].team_name;

            int charIndex = index;
            PVE_ReadyObject obj = CreateCharacter(charIndex, listSort[index].team_name, listSort.Count - index, (int)listSort[index].team_power, listSort[index].point, listSort[index].isWin, _info[key], PVE_READY_STATE.PVE_CHALLENGE_TIER_UP);
            if (obj == null)
                continue;
            listChallengeModels.Add(obj);
        };
    }
    // 모델 삭제
    public void ResetChallenge()
    {
        // Returns every tier-up unit to its pool queue, then empties the list.
        for (int i = 0; i < listChallengeModels.Count; i++)
        {
            Release(listChallengeModels[i].modelId, listChallengeModels[i]);
        }
   
        listChallengeModels.Clear();
    }

    // object 초기화
    private void InitObjectLink()
    {
        // Adds BackButton to the top menu's back button, so the menu's back goes through the same
        // state-aware logic as the popup close events.
        Transform backTransform = topMenu.transform.Find("BackGroup/Btn_Back");
        if (backTransform != null)
        {
            UIButton lobbyBtn = backTransform.GetComponent<UIButton>();
            if(lobbyBtn != null)
            {
                EventDelegate backEvent = new EventDelegate(BackButton);
                lobbyBtn.onClick.Add(backEvent);
            }   
        }

        isInit = true;
    }

    // 사운드 매니저
    IEnumerator LoadSoundManager()
    {
        // After instantiating the sound manager it waits one frame before using
        // SoundManager.instance, giving the new instance time to set itself up.
        if (SoundManager.instance == null)
            Instantiate(AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager", false, false));

        yield return null;

        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM, true, false);
    }

    // 전투력 랭킹 시작 시
    private void ShowState_RankingBattle()
    {
        // Each ShowState method activates exactly one of the three panels; null panels are
        // skipped.
        if (panel_rank_info != null)
            panel_rank_info.gameObject.SetActive(true);
        if (panel_challenge_info != null)
            panel_challenge_info.gameObject.SetActive(false);
        if (panel_challenge_Ready != null)
            panel_challenge_Ready.gameObject.SetActive(false);
    }

    // 승급 경기 시작 시
    private void ShowState_ChallengeBattle()
    {
        if (panel_rank_info != null)
            panel_rank_info.gameObject.SetActive(false);
        if (panel_challenge_info != null)
            panel_challenge_info.gameObject.SetActive(true);
        if (panel_challenge_Ready != null)
            panel_challenge_Ready.gameObject.SetActive(false);

        // The challenge panel is refreshed with the current tier each time the tier-up state is
        // entered.
        if (panel_challenge_info != null)
            panel_challenge_info.InitChallengeInfo(PVE_Data.curTierId);
    }

    // 결전시작 버튼 클릭 시
    private void ShowState_BattleReady()
    {
        if (panel_rank_info != null)
            panel_rank_info.gameObject.SetActive(false);
        if (panel_challenge_info != null)
            panel_challenge_info.gameObject.SetActive(false);
        if (panel_challenge_Ready != null)
            panel_challenge_Ready.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a view model through the user info factory and turns off the MeshRenderer on a child
    /// named root_bone, if both exist.
    /// </summary>
    private GameObject CreateCharacterModel(int id)
    {
        GameObject charObject = NetworkData.UserInfo.instance.CreateCharacter_View(id, false);
        Transform root = charObject.transform.Find("root_bone");
        if (root != null)
        {
            MeshRenderer tail = root.GetComponent<MeshRenderer>();
            if (tail != null)
            {
                tail.enabled = false;
            }
        }
        return charObject;
    }

    private PVE_ReadyObject Fetch(int _modelId)
    {
        // Pooled units reused by this overload are first reset to world origin and identity
        // rotation; CreateCharacter then sets local values.
        return Fetch(_modelId, Vector3.zero, Quaternion.identity);
    }

    private PVE_ReadyObject Fetch(int _modelId, Vector3 pos, Quaternion rot)
    {
        // The queue for a model id is created on first request, so Release always finds a queue
        // for ids that went through Fetch.
        if (!pool_dicTeamObject.ContainsKey(_modelId))
            pool_dicTeamObject.Add(_modelId, new Queue<PVE_ReadyObject>());

        Queue<PVE_ReadyObject> findQueue = pool_dicTeamObject[_modelId];
        PVE_ReadyObject findObject = new PVE_ReadyObject();
        // An empty queue means a new model and a new label clone. Otherwise a released unit is
        // dequeued and reactivated, so its nick and label remain until CreateCharacter rewrites
        // them.
        if (findQueue.Count <= 0)
        {
            findObject.modelObject = CreateCharacterModel(_modelId);
            findObject.modelObject.SetActive(true);
            findObject.enemyInfo = Instantiate(orgEnemyInfoObj);
            findObject.enemyInfo.gameObject.SetActive(true);
        }
        else
        {
            findObject = findQueue.Dequeue();
            findObject.modelObject.transform.position = pos;
            findObject.modelObject.transform.rotation = rot;
            findObject.modelObject.SetActive(true);
            findObject.enemyInfo.gameObject.SetActive(true);
        }

        return findObject;
    }

    // Object 반환
    private void Release(int _modelId, PVE_ReadyObject obj)
    {
        // A null unit is ignored. The unit is enqueued before being deactivated, and its label is
        // deactivated along with the model.
        if (obj == null)
            return;

        Queue<PVE_ReadyObject> poolPush = pool_dicTeamObject[_modelId];
        poolPush.Enqueue(obj);
        obj.modelObject.SetActive(false);
        obj.enemyInfo.gameObject.SetActive(false);
    }

    // 캐릭터 정보 셋팅
    IEnumerator CoInitCharacterInfo(Dictionary<string, CharacterStatus> _info, List<PVE_ChallengeReadyInfo> _combatRival)
    {
        // Building waits one frame after SetRivalData returns. isRefresh is therefore already
        // cleared before the new models appear.
        yield return null;

        InitCharacterInfo(_info, _combatRival);
    }

    IEnumerator CoInitChallengeInfo(Dictionary<string, CharacterStatus> _info, List<PVE_ChallengeReadyInfo> _combatRival)
    {
        // Same one-frame delay for the tier-up rebuild.
        yield return null;

        InitChallengeInfo(_info, _combatRival);
    }

    // 패킷 받아서 상대 팀 데이터 세팅
    private void SetRivalData(PVE_READY_STATE _type, List<MMO.CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO> _data)
    {
        // Parses server rival records into team rows for the given type, then rebuilds that type's
        // models. A null list skips parsing but still resets and rebuilds from the current list.
        Dictionary<string, CharacterStatus> dic_charStatus = new Dictionary<string, CharacterStatus>();
        PVE_ChallengeReadyInfo combat_info = null;
        CharacterStatus charStatus = null;

        if (_data != null)
        {
            // Only the list for the requested type is cleared; the other type's rows stay in
            // place.
            if (_type == PVE_READY_STATE.PVE_RANKING)
            {
                list_combat_info.Clear();
            }
            else if (_type == PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
            {
                list_grade_combat_info.Clear();
            }

            for (int i = 0; i < _data.Count; i++)
            {
                List<CharacterStatus> listStatus = new List<CharacterStatus>();
                // Every character in the record is turned into a CharacterStatus so it can be
                // matched by id below.
                for (int j = 0; j < _data[i].sCharacterInfo.Length; j++)
                {
                    listStatus.Add(new CharacterStatus(_data[i].sCharacterInfo[j]));
                }

                combat_info = new PVE_ChallengeReadyInfo();

                combat_info.user_idx = (long)_data[i].nUserIdx;
                combat_info.rank = (long)_data[i].nCombatRank;
                combat_info.point = (long)_data[i].nCombatScore;
                combat_info.team_name = _data[i].wstrNick;
                combat_info.isWin = _data[i].nIsWin == 1 ? true : false;

                // Team power is the sum of nBattlePower over characters whose status was found; a
                // skipped character adds nothing. Example: 1200 + 800 with one missing gives 2000.
                float battle_power = 0f;
                int totalChar = _data[i].sCharacterInfo.Length;
                combat_info.char_data = new PVE_ChallengeCharactersData[totalChar];
                for (int charIndex = 0; charIndex < totalChar; charIndex++)
                {
                    // The leader is the character whose id equals nBaseCharType. With no match
                    // leader_id stays 0, and the team gets no status entry below.
                    if (_data[i].sCharacterInfo[charIndex].nCharacter == _data[i].nBaseCharType)
                    {
                        combat_info.leader_id = (int)_data[i].sCharacterInfo[charIndex].nCharacter;
                    }

                    charStatus = listStatus.Find(x => x.ID == (int)_data[i].sCharacterInfo[charIndex].nCharacter);
                    if (charStatus == null)
                        continue;

                    combat_info.char_data[charIndex].char_guid = charStatus.guid;
                    combat_info.char_data[charIndex].char_id = charStatus.ID;
                    combat_info.char_data[charIndex].char_lv = charStatus.Level;
                    combat_info.char_data[charIndex].char_power = charStatus.TotalPower;
                    
                    battle_power += _data[i].sCharacterInfo[charIndex].nBattlePower;
                    
                    combat_info.char_data[charIndex].char_skill = new int[3];
                    // Skill slots are read from the string keys "0", "1" and "2"; a missing key
                    // gives 0.
                    combat_info.char_data[charIndex].char_skill[0] = (charStatus.SelectSkills.ContainsKey("0")) ? charStatus.SelectSkills["0"] : 0;
                    combat_info.char_data[charIndex].char_skill[1] = (charStatus.SelectSkills.ContainsKey("1")) ? charStatus.SelectSkills["1"] : 0;
                    combat_info.char_data[charIndex].char_skill[2] = (charStatus.SelectSkills.ContainsKey("2")) ? charStatus.SelectSkills["2"] : 0;
                }
                combat_info.team_power = battle_power;

                // Stores the leader's status under the team name. If a nickname appears twice, the
                // first team's status is kept.
                for(int j = 0; j<listStatus.Count; j++)
                {
                    if (combat_info.leader_id == listStatus[j].ID)
                    {
                        if (dic_charStatus.ContainsKey(combat_info.team_name) == false)
                            dic_charStatus.Add(combat_info.team_name, listStatus[j]);
                        break;
                    }
                }
                

                if (_type == PVE_READY_STATE.PVE_RANKING)
                {
                    list_combat_info.Add(combat_info);
                }
                else if (_type == PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
                {
                    list_grade_combat_info.Add(combat_info);
                }

                combat_info = null;
            }
        }


        // The rebuild happens only for the two list types; other types parse the records and then
        // do nothing.
        if (_type == PVE_READY_STATE.PVE_RANKING)
        {
            ResetCharacter();
            StartCoroutine(CoInitCharacterInfo(dic_charStatus, list_combat_info));
            isRefresh = false;
        }
        else if(_type == PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
        {
            ResetChallenge();
            StartCoroutine(CoInitChallengeInfo(dic_charStatus, list_grade_combat_info));
            isRefresh_Challenge = false;
        }

    }

    // 아군 팀 & 도전
    private PVE_ChallengeReadyInfo GetBattleEmenyData(string _nick, PVE_READY_STATE _state)
    {
        // Returns the row with that nickname from the list for the given state. A ranking or
        // tier-up lookup that finds nothing returns null before any state change.
        PVE_ChallengeReadyInfo emenyInfo = null;

        if (_state == PVE_READY_STATE.PVE_RANKING)
        {
            emenyInfo = list_combat_info.Find(x => x.team_name == _nick);
            if (emenyInfo == null)
                return emenyInfo;
        }
        else if (_state == PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
        {
            emenyInfo = list_grade_combat_info.Find(x => x.team_name == _nick);
            if (emenyInfo == null)
                return emenyInfo;
        }

        // Entering BATTLE_READY here is why OpenBattleReady sees the state set twice.
        SetUIState(PVE_READY_STATE.PVE_BATTLE_READY);

        return emenyInfo;
    }

    /// <summary>
    /// Requests a new ranking rival set after all rivals are won, with 0 as the third argument
    /// where the paid refresh sends 1. The response updates the reset count and rebuilds.
    /// </summary>
    private void AllWinResetRival()
    {
        // 패킷 보내기
        MMO.Request_Rival_Change packet = new MMO.Request_Rival_Change(MMO.WorldMap_CM_Protocol.CM_RIVAL_CHANGE, (int)PVE_READY_STATE.PVE_RANKING, 0);
        WorldMap_PacketManager.instance.SendPacket(packet);
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_RIVAL_CHANGE.ToString(), PacketResultRefreshHeroCombat_AllWinResetInfo);
    }

    /// <summary>
    /// isRefresh blocks repeat taps while the cost popup or request is pending. The cost row is
    /// chosen by (ranking type, current reset count); with no row, no popup opens.
    /// </summary>
    public void OnClick_Refresh_FightList()
    {
        if (isRefresh)
            return;
        isRefresh = true;

        TableDataResetWealth<int> costData = TableManager.instance.tableDataResetWealth.GetData((int)PVE_READY_STATE.PVE_RANKING, PVE_Data.curBattleResetCnt);
        if (costData != null)
        {
            // Dragging is turned off while the cost popup is open; confirm and cancel turn it back
            // on.
            SetCameraMove(false);
            CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_Battle_Reset"),
                                                CommonMethod.GetLocalText("IDS_Battle_Message_5"),
                                                costData.wealth_value,
                                                costData.wealth_type,
                                                CommonMethod.GetLocalText("IDS_System_Msg_CostPopup"),
                                                ClickedConfirm_Refresh,
                                                ClickedCancel_Refresh,
                                                UI_Common.CostType.WEALTH,
                                                false);
        }
    }
    /// <summary>
    /// Same flow for the tier-up list, without the camera toggle, since the tier-up camera never
    /// drags.
    /// </summary>
    public void OnClick_Refresh_ChallengeList()
    {
        if (isRefresh_Challenge)
            return;
        isRefresh_Challenge = true;

        TableDataResetWealth<int> costData = TableManager.instance.tableDataResetWealth.GetData((int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP, PVE_Data.curChallengeResetCnt);
        if (costData != null)
        {
            CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_Battle_Reset"),
                                                CommonMethod.GetLocalText("IDS_Battle_Message_5"),
                                                costData.wealth_value,
                                                costData.wealth_type,
                                                CommonMethod.GetLocalText("IDS_System_Msg_CostPopup"),
                                                ClickedConfirm_ChallengeRefresh,
                                                ClickedCancel_ChallengeRefresh,
                                                UI_Common.CostType.WEALTH,
                                                false);
        }
    }

    /// <summary>
    /// Asks for the tier-up rival list; the screen switches only when PacketResultGradeUpInfo
    /// receives the reply.
    /// </summary>
    public void OnClick_ChangeState_Challenge_tier()
    {
        // 패킷 보내기
        MMO.Request_Rival_Info packet = new MMO.Request_Rival_Info(MMO.WorldMap_CM_Protocol.CM_RIVAL_INFO, (int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP);
        WorldMap_PacketManager.instance.SendPacket(packet);
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_RIVAL_INFO.ToString(), PacketResultGradeUpInfo);
    }

    /// <summary>
    /// Collected rewards are ignored. The required battle count comes from the day row of the
    /// result-rank table, and a missing row makes it 0, so any count passes. Example: condition 5
    /// with 3 battles shows the tooltip and clears isClickedDaily.
    /// </summary>
    public void OnClick_GetDailyReward()
    {
        if (PVE_Data.isGetDailyReward)
            return;

        isClickedDaily = true;

        int resultCondition = 0;
        TableDataResultRank resultData = TableManager.instance.tableDataResultRank.GetData((int)PVE_REWARD_RANK.DAY);
        if (resultData != null)
        {
            resultCondition = resultData.resultCondition;
        }

        if (PVE_Data.curBattleRewardCnt < resultCondition)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Battle_Tooltip2"));
            isClickedDaily = false;
            return;
        }

        // 패킷 보내기
        MMO.Request_Game_Reward_Combat packet = new MMO.Request_Game_Reward_Combat(MMO.WorldMap_CM_Protocol.CM_GAME_REWARD_COMBAT, (int)PVE_REWARD_RANK.DAY);
        WorldMap_PacketManager.instance.SendPacket(packet);
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT.ToString(), PacketResultHeroCombatReward);
    }
    /// <summary>
    /// Season version of the daily flow, using the season row and curSeasonRewardCnt.
    /// </summary>
    public void OnClick_GetSeasonReward()
    {
        if (PVE_Data.isGetSeasonReward)
            return;

        isClickedSeason = true;

        int resultCondition = 0;
        TableDataResultRank resultData = TableManager.instance.tableDataResultRank.GetData((int)PVE_REWARD_RANK.SEASON);
        if (resultData != null)
        {
            resultCondition = resultData.resultCondition;
        }

        if (PVE_Data.curSeasonRewardCnt < resultCondition)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Battle_Tooltip3"));
            isClickedSeason = false;
            return;
        }

        // 패킷 보내기
        MMO.Request_Game_Reward_Combat packet = new MMO.Request_Game_Reward_Combat(MMO.WorldMap_CM_Protocol.CM_GAME_REWARD_COMBAT, (int)PVE_REWARD_RANK.SEASON);
        WorldMap_PacketManager.instance.SendPacket(packet);
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT.ToString(), PacketResultHeroCombatReward);
    }

    /// <summary>
    /// Checks funds again at confirm time. Example: cost 50 with 40 owned fails, because only a
    /// cost greater than the goods held is refused; an equal amount passes.
    /// </summary>
    void ClickedConfirm_Refresh()
    {
        SetCameraMove(true);
        // 비용 확인할것
        TableDataResetWealth<int> costData = TableManager.instance.tableDataResetWealth.GetData((int)PVE_READY_STATE.PVE_RANKING, PVE_Data.curBattleResetCnt);
        if (costData != null && costData.wealth_value > NetworkData.UserInfo.instance.GetGoods((WealthType)costData.wealth_type))
        {
            isRefresh = false;
            CommonMethod.CreateEventClosePopupTwoButtonCost();
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
            return;
        }


        // Without a network, the models are reset and a local random set is generated, and
        // isRefresh is cleared at once. With a network, isRefresh stays set until SetRivalData
        // handles the response.
        if(!NetworkManager.instance.UseNetwork)
        {
            ResetCharacter();
            CreateTestRandomCharacter(PVE_READY_STATE.PVE_RANKING, 5);
            SetPVE_Camera(PVE_READY_STATE.PVE_RANKING);
            isRefresh = false;
        }
        else
        {
            MMO.Request_Rival_Change packet = new MMO.Request_Rival_Change(MMO.WorldMap_CM_Protocol.CM_RIVAL_CHANGE, (int)PVE_READY_STATE.PVE_RANKING, 1);
            WorldMap_PacketManager.instance.SendPacket(packet);
            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_RIVAL_CHANGE.ToString(), PacketResultRefreshHeroCombatInfo);
        }

        // The cost popup is closed on both paths.
        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    /// <summary>
    /// Cancelling closes the popup, releases the guard and restores dragging that the click had
    /// turned off.
    /// </summary>
    void ClickedCancel_Refresh()
    {
        CommonMethod.CreateEventClosePopupTwoButtonCost();
        isRefresh = false;
        SetCameraMove(true);
    }

    /// <summary>
    /// Tier-up version of the confirm flow, using the tier-up cost row, its reset count and the
    /// challenge callback.
    /// </summary>
    void ClickedConfirm_ChallengeRefresh()
    {
        // 비용 확인할것
        TableDataResetWealth<int> costData = TableManager.instance.tableDataResetWealth.GetData((int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP, PVE_Data.curChallengeResetCnt);
        if (costData != null && costData.wealth_value > NetworkData.UserInfo.instance.GetGoods((WealthType)costData.wealth_type))
        {
            isRefresh_Challenge = false;
            CommonMethod.CreateEventClosePopupTwoButtonCost();
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
            return;
        }

        if (!NetworkManager.instance.UseNetwork)
        {
            ResetChallenge();
            CreateTestRandomCharacter(PVE_READY_STATE.PVE_CHALLENGE_TIER_UP, 5);
            SetPVE_Camera(PVE_READY_STATE.PVE_CHALLENGE_TIER_UP);
            isRefresh_Challenge = false;
        }
        else
        {
            MMO.Request_Rival_Change packet = new MMO.Request_Rival_Change(MMO.WorldMap_CM_Protocol.CM_RIVAL_CHANGE, (int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP, 1);
            WorldMap_PacketManager.instance.SendPacket(packet);
            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_RIVAL_CHANGE.ToString(), PacketResultRefreshGradeUptInfo);
        }

        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    /// <summary>
    /// Closes the popup and releases the tier-up guard; no camera change is needed.
    /// </summary>
    void ClickedCancel_ChallengeRefresh()
    {
        CommonMethod.CreateEventClosePopupTwoButtonCost();
        isRefresh_Challenge = false;
    }

    /////////////////////////////// PACKET RESULT

    // 승급전 전투력 리스트
    public void PacketResultGradeUpInfo(object result_)
    {
        // Replaces PVE_Data.listRivals with the tier-up list, which InitPVE reads next time. The
        // state switch comes before the rebuild so the challenge panel is up when the models
        // arrive a frame later.
        MMO.Receive_Rival_Info result = result_ as MMO.Receive_Rival_Info;
        PVE_Data.listRivals = result.listRival;
        if (result == null)
            return;

        SetUIState(PVE_READY_STATE.PVE_CHALLENGE_TIER_UP);
        SetRivalData(PVE_READY_STATE.PVE_CHALLENGE_TIER_UP, result.listRival);
    }

    /// <summary>
    /// Response to the all-win reset. The reset count is stored for whichever type the server
    /// reports, and that type's list is rebuilt.
    /// </summary>
    private void PacketResultRefreshHeroCombat_AllWinResetInfo(object result_)
    {
        MMO.Receive_Rival_Change result = result_ as MMO.Receive_Rival_Change;
        PVE_Data.listRivals = result.listRival;
        if (result.nRivalType == (int)PVE_READY_STATE.PVE_RANKING)
        {
            PVE_Data.curBattleResetCnt = (int)result.nResetCount;
        }
        else if (result.nRivalType == (int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
        {
            PVE_Data.curChallengeResetCnt = (int)result.nResetCount;
        }

        SetRivalData((PVE_READY_STATE)result.nRivalType, result.listRival);
    }

    /// <summary>
    /// Response to the paid ranking refresh; same updates as the all-win reset.
    /// </summary>
    private void PacketResultRefreshHeroCombatInfo(object result_)
    {
        MMO.Receive_Rival_Change result = result_ as MMO.Receive_Rival_Change;
        PVE_Data.listRivals = result.listRival;
        if (result.nRivalType == (int)PVE_READY_STATE.PVE_RANKING)
        {
            PVE_Data.curBattleResetCnt = (int)result.nResetCount;
        }
        else if (result.nRivalType == (int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
        {
            PVE_Data.curChallengeResetCnt = (int)result.nResetCount;
        }

        SetRivalData((PVE_READY_STATE)result.nRivalType, result.listRival);
    }

    // 승급전 전투력 리스트 갱신 (갱신회수 차감 없음)
    private void PacketResultRefreshGradeUptInfo(object result_)
    {
        // Response to the paid tier-up refresh; it stores whichever reset count the response
        // carries for its type.
        MMO.Receive_Rival_Change result = result_ as MMO.Receive_Rival_Change;
        PVE_Data.listRivals = result.listRival;
        if (result.nRivalType == (int)PVE_READY_STATE.PVE_RANKING)
        {
            PVE_Data.curBattleResetCnt = (int)result.nResetCount;
        }
        else if (result.nRivalType == (int)PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
        {
            PVE_Data.curChallengeResetCnt = (int)result.nResetCount;
        }

        SetRivalData((PVE_READY_STATE)result.nRivalType, result.listRival);
    }

    // 일일 순위보상
    void PacketResultHeroCombatReward(object result_)
    {
        // Marks the reward as collected and updates only that reward's button.
        MMO.Receive_Game_Reward_Combat result = result_ as MMO.Receive_Game_Reward_Combat;

        if ((int)PVE_REWARD_RANK.DAY == result.nRewardType )
        {
            PVE_Data.isGetDailyReward = true;
        }
        else if ((int)PVE_REWARD_RANK.SEASON == result.nRewardType )
        {
            PVE_Data.isGetSeasonReward = true;
        }

        if (panel_rank_info != null)
        {
            if ((int)PVE_REWARD_RANK.DAY == result.nRewardType)
            {
                panel_rank_info.EnableDailyBtn(PVE_Data.isGetDailyReward == false ? true : false);
            }
            else if ((int)PVE_REWARD_RANK.SEASON == result.nRewardType)
            {
                panel_rank_info.EnableSeasonBtn(PVE_Data.isGetSeasonReward == false ? true : false);
            }
        }

        List<CommonClass.ItemInfo> listRewardItem = new List<CommonClass.ItemInfo>();

        // Gold and the two cash currencies are listed only when greater than 0; equipment, cost
        // items and books are then added to inventory and appended to the same list before the
        // popup shows it.
        if (result.nRewardGold > 0)
        {
            listRewardItem.Add(new CommonClass.ItemInfo((int)ProductType.Goods, (long)GoodsReward_1_ItemNo.Gold, (int)GoodsReward_1_ItemNo.Gold, (long)result.nRewardGold));
        }
        if (result.nRewardCashGreen > 0)
        {
            listRewardItem.Add(new CommonClass.ItemInfo((int)ProductType.Goods, (long)GoodsReward_2_ItemNo.JewelPoint, (int)GoodsReward_2_ItemNo.JewelPoint, (long)result.nRewardCashGreen));
        }
        if (result.nRewardCashRed > 0)
        {
            listRewardItem.Add(new CommonClass.ItemInfo((int)ProductType.Goods, (long)GoodsReward_10_ItemNo.Gem, (int)GoodsReward_10_ItemNo.Gem, (long)result.nRewardCashRed));
        }

        GameItem.instance.AddInventoryItemData(result.listEquip, ref listRewardItem);
        GameItem.instance.AddInventoryItemData(result.listCost, ref listRewardItem);
        GameItem.instance.AddInventoryItemData(result.listBooks, ref listRewardItem);

        CommonMethod.CreateEventOpenDirectGetItem(listRewardItem);
    }

    /// <summary>
    /// Failure and exception handlers only turn the start button back on.
    /// </summary>
    void PacketResultHeroCombatStartFail(object result_)
    {
        if(UI_PVE_ChallengeReady.instance != null)
        {
            UI_PVE_ChallengeReady.instance.StartButtonEnable(true);
        }
    }

    void PacketResultHeroCombatStartExc(object result_)
    {
        if (UI_PVE_ChallengeReady.instance != null)
        {
            UI_PVE_ChallengeReady.instance.StartButtonEnable(true);
        }
    }

    /// <summary>
    /// The start button is turned back on first, so it works again even if the response does not
    /// cast to the expected type.
    /// </summary>
    void PacketResultHeroCombatStart(object result_)
    {
        if (UI_PVE_ChallengeReady.instance != null)
        {
            UI_PVE_ChallengeReady.instance.StartButtonEnable(true);
        }

        MMO.Receive_Game_Start_Combat result = result_ as MMO.Receive_Game_Start_Combat;
        if (result == null)
            return;

        // 패킷 결과값 데이터 처리
        // 나의 캐릭터 정보
        SingleDungeonData.instance.dungeonStartTocken = result.sInfo.nStartTocken;
        // The token is stored, then each of the four own characters is rebuilt from the response's
        // per-slot character and skill lists.
        SingleDungeonData.instance.SetCharacterData(SingleDungeonData.instance.GetCharacterStatus((int)result.nCharType1), result.listChar1, result.listSkill1, true);
        SingleDungeonData.instance.SetCharacterData(SingleDungeonData.instance.GetCharacterStatus((int)result.nCharType2), result.listChar2, result.listSkill2, true);
        SingleDungeonData.instance.SetCharacterData(SingleDungeonData.instance.GetCharacterStatus((int)result.nCharType3), result.listChar3, result.listSkill3, true);
        SingleDungeonData.instance.SetCharacterData(SingleDungeonData.instance.GetCharacterStatus((int)result.nCharType4), result.listChar4, result.listSkill4, true);

        // 적 정보
        SingleDungeonData.instance.pve_listEnemyStatusData.Clear();
        // The old enemy list is emptied and replaced with the stored data for the rival user, then
        // the four rival slots are filled from the response.
        SingleDungeonData.instance.pve_listEnemyStatusData = PVE_Data.GetRivalData(result.sInfo.nRivalUserIdx);
        SingleDungeonData.instance.SetEnemyStatusData((int)result.nRivalCharType1, result.listCharRival1, result.listSkillRival1);
        SingleDungeonData.instance.SetEnemyStatusData((int)result.nRivalCharType2, result.listCharRival2, result.listSkillRival2);
        SingleDungeonData.instance.SetEnemyStatusData((int)result.nRivalCharType3, result.listCharRival3, result.listSkillRival3);
        SingleDungeonData.instance.SetEnemyStatusData((int)result.nRivalCharType4, result.listCharRival4, result.listSkillRival4);

        // Stage data from the fixed pve_stage_id is passed to Main before the scene loads.
        StageEventInfo pve_stage_event = TableManager.instance.stageEventBaseData.GetStageEventData(pve_stage_id);    // mob기본공격력/idle상태 등의 mob정보
        Main.SetStageInfo(pve_stage_event);

        // 멀티 던전 진행중으로 설정
        SupportManager.instance.Single_D_TypeSetting(SINGLE_MODE_TYPE.MUTU);

        // Mode, UI close and the "PVE" level load happen after all battle data is set.
        SupportManager.instance.CloseUI(1);

        CommonMethod.LoadLevel("PVE", true);

        // Play counts and the dungeon ticket item are updated from the response's info block after
        // the load call.
        NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.HEROCOMBAT, result.sInfo.nFreePlayCount, result.sInfo.nFreePlayReset);

        CommonClass.ItemInfo ticketInfo = new CommonClass.ItemInfo((int)GameItem.instance.GetItemType_ProductType((int)result.sInfo.nDungeonTicketItemID), (long)(int)result.sInfo.nDungeonTicketItemID, (int)result.sInfo.nDungeonTicketItemID, (int)result.sInfo.nDungeonTicketItemQty);
        if (ticketInfo != null)
        {
            GameItem.instance.AddInventoryItemData(ticketInfo);
        }
    }

    // 뒤로가기 버튼
    public void BackButton()
    {
        // Ranking goes to the lobby, tier-up goes back to ranking, and battle-ready returns to
        // preUIstate. A preUIstate other than the two list states does nothing.
        switch (curUIstate)
        {
            case PVE_READY_STATE.PVE_RANKING:
                GotoLobby();
                break;
            case PVE_READY_STATE.PVE_CHALLENGE_TIER_UP:
                GotoRankingBattle();
                break;
            case PVE_READY_STATE.PVE_BATTLE_READY:
                if (preUIstate == PVE_READY_STATE.PVE_RANKING)
                    GotoRankingBattle();
                else if (preUIstate == PVE_READY_STATE.PVE_CHALLENGE_TIER_UP)
                    GotoChallengeTier();
                break;
        }
    }

    // 로비로 이동
    public void GotoLobby()
    {
        // Leaves the PVE screen entirely.
        CommonMethod.GotoLobby();
    }

    public void GotoRankingBattle()
    {
        SetUIState(PVE_READY_STATE.PVE_RANKING);
    }
    public void GotoChallengeTier()
    {
        SetUIState(PVE_READY_STATE.PVE_CHALLENGE_TIER_UP);
    }

    /// <summary>
    /// Offline test data. Random.Range(0, 3) with ints gives 0 to 2, so only the first three
    /// character ids are picked. Points are 1000 to 9999, ranks 1 to 9999, and each entry is stored
    /// as [rank, point, 100] under the name Test_i.
    /// </summary>
    void CreateTestRandomCharacter(PVE_READY_STATE _state, int _cnt)
    {

        Dictionary<string, CharacterStatus> _info = new Dictionary<string, CharacterStatus>();
        Dictionary<string, int[]> _combatRival = new Dictionary<string, int[]>();

        int charPoint = 0;
        int charRank = 0;
        string charName = string.Empty;

        // 테스트 코드
        for (int i = 0; i < _cnt; i++)
        {
            int id = 0;
            // 캐릭터 모델 id 
            // 캐릭터 순위
            // 캐릭터 전투력
            int charAngelIndex = Random.Range(0, 3);
            if (charAngelIndex == 0)
            {
                id = 10101001;  // 니간
            }
            else if (charAngelIndex == 1)
            {
                id = 10102001; // 아칸
            }
            else if (charAngelIndex == 2)
            {
                id = 10103001; // 루리웰
            }
            charName = "Test_" + i.ToString();      // 유저 닉네임
            charPoint = Random.Range(1000, 10000);
            charRank = Random.Range(1, 10000);

            CharacterStatus charStatus = new CharacterStatus();
            charStatus.ID = id;
            charStatus.Equip = CreateTestEquipParts(charAngelIndex);
            _info.Add(charName, charStatus);

            int[] charData = new int[3]
            {
                charRank,
                charPoint,
                100,
            };

            _combatRival.Add(charName, charData);
        }
    }

    /// <summary>
    /// Builds four test parts in order head, left hand, right hand, body, using prefixes 12, 13, 14
    /// and 11 million. Example: _charIndex 0 with rolls 3 and 2 gives 12000000 + 10000 + 3000 + 2 =
    /// 12013002; the rolls range over 1 to 7 and 1 to 5.
    /// </summary>
    List<BaseEquipItem> CreateTestEquipParts(int _charIndex)
    {
        List<BaseEquipItem> equipParts = new List<BaseEquipItem>();

        BaseEquipItem head = new BaseEquipItem();
        int headItemId = 12000000 + (_charIndex + 1) * 10000 + Random.Range(1, 8) * 1000 + Random.Range(1, 6);
        head.ItemID = headItemId;
        equipParts.Add(head);

        BaseEquipItem leftHand = new BaseEquipItem();
        int leftHandItemId = 13000000 + (_charIndex + 1) * 10000 + Random.Range(1, 8) * 1000 + Random.Range(1, 6);
        leftHand.ItemID = leftHandItemId;
        equipParts.Add(leftHand);

        BaseEquipItem rightHand = new BaseEquipItem();
        int rightHandItemId = 14000000 + (_charIndex + 1) * 10000 + Random.Range(1, 8) * 1000 + Random.Range(1, 6);
        rightHand.ItemID = rightHandItemId;
        equipParts.Add(rightHand);

        BaseEquipItem body = new BaseEquipItem();
        int bodyItemId = 11000000 + (_charIndex + 1) * 10000 + Random.Range(1, 8) * 1000 + Random.Range(1, 6);
        body.ItemID = bodyItemId;
        equipParts.Add(body);

        return equipParts;
    }


    # region 보상 팝업

    /// <summary>
    /// Opens on the day tab and registers PopupCloseEvent so closing through SupportManager
    /// deactivates the popup.
    /// </summary>
    public void OpenRewardPopup()
    {
        Reward_Popup.SetActive(true);
        PopupTabSetting(PVE_REWARD_TYPE.DAY);
        RewardPopupListSetting(PVE_REWARD_TYPE.DAY);
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.PVE_REWARD_POPUP, new EventDelegate(PopupCloseEvent));
    }

    /// <summary>
    /// Loads the row prefab and regroups reward rows by type. Table keys are read from GetCount()
    /// down to 1, so they must run 1 to N. Example: a count of 4 reads keys 4, 3, 2, 1.
    /// </summary>
    private void RewardDataSetting()
    {
        listitemobj = AssetBundleManager.instance.Load("Prefabs/OutGame/PVP/UI_PvpGiftListItem", true, false) as GameObject;

        dicResultRank = new Dictionary<int, Dictionary<int, TableDataResultRankSeason>>();
        TableParser<TableDataResultRank> tableData = TableManager.instance.tableDataResultRank;

        for (int i = 0; i < tableData.GetCount(); i++)
        {
            int key = tableData.GetCount() - i;
            TableDataResultRank data = tableData.GetData(key);
            int reference_id = data.reference_id;
            int resultItemType = data.resultItemType;       // 재화타입
            int resultItemId = data.resultItemId;           // 재화아이디
            int rankValue = 0;                              // 재화 값
            string itemType = data.desc;
            string item_localize = string.Empty;            //재화 이름
            string item_icon = string.Empty;                //재화 아이콘
            // Day rows show the gold value and gold icon, week rows the green ruby value and gem
            // icon; other types keep value 0 and empty name and icon.
            if (data.resultType == (int)PVE_REWARD_TYPE.DAY)
            {
                rankValue = data.resultGoldValue;
                item_localize = CommonMethod.GetLocalText("IDS_CommonIcon_Gold");
                item_icon = "UI/prefab/Item_BG/item_wealth_01";
            }
            else if (data.resultType == (int)PVE_REWARD_TYPE.WEEK)
            {
                rankValue = data.resultGreenRubyValue;
                item_localize = CommonMethod.GetLocalText("Wealth_name_1");
                item_icon = "UI/Prefab/Goods_Icon/goods_icon_Gem_01";
            }

            // Rows are grouped by resultType under reference_id; a duplicate reference_id within
            // one type makes Dictionary.Add throw.
            if (dicResultRank.ContainsKey(data.resultType) == false)
            {
                Dictionary<int, TableDataResultRankSeason> newRewardRank = new Dictionary<int, TableDataResultRankSeason>();
                TableDataResultRankSeason newInfo = new TableDataResultRankSeason();
                newInfo.reference_id = reference_id;
                newInfo.redruby_value = rankValue;
                newInfo.reward_file_name = item_icon;
                newInfo.item_localize = item_localize;
                newInfo.desc = data.desc;
                // The tier type is kept in season_etc_rank, which RewardPopupListSetting compares
                // with curTierId for non-season tabs.
                newInfo.season_etc_rank = data.rankTierType;
                newRewardRank.Add(reference_id, newInfo);
                dicResultRank.Add(data.resultType, newRewardRank);
            }
            else
            {
                TableDataResultRankSeason newInfo = new TableDataResultRankSeason();
                newInfo.reference_id = reference_id;
                newInfo.redruby_value = rankValue;
                newInfo.reward_file_name = item_icon;
                newInfo.item_localize = item_localize;
                newInfo.desc = data.desc;
                newInfo.season_etc_rank = data.rankTierType;
                dicResultRank[data.resultType].Add(reference_id, newInfo);
            }
        }
        // 시즌 보상은 순위를 역정렬해서 재입력하므로 별도로 입력.
        foreach (var iter in TableManager.instance.tableDataResultRankSeason)
        {
            // Season rows are copied as they are from the season table under the season key.
            if (dicResultRank.ContainsKey((int)PVE_REWARD_TYPE.SEASON) == true)
            {
                dicResultRank[(int)PVE_REWARD_TYPE.SEASON].Add(iter.Value.reference_id, iter.Value);
            }
            else
            {
                Dictionary<int, TableDataResultRankSeason> newRewardRank = new Dictionary<int, TableDataResultRankSeason>();
                newRewardRank.Add(iter.Value.reference_id, iter.Value);
                dicResultRank.Add((int)PVE_REWARD_TYPE.SEASON, newRewardRank);
            }


        }

    }

    /// <summary>
    /// Destroys the current rows and builds one row for each entry of the chosen type; a type with
    /// no entries leaves the grid empty.
    /// </summary>
    private void RewardPopupListSetting(PVE_REWARD_TYPE type)
    {
        if (listObj == null)
        {
            listObj = new List<GameObject>();
        }
        for (int i = 0; i < listObj.Count; i++)
        {
            // Rows are hidden at once, because Destroy takes effect later in the frame.
            listObj[i].gameObject.SetActive(false);
            Destroy(listObj[i]);
        }

        listObj.Clear();

        Dictionary<int, TableDataResultRankSeason> listGift = null;
        if (dicResultRank.ContainsKey((int)type))
        {
            listGift = dicResultRank[(int)type];
            GameObject itemlistObj = null;

            foreach (var iter in listGift)
            {
                itemlistObj = NGUITools.AddChild(RewardGrid.gameObject, listitemobj);
                listObj.Add(itemlistObj);

                int resultUseValue = iter.Value.redruby_value;
                UISprite ResultIcon = itemlistObj.transform.Find("img_GiftIcon").GetComponent<UISprite>();
                string giftType = string.Empty;
                // Season names are localization keys and are translated here; day and week names
                // were already translated in RewardDataSetting.
                if (type.Equals(PVE_REWARD_TYPE.SEASON))
                {
                    giftType = CommonMethod.GetLocalText(iter.Value.item_localize);
                }
                else
                {
                    giftType = iter.Value.item_localize;
                }
                CommonMethod.SetSprite(ResultIcon, iter.Value.reward_file_name);

                GameObject img_select = itemlistObj.transform.Find("img_Select").gameObject;
                img_select.SetActive(false);

                if (type.Equals(PVE_REWARD_TYPE.SEASON))
                {
                    int min = iter.Value.season_min_rank;
                    int max = iter.Value.season_max_rank;
                    int etcRank = iter.Value.season_etc_rank;

                    // A season_etc_rank of 0 means a rank range. Equal bounds show one rank,
                    // otherwise min to max. Example: min 4, max 10 and season rank 7 highlights
                    // the row.
                    if (etcRank.Equals(0))
                    {
                        if (min.Equals(max))
                        {
                            string value = min.ToString();
                            itemlistObj.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Battle_Season_Value1", value);
                        }
                        else
                        {
                            string minText = min.ToString();
                            string maxText = max.ToString();
                            itemlistObj.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Battle_Season_Value2", minText, maxText);
                        }

                        if (PVE_Data.CombatSeasonRank >= min && max >= PVE_Data.CombatSeasonRank)
                        {
                            img_select.SetActive(true);
                        }
                    }
                    else
                    {
                        // A nonzero season_etc_rank is a catch-all row, highlighted when the
                        // season rank is 0 or at least that value.
                        itemlistObj.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Battle_Season_Value3");
                        if (PVE_Data.CombatSeasonRank.Equals(0))
                        {
                            img_select.SetActive(true);
                        }
                        else if (PVE_Data.CombatSeasonRank >= etcRank)
                        {
                            img_select.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Day and week rows show their localized desc and are highlighted when the
                    // player's tier equals the row's tier type.
                    itemlistObj.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText(iter.Value.desc);
                    if (PVE_Data.curTierId == iter.Value.season_etc_rank)
                    {
                        img_select.SetActive(true);
                    }
                }


                (itemlistObj.transform.Find("txt_GiftInfo")).GetComponent<UILabel>().text = string.Format("{0} x{1}", giftType, resultUseValue);
            }
        }

        // The scroll view is reset and the grid repositioned after the rows change.
        RewardScrollView.ResetPosition();
        RewardGrid.Reposition();
    }

    /// <summary>
    /// The selected tab gets btn_set_01 and a label at 200/255 (about 0.78 grey); the others get
    /// btn_set_02 and 128/255 (about 0.50). Any type other than DAY or WEEK selects the third tab.
    /// </summary>
    private void PopupTabSetting(PVE_REWARD_TYPE type)
    {
        if (type.Equals(PVE_REWARD_TYPE.DAY))
        {
            PopupTabButton[0].normalSprite = "btn_set_01";
            PopupTabButton[1].normalSprite = "btn_set_02";
            PopupTabButton[2].normalSprite = "btn_set_02";
            PopupTabLabel[0].color = new Color(200f / 255f, 200f / 255f, 200f / 255f);
            PopupTabLabel[1].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
            PopupTabLabel[2].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
        }
        else if (type.Equals(PVE_REWARD_TYPE.WEEK))
        {
            PopupTabButton[0].normalSprite = "btn_set_02";
            PopupTabButton[1].normalSprite = "btn_set_01";
            PopupTabButton[2].normalSprite = "btn_set_02";
            PopupTabLabel[0].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
            PopupTabLabel[1].color = new Color(200f / 255f, 200f / 255f, 200f / 255f);
            PopupTabLabel[2].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
        }
        else
        {
            PopupTabButton[0].normalSprite = "btn_set_02";
            PopupTabButton[1].normalSprite = "btn_set_02";
            PopupTabButton[2].normalSprite = "btn_set_01";
            PopupTabLabel[0].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
            PopupTabLabel[1].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
            PopupTabLabel[2].color = new Color(200f / 255f, 200f / 255f, 200f / 255f);
        }
    }

    // 일일보상버튼
    public void RewardDayButton()
    {
        // Each tab button sets the tab look first, then rebuilds the list for that type.
        PopupTabSetting(PVE_REWARD_TYPE.DAY);
        RewardPopupListSetting(PVE_REWARD_TYPE.DAY);
    }

    // 주간보상버튼
    public void RewardWeekButton()
    {
        PopupTabSetting(PVE_REWARD_TYPE.WEEK);
        RewardPopupListSetting(PVE_REWARD_TYPE.WEEK);
    }

    // 시즌보상버튼
    public void RewardSeasonButton()
    {
        PopupTabSetting(PVE_REWARD_TYPE.SEASON);
        RewardPopupListSetting(PVE_REWARD_TYPE.SEASON);
    }

    /// <summary>
    /// Runs as the popup close event registered in OpenRewardPopup.
    /// </summary>
    private void PopupCloseEvent()
    {
        Reward_Popup.SetActive(false);
    }

    public void CloseRewardPopup()
    {
        // Closes through SupportManager rather than deactivating directly, matching how the popup
        // was opened.
        SupportManager.instance.CloseUI(0);
    }
    #endregion

}
