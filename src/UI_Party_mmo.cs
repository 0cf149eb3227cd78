/*
 * Runs the party panel of the world-map HUD. Awake caches the panel's widgets by fixed child paths
 * and builds three remote member rows (memberInfo) and three requested-class slots (request_Job).
 * Clicks change the matching state (state plus personnel) and send party packets through
 * WorldMap_PacketManager, picking lobby or field protocol codes from the loaded scene type. Server
 * handlers rebuild the member data and call the same slot, tab and button refreshers. Row i of
 * memberInfo, request_Job, array_Object, array_Search, array_Add and array_HPBar is always the
 * same on-screen row, so every index must agree across these arrays.
 */
#define ENABLE_LOGS2

using System;
using System.Collections.Generic;

using System.Collections;

using UnityEngine;

/// <summary>
/// Awake stores the component in the static instance, and other systems reach the party panel only
/// through that static, so exactly one active panel is expected per scene.
/// </summary>
public class UI_Party_mmo : MonoBehaviour
{
    #region 오브젝트
    /// <summary>
    /// Assigned unconditionally in Awake, so the most recently awakened panel is the one every
    /// caller reaches.
    /// </summary>
    public static UI_Party_mmo instance;
    /// <summary>
    /// Enable_SceneChange shows exactly one of this group and dungeonPartyUI: dungeon scenes hide
    /// this one, and guild raid and other scenes show it. Both fields are null-checked before use,
    /// so either may be left unassigned.
    /// </summary>
    public GameObject obj_commonPartyUI;        // 공용들에서 쓰이는 파티들
    /// <summary>
    /// Receives row data through SetParty_DungeonUI, UpdateParty_DungeonUI and SetDungeonUI_PartyHP
    /// while a dungeon scene is loaded; InitPartyInfo is called on it when the dungeon scene is
    /// entered.
    /// </summary>
    public UI_Party_Dungeon dungeonPartyUI;     // 던전 전용 파티 UI

    /// <summary>
    /// The three tab GameObjects; the rank tab starts hidden and is only swapped in for the PVP
    /// field sub-scene.
    /// </summary>
    public GameObject obj_party;                // 파티 탭 버튼
    public GameObject obj_quest;                // 퀘스트 탭 버튼
    public GameObject obj_rank;                 // 랭크 탭 버튼
    /// <summary>
    /// Group holding the three member rows and the match, register, start and list buttons;
    /// PartyInfo_Visible is the only place that toggles it in response to the tab state.
    /// </summary>
    public GameObject obj_partyInfo;            // 파티 정보 그룹
    /// <summary>
    /// Arrow toggle for collapsing the panel. _PartyInfo flips its sprite horizontally while the
    /// panel is open and resets the flip when it is closed; VisieblUI and the guild-lobby and
    /// dungeon branches hide it.
    /// </summary>
    public GameObject obj_open;                 // 화살표

    /// <summary>
    /// Found once in Awake by fixed paths under obj_partyInfo. Visible_ButtonGroup switches between
    /// the register group and the start group, and ChangeButton_PartyList reads the register
    /// button's UIButton and BoxCollider.
    /// </summary>
    private Transform tran_buttonGroup;
    private Transform tran_buttonRegist;
    private Transform tran_buttonStart;
    private Transform tran_btnPartyList;

    /// <summary>
    /// Both tweens play forward to collapse the panel (OnClickedClose) and in reverse to expand it
    /// (OnClickedOpen). Awake rewinds them so both directions start from the tween's begin pose.
    /// </summary>
    private TweenPosition tween_button;
    private TweenPosition tween_partyAll;

    // Tap
    private UILabel label_party;
    private UILabel label_quest;
    private UILabel label_rank;
    private UISprite spt_party_on;
    private UISprite spt_quest_on;
    private UISprite spt_rank_on;
    private UISprite spt_party_disable;
    private UISprite spt_quest_disable;
    private UISprite spt_rank_disable;

    /// <summary>
    /// Current tab. PartyInfo_Visible hides the party info group whenever this is QUEST, whatever
    /// it is asked for, so set this before calling DisplayTabGroup or PartyInfo_Visible.
    /// </summary>
    private TAB_TYPE eTapCurrent = TAB_TYPE.QUEST;
    /// <summary>
    /// The two gradient colours mark the lit tab label; colorDisable is the flat colour given to a
    /// dimmed tab label.
    /// </summary>
    Color32 colorGradiant_Top = new Color32(255, 238, 161, 255);        // 상단 그라디언트 색상
    Color32 colorGradiant_Bottom = new Color32(232, 179, 88, 255);      // 하단 그라디언트 색상
    Color32 colorDisable = new Color32(190, 199, 211, 255);

    // Member
    private GameObject[] array_Object;
    /// <summary>
    /// Each array has three entries created in Awake, one per Party_i child: Object is the filled
    /// member row, Search is the spinner row shown while matching, and Add is the empty or
    /// requested-class row.
    /// </summary>
    private GameObject[] array_Search;
    private GameObject[] array_Add;
    private UIButton[] array_ObjectButton;
    /// <summary>
    /// Per-row HP slider. Its value is the HP ratio in lobby, base and field, and 0 or 1 by online
    /// state elsewhere; its alpha is set to 0 to hide the bar when HP reaches 0.
    /// </summary>
    private UISlider[] array_HPBar;

    // Color
    Color32 colorOnline = new Color32(255, 255, 255, 255);              // On Line Color
    /// <summary>
    /// Applied to a row whose member reports regionCode 0 or checks out: the face is tinted darker
    /// and the name greyed, while colorOnline restores both.
    /// </summary>
    Color32 colorOffline_Face = new Color32(120, 120, 120, 255);        // Off Line Color - Face
    Color32 colorOffline_Label = new Color32(194, 194, 194, 255);       // Off Line Color - Label

    // Auto Button
    private GameObject obj_autoparty;
    /// <summary>
    /// Label on the party-create button; it and the list label below are only set once in Awake.
    /// label_btn_automatch is the one rewritten by most state changes.
    /// </summary>
    private UILabel label_btn_make;
    private UILabel label_btn_list;
    private UILabel label_btn_automatch;
    private UILabel label_btn_exile;

    // Button Sprite
    private string BUTTON_NORMALSPRITE = "btn_party_01";
    /// <summary>
    /// Update_ActiveButton sets a button's normalSprite to the plain name when the button is
    /// enabled and to the _dim name when it is disabled.
    /// </summary>
    private string BUTTON_NORMALSPRITE_DIM = "btn_party_01_dim";
    /// <summary>
    /// Buttons and their scale components that Update_ActiveButton enables or dims together, so a
    /// disabled button also loses its press-scale effect.
    /// </summary>
    private UIButton btn_matching;
    private UIButton btn_exile;
    private UIButtonScale btn_scale_matching;
    private UIButtonScale btn_scale_exile;
    #endregion 오브젝트

    #region 데이터 필드
    // State & Personnel
    public PARTY_STATE state;
    /// <summary>
    /// Remote head count as an enum: NONE has no remote members, BELOW has one or two, FULL has
    /// three (IsFullMember). Most writes go through SetState, which also re-lays the button group;
    /// the direct writes in Add_PartyMember and Delete_PartyMember do not.
    /// </summary>
    public PARTY_PERSONNEL personnel;
    /// <summary>
    /// AUTO makes OnClickBtn_RequestAddParty send zero class ids and makes
    /// Update_RequestPartyMember and Edit_RequestPartyMember return early; MANUAL is entered by the
    /// class-choice clicks and re-decided by Change_PartyMode.
    /// </summary>
    public PARTY_TYPE partyType;

    // information
    public const int PersonnelMAX = 3;
    /// <summary>
    /// Party size including the local player; PartyMAX - 1 = 3 is the remote row count used by
    /// MemberListInfo and the index guards in Delete_PartyMember, Member_CheckIN and
    /// Member_CheckOUT.
    /// </summary>
    public const int PartyMAX = 4;
    /// <summary>
    /// partyID and partyMasterKey come from ReceivedPartyInfo. UpdatePartyHost compares incoming
    /// master keys against partyMasterKey, and Process_ChangeHost rewrites it.
    /// </summary>
    public PartyInfo partyInfo;                                     // 파티 하나당 대표 정보
    /// <summary>
    /// Replaced wholesale by ReceivedPartyInfo. Its partyMemberKey and objectID are how
    /// local-versus-remote checks are made, and its host flag drives Update_ActiveButton and the
    /// host-only branches of the match button.
    /// </summary>
    public PartyMemberInfo localPlayerInfo;                         // 로컬플레이어 정보
    /// <summary>
    /// Three remote rows. A row whose partyMemberKey is 0 is treated as empty by
    /// GetPartyMemberCount, UpdateInfo_Party and UpdateManualPartyInfo, while IsFullMember and
    /// MemberAdd also require level and nickname to be set or cleared.
    /// </summary>
    public List<PartyMemberInfo> memberInfo;                        // 타지역 파티원 정보 모음

    /// <summary>
    /// Three requested-class slots, one per row. A table_id of 0 means no class requested; non-zero
    /// ids are sent in match requests, looked up for face sprites and matched against members'
    /// charType by UpdateManualPartyInfo.
    /// </summary>
    public List<PartyInfo_Request> request_Job;                    // 자동 파티 구하기  or 개별 파티 정보

    // Other
    public bool FieldPartyUnLock;

    /// <summary>
    /// True after the collapse animation has finished. OnClickedOpen reads it to decide between
    /// expanding and collapsing, and _PartyInfo updates it only after its delay.
    /// </summary>
    bool IsHide = false;            // 상단 ON/OFF Button
    /// <summary>
    /// Set once a party snapshot or host change is received and cleared by Reset_PartyMember;
    /// OnClicked_Exile only opens the leave popup while it is true.
    /// </summary>
    bool IsParty;                   // 초대 상태
    /// <summary>
    /// Set only by the dungeon branch of Enable_SceneChange. While it is true, tab clicks, match
    /// clicks, member menus and class choices return at once, and Delete_PartyMember stops after
    /// clearing the row's data.
    /// </summary>
    bool IsDungeon;                 // 던전 팝업
    /// <summary>
    /// Set by ReceivedMemberCheckIN and cleared by OnDisable and Reset_PartyMember. While it is
    /// true, the "new host" tooltip in ReceivedPartyInfo and Process_ChangeHost is not shown.
    /// </summary>
    bool bAlreadyPartry = false;    // 파티 구하기 시 이미 파티가 구성되 있는지 여부
    #endregion 데이터 필드

    #region 변수 - User Party Action
    // 파티원 선택 Index
    int selectUserPartyIndex = 0;

    // 초대 변수
    uint partyInviteKey = 0;
    /// <summary>
    /// Chooses the reply packet type in ReplyPartyJoin: in-server replies carry the inviter's
    /// object id and out-server replies carry the party key, both kept in partyInviteKey.
    /// </summary>
    bool inServer = true;           // 같은 서버에서 받은 초대인지 여부

    // 파티 메뉴 오픈
    bool isOpenPartyMenu = false;

    /// <summary>
    /// Set when the local player starts or resumes matching and cleared when a search is cancelled.
    /// Add_PartyMember reads it so that, on the host's client, the match label keeps its "stop"
    /// text while searching.
    /// </summary>
    bool bAutoButton = false;       // 자동 파티구하기 버튼 상태 ( 다른 유저 합류 시에도 멘트가 바뀌지 않기 위해 체크)
    #endregion 변수 - User Party Action

    #region  변수 - 파티 입력
    /// <summary>
    /// Filled by Set_InputMessage from the recruit popup and read by OnEvent_InputSubmit; OnDisable
    /// clears it so a stale message is never submitted after the panel reopens.
    /// </summary>
    string str_message;             // 파티 모집 문구
    #endregion 변수 - 파티 입력

    #region 변수 - 파티 리스트
    /// <summary>
    /// Raised by OnRequest_PartyList before a board list request and exposed through GetUpdateLock
    /// and SetUpdateLock, so the list UI can show its refresh button as busy until the lock is
    /// released.
    /// </summary>
    bool updateLock = false;         // 갱신 제한
    #endregion 변수 - 파티 리스트

    #region 데이터 초기화
    /// <summary>
    /// Must run before any other member is used, because every refresher dereferences the widgets
    /// cached here. All lookups use fixed hierarchy names, so renaming a child in the prefab leaves
    /// the field null and the first GetComponent on a missing Find result throws.
    /// </summary>
    private void Awake()
    {
        // Published before any lookup, so the static is already set if a lookup below throws.
        instance = this;

        // 오브젝트 활성화
        obj_party.SetActive(true);
        // Party and quest tabs start visible and the rank tab hidden; Enable_SceneChange swaps
        // quest for rank in the PVP sub-scene.
        obj_quest.SetActive(true);
        obj_rank.SetActive(false);
        obj_partyInfo.SetActive(true);
        obj_open.SetActive(true);

        // 초기 위치 저장
        tween_partyAll = transform.transform.Find("Frame").GetComponent<TweenPosition>();
        // Rewinding both tweens puts the frame and button strip at the tween's begin pose, which
        // is the expanded layout that OnClickedOpen returns to with PlayReverse.
        tween_partyAll.ResetToBeginning();

        tween_button = transform.transform.Find("Button").GetComponent<TweenPosition>();
        tween_button.ResetToBeginning();

        // Button_Group, its Ready/btn_party_make child and its Start child are the three groups
        // that Visible_ButtonGroup switches between.
        tran_buttonGroup = obj_partyInfo.transform.Find("Button_Group").GetComponent<Transform>();
        tran_buttonRegist = obj_partyInfo.transform.Find("Button_Group/Ready/btn_party_make").GetComponent<Transform>();
        tran_buttonStart = obj_partyInfo.transform.Find("Button_Group/Start").GetComponent<Transform>();

        tran_btnPartyList = obj_partyInfo.transform.Find("Button_Group/btn_party_list").GetComponent<Transform>();

        // Tap
        label_party = obj_party.transform.Find("txt_party").GetComponent<UILabel>();
        label_quest = obj_quest.transform.Find("txt_party").GetComponent<UILabel>();
        label_rank = obj_rank.transform.Find("txt_rank").GetComponent<UILabel>();

        // Tab captions come from localization keys; the rank tab uses the battle-rank key.
        string str = CommonMethod.GetLocalText("IDS_MMO_Btn_Party");
        label_party.text = str;

        str = CommonMethod.GetLocalText("IDS_MMO_Btn_Quest");
        label_quest.text = str;

        label_rank.text = CommonMethod.GetLocalText("IDS_Battle_RankTap");

        // Member
        array_Object = new GameObject[3];
        // Exactly three rows, matching the Party_0 to Party_2 children; the loop below and every
        // later per-row loop assume this fixed size.
        array_Search = new GameObject[3];
        array_Add = new GameObject[3];
        array_ObjectButton = new UIButton[3];
        array_HPBar = new UISlider[3];

        for (int i = 0; i < 3; i++)
        {
            // Group
            string groupName = "Party_" + i;
            // Rows are found by name under obj_partyInfo, so the order of the Party_i children in
            // the hierarchy decides which row index each visual slot gets.
            Transform memberGroup = obj_partyInfo.transform.Find(groupName.ToString()).GetComponent<Transform>();

            if (memberGroup != null)
            {
                // Object
                array_Object[i] = memberGroup.Find("Object").GetComponent<Transform>().gameObject;
                // Search and Add are siblings of Object inside each row; the refreshers keep
                // exactly one of the three active per row.
                array_Search[i] = memberGroup.Find("Search").GetComponent<Transform>().gameObject;
                array_Add[i] = memberGroup.Find("Add").GetComponent<Transform>().gameObject;

                // Button
                array_ObjectButton[i] = memberGroup.Find("Object").GetComponent<UIButton>();

                // Gauge
                array_HPBar[i] = memberGroup.Find("Object/HP_Gauge").GetComponent<UISlider>();
            }
        }

        // 배경
        spt_party_on = obj_party.transform.Find("spt_bg").GetComponent<UISprite>();
        // Each tab has a lit background (spt_bg) and a dimmed one (spt_disable_bg);
        // DisplayTabGroup keeps exactly one of each pair visible for the tabs it touches.
        spt_quest_on = obj_quest.transform.Find("spt_bg").GetComponent<UISprite>();
        spt_rank_on = obj_rank.transform.Find("spt_bg").GetComponent<UISprite>();
        spt_party_disable = obj_party.transform.Find("spt_disable_bg").GetComponent<UISprite>();
        spt_quest_disable = obj_quest.transform.Find("spt_disable_bg").GetComponent<UISprite>();
        spt_rank_disable = obj_rank.transform.Find("spt_disable_bg").GetComponent<UISprite>();
        // Dimmed backgrounds start hidden, so before the first DisplayTabGroup call every tab
        // looks lit.
        spt_party_disable.gameObject.SetActive(false);
        spt_quest_disable.gameObject.SetActive(false);
        spt_rank_disable.gameObject.SetActive(false);

        // Auto Button
        obj_autoparty = tran_buttonGroup.transform.Find("btn_party_auto").gameObject;
        obj_autoparty.gameObject.SetActive(true);

        // The auto-match caption is rewritten on almost every state change (auto-matching, stop,
        // break or recruitment text); the exile caption is set once here.
        label_btn_automatch = tran_buttonGroup.transform.Find("btn_party_auto/txt_party").GetComponent<UILabel>();
        label_btn_exile = tran_buttonStart.transform.Find("btn_party_exile/txt_party").GetComponent<UILabel>();
        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
        label_btn_exile.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Break");

        label_btn_make = tran_buttonRegist.transform.Find("txt_party").GetComponent<UILabel>();
        label_btn_make.text = CommonMethod.GetLocalText("IDS_Party_Make");
        label_btn_list = obj_partyInfo.transform.Find("Button_Group/btn_party_list/txt_party").GetComponent<UILabel>();
        label_btn_list.text = CommonMethod.GetLocalText("IDS_Party_List");

        // Button
        btn_matching = tran_buttonGroup.transform.Find("btn_party_auto").GetComponent<UIButton>();
        btn_exile = tran_buttonStart.transform.Find("btn_party_exile").GetComponent<UIButton>();
        btn_scale_matching = tran_buttonGroup.transform.Find("btn_party_auto").GetComponent<UIButtonScale>();
        btn_scale_exile = tran_buttonStart.transform.Find("btn_party_exile").GetComponent<UIButtonScale>();
        // Called with true because localPlayerInfo is still null at this point; the init path
        // never reads it and simply enables the match button and dims the exile button.
        Update_ActiveButton(true);

        // Data Init
        partyInfo = new PartyInfo();
        // Data is created after the widgets so MemberListInfo and RequestMemberInfo can build
        // their lists, and UpdatePartyMenu can size the background frame for the loaded scene.
        localPlayerInfo = new PartyMemberInfo();
        MemberListInfo();
        RequestMemberInfo();
        UpdatePartyMenu();

        // Flags start cleared for the session; IsDungeon is set later by Enable_SceneChange.
        FieldPartyUnLock = false;
        IsParty = false;
        bAutoButton = false;

        updateLock = false;
        str_message = string.Empty;

        // The rank tab's click list is cleared first so OnClickBtn_Rank is its only handler,
        // whatever was wired in the prefab.
        UIButton btn_rank = obj_rank.GetComponent<UIButton>();
        EventDelegate evt_clickRank = new EventDelegate(OnClickBtn_Rank);
        btn_rank.onClick.Clear();
        btn_rank.onClick.Add(evt_clickRank);
    }

    // 씬 변경
    public void Enable_SceneChange()
    {
        // Reconfigures the panel for the scene that just loaded. While a castle occupation is
        // active, only the occupation UI is created and none of the party UI below is touched.
        if (UI_WorldMap.instance.castleOccupation)
        {
            UI_WorldMap.instance.CreateCastleOccupation();
        }
        else
        {
            UI_WorldMap.instance.DestroyCastleOccupation();

            // The arrow is shown first and then hidden again by the guild lobby and dungeon
            // branches below.
            obj_open.gameObject.SetActive(true);

            // The party board list button exists only in lobby and base scenes.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    tran_btnPartyList.gameObject.SetActive(true);
                    break;
                default:
                    tran_btnPartyList.gameObject.SetActive(false);
                    break;
            }

            // Per-scene layout. The guild lobby hides the whole panel and returns, so the
            // sub-scene handling, the member reset and the auto-request coroutine never run there.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.GUILDLOBBY:    // 길드 로비씬
                    IsDungeon = false;
                    obj_open.SetActive(false);
                    gameObject.SetActive(false);
                    return;
                // Dungeon: the arrow is hidden, the party tab is forced and the dungeon-specific
                // panel takes over the rows through InitPartyInfo; the shared row group is hidden.
                case E_SceneType.DUNGEON:       // 던전씬
                    obj_open.SetActive(false);
                    gameObject.SetActive(true);
                    // Stored before the sub-scene switch below, whose default branch skips the
                    // quest-tab reset in dungeons, so the party tab stays selected there.
                    eTapCurrent = TAB_TYPE.PARTY;
                    IsDungeon = true;

                    if (obj_commonPartyUI != null)
                    {
                        obj_commonPartyUI.SetActive(false);
                    }

                    if (dungeonPartyUI != null)
                    {
                        dungeonPartyUI.gameObject.SetActive(true);
                        dungeonPartyUI.InitPartyInfo();
                    }
                    break;
                // Guild raid lights the party tab directly instead of calling DisplayTabGroup, and
                // shows the party info because eTapCurrent is PARTY at that point
                // (PartyInfo_Visible hides it under QUEST).
                case E_SceneType.GUILD_RAID:    // 길드 레이드씬
                    obj_open.SetActive(true);
                    eTapCurrent = TAB_TYPE.PARTY;
                    gameObject.SetActive(true);

                    if (obj_commonPartyUI != null)
                    {
                        obj_commonPartyUI.SetActive(true);
                    }

                    if (dungeonPartyUI != null)
                    {
                        dungeonPartyUI.gameObject.SetActive(false);
                    }

                    // Tap Light On
                    spt_party_on.gameObject.SetActive(true);
                    spt_party_disable.gameObject.SetActive(false);

                    // 파티 정보 활성화
                    PartyInfo_Visible(true);

                    // 글씨 효과
                    label_party.applyGradient = true;
                    label_party.gradientTop = colorGradiant_Top;
                    label_party.gradientBottom = colorGradiant_Bottom;
                    label_party.color = Color.white;

                    break;
                // Any other scene shows the shared rows and redraws whichever tab was last
                // current.
                default:                        // 그 외 씬
                    IsDungeon = false;
                    obj_open.SetActive(true);
                    gameObject.SetActive(true);

                    if (obj_commonPartyUI != null)
                    {
                        obj_commonPartyUI.SetActive(true);
                    }

                    if (dungeonPartyUI != null)
                    {
                        dungeonPartyUI.gameObject.SetActive(false);
                    }

                    DisplayTabGroup(eTapCurrent);
                    break;
            }

            // Sub-scene pass. Mine and castle force the quest tab. PVP replaces the quest tab with
            // the rank tab and hides the quest list without redrawing the tabs. Everything else
            // restores the quest tab, except in dungeons.
            switch (GlobalUtil.GetApplicationLoaded_SubSceneType())
            {
                case E_FIELDSCENE_SUBTYPE.MINE:
                case E_FIELDSCENE_SUBTYPE.CASTLE:
                    obj_quest.SetActive(true);
                    obj_rank.SetActive(false);
                    eTapCurrent = TAB_TYPE.QUEST;
                    DisplayTabGroup(eTapCurrent);
                    break;
                case E_FIELDSCENE_SUBTYPE.PVP:
                    if (UI_WorldQuest_Manager.instance != null)
                    {
                        UI_WorldQuest_Manager.instance.Visible(false);
                    }
                    obj_quest.SetActive(false);
                    obj_rank.SetActive(true);
                    break;
                default:
                    obj_quest.SetActive(true);
                    obj_rank.SetActive(false);
                    if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.DUNGEON)
                    {
                        eTapCurrent = TAB_TYPE.QUEST;
                        DisplayTabGroup(eTapCurrent);
                    }
                    break;
            }

            // Reset_PartyMember is called with MAX, which matches none of its leave-type cases, so
            // rows and state are cleared without a tooltip or a host-name reset. It only runs once
            // the packet manager exists.
            if (WorldMap_PacketManager.instance != null)
            {
                // 파티원 정보 삭제
                Reset_PartyMember(ePARTYLEAVE_TYPE.MAX);
            }

            // 자동 파티구하기 상태
            Visible_ButtonGroup();
            // Stopping by name before starting by name keeps at most one waiting AutoRequestParty
            // coroutine alive across repeated scene changes.
            StopCoroutine("AutoRequestParty");
            StartCoroutine("AutoRequestParty");
        }
    }

    /// <summary>
    /// Clears the check-in flag and the unsent recruit message, so the next activation starts
    /// without either.
    /// </summary>
    public void OnDisable()
    {
        bAlreadyPartry = false;
        str_message = string.Empty;
    }
    #endregion 데이터 초기화

    #region 특정 변수 접근자
    // Local Player가 Party 상태 Insert
    public bool IsParty_LocalPlayer()
    {
        // Reflects IsParty, which is set by party snapshots and host changes and cleared by
        // Reset_PartyMember.
        return IsParty;
    }

    public void PartyMember_HPUpdate()
    {
    }

    // 파티 상태 변경 - 자동 파티
    private void SetState(PARTY_STATE _eState, PARTY_PERSONNEL _ePerson)
    {
        // Every state change that should also re-lay the button group comes through here; writing
        // state or personnel directly leaves the buttons as they were.
        state = _eState;
        personnel = _ePerson;

        Visible_ButtonGroup();
    }

    // 그룹버튼 활성화
    private void Visible_ButtonGroup()
    {
        // Without matching in lobby or base, a full party shows the start group and a smaller one
        // shows the register button, and the board-list button is enabled either way. Other scenes
        // always show the start group. Any active matching state shows the start group and
        // disables the register button via ChangeButton_PartyList(false).
        switch (state)
        {
            case PARTY_STATE.NONE:
                {
                    switch (GlobalUtil.GetApplicationLoaded_SceneType())
                    {
                        case E_SceneType.LOBBY:
                        case E_SceneType.BASE:
                            if (personnel == PARTY_PERSONNEL.FULL)
                            {
                                tran_buttonRegist.gameObject.SetActive(false);
                                ChangeButton_PartyList(true);
                                tran_buttonStart.gameObject.SetActive(true);
                            }
                            else
                            {
                                tran_buttonRegist.gameObject.SetActive(true);
                                ChangeButton_PartyList(true);
                                tran_buttonStart.gameObject.SetActive(false);
                            }
                            break;
                        default:
                            tran_buttonRegist.gameObject.SetActive(false);
                            tran_buttonStart.gameObject.SetActive(true);
                            break;
                    }
                }
                break;
            default:
                {
                    tran_buttonRegist.gameObject.SetActive(false);
                    ChangeButton_PartyList(false);
                    tran_buttonStart.gameObject.SetActive(true);
                }
                break;
        }
    }

    // 파티원 정보 갱신
    public void Received_MemeberHP(MMO.Receive_Party_Member_HP_Changed _data)
    {
        // 수신 파티원 확인
        int findIndex = Find_MemberIndex((long)_data.partyUserKey);

        // The row index picks the HP bar and the record receives the new values; both are looked
        // up by the packet's party key, and an unknown key is ignored.
        if (findIndex == -1)
        {
            return;
        }

        // 멤버 정보
        PartyMemberInfo memberInfo = Find_MemberInfo((long)_data.partyUserKey);

        if (memberInfo == null)
        {
            return;
        }

        // Lobby, base and field show a real ratio. Example: HP 250 of MaxHP 1000 gives 0.25 with
        // alpha 1; HP 0 or below gives 0 and alpha 0, which hides the bar.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
                // HP갱신
                memberInfo.SetHP((float)_data.HP, (float)_data.MaxHP);
                float HP = ((float)_data.HP / (float)_data.MaxHP);
                if (_data.HP <= 0)
                {
                    HP = 0;
                }
                if (HP <= 0)
                {
                    array_HPBar[findIndex].alpha = 0;
                }
                else
                {
                    array_HPBar[findIndex].alpha = 1;
                }
                array_HPBar[findIndex].value = HP;
                break;
            default:
                // Other scenes show only a full or an empty bar by online state. The this. prefix
                // is needed because a local variable named memberInfo hides the field here.
                if (this.memberInfo[findIndex].offline)
                {
                    array_HPBar[findIndex].value = 0;
                }
                else
                {
                    array_HPBar[findIndex].value = 1;
                }
                break;
        }
    }

    // 파티원 정보 리스트
    public void MemberListInfo(bool bReset = true)
    {
        // The three rows are created once and then reused. With bReset each row is cleared through
        // its own Reset instead of being replaced, so the list keeps the same row objects.
        if (memberInfo == null)
        {
            memberInfo = new List<PartyMemberInfo>(PartyMAX-1);

            for (int i = 0; i < PartyMAX-1; i++)
            {
                PartyMemberInfo memberInfo = new PartyMemberInfo();
                this.memberInfo.Add(memberInfo);
            }
        }

        if (bReset)
        {
            for (int i = 0; i < PartyMAX - 1; i++)
            {
                memberInfo[i].Reset();
            }
        }
    }
    /// <summary>
    /// Same pattern for the three class requests: created on first call, then cleared in place.
    /// SearchStop and the search-cancel path call it so that class choices are forgotten when
    /// matching stops.
    /// </summary>
    public void RequestMemberInfo(bool bReset = true)
    {
        if (request_Job == null)
        {
            request_Job = new List<PartyInfo_Request>(3);

            for (int i = 0; i < 3; i++)
            {
                PartyInfo_Request request = new PartyInfo_Request();
                this.request_Job.Add(request);
            }
        }

        if (bReset)
        {
            for (int i = 0; i < 3; i++)
            {
                request_Job[i].clear();
            }
        }
    }

    // 파티 선택 정보 존재 유무 체크 ( 패킷 요청 전 확인 )
    public bool PartyRequest_Dirty()
    {
        // True when any slot holds a requested class (table_id above 0), i.e. a manual request has
        // something to send.
        for (int i = 0; i < 3; i++)
        {
            if (request_Job[i].table_id > 0)
            {
                return true;
            }
        }

        return false;
    }

    // 파티 인원 수 체크
    public bool IsFullMember()
    {
        // A row counts only with level above 0, a non-empty nickname and a positive key. Example:
        // two such rows and one empty row give a count of 2, so the result is false; only 3
        // returns true.
        int Member_count = 0;
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].level > 0 && memberInfo[i].nickName != string.Empty && memberInfo[i].partyMemberKey > 0)
            {
                Member_count++;
            }
        }

        if (Member_count == 3)
        {
            return true;
        }
        return false;
    }

    // 리스트 인덱스 체크
    public int Find_MemberIndex(long _findKey)
    {
        // Returns the first row whose key matches, or -1. Empty rows carry key 0, so a search for
        // 0 returns the first empty row.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].partyMemberKey == _findKey)
            {
                return i;
            }
        }

        return -1;
    }
    /// <summary>
    /// True only when the key is the local player's. A key found among remote rows and a key found
    /// nowhere both return false, so false does not mean that the key belongs to a member.
    /// </summary>
    public bool IsLocalPlayer(long _findKey)
    {
        // 로컬 플레이어에 검색하려는 Key가 있으면 true, 리모트 플레이어에 검색하려는 Key가 있으면 false, 맴버가 존재하지 않으면 false
        if (localPlayerInfo!=null && localPlayerInfo.partyMemberKey == _findKey)
        {
            LogMgr.LogWarning(LogEnum.Default, "Local Player Key = {0}, Receive Key = {1}", new object[] { localPlayerInfo.partyMemberKey, _findKey });
            return true;
        }
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].partyMemberKey == _findKey)
            {
                return false;
            }
        }

        return false;
    }

    // 리스트 검색 - Key
    public PartyMemberInfo Find_MemberInfo(long _key)
    {
        // Returns the row object itself, not a copy, so changes made by callers (for example
        // UpdatePartyMemberInfo) write straight into memberInfo.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].partyMemberKey == _key)
            {
                return memberInfo[i];
            }
        }

        return null;
    }

    // 리스트 검색 - Index
    public uint Find_MemberIndex(int _index)
    {
        // Overload by row index that returns the row's objectID, or 0 when the index is past the
        // end of the list.
        if (memberInfo.Count > _index)
        {
            if (memberInfo[_index] != null)
            {
                return memberInfo[_index].objectID;
            }
        }
        return 0;
    }
    // Index를 이용해 맴버 정보 반환
    public PartyMemberInfo GetMemberInfo(int _index)
    {
        // Row by index, or null when the index is past the end of the list.
        if (memberInfo.Count > _index)
        {
            if (memberInfo[_index] != null)
            {
                return memberInfo[_index];
            }
        }

        return null;
    }

    // 리스트 검색 - 파티원 정보 Key
    public PartyMemberInfo GetMemberInfo_Key(long _partyKey)
    {
        // Same lookup as Find_MemberInfo: the first row with the key, or null.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].partyMemberKey == _partyKey)
            {
                return memberInfo[i];
            }
        }

        return null;
    }

    // 리스트 검색 - objectID
    public PartyMemberInfo Find_MemberID(uint _objectID)
    {
        // Empty rows carry objectID 0, so looking up 0 returns the first empty row rather than
        // null.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].objectID == _objectID)
            {
                return memberInfo[i];
            }
        }

        return null;
    }
    public long Find_PartyMemberKey(uint _objectID)
    {
        // Checks the local player first, then remote rows, and returns 0 when the object id
        // belongs to neither.
        if (localPlayerInfo.objectID == _objectID)
        {
            return localPlayerInfo.partyMemberKey;
        }
        
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].objectID == _objectID)
            {
                return memberInfo[i].partyMemberKey;
            }
        }
        
        return 0;
    }

    // objectID로 party key 리턴
    public long Find_MemberKey(uint _objectID)
    {
        // Remote rows only; used by SetDungeonUI_PartyHP, which forwards key 0 when the object is
        // not a remote member.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].objectID == _objectID)
            {
                return memberInfo[i].partyMemberKey;
            }
        }
        
        return 0;
    }

    // 파티원 기술 사용 시 연출을 위한 파티원 수치 갱신
    public void GetPartyPosition(List<IconInfo> _iconList)
    {
        // Adds minimap icons for remote members whose icon could not be moved in place. The caller
        // owns the list and receives only new entries; rows with objectID 0 are skipped.
        if (null == memberInfo)
        {
            return;
        }

        PartyMemberInfo t_Member = null;

        foreach (var iter in memberInfo)
        {
            t_Member = iter;

            if (t_Member == null || t_Member.objectID <= 0)
            {
                continue;
            }
            
            Transform target_transform = null;

            // Lobby and base resolve members through WorldMapLobby, field and dungeon through
            // WorldMap_FieldManager, and the private lobby adds nothing.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.PRIVATELOBBY:
                    break;
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    if( WorldMapLobby.instance != null && target_transform == null )
                    {
                        target_transform = WorldMapLobby.instance.GetPlayerPosition(t_Member.objectID);

                        WorldMap_PC_LobbyController t_PC = WorldMapLobby.instance.GetPlayerInfo(t_Member.objectID);

                        if ( t_PC != null)
                        {
                            // UpdateIconUnit is tried first with the member's current position;
                            // only when it returns false is a new PARTY icon entry built at that
                            // position and appended.
                            if( target_transform != null && !UI_WorldMiniMap.instance.UpdateIconUnit( (int)t_PC.objectID, target_transform.position ) )
                            {
                                IconInfo t_Icon_Info = new IconInfo();
                                t_Icon_Info.iconType = eICON_TYPE.PARTY;
                                t_Icon_Info.position = target_transform.position;
                                t_Icon_Info._objectID = (int)t_PC.objectID;
                                t_Icon_Info._status = true;
                                _iconList.Add(t_Icon_Info);
                            }
                        }
                    }
                    break;
                case E_SceneType.FIELD:
                case E_SceneType.DUNGEON:
                    if( WorldMap_FieldManager.instance != null )
                    {
                        target_transform = WorldMap_FieldManager.instance.GetPlayer(t_Member.objectID);

                        WorldMap_PC_Controller t_PC = WorldMap_FieldManager.instance.GetPlayerController(t_Member.objectID);

                        if (t_PC != null)
                        {
                            if (target_transform != null && !UI_WorldMiniMap.instance.UpdateIconUnit((int)t_PC.objectID, target_transform.position))
                            {
                                IconInfo t_Icon_Info = new IconInfo();
                                t_Icon_Info.iconType = eICON_TYPE.PARTY;
                                t_Icon_Info.position = target_transform.position;
                                t_Icon_Info._objectID = (int)t_PC.objectID;
                                t_Icon_Info._status = true;
                                _iconList.Add(t_Icon_Info);
                            }
                        }
                    }
                    break;
            }
        }
    }

    // HOST 체크
    public bool IsHost()
    {
        // Host is decided by name: the local nickname compared with the stored Party_HostNickName,
        // ignoring case. An empty stored name or a null local nickname gives false.
        if (NetworkData.UserInfo.instance != null && NetworkData.UserInfo.instance.Party_HostNickName.Length >0)
        {
            if (NetworkData.UserInfo.instance.data.NickName == null)
            {
                return false;
            }

            if (NetworkData.UserInfo.instance.data.NickName.Equals(NetworkData.UserInfo.instance.Party_HostNickName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    // 포기. (SingleDungeonData 에서만 호출됨)
    public void OnClickBtnGiveup()
    {
        // Time scale is restored to normal before the team status is cleared.
        Time.timeScale = 1.0f;
        SingleDungeonData.instance.ClearTeamStatus();
    }
    #endregion

    #region Button Packet - Tap
    // 탭 버튼 갱신
    public void DisplayTabGroup(TAB_TYPE _eTap)
    {
        // Lights the chosen tab, dims the tab it replaces, shows or hides the party info and the
        // quest or rank UI, then collapses the panel through OnClickedClose.
        switch (_eTap)
        {
            case TAB_TYPE.PARTY:
                // In the PVP sub-scene the party tab replaces the rank tab, so the rank tab is the
                // one dimmed; elsewhere the quest tab is dimmed and the quest list hidden.
                if (GlobalUtil.GetApplicationLoaded_SubSceneType().Equals(E_FIELDSCENE_SUBTYPE.PVP))
                {
                    spt_rank_on.gameObject.SetActive(false);
                    spt_rank_disable.gameObject.SetActive(true);

                    if (UI_WorldMap.instance != null)
                    {
                        UI_WorldMap.instance.PvpUI().RankUIOnOff(false);
                    }

                    label_rank.applyGradient = false;
                    label_rank.color = colorDisable;
                }
                else
                {
                    spt_quest_on.gameObject.SetActive(false);
                    spt_quest_disable.gameObject.SetActive(true);

                    if (UI_WorldQuest_Manager.instance != null)
                    {
                        UI_WorldQuest_Manager.instance.Visible(false);
                    }

                    label_quest.applyGradient = false;
                    label_quest.color = colorDisable;
                }

                // Tap Light Disable, Off
                spt_party_on.gameObject.SetActive(true);
                spt_party_disable.gameObject.SetActive(false);

                // 파티 정보 활성화
                PartyInfo_Visible(true);
                // Plays the collapse tweens; IsHide becomes true 0.25 seconds later inside
                // _PartyInfo.
                OnClickedClose();

                // 글씨 효과
                label_party.applyGradient = true;
                label_party.gradientTop = colorGradiant_Top;
                label_party.gradientBottom = colorGradiant_Bottom;
                label_party.color = Color.white;
                break;
            case TAB_TYPE.QUEST:
                // In a guild raid the quest tab is refused with a tooltip and none of the tab
                // visuals change.
                if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Raid_UI_Limit"));
                }
                else
                {
                    // Tap Light Disable, Off
                    spt_party_on.gameObject.SetActive(false);
                    spt_party_disable.gameObject.SetActive(true);

                    // Quest Tap On,Off
                    spt_quest_on.gameObject.SetActive(true);
                    spt_quest_disable.gameObject.SetActive(false);

                    // 파티 정보 활성화
                    PartyInfo_Visible(false);

                    if (UI_WorldQuest_Manager.instance != null)
                    {
                        UI_WorldQuest_Manager.instance.Visible(true);
                    }

                    OnClickedClose();

                    // 글씨 효과
                    label_quest.applyGradient = true;
                    label_quest.gradientTop = colorGradiant_Top;
                    label_quest.gradientBottom = colorGradiant_Bottom;
                    label_quest.color = Color.white;

                    // 파티 비필성화 꺼줌.
                    label_party.applyGradient = false;
                    label_party.color = colorDisable;
                }
                break;
            // Rank tab: the party background is dimmed, the rank background lit, party info hidden
            // (eTapCurrent is RANK here) and the PVP rank UI shown.
            case TAB_TYPE.RANK:
                // Tap Light Disable, Off
                spt_party_on.gameObject.SetActive(false);
                spt_party_disable.gameObject.SetActive(true);

                // Rank Tap On, off
                spt_rank_on.gameObject.SetActive(true);
                spt_rank_disable.gameObject.SetActive(false);

                // 파티 정보 활성화
                PartyInfo_Visible(false);

                if (UI_WorldMap.instance != null)
                {
                    UI_WorldMap.instance.PvpUI().RankUIOnOff(true);
                }

                OnClickedClose();

                // 글씨 효과
                label_rank.applyGradient = true;
                label_rank.gradientTop = colorGradiant_Top;
                label_rank.gradientBottom = colorGradiant_Bottom;
                label_rank.color = Color.white;

                // 파티 비필성화 꺼줌.
                label_rank.applyGradient = false;
                label_rank.color = colorDisable;
                break;
        }
    }

    // 파티 버튼
    public void OnClickBtn_Party()
    {
        // Ignored while the quest guide awaits a server reply, in the private lobby and in
        // dungeons.
        if (QuestGuideManager.instance != null && QuestGuideManager.instance.GetWaitResponseServer() == true)
            return;

        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.PRIVATELOBBY)
            return;

        if (IsDungeon)
        {
            return;
        }

        eTapCurrent = TAB_TYPE.PARTY;

        DisplayTabGroup(eTapCurrent);
    }

    // 퀘스트 버튼
    public void OnClickBtn_Quest()
    {
        if (IsDungeon)
        {
            return;
        }

        // In the private lobby, quest info is requested first when no MMO quests are loaded, so
        // the tab has something to list.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.PRIVATELOBBY)
        {
            if( UI_WorldQuest_Manager.instance != null && UI_WorldQuest_Manager.instance.OnGetQuest_Count( QuestType.MMO ) == 0 )
            {
                QuestGuideManager.instance.Request_QuestInfo(false, false);
            }
        }

        eTapCurrent = TAB_TYPE.QUEST;

        DisplayTabGroup(eTapCurrent);
    }
    public void OnChangeQuestTab()
    {
        // Switches to the quest tab only when another tab is current, so repeated calls do not
        // redraw or collapse the panel again.
        if (eTapCurrent != TAB_TYPE.QUEST)
        {
            OnClickBtn_Quest();
        }
    }

    // 랭킹 버튼
    public void OnClickBtn_Rank()
    {
        // The rank tab is refused in dungeons like the other tabs.
        if (IsDungeon)
        {
            return;
        }

        eTapCurrent = TAB_TYPE.RANK;

        DisplayTabGroup(eTapCurrent);
    }

    // 파티 박스 활성화 유무.
    private void PartyInfo_Visible(bool _visible)
    {
        // Under the quest tab the party info stays hidden even when true is passed, so callers
        // must store the new tab in eTapCurrent before calling.
        if (eTapCurrent == TAB_TYPE.QUEST)
        {
            obj_partyInfo.SetActive(false);
        }
        else
        {
            obj_partyInfo.SetActive(_visible);
        }
    }

    /// <summary>
    /// 파티결성 취소 - 파티 구하는 중 취소 버튼
    /// </summary>
    public void SearchStop()
    {
        // 서치중일 때 취소버튼
        if (state == PARTY_STATE.SEARCHING)
        {
            // Cancels an ongoing search. With no members the whole party state is reset; with
            // members the state becomes PAUSE and empty rows drop back to their Add look.
            switch (personnel)
            {
                case PARTY_PERSONNEL.NONE:
                    Reset_PartyMember(ePARTYLEAVE_TYPE.LEAVE);
                    break;
                case PARTY_PERSONNEL.BELOW:
                case PARTY_PERSONNEL.FULL:
                    label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Break");
                    SetState(PARTY_STATE.PAUSE, personnel);
                    UpdateInfo_Party(false);
                    break;
            }

            // 파티 Alarm
            UI_PartyAlarm_mmo.instance.DisplayAlarm(false);

            // 정보 날림
            RequestMemberInfo();

            // The halt packet uses the lobby code for lobby, guild lobby and base, and the field
            // code for the field; other scenes send nothing.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                // 길드 로비씬에서는 파티구하기를 재설정
                case E_SceneType.LOBBY:
                case E_SceneType.GUILDLOBBY:
                case E_SceneType.BASE:
                    // 로비 : Send Packet
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Halt(MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_HALT));
                    break;
                case E_SceneType.FIELD:
                    // 필드 : Send Packet
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Halt(MMO.WorldMap_CM_Protocol.FIELD_CM_PARTY_HALT));
                    break;
            }
        }
    }

    // 파티 버튼 자동으로 서버 요청
    public IEnumerator AutoRequestParty()
    {
        /// 일단 로비와 필드에서만 갱신되도록 함.
        bool isValidSceneType = false;
        // Runs once per session at most: only in LOBBY or FIELD, only with the auto-party option
        // on, and only while SupportManager's start flag is still false.
        E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();

        if (sceneType == E_SceneType.LOBBY)
        {
            isValidSceneType = true;
        }
        else if (sceneType == E_SceneType.FIELD)
        {
            isValidSceneType = true;
        }

        if (isValidSceneType)
        {
            if (SupportManager.instance.autoPartyRequestAtGameStart == false && GameOption.instance.isAutoParty == true)
            {
                // After a 3 second wait, a player who still has no members gets the party tab and
                // the same path as a click on the auto-match button.
                yield return new WaitForSeconds(3f);                                                // 3초 기다린 후
                if (GetPartyMemberCount() == 0)                                                     // 파티 구성이 안되었으면
                {
                    // The flag is raised before the click is simulated, so later scene changes do
                    // not repeat the automatic request.
                    SupportManager.instance.autoPartyRequestAtGameStart = true;                     // 자동으로 파티 구하기(한번만) 요청.
                    eTapCurrent = TAB_TYPE.PARTY;
                    DisplayTabGroup(eTapCurrent);
                    OnClickBtn_RequestParty();
                }
            }
        }
    }
    #endregion

    #region Button Packet - Party
    // 자동 파티구하기
    public void OnClickBtn_RequestParty()
    {
        // The auto-match button's state machine; what it does depends on state, personnel and, for
        // paused or half-filled parties, whether the local player is host.
        if (IsDungeon)
        {
            return;
        }

        // 이동 푸쉬 관련
        if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
        {
            // Every party action is refused while the party-move alarm is showing.
            return;
        }

        // 파티구하기 버튼 조건
        if (state == PARTY_STATE.NONE)
        {
            // With matching idle and a full party the button acts as "leave": it opens the leave
            // confirmation and does not set bAutoButton.
            if (personnel == PARTY_PERSONNEL.FULL)
            {
                BreakawayParty_Me();
                return;
            }
            else if (personnel == PARTY_PERSONNEL.NONE)
            {
                // Idle with no members: a search is started. The label becomes "stop", the alarm
                // shows, the state becomes SEARCHING and a match request is sent with the three
                // requested class ids (0 for slots without a class).
                switch (GlobalUtil.GetApplicationLoaded_SceneType())
                {
                    case E_SceneType.LOBBY:
                    case E_SceneType.GUILDLOBBY:
                    case E_SceneType.BASE:
                        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");

                        UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
                        PartyInfo_Visible(true);
                        SetState(PARTY_STATE.SEARCHING, personnel);
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                            MMO.WorldMap_CM_Protocol.LOBBY_CM_REQUEST_PARTY_MATCH,
                            request_Job[0].table_id,
                            request_Job[1].table_id,
                            request_Job[2].table_id));
                        break;
                    case E_SceneType.FIELD:
                        // In the field the unlock flag is cleared when a search starts without
                        // members, and the sealstone kill count is reset after the request.
                        if (FieldPartyUnLock && personnel == PARTY_PERSONNEL.NONE)
                        {
                            FieldPartyUnLock = false;
                        }

                        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");

                        UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
                        PartyInfo_Visible(true);
                        SetState(PARTY_STATE.SEARCHING, personnel);
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                        MMO.WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH,
                        request_Job[0].table_id,
                        request_Job[1].table_id,
                        request_Job[2].table_id));

                        // 봉인석 초기화.
                        UI_WorldMap_SealStone.instance.ResetKillSealStone();
                        break;
                }
            }
            else if (personnel == PARTY_PERSONNEL.BELOW)
            {
                // Idle with one or two members only relabels the button; no packet is sent from
                // this branch.
                label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");
            }

            bAutoButton = true;
        }
        else if (state == PARTY_STATE.PAUSE)
        {
            // Paused: only the host can resume with fewer than three members, using the scene's
            // match code; a full party turns the click into a leave request.
            switch (personnel)
            {
                case PARTY_PERSONNEL.NONE:
                case PARTY_PERSONNEL.BELOW:
                    if (localPlayerInfo.host)
                    {
                        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");

                        UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
                        PartyInfo_Visible(true);
                        SetState(PARTY_STATE.SEARCHING, personnel);

                        switch (GlobalUtil.GetApplicationLoaded_SceneType())
                        {
                            case E_SceneType.LOBBY:
                            case E_SceneType.GUILDLOBBY:
                            case E_SceneType.BASE:
                                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                                    MMO.WorldMap_CM_Protocol.LOBBY_CM_REQUEST_PARTY_MATCH,
                                    request_Job[0].table_id,
                                    request_Job[1].table_id,
                                    request_Job[2].table_id));
                                break;
                            case E_SceneType.FIELD:
                                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                                    MMO.WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH,
                                    request_Job[0].table_id,
                                    request_Job[1].table_id,
                                    request_Job[2].table_id));
                                break;
                        }
                    }
                    break;
                case PARTY_PERSONNEL.FULL:
                    BreakawayParty_Me();
                    break;
            }

            // Set for paused parties as well, even when a non-host click sent nothing.
            bAutoButton = true;
        }
        else if (state == PARTY_STATE.SEARCHING)
        {
            // 파티 구하는 중 취소
            switch (personnel)
            {
                // Cancelling a search: without members everything is reset; with members the party
                // pauses, and only the host's label returns to the auto-matching text.
                case PARTY_PERSONNEL.NONE:
                    Reset_PartyMember(ePARTYLEAVE_TYPE.LEAVE);
                    break;
                case PARTY_PERSONNEL.BELOW:
                case PARTY_PERSONNEL.FULL:
                    if (localPlayerInfo.host)
                    {
                        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
                    }
                    SetState(PARTY_STATE.PAUSE, personnel);
                    UpdateInfo_Party(false);
                    break;
            }

            // After cancelling, the alarm is hidden, class requests are cleared and the halt
            // packet is sent with the lobby or field code.
            UI_PartyAlarm_mmo.instance.DisplayAlarm(false);
            RequestMemberInfo();
            bAutoButton = false;

            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.LOBBY:
                case E_SceneType.GUILDLOBBY:
                case E_SceneType.BASE:
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Halt(MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_HALT));
                    break;
                case E_SceneType.FIELD:
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Halt(MMO.WorldMap_CM_Protocol.FIELD_CM_PARTY_HALT));
                    break;
            }
        }
        else if (state == PARTY_STATE.NONE_HALFWAY)
        {
            // Half-filled after someone left: a non-host click opens the leave confirmation, while
            // the host resumes searching with the stored class ids.
            if (!localPlayerInfo.host)
            {
                BreakawayParty_Me();
            }
            else
            {
                label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");

                UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
                PartyInfo_Visible(true);
                SetState(PARTY_STATE.SEARCHING, personnel);
                bAutoButton = true;

                switch (GlobalUtil.GetApplicationLoaded_SceneType())
                {
                    case E_SceneType.LOBBY:
                    case E_SceneType.GUILDLOBBY:
                    case E_SceneType.BASE:
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                            MMO.WorldMap_CM_Protocol.LOBBY_CM_REQUEST_PARTY_MATCH,
                            request_Job[0].table_id,
                            request_Job[1].table_id,
                            request_Job[2].table_id));
                        break;
                    case E_SceneType.FIELD:
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                            MMO.WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH,
                            request_Job[0].table_id,
                            request_Job[1].table_id,
                            request_Job[2].table_id));
                        break;
                }
            }
        }
    }

    // 수동 파티구하기 && 파티 초대장 파티원 추가 버튼
    public void OnClickBtn_RequestAddParty()
    {
        // Fills the remaining seats of an existing party. Refused in dungeons, during the move
        // alarm and in MANUAL mode, and it only acts on a one- or two-member party that is not
        // already searching.
        if (IsDungeon)
        {
            return;
        }

        // 이동 푸쉬 관련
        if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
        {
            return;
        }

        if (partyType == PARTY_TYPE.MANUAL)
        {
            return;
        }


        if( state == PARTY_STATE.PAUSE || state == PARTY_STATE.NONE || state == PARTY_STATE.NONE_HALFWAY )
        {
            // 파티 인원이 2명일 경우
            if (personnel == PARTY_PERSONNEL.BELOW)
            {
                switch (GlobalUtil.GetApplicationLoaded_SceneType())
                {
                    case E_SceneType.LOBBY:
                    case E_SceneType.GUILDLOBBY:
                    case E_SceneType.BASE:
                        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");

                        SetState(PARTY_STATE.SEARCHING, personnel);
                        UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
                        PartyInfo_Visible(true);
                        UpdateInfo_Party(true);

                        // Send Packet
                        if (PARTY_TYPE.AUTO == partyType)
                        {

                            // An AUTO party asks for any class by sending three zeros; the else
                            // branch below sends the stored class ids.
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                             MMO.WorldMap_CM_Protocol.LOBBY_CM_REQUEST_PARTY_MATCH,
                             0,
                             0,
                             0));
                        }
                        else
                        {
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                                MMO.WorldMap_CM_Protocol.LOBBY_CM_REQUEST_PARTY_MATCH,
                                request_Job[0].table_id,
                                request_Job[1].table_id,
                                request_Job[2].table_id));
                        }

                        break;
                    case E_SceneType.FIELD:
                        // personnel is BELOW on this path, so in the field any pending unlock
                        // shows the wait popup and no search starts.
                        if (FieldPartyUnLock && personnel != PARTY_PERSONNEL.NONE)
                        {
                            ExceptionMsg_OneButton_temp();
                            return;
                        }

                        if (FieldPartyUnLock && personnel == PARTY_PERSONNEL.NONE)
                        {
                            FieldPartyUnLock = false;
                        }

                        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");
                        SetState(PARTY_STATE.SEARCHING, personnel);
                        UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
                        PartyInfo_Visible(true);
                        // Empty rows switch to the spinner row before the packet is sent, so the
                        // search shows at once.
                        UpdateInfo_Party(true);

                        // Send Packet
                        if (PARTY_TYPE.AUTO == partyType)
                        {
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                             MMO.WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH,
                             0,
                             0,
                             0));
                        }
                        else
                        {
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Match(
                                MMO.WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH,
                                request_Job[0].table_id,
                                request_Job[1].table_id,
                                request_Job[2].table_id));
                        }
                        break;
                }
            }
        }
    }
    #endregion


    #region Button Event
    // 파티 정보 오픈
    public void OnClickedOpen()
    {
        // IsHide true means the panel is collapsed: the tweens play in reverse to expand it, the
        // quest list and PVP UI move the opposite way, and _PartyInfo clears IsHide after its
        // delay.
        if (IsHide)
        {
            tween_button.PlayReverse();
            tween_partyAll.PlayReverse();
            StartCoroutine("_PartyInfo", false);

            if (eTapCurrent == TAB_TYPE.QUEST && UI_WorldQuest_Manager.instance != null)
            {
                UI_WorldQuest_Manager.instance.Visible_Tween(false);
            }

            if (UI_WorldMap.instance != null)
            {
                UI_WorldMap.instance.PvpUI().Visible_Tween(true);
            }
        }
        else
        {
            tween_button.PlayForward();
            tween_partyAll.PlayForward();
            StartCoroutine("_PartyInfo", true);

            if (eTapCurrent == TAB_TYPE.QUEST && UI_WorldQuest_Manager.instance != null)
            {
                UI_WorldQuest_Manager.instance.Visible_Tween(true);
            }

            if (UI_WorldMap.instance != null)
            {
                UI_WorldMap.instance.PvpUI().Visible_Tween(false);
            }
        }
    }
    /// <summary>
    /// Collapses the panel: the same forward tweens and _PartyInfo(true) as the collapse branch of
    /// OnClickedOpen, without touching the quest or PVP UI.
    /// </summary>
    public void OnClickedClose()
    {
        tween_button.PlayForward();
        tween_partyAll.PlayForward();
        StartCoroutine("_PartyInfo", true);
    }
    /// <summary>
    /// Started by name with one argument. After 0.25 seconds it records the new IsHide value and
    /// flips the arrow, so a second click within that delay still sees the old IsHide.
    /// </summary>
    public IEnumerator _PartyInfo(bool _isClose)
    {
        yield return new WaitForSeconds(0.25f);
        if (_isClose)
        {
            IsHide = true; obj_open.SetActive(true);

            UISprite drag_line = obj_open.GetComponent<UISprite>();
            if(drag_line != null)
            {
               drag_line.flip = UIBasicSprite.Flip.Nothing;
            }
        }
        else
        {
            IsHide = false;
            UISprite drag_line = obj_open.GetComponent<UISprite>();
            if (drag_line != null)
            {
                drag_line.flip = UIBasicSprite.Flip.Horizontally;
            }
        }
        yield return null;
    }

    // Lobby 갈 수도 있는 버튼.
    public void OnClickedLobby()
    {
        // Only the field offers this button. A two-button tooltip confirms leaving; accept calls
        // SendLobbyAccept and cancel does nothing.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.FIELD:
                string EventString = string.Empty;
                if (memberInfo.Count <= 0)
                {
                    EventString = CommonMethod.GetLocalText("SysMsg_WorldLoby_exit");
                }
                else
                {
                    EventString = CommonMethod.GetLocalText("SysMsg_WorldLoby_Partyexit");
                }
                CommonMethod.CreateEventOpenTooltip_TwoBtn(EventString, SendLobbyAccept, Send_LobbyCancel);
                break;
        }
    }
    #endregion

    #region Client Method
    // 파티 줄 #1 - 추방 or 멍령 (방장만)
    public void OnClickMember_Exile_1()
    {
        // Opens the member menu for row 0 when not searching and the row holds a key and a
        // nickname; the list-size check keeps the row access in range.
        if (IsDungeon)
        {
            return;
        }

        int memberIndex = 0;

        // 파티원 정보가 유효할 때
        if (state != PARTY_STATE.SEARCHING && GetPartyCount() >= 1 && memberInfo[memberIndex].partyMemberKey != 0 && memberInfo[memberIndex].nickName.Length > 0)
        {
            // The row index and the member's object id are passed on; PartyMenu closes an already
            // open menu instead of reopening it.
            PartyMenu(PARTY_INDEX.PARTY_1, memberInfo[0].objectID);
        }
    }

    // // 파티 줄 #2 - 추방 or 멍령 (방장만)
    public void OnClickMember_Exile_2()
    {
        // Same check for row 1: the list must hold at least two rows and row 1 must have a key and
        // a name.
        if (IsDungeon)
        {
            return;
        }

        int memberIndex = 1;
        // 파티원 정보가 유효할 때
        if (state != PARTY_STATE.SEARCHING && GetPartyCount() >= 2 && memberInfo[memberIndex].partyMemberKey != 0 && memberInfo[memberIndex].nickName.Length > 0)
        {
            PartyMenu(PARTY_INDEX.PARTY_2, memberInfo[1].objectID);
        }
    }

    // // 파티 줄 #3 - 추방 or 멍령 (방장만)
    public void OnClickMember_Exile_3()
    {
        // Same check for row 2: the list must hold at least three rows and row 2 must have a key
        // and a name.
        if (IsDungeon)
        {
            return;
        }

        int memberIndex = 2;

        // 파티원 정보가 유효할 때
        if (state != PARTY_STATE.SEARCHING && GetPartyCount() >= 3 && memberInfo[memberIndex].partyMemberKey != 0 && memberInfo[memberIndex].nickName.Length > 0)
        {
            PartyMenu(PARTY_INDEX.PARTY_3, memberInfo[2].objectID);
        }
    }

    // 파티 구성원 버튼 - 구하기
    // 파티원 #1 타입 선택
    public void OnChoiceClassMember_1()
    {
        // Clicking the empty row 0 cycles its requested class. A non-host in a party with members
        // cannot change it, and the first click switches the party to MANUAL mode.
        if( IsDungeon )
        {
            return;
        }

        // 파티 버튼
        if (!IsHost() && GetPartyMemberCount() > 0)
        {
            return;
        }
        if (partyType == PARTY_TYPE.AUTO)
        {
            partyType = PARTY_TYPE.MANUAL;
        }

        int i = 0;

        // Not while searching. Each click moves the request one step: NONE, JOB1, JOB2, JOB3, JOB4
        // and back to NONE, with a matching localized label and table id.
        if (partyType == PARTY_TYPE.MANUAL && state != PARTY_STATE.SEARCHING)
        {
            switch (request_Job[i].job)
            {
                case PARTY_REQUEST_CLASS.NONE:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB1;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_1") });
                    request_Job[i].table_id = 10101001;
                    break;
                case PARTY_REQUEST_CLASS.JOB1:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB2;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_2") });
                    request_Job[i].table_id = 10102001;
                    break;
                case PARTY_REQUEST_CLASS.JOB2:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB3;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_3") });
                    request_Job[i].table_id = 10103001;
                    break;
                case PARTY_REQUEST_CLASS.JOB3:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB4;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_4") });
                    request_Job[i].table_id = 10104001;
                    break;
                case PARTY_REQUEST_CLASS.JOB4:
                    request_Job[i].job = PARTY_REQUEST_CLASS.NONE;
                    // The NONE step stores the raw key as the label; Edit_RequestPartyMember
                    // localizes it and falls back to the raw text when the lookup is empty.
                    request_Job[i].job_label = "IDS_MMO_Msg_Party_ReadyMatching";
                    request_Job[i].table_id = 0;
                    break;
            }

            // 파티원 정보 갱신
            Edit_RequestPartyMember(PARTY_INDEX.PARTY_1, request_Job[i].job);
            // Edit_RequestPartyMember ends in Change_PartyMode, which may put the party back into
            // AUTO when no empty row still requests a class.
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Recruitment");
        }
    }

    // 파티원 #2 타입 선택
    public void OnChoiceClassMember_2()
    {
        // Row 1 variant of the class cycle, with the same host and searching guards.
        if (IsDungeon)
        {
            return;
        }

        // 파티 버튼
        if (!IsHost() && GetPartyMemberCount() > 0)
        {
            return;
        }
        if (partyType == PARTY_TYPE.AUTO)
        {
            partyType = PARTY_TYPE.MANUAL;
        }

        int i = 1;

        // Same five-step cycle, writing request_Job[1] and redrawing row PARTY_2.
        if (partyType == PARTY_TYPE.MANUAL && state != PARTY_STATE.SEARCHING)
        {
            switch (request_Job[i].job)
            {
                case PARTY_REQUEST_CLASS.NONE:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB1;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_1") });
                    request_Job[i].table_id = 10101001;
                    break;
                case PARTY_REQUEST_CLASS.JOB1:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB2;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_2") });
                    request_Job[i].table_id = 10102001;
                    break;
                case PARTY_REQUEST_CLASS.JOB2:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB3;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_3") });
                    request_Job[i].table_id = 10103001;
                    break;
                case PARTY_REQUEST_CLASS.JOB3:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB4;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_4") });
                    request_Job[i].table_id = 10104001;
                    break;
                case PARTY_REQUEST_CLASS.JOB4:
                    request_Job[i].job = PARTY_REQUEST_CLASS.NONE;
                    request_Job[i].job_label = "IDS_MMO_Msg_Party_ReadyMatching";
                    request_Job[i].table_id = 0;
                    break;
            }

            // 파티원 정보 갱신
            Edit_RequestPartyMember(PARTY_INDEX.PARTY_2, request_Job[i].job);
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Recruitment");
        }
    }

    // 파티원 #3 타입 선택
    public void OnChoiceClassMember_3()
    {
        // Row 2 variant of the class cycle, with the same host and searching guards.
        if (IsDungeon)
        {
            return;
        }

        // 파티 버튼
        if (!IsHost() && GetPartyMemberCount() > 0)
        {
            return;
        }
        if (partyType == PARTY_TYPE.AUTO)
        {
            partyType = PARTY_TYPE.MANUAL;
        }

        int i = 2;

        // Same five-step cycle, writing request_Job[2] and redrawing row PARTY_3.
        if (partyType == PARTY_TYPE.MANUAL && state != PARTY_STATE.SEARCHING)
        {
            switch (request_Job[i].job)
            {
                case PARTY_REQUEST_CLASS.NONE:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB1;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_1") });
                    request_Job[i].table_id = 10101001;
                    break;
                case PARTY_REQUEST_CLASS.JOB1:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB2;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_2") });
                    request_Job[i].table_id = 10102001;
                    break;
                case PARTY_REQUEST_CLASS.JOB2:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB3;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_3") });
                    request_Job[i].table_id = 10103001;
                    break;
                case PARTY_REQUEST_CLASS.JOB3:
                    request_Job[i].job = PARTY_REQUEST_CLASS.JOB4;
                    request_Job[i].job_label = CommonMethod.GetLocalText("IDS_Party_Notic_01", new string[] { CommonMethod.GetLocalText("IDS_PC_Job_4") });
                    request_Job[i].table_id = 10104001;
                    break;
                case PARTY_REQUEST_CLASS.JOB4:
                    request_Job[i].job = PARTY_REQUEST_CLASS.NONE;
                    request_Job[i].job_label = "IDS_MMO_Msg_Party_ReadyMatching";
                    request_Job[i].table_id = 0;
                    break;
            }

            // 파티원 정보 갱신
            Edit_RequestPartyMember(PARTY_INDEX.PARTY_3, request_Job[i].job);
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Recruitment");
        }
    }

    // 파티원 변경 ( 수동모드, 방장 클라이언트에서만 적용 )
    public void Edit_RequestPartyMember(PARTY_INDEX _index, PARTY_REQUEST_CLASS _class)
    {
        // Shows a row's requested class on its Add row: the label and face come from request_Job
        // for that row. Dungeons and AUTO mode return early.
        if (IsDungeon)
        {
            return;
        }

        if (partyType != PARTY_TYPE.MANUAL)
        {
            return;
        }

        // PARTY_INDEX converts straight to the row index, so PARTY_1 must stay 0, PARTY_2 1 and
        // PARTY_3 2 for the arrays to line up.
        int i = (int)_index;

        // The row is forced to its Add look only when it is not already showing it.
        if (array_Add[i].activeSelf == false)
        {
            array_Object[i].SetActive(false);
            array_Search[i].SetActive(false);
            array_Add[i].SetActive(true);
        }

        // 텍스트
        UILabel lbl_name = array_Add[i].transform.Find("txt_name").GetComponent<UILabel>();

        if (lbl_name)
        {
            // The label is localized, and when localization returns an empty string the raw stored
            // label is shown instead.
            string jobType = CommonMethod.GetLocalText(request_Job[i].job_label);

            if (jobType.Length > 0)
            {
                lbl_name.text = CommonMethod.GetLocalText(request_Job[i].job_label);
            }
            else
            {
                lbl_name.text = request_Job[i].job_label;
            }
        }

        // 얼굴
        UISprite spt_face = array_Add[i].transform.Find("spt_bg_face").GetComponent<UISprite>();

        if (spt_face != null)
        {
            // The face comes from the resource table entry for the requested table id; an id with
            // no entry, such as 0 for no request, hides the face.
            ITableDataResources table_data = TableManager.instance.tableResources.GetData((int)request_Job[i].table_id);

            if (table_data != null)
            {
                spt_face.spriteName = table_data.spriteName;
                spt_face.gameObject.SetActive(true);
            }
            else
            {
                spt_face.gameObject.SetActive(false);
            }
        }

        // Auto, Manual 방식 체크
        Change_PartyMode();
    }
    #endregion

    #region Server Method
    // 혼자 수동파티구하기
    private void Change_PartyMode()
    {
        // Decides AUTO or MANUAL from the empty rows only. Example: rows 0 and 1 filled, row 2
        // empty with no class gives AUTO; row 2 requesting JOB2 gives MANUAL.
        bool check = false;

        // The loop stops at the first empty row that requests a class. When all three rows are
        // filled, check stays false and MANUAL is chosen.
        for (int i = 0; i < 3; i++)
        {
            if (memberInfo[i].partyMemberKey == 0)
            {
                if (request_Job[i].job == PARTY_REQUEST_CLASS.NONE)
                {
                    check = true;
                }
                else
                {
                    check = false;
                    break;
                }
            }
        }

        if (check)
        {
            partyType = PARTY_TYPE.AUTO;
        }
        else
        {
            partyType = PARTY_TYPE.MANUAL;
        }
    }

    // 로비 이동 - 승인
    public void SendLobbyAccept()
    {
        // Field -> Lobby : C->S 패킷
        WorldMap_PacketManager.instance.GoToLobby();
        // GoToLobby sends the field-to-lobby request; the lobby level is then loaded after the
        // region code is saved below.
        WorldMap_PacketManager.instance.ChangeWorldMapScene(true);
        // The lobby's region, as the first lobby entry keeps it: the lobby scene finds its scene type (and its name tags'
        // manager) by the saved region, which still named the field.
        PlayerPrefs.SetInt("RegionCode", GlobalUtil.GetApplicationLoaded_SceneInfo("Level_ComLobby_A").regionCode);
        CommonMethod.LoadLevel("Level_ComLobby_A", true);
    }

    // 로비 이동 - 취소
    public void Send_LobbyCancel() { }

    // 리스트 추가.
    public int MemberAdd(PartyMemberInfo _info)
    {
        // Places the given object (not a copy) into the first fully empty row, one with level 0,
        // an empty name and key 0. Returns the index, or -1 for null input or when all three rows
        // are taken.
        if (_info == null)
        {
            return -1;
        }

        for (int i = 0; i < 3; i++)
        {
            if (memberInfo[i].level == 0 && memberInfo[i].nickName == string.Empty && memberInfo[i].partyMemberKey == 0)
            {
                memberInfo[i] = _info;

                return i;
            }
        }

        return -1;
    }

    #region 줄 정보 갱신
    // 파티 줄 정보 - 갱신 가 파티 추가
    public void Add_PartyMember(PartyMemberInfo info)
    {
        // Adds a remote member and redraws the row. Null, an already-known key, a full party and
        // the local player's own object id are all rejected.
        if (info == null)
        {
            return;
        }

        if (Find_MemberInfo(info.partyMemberKey) != null)
        {
            return;
        }

        // 3명이면 리턴
        if (IsFullMember())
        {
            return;
        }

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                if (WorldMapLobby.instance != null)
                {
                    WorldMap_PC_LobbyController localPlayer = WorldMapLobby.instance.GetLocalPlayerController();

                    if (localPlayer != null)
                    {
                        if (localPlayer.objectID == info.objectID)
                        {
                            return;
                        }
                    }
                }
                break;
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON:
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller localPlayer = WorldMap_FieldManager.instance.GetLocalPlayerController();

                    // In field and dungeon scenes the add also waits for the local controller:
                    // without it nothing is added.
                    if (localPlayer == null)
                    {
                        return;
                    }

                    if (localPlayer != null)
                    {
                        if (localPlayer.objectID == info.objectID)
                        {
                            return;
                        }
                    }
                }
                break;
        }

        // 숨어있는 Slot Index 갱신
        int index = MemberAdd(info);

        // -1 means no empty row was found, so no row is drawn and no state changes.
        if (index == -1)
        {
            return;
        }

        // 타입 별 갱신
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            // Dungeon rows are drawn by the dungeon panel; all other scenes use the shared row
            // widgets.
            case E_SceneType.DUNGEON:
                SetParty_DungeonUI(index, info);
                break;
            default:
                // 전체적인 - 일시적 코드
                if (GlobalUtil.GetApplicationLoaded_SubSceneType().Equals(E_FIELDSCENE_SUBTYPE.PVP))
                {
                    // In the PVP sub-scene a joining member switches the tabs to party and hides
                    // the rank UI before the row is drawn.
                    spt_party_on.gameObject.SetActive(true);
                    spt_party_disable.gameObject.SetActive(false);
                    spt_rank_on.gameObject.SetActive(false);
                    spt_rank_disable.gameObject.SetActive(true);
                    eTapCurrent = TAB_TYPE.PARTY;

                    if (UI_WorldMap.instance != null)
                    {
                        UI_WorldMap.instance.PvpUI().RankUIOnOff(false);
                    }
                }

                SetParty_CommonUI(index, info);
                break;
        }

        // 파티 구성 상태 갱신
        if (IsFullMember())
        {
            // 3인 구성
            SetState(PARTY_STATE.NONE, PARTY_PERSONNEL.FULL);
            // A third member completes the party: matching goes idle with FULL, the label returns
            // to auto-matching and the alarm is hidden.
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");

            UI_PartyAlarm_mmo.instance.DisplayAlarm(false);
        }
        else
        {
            // One or two members. A non-host goes idle (and then half-filled, below); the host
            // keeps "stop" only while bAutoButton says the host started matching.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.LOBBY:
                case E_SceneType.GUILDLOBBY:
                case E_SceneType.BASE:
                case E_SceneType.FIELD:
                    if (bAlreadyPartry)
                    {
                        if (!localPlayerInfo.host)
                        {
                            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
                            UI_PartyAlarm_mmo.instance.DisplayAlarm(false);
                            SetState(PARTY_STATE.NONE, PARTY_PERSONNEL.BELOW);
                        }
                        else if (bAutoButton)
                        {
                            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");
                        }
                        else
                        {
                            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
                        }

                        // 2인 구성
                        if (state == PARTY_STATE.NONE)
                        {
                            SetState(PARTY_STATE.NONE_HALFWAY, PARTY_PERSONNEL.BELOW);
                        }

                        // Set directly, so the button group is not re-laid here; for example a
                        // host that is still SEARCHING keeps its layout and only the head count
                        // changes.
                        personnel = PARTY_PERSONNEL.BELOW;

                    }
                    else
                    {
                        if (!localPlayerInfo.host)
                        {
                            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
                            UI_PartyAlarm_mmo.instance.DisplayAlarm(false);
                            SetState(PARTY_STATE.NONE, PARTY_PERSONNEL.BELOW);
                        }
                        else if (bAutoButton)
                        {
                            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Stop");
                        }
                        else
                        {
                            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
                        }

                        // 2인 구성
                        if (state == PARTY_STATE.NONE)
                        {
                            SetState(PARTY_STATE.NONE_HALFWAY, PARTY_PERSONNEL.BELOW);
                        }

                        personnel = PARTY_PERSONNEL.BELOW;
                    }
                    break;
                case E_SceneType.DUNGEON:
                    break;
                default:
                    break;
            }
        }

        // Buttons are re-evaluated from the host flag and the new head count.
        Update_ActiveButton();
    }

    // 공통 - 파티원 정보 갱신
    public void SetParty_CommonUI(int index, PartyMemberInfo info)
    {

        // Draws a filled row. The party info group is reopened when hidden, subject to the tab
        // rule in PartyInfo_Visible.
        if (obj_partyInfo.activeSelf == false)
        {
            PartyInfo_Visible(true);
        }

        // The row switches to its Object look only when not already showing it, and its click
        // button is re-enabled.
        if (array_Object[index].activeSelf == false)
        {
            array_Object[index].SetActive(true);
            array_Search[index].SetActive(false);
            array_Add[index].SetActive(false);
            array_ObjectButton[index].enabled = true;
        }

        // Name
        UILabel lbl_name = array_Object[index].transform.Find("txt_name").GetComponent<UILabel>();

        if (lbl_name)
        {
            // 리전코드
            if (info.regionCode == 0)
            {
                // regionCode 0 is taken to mean offline: the row is flagged offline and the name
                // greyed. The flag is later read by HP updates, menus and the buff count.
                memberInfo[index].offline = true;
                lbl_name.text = info.nickName;
                lbl_name.color = colorOffline_Label;
            }
            else
            {
                memberInfo[index].offline = false;
                lbl_name.text = info.nickName;
                lbl_name.color = colorOnline;
            }
        }

        // 자리 비움
        lbl_name = array_Object[index].transform.Find("txt_away").GetComponent<UILabel>();

        if (lbl_name)
        {
            lbl_name.text = CommonMethod.GetLocalText("IDS_Party_Away");
            lbl_name.color = colorOffline_Label;

            // A local region of -1 is treated as unknown and never shows the away label.
            int localRegion = GlobalUtil.GetApplicationLoaded_Region(string.Empty);

            if (info.regionCode == 0)
            {
                lbl_name.gameObject.SetActive(false);
            }
            else
            {
                switch (GlobalUtil.GetApplicationLoaded_SceneType())
                {
                    case E_SceneType.LOBBY:
                    case E_SceneType.BASE:
                    case E_SceneType.FIELD:
                        // An online member in another region than the local player gets the away
                        // label in lobby, base and field; other scenes leave the label as it was.
                        if (localRegion != -1 && localRegion != info.regionCode)
                        {
                            lbl_name.gameObject.SetActive(true);
                        }
                        else
                        {
                            lbl_name.gameObject.SetActive(false);
                        }
                        break;
                }
            }
        }

        // 얼굴
        UISprite spt_face = array_Object[index].transform.Find("spt_bg_face").GetComponent<UISprite>();

        if (spt_face != null)
        {
            // The face sprite comes from the member's charType in the resource table; when the
            // table has no entry, the previous sprite and colour stay.
            ITableDataResources table_data = TableManager.instance.tableResources.GetData(info.charType);

            if (table_data != null)
            {
                spt_face.spriteName = table_data.spriteName;

                if (info.regionCode == 0)
                {
                    spt_face.color = colorOffline_Face;
                }
                else
                {
                    spt_face.color = colorOnline;
                }
            }
        }

        // 캐릭터 레벨
        UILabel lblLevel = array_Object[index].transform.Find("txt_bg_level").GetComponent<UILabel>();

        if (lblLevel)
        {
            lblLevel.text = info.level.ToString();
        }

        // 방장
        UpdateHostUI(index, info.host);
    }

   
    // 방장 체크
    public void UpdateHostUI(int _index, bool _isHost)
    {
        // A negative index is ignored, e.g. when ChangePartyHost finds no row for the new master
        // key.
        if (_index < 0)
        {
            return;
        }

        UISprite spt_host = array_Object[_index].transform.Find("spt_host").GetComponent<UISprite>();

        if (spt_host != null)
        {
            spt_host.gameObject.SetActive(_isHost);
        }
    }

    public void SetParty_DungeonUI(int index, PartyMemberInfo info)
    {
        // Forwards the row index and record to the dungeon panel; without one the call does
        // nothing.
        if (dungeonPartyUI != null)
        {
            dungeonPartyUI.SetPartyInfo(index, info);
        }
    }

    // 던전 파티원 정보 갱신
    public void UpdateParty_DungeonUI(PartyMemberInfo info)
    {
        if (dungeonPartyUI != null)
        {
            dungeonPartyUI.UpdatePartyInfo(info);
        }
    }

    // 던전 파티원 체력바 갱신
    public void SetDungeonUI_PartyHP(uint _objectId, int _value, int _maxValue)
    {
        // The object id is turned into a party key from the remote rows (0 when not found) and
        // forwarded with the raw HP values.
        long _memberKey = Find_MemberKey(_objectId);
        if (dungeonPartyUI != null)
        {
            dungeonPartyUI.SetHp(_memberKey, _value, _maxValue);
        }
    }
    #endregion 줄 정보 갱신

    // 파티 정보
    public PartyMemberInfo GetPartyMemberInfo(uint _objectID)
    {
        // Same lookup as Find_MemberID: the first row with the object id, or null.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (_objectID == memberInfo[i].objectID)
            {
                return memberInfo[i];
            }
        }

        return null;
    }

    // 멤버 정보 갱신
    public void Update_PartyMemberInfo(PartyMemberInfo _newInfo)
    {
        // Replaces the row object that has the same key with the new object; when no row matches,
        // nothing is added.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (_newInfo.partyMemberKey == memberInfo[i].partyMemberKey)
            {
                memberInfo[i] = _newInfo;
                return;
            }
        }
    }

    // 파티원 삭제
    public void Delete_PartyMember(int index)
    {
        // Empties a row after a member leaves and works out the new head count. The row data is
        // cleared before the dungeon check, so dungeons lose the data but keep their UI.
        if (index > PartyMAX - 1)
        {
            return;
        }

        // 리스트 초기화
        if (memberInfo[index] != null)
        {
            memberInfo[index].Reset();
        }

        if (IsDungeon)
        {
            return;
        }

        // 줄 초기화
        if (array_Object[index].activeSelf)
        {
            // The row switches from its Object look to its Add look.
            array_Object[index].SetActive(false);
            array_ObjectButton[index].enabled = true;

            if (IsDungeon)
            {
                array_Search[index].SetActive(false);
                array_Add[index].SetActive(false);
            }
            else
            {
                array_Search[index].SetActive(false);
                array_Add[index].SetActive(true);
            }
        }

        // 파티 구성 상태 변경
        if (IsFullMember())
        {
            // The head count is recomputed after clearing. Example: three members, one leaves →
            // two keys remain → state becomes idle with BELOW; the last one leaves → NONE.
            personnel = PARTY_PERSONNEL.FULL;
        }
        else if (GetPartyMemberCount() == 0)
        {
            SetState(PARTY_STATE.NONE, PARTY_PERSONNEL.NONE);
        }
        else if (memberInfo.Count == 0)
        {
            personnel = PARTY_PERSONNEL.NONE;
        }
        else
        {
            // 3인 -> 2인
            SetState(PARTY_STATE.NONE, PARTY_PERSONNEL.BELOW);
        }

        // Default 활성화 체크
        bool activeDefault = false;
        // Only an empty party resets the buttons to their initial layout; otherwise they are
        // derived from the host flag.
        if (GetPartyMemberCount() == 0)
        {
            activeDefault = true;
        }

        Update_ActiveButton(activeDefault);
    }

    // 파티원 리셋 - 파티리스트 삭제 or 중도 퇴장
    public void Reset_PartyMember(ePARTYLEAVE_TYPE _leavetype = ePARTYLEAVE_TYPE.LEAVE, bool _isMine = false)
    {
        // 버튼 명 변경
        label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");

        // 파티 그룹 삭제.
        for (int i = 0; i < 3; ++i)
        {
            // Field players are ungrouped while the rows still hold their object ids;
            // MemberListInfo below wipes those ids.
            if (WorldMap_FieldManager.instance != null)
            {
                WorldMap_PlayerManager t_PlayerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
                if (t_PlayerMgr != null)
                    t_PlayerMgr.SetPlayerGroup(memberInfo[i].objectID, E_Player_Group.NONE);
            }
        }

        // 파티 인원 체크
        PARTY_PERSONNEL checkPersonnel = personnel;
        // Head count and personnel are taken before the reset, so the leave message can still tell
        // whether a party existed and how large it was.
        int checkMemberCount = GetPartyMemberCount();

        // 리스트 초기화
        MemberListInfo();

        // 파티 상태 초기화
        SetState(PARTY_STATE.NONE, PARTY_PERSONNEL.NONE);
        // Matching goes idle with no members and the party goes back to AUTO, so class clicks
        // start from scratch.
        partyType = PARTY_TYPE.AUTO;

        // UI Setting
        for (int i = 0; i < 3; i++)
        {
            // If any row widget is missing, the method ends here and none of the later cleanup
            // runs.
            if (array_Object[i] == null || array_Search[i] == null || array_Add[i] == null)
            {
                return;
            }

            // 기본 상태 활성화
            array_Object[i].SetActive(false);
            // Each row goes back to its Add look with the default caption, a hidden face, the plus
            // icon shown, the host badge hidden and an empty HP bar.
            array_Search[i].SetActive(false);
            array_Add[i].SetActive(true);

            // 버튼 상태 Off/On
            array_ObjectButton[i].enabled = true;

            // Local 초기화 - 기본 얼굴
            UISprite spt = array_Add[i].transform.Find("spt_bg_face").GetComponent<UISprite>();

            if (spt != null)
            {
                spt.color = colorOnline;
                spt.gameObject.SetActive(false);
            }

            spt = array_Add[i].transform.Find("btn_icon1").GetComponent<UISprite>();

            if (spt != null)
            {
                spt.gameObject.SetActive(true);
            }

            // Local 초기화 - 텍스트
            UILabel lbl_name = array_Add[i].transform.Find("txt_name").GetComponent<UILabel>();

            if (lbl_name)
            {
                lbl_name.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_ReadyMatching");
                lbl_name.color = colorOnline;
            }

            // Local 초기화 - 방장
            UISprite spt_host = array_Object[i].transform.Find("spt_host").GetComponent<UISprite>();

            if (spt_host != null)
            {
                spt_host.gameObject.SetActive(false);
            }

            // Local 초기화 - HP Bar
            array_HPBar[i].value = 0f;
        }

        // 파티 정보 비활성화
        PartyInfo_Visible(true);
        // Class requests are cleared, so the Add rows no longer refer to a requested class.
        RequestMemberInfo();

        // 파티 UI 결성 유무
        UI_UserInfo_mmo.instance.Display_PartyHost(false);

        // 파티 Alarm 끄기
        UI_PartyAlarm_mmo.instance.DisplayAlarm(false);

        // 봉인석 초기화.
        if (UI_WorldMap_SealStone.instance != null)
        {
            UI_WorldMap_SealStone.instance.ResetKillSealStone();
        }

        // Messages depend on how the party ended. LEAVE clears the host name and, when a party
        // existed, picks the cancel text by size: 3 members counted gives IDS_Party_2PersonCancel
        // and 1 or 2 give IDS_Party_Cancel.
        switch (_leavetype)
        {
            case ePARTYLEAVE_TYPE.LEAVE:
                if (checkPersonnel != PARTY_PERSONNEL.NONE)
                {
                    NetworkData.UserInfo.instance.Party_HostNickName = string.Empty;

                    if (checkMemberCount > 2)
                    {
                        string Message = CommonMethod.GetLocalText("IDS_Party_2PersonCancel");
                        CommonMethod.CreateEventOpenTooltip(Message);
                    }
                    else
                    {
                        string Message = CommonMethod.GetLocalText("IDS_Party_Cancel");
                        CommonMethod.CreateEventOpenTooltip(Message);
                    }
                }
                break;
            // HOST_LEAVE always uses the 2-person cancel text; REJECT shows its popup only when
            // the local player was the one removed.
            case ePARTYLEAVE_TYPE.HOST_LEAVE:
                if (checkPersonnel != PARTY_PERSONNEL.NONE)
                {
                    NetworkData.UserInfo.instance.Party_HostNickName = string.Empty;
                    string Message = CommonMethod.GetLocalText("IDS_Party_2PersonCancel");
                    CommonMethod.CreateEventOpenTooltip(Message);
                }
                break;
            case ePARTYLEAVE_TYPE.REJECT:
                if (_isMine)
                {
                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Party_Alert_Popup_07"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
                }
                NetworkData.UserInfo.instance.Party_HostNickName = string.Empty;
                break;
            case ePARTYLEAVE_TYPE.PARTY_MOVE:
                break;
        }

        // The list is rebuilt with new objects, so row references taken before this call no longer
        // point into memberInfo.
        partyInfo.Reset();
        memberInfo.Clear();
        for (int i = 0; i < PartyMAX; i++)
        {
            memberInfo.Add(new PartyMemberInfo());
        }

        // Host, party and check-in flags are cleared before the buttons, background, menu and buff
        // are refreshed.
        localPlayerInfo.host = false;
        IsParty = false;
        bAlreadyPartry = false;

        Update_ActiveButton(true);
        UpdatePartyMenu();
        ResetPartyMenu();
        UpdatePartyBuff();

        // When a party board list is open, its buttons are reset and the list is closed.
        UI_PartyList party_list = UI_WorldMap.instance.GetPartyList();
        if (party_list != null)
        {
            party_list.Reset_PartyButton();
            UI_WorldMap.instance.ClosePartyList();
        }
    }

    // 파티 줄 정보 - 갱신 or 파티 삭제
    public void UpdateInfo_Party(bool isStart)
    {
        // Redraws only the empty rows (key 0); filled rows are left as they are.
        for (int i = 0; i < 3; i++)
        {
            if (memberInfo[i].partyMemberKey != 0)
            {
                continue;
            }

            // isStart shows the spinner row and restarts its fade and rotation tweens from the
            // beginning.
            if (isStart)
            {
                array_Object[i].SetActive(false);
                array_Search[i].SetActive(true);
                array_Add[i].SetActive(false);

                TweenAlpha twAlpha = array_Search[i].transform.Find("spt_icon1").GetComponent<TweenAlpha>();

                if (twAlpha)
                {
                    twAlpha.ResetToBeginning();
                    twAlpha.PlayForward();
                }

                TweenRotation twRotation = array_Search[i].transform.Find("spt_icon2").GetComponent<TweenRotation>();
                TweenRotation twRotation1 = array_Search[i].transform.Find("spt_icon3").GetComponent<TweenRotation>();

                if (twRotation && twRotation1)
                {
                    twRotation.ResetToBeginning();
                    twRotation.PlayForward();

                    twRotation1.ResetToBeginning();
                    twRotation1.PlayForward();
                }
            }
            else
            {
                // Otherwise the row shows its Add look with the requested class caption, no face
                // and the plus icon.
                array_Object[i].SetActive(false);
                array_Search[i].SetActive(false);
                array_Add[i].SetActive(true);

                // 텍스트
                UILabel lbl_name = array_Add[i].transform.Find("txt_name").GetComponent<UILabel>();

                if (lbl_name)
                {
                    lbl_name.text = CommonMethod.GetLocalText(request_Job[i].job_label);
                }

                UISprite spt_face = array_Add[i].transform.Find("spt_bg_face").GetComponent<UISprite>();

                if (spt_face != null)
                {
                    spt_face.gameObject.SetActive(false);
                }

                UISprite spt_btn = array_Add[i].transform.Find("btn_icon1").GetComponent<UISprite>();

                if (spt_btn != null)
                {
                    spt_btn.gameObject.SetActive(true);
                }
            }
        }

        // The alarm follows isStart; the party info is reopened only when a search starts.
        if (isStart)
        {
            UI_PartyAlarm_mmo.instance.DisplayAlarm(true);
            PartyInfo_Visible(true);
        }
        else
        {
            UI_PartyAlarm_mmo.instance.DisplayAlarm(false);
        }
    }

    // 0 공용 - 파티장 교체
    public void UpdatePartyHost(long _masterKey)
    {
        // 마스터키가 일치하면 스킵
        if (partyInfo.partyMasterKey == _masterKey)
        {
            return;
        }

        // 로컬 체크
        if (localPlayerInfo.partyMemberKey == _masterKey)
        {
            // The local player becomes master: the host mark is shown and the stored host name
            // set. partyInfo.partyMasterKey itself is not changed here.
            UI_UserInfo_mmo.instance.Display_PartyHost(true);
            NetworkData.UserInfo.instance.Party_HostNickName = localPlayerInfo.nickName;
            return;
        }

        // 리모트 체크
        int index = Find_MemberIndex(_masterKey);

        // A remote master is found by key; a master who is not in the rows is ignored.
        if (index == -1)
        {
            return;
        }

        PartyMemberInfo memberInfo = Find_MemberInfo(_masterKey);

        if (memberInfo == null)
        {
            return;
        }

        NetworkData.UserInfo.instance.Party_HostNickName = memberInfo.nickName;

        // 방장 UI 갱신
        UpdateHostUI(index, true);
    }

    // 파티 인원 수 체크 - 리스트 체크
    public int GetPartyCount()
    {
        // Returns the list length, not the number of occupied rows; GetPartyMemberCount counts
        // occupied rows.
        return memberInfo.Count;
    }

    // 파티 초대장 - 필드에서 타 파티원 에게 받는 경우
    public void InviteParty()
    {
        // 파티원 검색
        string name = "[ 머시기가 ]";

        string Message = name + " 님이 무리로 초재하셨습니다./n수락하시겠습니까?";

        // Accept only resets the local party state through Reset_PartyMember, and cancel does
        // nothing.
        CommonMethod.CreateEventOpenTooltip_TwoBtn(Message, Send_InvitationAccept, Send_InvitationCancel);
    }
    public void Send_InvitationAccept()
    {
        // 파티원 삭제 및 초기화
        Reset_PartyMember();
    }
    public void Send_InvitationCancel() { }

    // 자체 파티 탈퇴
    public void BreakawayParty_Me()
    {
        // Opens the leave confirmation; only accept sends anything.
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Leave"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, Send_BreakawayAccept, Send_BreakawayCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
    }
    /// <summary>
    /// Sends the leave request with the scene's protocol code, and sends nothing in other scenes.
    /// Local rows are not cleared here.
    /// </summary>
    public void Send_BreakawayAccept()
    {
        // 탈퇴 패킷 전송
        // 이동 푸쉬 관련
        if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
        {
            return;
        }

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Leave(MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_LEAVE));
                break;
            case E_SceneType.FIELD:
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Leave(MMO.WorldMap_CM_Protocol.FIELD_CM_PARTY_LEAVE));
                break;
            default:
                break;
        }

        // 봉인석 초기화.
        if (UI_WorldMap_SealStone.instance != null)
        {
            // The sealstone kill count is reset even when no leave packet was sent.
            UI_WorldMap_SealStone.instance.ResetKillSealStone();
        }
    }
    public void Send_BreakawayCancel() { }

    // 타 파티원 추방
    public void BreakawayParty_Other(PartyMemberInfo _info)
    {
        // A host row cannot be offered for exile; the prompt text puts an opening bracket before
        // the member's nickname.
        if (_info.host)
        {
            return;
        }

        string Message = "[" + _info.nickName + CommonMethod.GetLocalText("IDS_MMO_Msg_Party_Exile");

        CommonMethod.CreateEventOpenTitlePopup_OneBtn(Message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, Send_BreakawayOtherAccept, Send_BreakawayOtherCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
    }
    public void Send_BreakawayOtherAccept()
    {
        // 이동 푸쉬 관련
        if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
        {
            return;
        }
    }
    public void Send_BreakawayOtherCancel() { }

    // 파티 - ExceptionMsg - Field, Lobby
    public void ExceptionMsg_OneButton(int MsgIndex)
    {
        string Message = "광장에 정원이 가득 차 파티를 맺을 수 없습니다. 새로운 광장으로 이동 후 파티 맺기를 하시기 바랍니다.";
        CommonMethod.CreateEventOpenPopup_OneBtn(Message, Send_ExceptionAccept);
    }

    // 필드에서 파티 구하기 딜레이 체크
    public void ExceptionMsg_OneButton_temp()
    {
        // Shown by OnClickBtn_RequestAddParty when the field unlock is pending and members exist.
        string Message = "필드에서 파티 구하기는 대기 시간이 필요합니다.";
        CommonMethod.CreateEventOpenPopup_OneBtn(Message, Send_ExceptionAccept);
    }

    public void Send_ExceptionAccept() { }
    #endregion Client Method

    #region Server Packet Method
    // 파티 리스트 정보 수신
    public void ReceivedPartyInfo(MMO.Receive_PartyInfo _pInfo)
    {
        // Applies a full party snapshot. Local and party info are reset, the local entry is picked
        // by nickname, the others are added as rows, then the host is resolved and the dependent
        // UI refreshed.
        LogMgr.LogWarning(LogEnum.Default, "Receive Party Info");

        if (_pInfo == null)
        {
            return;
        }

        // setting
        localPlayerInfo.Reset();            // 로컬 플레이어 정보 초기화
        partyInfo.Reset();                  // 파티 정보 초기화

        // The master key is stored first, because each entry's host flag below is set by comparing
        // its key with it.
        partyInfo.partyID = (long)_pInfo.partyInfo.partyID;
        partyInfo.partyMasterKey = (long)_pInfo.partyInfo.partyMasterKey;

        WorldMap_PlayerManager t_PlayerMgr = null;
        if( WorldMap_FieldManager.instance != null )
        {
            t_PlayerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
        }

        // Set Local Player
        {
            for (int i = 0; i < _pInfo.listCount; i++)
            {
                // Entries are skipped when the packet has no list.
                if (_pInfo.lst_info == null)
                {
                    continue;
                }

                // The local entry is the one whose nickname equals the local player's, ignoring
                // case. It becomes a new localPlayerInfo and is grouped as PARTY in the field.
                if (NetworkData.UserInfo.instance.data != null && string.IsNullOrEmpty(NetworkData.UserInfo.instance.data.NickName))
                {
                    PartyMemberInfo pmInfo = new PartyMemberInfo();
                    pmInfo.objectID = _pInfo.lst_info[i].objectID;
                    pmInfo.nickName = _pInfo.lst_info[i].nickName;
                    pmInfo.charType = (int)_pInfo.lst_info[i].charType;
                    pmInfo.level = (int)_pInfo.lst_info[i].charLevel;
                    pmInfo.partyMemberKey = (long)_pInfo.lst_info[i].partyMemberKey;
                    pmInfo.regionCode = (int)_pInfo.lst_info[i].regionCode;
                    if (pmInfo.partyMemberKey == partyInfo.partyMasterKey)
                    {
                        pmInfo.host = true;
                    }
                    else
                    {
                        pmInfo.host = false;
                    }
                    pmInfo.localPlayer = true;

                    localPlayerInfo = pmInfo;
                    // Contribution setup only acts in dungeons; the local player always takes
                    // contribution slot 0.
                    InitDungeonContribution((long)_pInfo.lst_info[i].partyMemberKey);

                    if (t_PlayerMgr != null)
                        t_PlayerMgr.SetPlayerGroup(_pInfo.lst_info[i].objectID, E_Player_Group.PARTY);
                }
                else if (NetworkData.UserInfo.instance.data.NickName.Equals(_pInfo.lst_info[i].nickName, StringComparison.OrdinalIgnoreCase))
                {
                    PartyMemberInfo pmInfo = new PartyMemberInfo();
                    pmInfo.objectID = _pInfo.lst_info[i].objectID;
                    pmInfo.nickName = _pInfo.lst_info[i].nickName;
                    pmInfo.charType = (int)_pInfo.lst_info[i].charType;
                    pmInfo.level = (int)_pInfo.lst_info[i].charLevel;
                    pmInfo.partyMemberKey = (long)_pInfo.lst_info[i].partyMemberKey;
                    pmInfo.regionCode = (int)_pInfo.lst_info[i].regionCode;
                    if (pmInfo.partyMemberKey == partyInfo.partyMasterKey)
                    {
                        pmInfo.host = true;
                    }
                    else
                    {
                        pmInfo.host = false;
                    }
                    pmInfo.localPlayer = true;

                    localPlayerInfo = pmInfo;
                    InitDungeonContribution((long)_pInfo.lst_info[i].partyMemberKey);

                    if (t_PlayerMgr != null)
                        t_PlayerMgr.SetPlayerGroup(_pInfo.lst_info[i].objectID, E_Player_Group.PARTY);
                }
            }
        }

        // Set Other Players
        for (int i = 0; i < _pInfo.listCount; i++)
        {
            // The remote pass is skipped entirely when the local nickname is empty.
            if (string.IsNullOrEmpty(NetworkData.UserInfo.instance.data.NickName))
            {
                continue;
            }

            // Every non-local entry goes through Add_PartyMember, which drops keys already present
            // and stops once three rows are full.
            if (!NetworkData.UserInfo.instance.data.NickName.Equals(_pInfo.lst_info[i].nickName, StringComparison.OrdinalIgnoreCase))
            {
                PartyMemberInfo pmInfo = new PartyMemberInfo();
                pmInfo.objectID = _pInfo.lst_info[i].objectID;
                pmInfo.nickName = _pInfo.lst_info[i].nickName;
                pmInfo.charType = (int)_pInfo.lst_info[i].charType;
                pmInfo.level = (int)_pInfo.lst_info[i].charLevel;
                pmInfo.partyMemberKey  = (long)_pInfo.lst_info[i].partyMemberKey;
                pmInfo.regionCode = (int)_pInfo.lst_info[i].regionCode;
                if (pmInfo.partyMemberKey == partyInfo.partyMasterKey)
                {
                    pmInfo.host = true;
                }
                else
                {
                    pmInfo.host = false;
                }
                pmInfo.localPlayer = false;

                // 리스트 추가
                Add_PartyMember(pmInfo);
                // Called after the add, so the member's row index can be found and its
                // contribution slot becomes that index plus one.
                InitDungeonContribution((long)_pInfo.lst_info[i].partyMemberKey);

                if (t_PlayerMgr != null)
                    t_PlayerMgr.SetPlayerGroup(_pInfo.lst_info[i].objectID, E_Player_Group.PARTY);
            }
        }

        // Host resolution. When the local player is master and the stored host name differs, the
        // new-host tooltip shows unless the party was formed through a check-in.
        if (localPlayerInfo.partyMemberKey == partyInfo.partyMasterKey)
        {
            if (!localPlayerInfo.nickName.Equals(NetworkData.UserInfo.instance.Party_HostNickName, StringComparison.OrdinalIgnoreCase))     // 방장이 교체되면
            {
                if(!bAlreadyPartry)                                                                                                         // 처음 초대에 파티가 결성된게 아닐때
                {
                    string Message = localPlayerInfo.nickName + CommonMethod.GetLocalText("IDS_Party_Msg_Master");
                    CommonMethod.CreateEventOpenTooltip(Message);
                }
            }

            NetworkData.UserInfo.instance.Party_HostNickName = localPlayerInfo.nickName;
            LogMgr.LogWarning(LogEnum.Default, "Set Host Player is Local = {0}, LocalPlayer Party Key : {1}, Master Key = {2}",
                NetworkData.UserInfo.instance.Party_HostNickName, localPlayerInfo.partyMemberKey, partyInfo.partyMasterKey);
        }
        else
        {
            // Otherwise the master is looked up among the rows. When the master is not found, or
            // has no nickname, the stored host name is left as it was.
            PartyMemberInfo hostInfo = Find_MemberInfo(partyInfo.partyMasterKey);

            if (hostInfo != null && NetworkData.UserInfo.instance != null && hostInfo.nickName.Length > 0)
            {
                if (!hostInfo.nickName.Equals(NetworkData.UserInfo.instance.Party_HostNickName, StringComparison.OrdinalIgnoreCase))    // 방장이 교체되면
                {
                    if (!bAlreadyPartry)                                                                                                    // 처음 초대에 파티가 결성된게 아닐때
                    {
                        string Message = hostInfo.nickName + CommonMethod.GetLocalText("IDS_Party_Msg_Master");
                        CommonMethod.CreateEventOpenTooltip(Message);
                    }
                }

                NetworkData.UserInfo.instance.Party_HostNickName = hostInfo.nickName;
                LogMgr.LogWarning(LogEnum.Default, "Set Host Player = {0}, Master Key {1}",
                    NetworkData.UserInfo.instance.Party_HostNickName, partyInfo.partyMasterKey);
            }
        }

        // A host gets the host mark; a member's match label is reset to the auto-matching text.
        if (IsHost())
        {
            UI_UserInfo_mmo.instance.Display_PartyHost(true);
        }
        else
        {
            // 파티원일 경우, 자동파티대로 버튼 변경
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
        }

        // IsParty is set before the button refresh; manual requests, the buff and the board list
        // are then refreshed, and the list is hidden.
        IsParty = true;
        Update_ActiveButton();
        UpdatePartyMenu();
        UpdateManualPartyInfo();
        UpdatePartyBuff();

        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
        if (partyList != null)
        {
            partyList.SetVisible(false);
        }
    }

    // 파티원 입장 수신
    public void ReceivedMemberEnter(MMO.Receive_Party_MemberEnter info)
    {
        // Adds one joining member. It is ignored when the party is already full, and a key already
        // present is not added twice.
        LogMgr.LogWarning(LogEnum.Default, "Party Member Enter. party key = {0}", new object[] { info.memberInfo.partyMemberKey });

        if (personnel == PARTY_PERSONNEL.FULL)
        {
            return;
        }

        if (Find_MemberIndex((long)info.memberInfo.partyMemberKey) == -1)
        {
            PartyMemberInfo pmInfo = new PartyMemberInfo();
            pmInfo.objectID = info.memberInfo.objectID;
            pmInfo.nickName = info.memberInfo.nickName;
            pmInfo.charType = (int)info.memberInfo.charType;
            pmInfo.level = (int)info.memberInfo.charLevel;
            pmInfo.partyMemberKey = (long)info.memberInfo.partyMemberKey;
            pmInfo.regionCode = (int)info.memberInfo.regionCode;

            // The host flag comes from comparing the newcomer's nickname with the stored host
            // name, not from the master key.
            if (NetworkData.UserInfo.instance != null)
            {
                // 방장 체크
                if ( NetworkData.UserInfo.instance.Party_HostNickName.Length > 0 && info.memberInfo.nickName.Equals(NetworkData.UserInfo.instance.Party_HostNickName, StringComparison.OrdinalIgnoreCase))
                {
                    pmInfo.host = true;
                }
                else
                {
                    pmInfo.host = false;
                }
            }

            if( WorldMap_FieldManager.instance != null )
            {
                WorldMap_PlayerManager t_PlayerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
                if (t_PlayerMgr != null)
                    t_PlayerMgr.SetPlayerGroup(info.memberInfo.objectID, E_Player_Group.PARTY);
            }

            // 리스트 추가
            Add_PartyMember(pmInfo);
        }

        // Manual request captions, the party buff and the member menu are refreshed even when the
        // member was already known.
        UpdateManualPartyInfo();
        UpdatePartyBuff();
        ResetPartyMenu();
    }

    // 파티원 탈퇴 수신
    public void ReceivedMemberLeave(MMO.Receive_Party_Leave_Lobby info)
    {
        // A reason code of 1 is ignored entirely: no row is removed and no state changes.
        if (info.reson == 1)
        {
            return;
        }

        int Index = Find_MemberIndex((long)info.partyMemberKey);

        if (Index != -1)
        {
            if (WorldMap_FieldManager.instance != null)
            {
                WorldMap_PlayerManager t_PlayerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
                if (t_PlayerMgr != null)
                {
                    t_PlayerMgr.SetPlayerGroup(memberInfo[Index].objectID, E_Player_Group.NONE);
                }
            }

            // The message is built before the row is deleted, so the leaving member's nickname can
            // still be found.
            MemberLeaveMessage((long)info.partyMemberKey, (ePARTYLEAVE_TYPE)info.reson);
            Delete_PartyMember(Index);
        }

        //Check#1
        if (state == PARTY_STATE.NONE || state == PARTY_STATE.PAUSE)
        {
            // After the removal: idle or paused with one or two members becomes half-filled; an
            // empty party is fully reset with the LEAVE message.
            if (personnel == PARTY_PERSONNEL.BELOW)
            {
                SetState(PARTY_STATE.NONE_HALFWAY, PARTY_PERSONNEL.BELOW);
            }
            else if (personnel == PARTY_PERSONNEL.NONE)
            {
                Reset_PartyMember(ePARTYLEAVE_TYPE.LEAVE);
            }
        }
        //Check#2
        else if (state == PARTY_STATE.SEARCHING)
        {
            // While searching, the freed rows switch back to the spinner.
            UpdateInfo_Party(true);
        }
        //Check#3
        else if (state == PARTY_STATE.NONE_HALFWAY)
        {
            // Half-filled with nobody left also triggers a full reset.
            if (personnel == PARTY_PERSONNEL.NONE)
            {
                Reset_PartyMember(ePARTYLEAVE_TYPE.LEAVE);
            }
        }

        UpdateManualPartyInfo();
        UpdatePartyMenu();
        UpdatePartyBuff();
        ResetPartyMenu();
    }

    // 파티원 추방 메세지
    public void MemberLeaveMessage(long _findKey, ePARTYLEAVE_TYPE _leaveType)
    {
        // PARTY_MOVE leaves are silent. For other reasons the name comes from the row, or the
        // local nickname when the key matches no row.
        if (_leaveType == ePARTYLEAVE_TYPE.PARTY_MOVE)
        {
            return;
        }

        string player = string.Empty;
        PartyMemberInfo info = Find_MemberInfo(_findKey);

        if (info == null)
        {
            player = localPlayerInfo.nickName;
        }
        else
        {
            player = info.nickName;
        }

        string Message = string.Empty;

        switch (_leaveType)
        {
            case ePARTYLEAVE_TYPE.LEAVE:
                // The name and the localized leave text are joined without a separator, e.g. a
                // name followed directly by the leave text.
                Message = string.Format("{0}{1}", player, CommonMethod.GetLocalText("IDS_Party_Msg_Leave"));
                CommonMethod.CreateEventOpenTooltip(Message);
                break;
            case ePARTYLEAVE_TYPE.REJECT:
                // REJECT puts the localized "out" text first, a space, then the member's name and
                // the leave text; CHECKOUT shows nothing.
                Message = string.Format("{0} {1}{2}", CommonMethod.GetLocalText("IDS_Party_Msg_Out"), info.nickName, CommonMethod.GetLocalText("IDS_Party_Msg_Leave"));
                CommonMethod.CreateEventOpenTooltip(Message);
                break;
            case ePARTYLEAVE_TYPE.CHECKOUT:
                break;
        }
    }

    // 필드에서의 파티원 탈퇴
    public void ReceivedMemberLeave(MMO.Receive_Party_Leave_Field _leaveInfo)
    {
        // Unlike the lobby variant, an unknown key ends the handler before any state check or
        // refresh.
        PartyMemberInfo pInfo = Find_MemberInfo((long)_leaveInfo.partyMemberKey);

        if (pInfo == null)
        {
            return;
        }

        if (_leaveInfo.reson == 1)
        {
            return;
        }

        // Reason code 1 is ignored here as well, but only after the lookup; the message is again
        // built before the row is removed.
        MemberLeaveMessage(pInfo.partyMemberKey, (ePARTYLEAVE_TYPE)_leaveInfo.reson);

        int Index = Find_MemberIndex(pInfo.partyMemberKey);

        if (Index != -1)
        {
            if (WorldMap_FieldManager.instance != null)
            {
                WorldMap_PlayerManager t_PlayerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
                if (t_PlayerMgr != null)
                {
                    t_PlayerMgr.SetPlayerGroup(memberInfo[Index].objectID, E_Player_Group.NONE);
                }
            }

            Delete_PartyMember(Index);
        }

        //Check#1
        if (state == PARTY_STATE.NONE || state == PARTY_STATE.PAUSE)
        {
            if (personnel == PARTY_PERSONNEL.BELOW)
            {
                SetState(PARTY_STATE.NONE_HALFWAY, PARTY_PERSONNEL.BELOW);
            }
            else if (personnel == PARTY_PERSONNEL.NONE)
            {
                Reset_PartyMember(ePARTYLEAVE_TYPE.LEAVE);
            }
        }
        //Check#2
        else if (state == PARTY_STATE.SEARCHING)
        {
            UpdateInfo_Party(true);
        }
        //Check#3
        else if (state == PARTY_STATE.NONE_HALFWAY)
        {
            if (personnel == PARTY_PERSONNEL.NONE)
            {
                Reset_PartyMember(ePARTYLEAVE_TYPE.LEAVE);
            }
        }

        // Same refreshes as the lobby variant, except that the member menu is not reset.
        UpdateManualPartyInfo();
        UpdatePartyMenu();
        UpdatePartyBuff();
    }

    // 파티장 변경
    public void ChangePartyHost(ulong newMasterKey)
    {
        // Key 0 is ignored. A local master gets the name and host flag; otherwise the stored name
        // is cleared and rebuilt from the rows.
        if (newMasterKey <= 0)
        {
            return;
        }

        int memberIndex = -1;

        if (localPlayerInfo.partyMemberKey == (long)newMasterKey)
        {
            NetworkData.UserInfo.instance.Party_HostNickName = localPlayerInfo.nickName;
            localPlayerInfo.host = true;
        }
        else
        {
            NetworkData.UserInfo.instance.Party_HostNickName = string.Empty;          // 파티장 및 방장 초기화
            for (int i = 0; i < memberInfo.Count; i++)
            {
                // Only a filled row with the new key is marked host; every other row has its host
                // flag cleared. When none matches, the name stays empty and the index stays -1.
                if (memberInfo[i].level != 0 && memberInfo[i].nickName != string.Empty && memberInfo[i].partyMemberKey == (long)newMasterKey)
                {
                    NetworkData.UserInfo.instance.Party_HostNickName = memberInfo[i].nickName;
                    memberInfo[i].host = true;
                    memberIndex = i;
                }
                else
                {
                    memberInfo[i].host = false;
                }
            }
        }

        // The local player gets the host mark; otherwise the new host's row badge is shown
        // (skipped for -1) and the label returns to auto-matching.
        if (IsHost())
        {
            UI_UserInfo_mmo.instance.Display_PartyHost(true);
        }
        else
        {
            UpdateHostUI(memberIndex, true);
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
        }

        Update_ActiveButton();
        UpdatePartyMenu();
        ResetPartyMenu();

        // IsParty is set after the refreshes, so the button refresh above does not see this
        // change.
        IsParty = true;
    }

    // 필드 에서 4명 용시냥.
    public void ReceivedUnlimitMatch()
    {
        // A full party ignores the unlock. Otherwise the flag is kept from now on and empty rows
        // return to their Add look.
        if (IsFullMember())
        {
            return;
        }

        // 한번 이후로 계속 x4로 보임. 하지만 4명으로 파티원이 되지는 않음.
        FieldPartyUnLock = true;

        // 파티 스프라이트 change
        UpdateInfo_Party(false);
    }

    // 글로벌 파티원 리스트를 작성해서 전달한다.
    public List<CrewInfo_Simple> GetPlayerAll()
    {
        // Returns null for a missing or empty list. Otherwise the local controller comes first,
        // then every row, including empty ones, filtered through List.Contains.
        if (memberInfo == null || memberInfo.Count == 0)
        {
            return null;
        }

        List<CrewInfo_Simple> players = new List<CrewInfo_Simple>();

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                if (WorldMapLobby.instance != null)
                {
                    WorldMap_PC_LobbyController localController = WorldMapLobby.instance.GetLocalPlayerController();

                    if (localController != null)
                    {
                        CrewInfo_Simple _member = new CrewInfo_Simple();
                        _member.nickName = localController.nickName;
                        _member.objectID = localController.objectID;
                        _member.localPlayer = localController.localUser;

                        if (!players.Contains(_member))
                        {
                            players.Add(_member);
                        }
                    }
                }
                break;
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON:
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller localController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localController != null)
                    {
                        CrewInfo_Simple _member = new CrewInfo_Simple();
                        _member.nickName = localController.nickName;
                        _member.objectID = localController.objectID;
                        _member.localPlayer = localController.IsLocalPlayer();
                        if (!players.Contains(_member))
                        {
                            players.Add(_member);
                        }
                    }
                }   
                break;
        }

        // Row entries carry only nickname and object id; the local flag is set only on the local
        // controller's entry.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            CrewInfo_Simple _member = new CrewInfo_Simple();
            _member.nickName = memberInfo[i].nickName;
            _member.objectID = memberInfo[i].objectID;

            if (!players.Contains(_member))
            {
                players.Add(_member);
            }
        }

        return players;
    }
    #endregion Server Packet Method

    #region Local Packet Method
    // 파티 멤버 정보
    public void ReceivedMemberCheckIN(MMO.Receive_Party_Member_CheckIN _checkIN)
    {
        // A member's return after a scene change. The check-in flag is raised before the lookup,
        // so even an unknown key suppresses the later new-host tooltips.
        if (_checkIN == null)
        {
            return;
        }

        // 싱글 던전에서 파티가 결성되었다고 판단하기 위해
        bAlreadyPartry = true;

        PartyMemberInfo pmInfo = Find_MemberInfo((long)_checkIN.partyMemberKey);

        if (pmInfo == null)
        {
            return;
        }

        // The nickname is kept from the stored row, while object id, class, level and region come
        // from the packet.
        PartyMemberInfo newPmInfo = new PartyMemberInfo();
        newPmInfo.objectID = _checkIN.objectID;
        newPmInfo.nickName = pmInfo.nickName;
        newPmInfo.charType = (int)_checkIN.charType;
        newPmInfo.level = (int)_checkIN.charLevel;
        newPmInfo.partyMemberKey = (long)_checkIN.partyMemberKey;
        newPmInfo.regionCode = (int)_checkIN.regionCode;
        if (newPmInfo.partyMemberKey == partyInfo.partyMasterKey)
        {
            newPmInfo.host = true;
        }
        else
        {
            newPmInfo.host = false;
        }

        // The new object id is grouped as PARTY in the field.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PlayerManager t_PlayerMgr = WorldMap_FieldManager.instance.GetPlayerManager();
            if (t_PlayerMgr != null)
                t_PlayerMgr.SetPlayerGroup(newPmInfo.objectID, E_Player_Group.PARTY);
        }

        // Outside dungeons the shared row is updated; in dungeons the dungeon panel is.
        if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.DUNGEON)
        {
            Member_CheckIN(newPmInfo);
        }
        else
        {
            Member_CheckIN_Dungeon(newPmInfo);
        }

        // Update Party Slot
        int index = Find_MemberIndex((long)_checkIN.partyMemberKey);
        // The shared row is redrawn in every scene, and this is what sets the offline flag from
        // the packet's region code.
        SetParty_CommonUI(index, newPmInfo);

        // 버프 스킬 갱신
        UpdatePartyBuff();
    }

    // server -> clinet : 파티원 정보 탈퇴 수신
    public void ReceivedMemberCheckOUT(MMO.Receive_Party_Member_CheckOUT _checkOUT)
    {
        // An unknown key is ignored. The CHECKOUT message shows nothing, and outside dungeons the
        // row is greyed.
        PartyMemberInfo pmInfo = Find_MemberInfo((long)_checkOUT.partyMemberKey);

        if (pmInfo == null)
        {
            return;
        }

        // 맴버 탈퇴 메세지
        MemberLeaveMessage(pmInfo.partyMemberKey, ePARTYLEAVE_TYPE.CHECKOUT);

        if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.DUNGEON)
        {
            Member_CheckOUT(pmInfo);
        }

        // 버프 스킬 갱신
        UpdatePartyBuff();
    }

    // 파티원 접속 상태 변경 (로컬->리모트)
    public void Member_CheckIN(PartyMemberInfo _pmInfo)
    {
        if (_pmInfo == null)
        {
            return;
        }

        int findIndex = Find_MemberIndex(_pmInfo.partyMemberKey);

        // Indexes at or past 3 are refused. The visible name and face are refreshed, empty rows
        // are redrawn and the record is replaced, but only while the row shows its Object look.
        if (findIndex >= PartyMAX - 1)
        {
            return;
        }

        // In-game Party Slot Information
        if (array_Object[findIndex].activeSelf)
        {
            array_ObjectButton[findIndex].enabled = true;

            // nickName
            UILabel lbl = array_Object[findIndex].transform.Find("txt_name").GetComponent<UILabel>();

            if (lbl != null)
            {
                lbl.text = _pmInfo.nickName;
                lbl.color = colorOnline;
            }

            // Face
            UISprite spt = array_Object[findIndex].transform.Find("spt_bg_face").GetComponent<UISprite>();

            if (spt != null)
            {
                spt.color = colorOnline;
                ITableDataResources table_data = TableManager.instance.tableResources.GetData(_pmInfo.charType);

                if (table_data != null)
                {
                    spt.spriteName = table_data.spriteName;
                    spt.gameObject.SetActive(true);
                }
            }

            // Active Slot
            UpdateInfo_Party(false);

            // Update Infomation
            Update_PartyMemberInfo(_pmInfo);
        }
    }

    // 파티원 접속 상태 변경 (리모트->로컬)
    public void Member_CheckOUT(PartyMemberInfo _pmInfo)
    {
        // Greys a departed member's row. The old nickname is kept, the face is dimmed, the row is
        // flagged offline and its HP bar is emptied.
        if (_pmInfo == null)
        {
            return;
        }

        int findIndex = Find_MemberIndex(_pmInfo.partyMemberKey);

        if (findIndex >= PartyMAX - 1)
        {
            return;
        }

        // In-game Party Slot Information
        if (array_Object[findIndex].activeSelf)
        {
            UILabel lbl = array_Object[findIndex].transform.Find("txt_name").GetComponent<UILabel>();

            if (lbl != null)
            {
                PartyMemberInfo old_pmInfo = Find_MemberInfo(_pmInfo.partyMemberKey);

                if (old_pmInfo != null)
                {
                    lbl.text = old_pmInfo.nickName;
                    lbl.color = colorOffline_Label;
                }
            }

            UISprite spt = array_Object[findIndex].transform.Find("spt_bg_face").GetComponent<UISprite>();

            if (spt != null)
            {
                spt.color = colorOffline_Face;
            }
        }

        // The offline flag is set even when the row was not showing its Object look.
        memberInfo[findIndex].offline = true;

        if (memberInfo[findIndex].offline)
        {
            array_HPBar[findIndex].value = 0;
        }
    }

    // 파티원 정보 입장 (던전 전용)
    public void Member_CheckIN_Dungeon(PartyMemberInfo _pmInfo)
    {
        // The record is replaced before the dungeon panel reads it.
        Update_PartyMemberInfo(_pmInfo);
        UpdateParty_DungeonUI(_pmInfo);
    }

    // 파티 탈퇴 버튼
    public void OnClicked_Exile()
    {
        LogMgr.LogWarning(LogEnum.Default, "[Clicked] Party Exile~~~");

        // The leave confirmation opens only after a party snapshot or host change has set IsParty.
        if (IsParty && memberInfo.Count > 0)
        {
            BreakawayParty_Me();
        }
    }
    #endregion

    #region 버튼 활성화 유무
    // 버튼 활성화 유무
    public void Update_ActiveButton(bool _bInit = false)
    {
        // Match and exile enablement. Init: match only. Host: NONE → match, BELOW → both, FULL →
        // exile. Member: NONE → match, otherwise exile only. A null local record without init
        // leaves both dimmed.
        bool bMatch = false;
        bool bExile = false;

        if (_bInit)
        {
            bMatch = true;
            bExile = false;
        }
        else if (localPlayerInfo != null)
        {
            if (localPlayerInfo.host)
            {
                // 호스트
                switch (personnel)
                {
                    case PARTY_PERSONNEL.NONE:
                        bMatch = true;
                        bExile = false;
                        break;
                    case PARTY_PERSONNEL.BELOW:
                        bMatch = true;
                        bExile = true;
                        break;
                    case PARTY_PERSONNEL.FULL:
                        bMatch = false;
                        bExile = true;
                        break;
                }
            }
            else
            {
                // 일반 파티원
                switch (personnel)
                {
                    case PARTY_PERSONNEL.NONE:
                        bMatch = true;
                        bExile = false;
                        break;
                    case PARTY_PERSONNEL.BELOW:
                        bMatch = false;
                        bExile = true;
                        break;
                    case PARTY_PERSONNEL.FULL:
                        bMatch = false;
                        bExile = true;
                        break;
                }
            }
        }

        // A disabled button also gets the dim sprite and loses its scale tween, so it looks and
        // feels inactive.
        if (bMatch)
        {
            btn_matching.enabled = true;
            btn_matching.normalSprite = BUTTON_NORMALSPRITE;
            btn_scale_matching.enabled = true;
        }
        else
        {
            btn_matching.enabled = false;
            btn_matching.normalSprite = BUTTON_NORMALSPRITE_DIM;
            btn_scale_matching.enabled = false;
        }


        if (bExile)
        {
            btn_exile.enabled = true;
            btn_exile.normalSprite = BUTTON_NORMALSPRITE;
            btn_scale_exile.enabled = true;
        }
        else
        {
            btn_exile.enabled = false;
            btn_exile.normalSprite = BUTTON_NORMALSPRITE_DIM;
            btn_scale_exile.enabled = false;
        }
    }
    #endregion 버튼 활성화 유무

    #region 파티 연출
    // 파티장 정보 변경
    private void Process_ChangeHost()
    {
        // Picks a master from the keys. Nothing changes with fewer than two rows.
        if (memberInfo.Count < 2)        // 변경 사항 없음.
        {
            return;
        }

        int memberIndex = -1;           // 파티 Slot Index
        long PartyNumber = long.MinValue;   // Party Key 숫자

        // Finds the largest key among rows with a level and a nickname; the <= comparison lets a
        // later row win a tie.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].level != 0 && memberInfo[i].nickName != string.Empty && PartyNumber <= memberInfo[i].partyMemberKey)
            {
                PartyNumber = memberInfo[i].partyMemberKey;
                memberIndex = i;
            }
        }

        // 파티 구성 중 비교
        if (memberIndex != -1 && PartyNumber != long.MinValue)
        {
            // Example: remote keys 5 and 9 with local key 7 → 7 ≤ 9, so the local player becomes
            // master; with local key 12 the row with 9 becomes master.
            if (localPlayerInfo.partyMemberKey <= PartyNumber)
            {
                partyInfo.partyMasterKey = localPlayerInfo.partyMemberKey;
                PartyNumber = localPlayerInfo.partyMemberKey;
                localPlayerInfo.host = true;
                if (!localPlayerInfo.nickName.Equals(NetworkData.UserInfo.instance.Party_HostNickName, StringComparison.OrdinalIgnoreCase) && !bAlreadyPartry)
                {
                    string Message = localPlayerInfo.nickName + CommonMethod.GetLocalText("IDS_Party_Msg_Master");
                    CommonMethod.CreateEventOpenTooltip(Message);
                }
                NetworkData.UserInfo.instance.Party_HostNickName = localPlayerInfo.nickName;

                LogMgr.LogWarning(LogEnum.Default, "Set Host. Local Player = {0}", NetworkData.UserInfo.instance.Party_HostNickName);
            }
            else
            {
                partyInfo.partyMasterKey = memberInfo[memberIndex].partyMemberKey;

                // 파티장 체크
                for (int i = 0; i < memberInfo.Count; i++)
                {
                    // Rows with level 0 and no nickname are skipped; the master row gets its host
                    // flag and badge.
                    if (memberInfo[i].level == 0 && memberInfo[i].nickName == string.Empty)
                    {
                        continue;
                    }

                    if (partyInfo.partyMasterKey == memberInfo[i].partyMemberKey)
                    {
                        memberInfo[i].host = true;
                        UISprite host = array_Object[i].transform.Find("spt_host").GetComponent<UISprite>();

                        if (host != null)
                        {
                            host.gameObject.SetActive(true);
                        }
                    }
                }

                PartyMemberInfo hostInfo = Find_MemberInfo(partyInfo.partyMasterKey);

                // The host name is stored and the tooltip shown unless the name is unchanged or
                // the party came from a check-in.
                if (hostInfo != null && NetworkData.UserInfo.instance != null && hostInfo.nickName.Length > 0)
                {
                    if (!hostInfo.nickName.Equals(NetworkData.UserInfo.instance.Party_HostNickName, StringComparison.OrdinalIgnoreCase) && !bAlreadyPartry)
                    {
                        string Message = hostInfo.nickName + CommonMethod.GetLocalText("IDS_Party_Msg_Master");
                        CommonMethod.CreateEventOpenTooltip(Message);
                    }
                    NetworkData.UserInfo.instance.Party_HostNickName = hostInfo.nickName;

                    LogMgr.LogWarning(LogEnum.Default, "Set Host = {0}", NetworkData.UserInfo.instance.Party_HostNickName);
                }
            }
        }

        if (IsHost())
        {
            UI_UserInfo_mmo.instance.Display_PartyHost(true);
        }
        else
        {
            // 파티원일 경우, 자동파티대로 버튼 변경
            label_btn_automatch.text = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_AutoMatching");
        }

        IsParty = true;
    }

    // 파티 메뉴 사이즈
    public void UpdatePartyMenu()
    {
        // The info frame is 246 units tall in lobby and base and 206 elsewhere; missing frames are
        // skipped.
        UISprite spt_bg = CommonMethod.GetUISprite(transform, "Frame/Party_Info/spt_bg");
        int Height = 0;

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                Height = 246;
                break;
            default:
                Height = 206;
                break;
        }

        if (spt_bg != null)
        {
            spt_bg.height = Height;
        }
    }
    #endregion

    #region Party Option Method
    // 파티원 수 조사
    public int GetPartyMemberCount()
    {
        // Counts occupied rows (non-zero keys) among the first three, from 0 to 3.
        int retCount = 0;
        for (int i = 0; i < 3; ++i)
        {
            if (memberInfo[i].partyMemberKey == 0)
                continue;

            ++retCount;
        }

        return retCount;
    }

    // 파티원 선택 메뉴 (버튼 클릭)
    public bool PartyMenu(PARTY_INDEX _index, uint _memberObjectID)
    {
        // Works as a toggle: an open menu is closed instead. Otherwise the teleport/call buttons
        // and the host buttons for that row are shown. The return value is always false.
        if (isOpenPartyMenu)
        {
            ResetPartyMenu();
            return false;
        }

        ShowGoToPartyMemberButton(_index, _memberObjectID);
        ShowHostMenuButton(_index, _memberObjectID);

        return false;
    }

    // 파티 멘버 추방.
    public void OnClick_PartyDeportation()
    {

    }
    
    // 파티장 위임.
    public void OnClick_PartyMandate()
    {

    }

    // 파티 선택 메뉴(버튼) 닫기.
    public void ResetPartyMenu()
    {
        // Hides the Move, Call, Depor and Mandate buttons of all three rows by path, resets the
        // selection to row 0 and marks the menu closed.
        selectUserPartyIndex = 0;

        string movePath = string.Empty;
        GameObject moveButton = null;
        string callPath = string.Empty;
        GameObject callButton = null;

        string deportPath = string.Empty;
        GameObject deportButton = null;

        string mandatePath = string.Empty;
        GameObject mandateButton = null;
        
        for ( int i = 0; i < 3; ++i)
        {
            movePath = string.Format("Frame/Party_Info/Party_{0}/Move", i);
            moveButton = CommonMethod.GetUIObject(this.gameObject, movePath);
            if( moveButton != null )
            {
                moveButton.SetActive(false);
            }

            callPath = string.Format("Frame/Party_Info/Party_{0}/Call", i);
            callButton = CommonMethod.GetUIObject(this.gameObject, callPath);
            if( callButton != null )
            {
                callButton.SetActive(false);
            }

            // 파티 추방 버튼
            deportPath = string.Format("Frame/Party_Info/Party_{0}/Depor", i);
            deportButton = CommonMethod.GetUIObject(this.gameObject, deportPath);
            if (deportButton != null)
            {
                deportButton.SetActive(false);
            }

            // 파티장 위임 버튼
            mandatePath = string.Format("Frame/Party_Info/Party_{0}/Mandate", i);
            mandateButton = CommonMethod.GetUIObject(this.gameObject, mandatePath);
            if (mandateButton != null)
            {
                mandateButton.SetActive(false);
            }
        }

        isOpenPartyMenu = false;
    }

    // 메뉴 버튼 생성 ( 파티에게 불러오기 / 파티원에게 가기 )
    public void ShowMenuButton(string _buttonName, PARTY_INDEX _partyIndex, EventDelegate _delegate, bool _show = true )
    {
        // 파티원에게 가기
        string strPath = string.Format("Frame/Party_Info/Party_{0}/Move", (int)_partyIndex);
        // Shows the Move and Call buttons for a row. For an offline member both are disabled and
        // their labels drawn at alpha 80 of 255; online members get full alpha.
        GameObject goButtonObj = CommonMethod.GetUIObject(this.gameObject, strPath);
        goButtonObj.SetActive(true);

        // 파티에게 호출하기
        string callPath = string.Format("Frame/Party_Info/Party_{0}/Call", (int)_partyIndex);
        GameObject goCallButtonObj = CommonMethod.GetUIObject(this.gameObject, callPath);
        goCallButtonObj.SetActive(true);

        UILabel LabelObj = CommonMethod.GetUILabel(goButtonObj.transform, "lbl_Name");
        UILabel CallLabelObj = CommonMethod.GetUILabel(goCallButtonObj.transform, "lbl_Name");

        if( CallLabelObj != null )
        {
            CallLabelObj.text = CommonMethod.GetLocalText("IDS_Party_Recall_Msg");
        }

        if( memberInfo[(int)_partyIndex].offline )
        {
            // 비활성화
            goButtonObj.GetComponent<UIButton>().enabled = false;

            // 비활성화
            goCallButtonObj.GetComponent<UIButton>().enabled = false;

            if (LabelObj != null && CallLabelObj != null)
            {
                // The label colour is read as 0–1 floats and scaled back to bytes, e.g. r 1.0
                // becomes 255. The Call label copies the Move label's RGB.
                LabelObj.color = new Color32((byte)(LabelObj.color.r * 255), (byte)(LabelObj.color.g * 255), (byte)(LabelObj.color.b * 255), 80);
                CallLabelObj.color = new Color32((byte)(LabelObj.color.r * 255), (byte)(LabelObj.color.g * 255), (byte)(LabelObj.color.b * 255), 80);
            }
        }
        else
        {
            // 활성화
            goButtonObj.GetComponent<UIButton>().enabled = true;

            // 활성화
            goCallButtonObj.GetComponent<UIButton>().enabled = true;

            if (LabelObj != null && CallLabelObj != null)
            {
                LabelObj.color = new Color32((byte)(LabelObj.color.r * 255), (byte)(LabelObj.color.g * 255), (byte)(LabelObj.color.b * 255), 255);
                CallLabelObj.color = new Color32((byte)(LabelObj.color.r * 255), (byte)(LabelObj.color.g * 255), (byte)(LabelObj.color.b * 255), 255);
            }
        }

        // With _show false both buttons are hidden and the menu-open flag is left unset.
        if (!_show)
        {
            // 파티에게 가기
            goButtonObj.SetActive(false);

            // 파티에게 호출하기
            goCallButtonObj.SetActive(false);

            return;
        }

        // 파티 가기 버튼
        UILabel lbl_name = CommonMethod.GetUILabel(goButtonObj.transform, "lbl_Name");
        // Only the Move button's caption and click are set here; the Call button keeps its own
        // wiring.
        lbl_name.text = _buttonName;

        UIButton btn_refresh = goButtonObj.GetComponent<UIButton>();
        if (btn_refresh == null)
        {
            goButtonObj.SetActive(false);
            goCallButtonObj.SetActive(false);

            return;
        }

        // Clearing first leaves the given delegate as the only click handler.
        btn_refresh.onClick.Clear();
        btn_refresh.onClick.Add(_delegate);

        // The menu counts as open only after the Move button has been fully set up.
        isOpenPartyMenu = true;
    }

    // Host 메뉴 생성
    public void SetHostMenuButton(GameObject _buttonObject, PARTY_INDEX _partyIndex, EventDelegate _delegate, bool _show = true, bool _depor = false)
    {
        // 추방 버튼 (호스트만 사용 가능)
        bool hostActive = IsHost() && GetPartyMemberCount() > 0;

        // 버튼
        UIButton btn_refresh = _buttonObject.GetComponent<UIButton>();
        // The button is visible only to a host with at least one member, and its click is replaced
        // by the given delegate.
        if (btn_refresh != null)
        {
            btn_refresh.onClick.Clear();
            btn_refresh.onClick.Add(_delegate);
            _buttonObject.SetActive(hostActive);
        }

        // 텍스트
        UILabel LabelObj = CommonMethod.GetUILabel(btn_refresh.transform, "lbl_Name");

        // An offline member disables the button unless it is the deport button (_depor), which
        // stays usable for offline members.
        if (memberInfo[(int)_partyIndex].offline && !_depor)
        {
            btn_refresh.enabled = false;

            if (LabelObj != null)
            {
                LabelObj.color = new Color32((byte)(LabelObj.color.r * 255), (byte)(LabelObj.color.g * 255), (byte)(LabelObj.color.b * 255), 80);
            }
        }
        else
        {
            btn_refresh.enabled = true;

            if (LabelObj != null)
            {
                LabelObj.color = new Color32((byte)(LabelObj.color.r * 255), (byte)(LabelObj.color.g * 255), (byte)(LabelObj.color.b * 255), 255);
            }
        }

        if (!_show)
        {
            _buttonObject.SetActive(false);

            return;
        }
    }
    #endregion Party Option Method

    #region 파티 초대(게스트)
    // 파티 초대 요청
    public void MemberToJoinHost(uint _objectID)
    {
        // Incoming same-server invite. With the invitation option off, or in guild raid and guild
        // lobby, it is declined at once with reply 0 and no popup is shown.
        if ( GameOption.instance.invitation == false )
        {
            MMO.RequestPacket _packet = null;
            // The field protocol is used when no lobby controller exists, the lobby protocol
            // otherwise.
            MMO.WorldMap_CM_Protocol _Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_INVITE_REPLY_INSERVER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_REPLY_INSERVER);
            _packet = new MMO.Request_Party_InviteReply_InServer(_Protocol, _objectID, 0);
            WorldMap_PacketManager.instance.SendPacket(_packet);

            partyInviteKey = 0;
            return;
        }

        // 길드 관련씬에서는 파티 초대를 진행하지 않는다.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID ||
            GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY)
        {
            MMO.RequestPacket _packet = null;
            MMO.WorldMap_CM_Protocol _Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_INVITE_REPLY_INSERVER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_REPLY_INSERVER);
            _packet = new MMO.Request_Party_InviteReply_InServer(_Protocol, _objectID, 0);
            WorldMap_PacketManager.instance.SendPacket(_packet);

            partyInviteKey = 0;
            return;
        }

        // Otherwise the invite popup is filled with localized captions and the inviter's nickname.
        Transform tran_invite = CommonMethod.GetUITransform(transform, "JoinParty/Member");
        tran_invite.gameObject.SetActive(true);

        UILabel lbl_message = CommonMethod.GetUILabel(transform, "JoinParty/Member/lbl_Text");
        UILabel lbl_accept = CommonMethod.GetUILabel(transform, "JoinParty/Member/btn_Accept/lbl_Name");
        UILabel lbl_cancle = CommonMethod.GetUILabel(transform, "JoinParty/Member/btn_Cancel/lbl_Name");
        UILabel lbl_title = CommonMethod.GetUILabel(transform, "JoinParty/Member/lbl_LabelText");

        lbl_accept.text = CommonMethod.GetLocalText("IDS_Party_Button_Label_Accept");
        lbl_cancle.text = CommonMethod.GetLocalText("IDS_Party_Button_Label_Cancel");
        lbl_title.text = CommonMethod.GetLocalText("IDS_MMO_Btn_Invite");

        // The nickname may be null when the inviter is not known to the field or lobby player
        // lists.
        string strNickName = GetPlayerNickName(_objectID);
        lbl_message.text = CommonMethod.GetLocalText("IDS_Party_Invite_Message", new string[]{strNickName});

        // The inviter's object id is kept for the reply, and inServer picks the in-server reply
        // packet.
        partyInviteKey = _objectID;
        inServer = true;

        CommonMethod.PlayUITween(tran_invite, false);
    }
    // 파티 초대 요청 (다른 서버에 있을 시)
    public void MemberToJoinHost(string _nickName, uint _partyKey)
    {
        // Other-server variant: the nickname comes with the packet and the party key is kept for
        // the reply, with inServer false.
        if (GameOption.instance.invitation == false)
        {
            MMO.RequestPacket _packet = null;
            MMO.WorldMap_CM_Protocol _Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_INVITE_REPLY_OUTSERVER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_REPLY_OUTSERVER);
            _packet = new MMO.Request_Party_InviteReply_OutServer(_Protocol, _partyKey, 0);
            WorldMap_PacketManager.instance.SendPacket(_packet);

            partyInviteKey = 0;
            return;
        }

        // 길드 관련씬에서는 파티 초대를 진행하지 않는다.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID ||
            GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY)
        {
            MMO.RequestPacket _packet = null;
            MMO.WorldMap_CM_Protocol _Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_INVITE_REPLY_OUTSERVER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_REPLY_OUTSERVER);
            _packet = new MMO.Request_Party_InviteReply_OutServer(_Protocol, _partyKey, 0);
            WorldMap_PacketManager.instance.SendPacket(_packet);

            partyInviteKey = 0;
            return;
        }

        Transform tran_invite = CommonMethod.GetUITransform(transform, "JoinParty/Member");
        tran_invite.gameObject.SetActive(true);

        UILabel lbl_message = CommonMethod.GetUILabel(transform, "JoinParty/Member/lbl_Text");
        UILabel lbl_accept = CommonMethod.GetUILabel(transform, "JoinParty/Member/btn_Accept/lbl_Name");
        UILabel lbl_cancle = CommonMethod.GetUILabel(transform, "JoinParty/Member/btn_Cancel/lbl_Name");
        UILabel lbl_title = CommonMethod.GetUILabel(transform, "JoinParty/Member/lbl_LabelText");

        lbl_accept.text = CommonMethod.GetLocalText("IDS_Party_Button_Label_Accept");
        lbl_cancle.text = CommonMethod.GetLocalText("IDS_Party_Button_Label_Cancel");
        lbl_title.text = CommonMethod.GetLocalText("IDS_MMO_Btn_Invite");

        lbl_message.text = CommonMethod.GetLocalText("IDS_Party_Invite_Message", new string[] { _nickName });

        partyInviteKey = _partyKey;
        inServer = false;

        CommonMethod.PlayUITween(tran_invite, false);
    }

    // Error
    public void PartyJoinFail(int _failCode, string _nickName)
    {
        // Code 0 means the invite was declined. Known error codes open a titled popup, and other
        // codes show nothing.
        if (_failCode == 0)
        {
            CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Party_Invite_Reject_Message", new string[] { _nickName }));
        }
        else
        {
            string Message = string.Empty;
            switch ((E_ERR_PACKET)_failCode)
            {
                case E_ERR_PACKET.ERR_PARTY_INVITE_OFFLINEUSER: //오프라인
                    Message = CommonMethod.GetLocalText("IDS_Party_Alert_Popup_01", new string[] { _nickName });
                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(Message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
                    break;
                case E_ERR_PACKET.ERR_PARTY_ALREADYINMEMBER: //이미 파티에 
                case E_ERR_PACKET.ERR_PARTY_ISPARTYUSER:
                    Message = CommonMethod.GetLocalText("IDS_Party_Alert_Popup_02", new string[] { _nickName });
                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(Message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
                    break;
            }
        }
    }

    // 파티 초대 - 실패.
    public void PartyJoinSuccess(string _nickName, ushort _reply)
    {
        // Reply 1 is success and needs no message; any other reply is passed on as a failure code,
        // e.g. 0 shows the decline notice.
        if (_reply != 1)
        {
            PartyJoinFail(_reply, _nickName);
        }
    }

    // 파티 초대 수락
    public void OnClickAgreePartyJoin()
    {
        ReplyPartyJoin(true);
    }

    // 파티 초대 거절
    public void OnClickCancelPartyJoin()
    {
        ReplyPartyJoin(false);
    }
    #endregion 파티 초대(게스트)

    #region 파티 초대(가입 응답)
    // 파티 가입 요청 응답 처리
    private void ReplyPartyJoin(bool _areeg)
    {
        // Hides the popup and sends 1 for accept or 0 for decline, using the packet type chosen
        // when the invite arrived.
        Transform tran_invite = CommonMethod.GetUITransform(transform, "JoinParty/Member");
        tran_invite.gameObject.SetActive(false);

        // 파티 가입 수락
        int areeg = _areeg ? 0x01 : 0x00;

        MMO.RequestPacket _Packet = null;

        if (inServer)
        {
            MMO.WorldMap_CM_Protocol Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_INVITE_REPLY_INSERVER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_REPLY_INSERVER);
            _Packet = new MMO.Request_Party_InviteReply_InServer(Protocol, partyInviteKey, (ushort)areeg);
        }
        else
        {
            MMO.WorldMap_CM_Protocol Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_INVITE_REPLY_OUTSERVER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_REPLY_OUTSERVER);
            _Packet = new MMO.Request_Party_InviteReply_OutServer(Protocol, partyInviteKey, (ushort)areeg);
        }

        WorldMap_PacketManager.instance.SendPacket(_Packet);

        // The key is cleared after sending, so a second reply without a new invite would carry 0.
        partyInviteKey = 0;
    }
    #endregion 파티 초대(가입 응답)

    // 로비 닉네임 요청
    string GetPlayerNickName(uint _objectID)
    {
        // The field player manager is asked first, then the lobby; null when neither knows the
        // object.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PlayerManager playerMgr = WorldMap_FieldManager.instance.GetPlayerManager();
            if (playerMgr == null)
            {
                return null;
            }

            return playerMgr.GetPlayerNickName(_objectID);
        }
        else if (WorldMapLobby.instance != null)
        {
            WorldMap_PC_LobbyController playerInfo = WorldMapLobby.instance.GetPlayerInfo(_objectID);

            if (playerInfo != null)
            {
                return playerInfo.nickName;
            }
        }

        return null;
    }

    // 파티원 Index로 닉네임 요청
    string GetPlayerNickName(int _objectID)
    {
        // The argument is not read: the nickname is always taken from row selectUserPartyIndex, or
        // null when that index is outside the list.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (i == selectUserPartyIndex)
            {
                return memberInfo[i].nickName;
            }
        }

        return null;
    }

    // 파티원 ID로 닉네임 요청
    string GetPlayerNickName(ulong partyMemberKey)
    {
        // Nickname of the row whose key matches, or null.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].partyMemberKey == (long)partyMemberKey)
            {
                return memberInfo[i].nickName;
            }
        }

        return null;
    }

    // 파티 Index 위치 반환.
    int GetPlayerPartyIndex(ulong partyMemberKey)
    {
        // Same search as Find_MemberIndex(long), taking an unsigned key; -1 when not found.
        for (int i = 0; i < memberInfo.Count; ++i)
        {
            if (memberInfo[i].partyMemberKey == (long)partyMemberKey )
            {
                return i;
            }
        }

        return (-1);
    }

    // 파티원 키 값 반환
    ulong GetSelectPartyMemberKey()
    {
        // The loop only matches when i equals the selection, so an in-range selection returns that
        // row's key and -1 or too large an index returns 0. An empty row also gives 0.
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (i == selectUserPartyIndex)
            {
                return (ulong)memberInfo[i].partyMemberKey;
            }
        }

        return 0;
    }

    // ===========================================
    // 호스트 메뉴 버튼 - 파티원 추방
    public void OnClicHostMenuButton1_Depor()
    {
        // Bound by name: ShowHostMenuButton builds "OnClicHostMenuButton{n}_Depor" with n = row
        // index + 1, so these six handler names must stay in step with that pattern.
        PartyMemberDeportation(memberInfo[0]);
    }
    // 호스트 메뉴 버튼 - 파티장 위임
    public void OnClicHostMenuButton1_Mandate()
    {
        HostMandate(memberInfo[0]);
    }

    public void OnClicHostMenuButton2_Depor()
    {
        PartyMemberDeportation(memberInfo[1]);
    }
    public void OnClicHostMenuButton2_Mandate()
    {
        HostMandate( memberInfo[1] );
    }

    public void OnClicHostMenuButton3_Depor()
    {
        PartyMemberDeportation(memberInfo[2]);
    }
    public void OnClicHostMenuButton3_Mandate()
    {
        HostMandate( memberInfo[2] );
    }
    // ========================================

    // 파티원 - 파티장 위치하기 버튼.
    public void OnclickPartyCallButton()
    {
        // 전투 상태 체크
        if (E_SceneType.FIELD == GlobalUtil.GetApplicationLoaded_SceneType() && WorldMap_FieldManager.instance.GetLocalPlayerBattleState())
        {
            // In the field, calling the party is refused while the local player is in battle.
            return;
        }

        CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Party_Call_1"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), SendPartyCall);
    }

    // 파티원 - 파티장 위치하기.
    public void SendPartyCall()
    {
        // Always sends CM_PARTY_HELP, in every scene, then closes the member menu.
        MMO.WorldMap_CM_Protocol Protocol = MMO.WorldMap_CM_Protocol.CM_PARTY_HELP;
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Call(Protocol));

        ResetPartyMenu();
    }

    // ===========================================
    // 파티원 - 파티장에게 가기 버튼.
    public void ShowGoToPartyMemberButton(PARTY_INDEX _partyIndex, uint _objectID)
    {
        // The selection is stored before the menu is built; GoToPartyMember and MoveToPartyMember
        // read it later.
        this.selectUserPartyIndex = (int)_partyIndex;
        EventDelegate _delegate = new EventDelegate(this, "GoToPartyMember");

        string _buttonName = CommonMethod.GetLocalText("IDS_Party_Teleport_Btn");
        ShowMenuButton(_buttonName, _partyIndex, _delegate);
    }

    // 파티원 추방 버튼
    public void ShowHostMenuButton(PARTY_INDEX _partyIndex, uint _objectID)
    {
        // Host buttons for a row: the Depor button (usable for offline members) and the Mandate
        // button (not usable for offline members), each bound by handler name.
        string strPathObject = string.Format("Frame/Party_Info/Party_{0}/Depor", (int)_partyIndex);
        GameObject goButtonObject = CommonMethod.GetUIObject(this.gameObject, strPathObject);

        UILabel label = CommonMethod.GetUILabel(goButtonObject.transform, "lbl_Name");
        label.text = CommonMethod.GetLocalText("IDS_Party_Out_Btn_01");

        EventDelegate evt = new EventDelegate(this, string.Format("OnClicHostMenuButton{0}_Depor", ((int)_partyIndex+1)) );

        SetHostMenuButton(goButtonObject, _partyIndex, evt, true, true);

        // 파티장 위임 버튼
        string strPath = string.Format("Frame/Party_Info/Party_{0}/Mandate", (int)_partyIndex);
        GameObject goButton = CommonMethod.GetUIObject(this.gameObject, strPath);

        UILabel label1 = CommonMethod.GetUILabel(goButton.transform, "lbl_Name");
        label1.text = CommonMethod.GetLocalText("IDS_Party_Delegate_Btn_02");

        EventDelegate evt1 = new EventDelegate(this, string.Format("OnClicHostMenuButton{0}_Mandate", ((int)_partyIndex + 1)));

        SetHostMenuButton(goButton, _partyIndex, evt1, true, false );
    }
    // ==========================================

    // 파티 위치로 워프하기.
    public void GoToPartyMember(uint _memeberObjectID)
    {
        // The argument is not read; the target is the selected row. Teleporting is refused in
        // battle in field and dungeon, otherwise a cost popup for one teleporter item is shown and
        // confirm runs MoveToPartyMember.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD || GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.DUNGEON)
        {
            // 전투 상태 체크
            if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState())
            {
                return;
            }
        }

        string _memberName = GetPlayerNickName(selectUserPartyIndex);
        string _message = CommonMethod.GetLocalText("IDS_Party_Teleport_Message", new string[] { _memberName });
        CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), _message, 1, (int)Item_Table_lobbyMap.Teleporter_PartyAll, CommonMethod.GetLocalText("IDS_Teleport_01"), MoveToPartyMember, null, UI_Common.CostType.MATERIALITEM);
    }
    
    // ===========================================
    public void GoToPartyMember_Called(ulong _memeberObjectID)
    {
        // Refused in guild scenes. The value is looked up as a party member key, and its row
        // becomes the selection before the popup opens.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD || GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY)
        {
            return;
        }

        this.selectUserPartyIndex = GetPlayerPartyIndex(_memeberObjectID);
        GoToPartyMember((uint)_memeberObjectID);
    }

    // 파티 이동 서버 요청
    public void MoveToPartyMember()
    {
        // The teleporter item count is read from the field controller, or else the lobby
        // controller. A field player in battle returns without closing the menu.
        int itemCount = 0;
        if (WorldMap_FieldManager.instance != null)
        {
            // 이동 시 취소 처리
            if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() )
            {
                return;
            }

            WorldMap_PC_Controller Local_pc = WorldMap_FieldManager.instance.GetLocalPlayerController();

            if (Local_pc != null)
            {
                itemCount = Local_pc.GetItemCount((uint)Item_Table_lobbyMap.Teleporter_PartyAll);
            }
        }
        else if (WorldMapLobby.instance != null)
        {
            WorldMap_PC_LobbyController Local_pc = WorldMapLobby.instance.GetLocalPlayerController();

            if (Local_pc != null)
            {
                itemCount = Local_pc.GetItemCount((uint)Item_Table_lobbyMap.Teleporter_PartyAll);
            }
        }

        // Without an item a shop prompt opens; showshopcategory is set before the popup so the
        // shop can open on that category.
        if (itemCount <= 0)
        {
            CommonMethod.showshopcategory = 14;
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Teleportticket_01"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GoShop);
        }
        else
        {

            LogMgr.LogWarning(LogEnum.Default, "[UI_Party_mmo : MoveToPartyMember] Send Move Packet");

            MMO.WorldMap_CM_Protocol Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_GOTO_MEMBER : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_GOTO_MEMBER);
            
            // A selection with no key stops here without sending.
            ulong selectPartyMemberKey = GetSelectPartyMemberKey();

            if (selectPartyMemberKey == 0)
            {
                return;
            }

            // An offline target hides the teleport buttons and shows an alert instead of sending
            // the move request.
            if (memberInfo[selectUserPartyIndex].offline)
            {
                ShowMenuButton(string.Empty, (PARTY_INDEX)selectUserPartyIndex, null, false);
                CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Party_Alert_Popup_04"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));

                return;
            }

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Moveto_Member(
                Protocol,
                selectPartyMemberKey));
        }

        // Reached after the shop prompt or a sent request; the early returns above leave the menu
        // open.
        ResetPartyMenu();
    }

    // ===========================================
    // 파티원 - 파티 추방 기능 삭제
    public void ShowDeportationButton() { }

    // 파티원 - 파티장 추방 팝업
    public void PartyMemberDeportation(PartyMemberInfo _memberInfo)
    {
        // The selection is stored after the popup is created; the popup's accept (SendDeportation)
        // reads it only when clicked.
        string _memberName = _memberInfo.nickName;
        string _message = CommonMethod.GetLocalText("IDS_Party_Alert_Popup_06", new string[] { _memberName });
        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), _message, CommonMethod.GetLocalText("IDS_Party_Out_Btn_01"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), SendDeportation);
        this.selectUserPartyIndex = Find_MemberIndex(_memberInfo.partyMemberKey);
    }

    // 파티원 추방 시 : 서버 요청
    public void SendDeportation()
    {
        // Sends the selected row's key with the field or lobby code, then closes the menu.
        ulong selectPartyMemberKey = GetSelectPartyMemberKey();

        MMO.WorldMap_CM_Protocol Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_DEPORTATION : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_DEPORTATION);
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Deport(
                Protocol,
                selectPartyMemberKey));

        ResetPartyMenu();
    }
    
    // 파티원 추방 당할 시 : 클라이언트 수신.
    public void ReceiveDeportation()
    {
        // Shows a one-button notice and resizes the frame; removing the row is left to the leave
        // handlers.
        CommonMethod.CreateEventOpenPopup_OneBtn(CommonMethod.GetLocalText("IDS_System_Button_Accept"));
        UpdatePartyMenu();
    }
    // ===========================================
    // 파티원 지목 기능 - 파티장 변경 메뉴
    public void ShowMandateButton() { }

    // 파티원 - 파티장 지목 팝업
    public void HostMandate(PartyMemberInfo _memberInfo)
    {
        // Same pattern as deportation: the popup first, then the selection that SendMandate reads.
        string _memberName = _memberInfo.nickName;
        string _message = CommonMethod.GetLocalText("IDS_Party_Alert_Popup_08", new string[] { _memberName });
        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), _message, CommonMethod.GetLocalText("IDS_System_Button_Accept"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), SendMandate);
        this.selectUserPartyIndex = Find_MemberIndex(_memberInfo.partyMemberKey);
    }

    // 파티장 위임 시 : 서버 요청
    public void SendMandate()
    {
        // An offline target is refused with an alert; a selection with no key sends nothing.
        if (memberInfo[selectUserPartyIndex].offline)
        {
            ShowMenuButton(string.Empty, (PARTY_INDEX)selectUserPartyIndex, null, false);
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Party_Alert_Popup_09"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));

            return;
        }

        MMO.WorldMap_CM_Protocol Protocol = ((WorldMapLobby.instance == null) ? MMO.WorldMap_CM_Protocol.CM_PARTY_DELEGATE : MMO.WorldMap_CM_Protocol.LOBBY_CM_PARTY_DELEGATE);
        ulong selectPartyMemberKey = GetSelectPartyMemberKey();

        if (selectPartyMemberKey == 0)
        {
            return;
        }

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Delegate(
                Protocol,
                selectPartyMemberKey));

        ResetPartyMenu();
    }

    // 파티장 변경 성공
    public void SuccessMandate(ulong _hostKey)
    {
        // Host handover confirmed. The local host flag follows the new key, each filled row's
        // badge and flag are updated, and the stored host name ends up as the new host's nickname.
        if ((long)_hostKey == localPlayerInfo.partyMemberKey)
        {
            localPlayerInfo.host = true;
            NetworkData.UserInfo.instance.Party_HostNickName = localPlayerInfo.nickName;
            UI_UserInfo_mmo.instance.Display_PartyHost(true);
        }
        else
        {
            localPlayerInfo.host = false;
        }

        bool active = false;
        UISprite host = null;

        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].level == 0 && memberInfo[i].nickName == string.Empty)
            {
                continue;
            }

            host = array_Object[i].transform.Find("spt_host").GetComponent<UISprite>();

            active = false;

            // A remote new host takes the name and hides the local host mark.
            if (memberInfo[i].partyMemberKey == (long)_hostKey)
            {
                active = true;
                NetworkData.UserInfo.instance.Party_HostNickName = memberInfo[i].nickName;
                UI_UserInfo_mmo.instance.Display_PartyHost(false);
            }

            if (host != null)
            {
                host.gameObject.SetActive(active);
            }

            memberInfo[i].host = active;
        }

        // The tooltip names whoever is now stored as host, then rows, frame and buttons are
        // refreshed.
        string Message = CommonMethod.GetLocalText("IDS_Party_Mandate_Success", new string[] { NetworkData.UserInfo.instance.Party_HostNickName });
        CommonMethod.CreateEventOpenTooltip(Message);

        UpdateInfo_Party(false);
        UpdatePartyMenu();
        Update_ActiveButton();
    }
    // 파티장 변경 실패
    public void FailMandate(int _failCode)
    {
        // Only code 0 shows a popup; other codes show nothing.
        if (_failCode == 0)
        {
            CommonMethod.CreateEventOpenPopup_OneBtn(CommonMethod.GetLocalText("IDS_Party_Alert_Popup_09"));
        }
    }
    // ===========================================

    #region 파티원 정보 갱신 ( 2차 )

    public void UpdatePartyMemberInfo(MMO.Receive_PartyMemberInfo _memberInfo)
    {
        // Updates a remote member in place. Packets about the local player are ignored; the found
        // row object is changed directly and its nickname is kept.
        if ((long)_memberInfo.info.partyMemberKey == localPlayerInfo.partyMemberKey)
        {
            return;
        }

        PartyMemberInfo tmpMemberInfo = Find_MemberInfo((long)_memberInfo.info.partyMemberKey);
        tmpMemberInfo.charType = (int)_memberInfo.info.charType;
        tmpMemberInfo.level = (int)_memberInfo.info.charLevel;
        tmpMemberInfo.regionCode = (int)_memberInfo.info.regionCode;
        tmpMemberInfo.objectID = (uint)_memberInfo.info.objectID;

        // Reuses the record overload, which writes the object back into its row and redraws it.
        UpdatePartyMemberInfo(tmpMemberInfo);
    }

    public void UpdatePartyMemberInfo(PartyMemberInfo _info)
    {
        // The row index is taken before the record is replaced; the redraw also re-derives the
        // offline flag from the region code.
        int index = Find_MemberIndex((long)_info.partyMemberKey);
        Update_PartyMemberInfo(_info);
        SetParty_CommonUI(index, _info);
    }

    /// <summary>
    /// Redraws every occupied online row's HP bar from its stored values, with the same rules as
    /// Received_MemeberHP; offline and empty rows are left as they are.
    /// </summary>
    public void UpdatePartyMemberHP()
    {
        E_SceneType StateE = GlobalUtil.GetApplicationLoaded_SceneType();

        for (int i = 0; i < memberInfo.Count; ++i)
        {
            PartyMemberInfo info = memberInfo[i];
            if (info.partyMemberKey <= 0)
            {
                continue;
            }

            if (info.offline)
            {
                continue;
            }

            switch (StateE)
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                case E_SceneType.FIELD:
                    float HP = (info.HP / info.MaxHP);

                    if (info.HP <= 0)
                    {
                        HP = 0;
                    }
                    if(HP <= 0)
                    {
                        array_HPBar[i].alpha = 0;
                    }
                    else
                    {
                        array_HPBar[i].alpha = 1;
                    }
                    array_HPBar[i].value = HP;
                    break;
                default:
                    if (info.offline)
                    {
                        array_HPBar[i].value = 0;
                    }
                    else
                    {
                        array_HPBar[i].value = 1;
                    }
                    break;
            }
        }
    }
    #endregion

    // 파티원 던전 기여도 초기화
    public void InitDungeonContribution(long _member_key)
    {
        // Dungeon only. The local player takes contribution slot 0 and remote members take their
        // row index + 1, e.g. row 0 → slot 1 and row 2 → slot 3.
        if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.DUNGEON)
        {
            return;
        }

        int partyNumber = 0;
        if (IsLocalPlayer(_member_key))
        {
            partyNumber = 0;
        }
        else
        {
            // A member without a row gets no contribution entry.
            partyNumber = Find_MemberIndex(_member_key);

            if (partyNumber == -1)
            {
                return;
            }

            partyNumber++;
        }

        if (UI_DungeonManager.instance != null)
        {
            UI_DungeonManager.instance.InitContribution(partyNumber, _member_key, 0);
        }
    }

    // 파티 버프 갱신
    private void UpdatePartyBuff()
    {
        // Counts the local player plus online members in the local player's region. Example: local
        // in region 3, two online members in region 3 and one in region 5 → 3.
        int partyCount = 1;
        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].partyMemberKey == 0)
            {
                continue;
            }

            if (memberInfo[i].offline)
            {
                continue;
            }

            if (localPlayerInfo.regionCode != memberInfo[i].regionCode)
            {
                continue;
            }

            partyCount++;
        }

        if (partyCount == 0)
        {
            UI_UserInfo_mmo.instance.UnRegisterPartyBuff();
        }
        else
        {
            UI_UserInfo_mmo.instance.RegisterPartyBuff(partyCount);
        }
    }


    // 로컬 파티에 있는지 체크. 
    public bool CheckMyParty(uint _objectID, string _nickName)
    {
        // 로컬 체크, 로컬에 있으면 리모트 체크 안함
        if (localPlayerInfo.objectID == _objectID)
        {
            // A local match returns before any remote check.
            return true;
        }


        // 파티원 리무트 체크
        for (int i = 0; i < memberInfo.Count; ++i)
        {
            if (memberInfo[i].objectID == _objectID)
            {
                return true;
            }
        }

        // When no object id matches, the nickname is compared ignoring case, so a member whose
        // object id changed is still found.
        for (int i = 0; i < memberInfo.Count; ++i)
        {
            if(memberInfo[i].nickName.Equals(_nickName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        // 나, 파티에 없다..
        return false;
    }

    // 직업 군이 겹치는 사람이 있는지 확인, 최대 몇 개나 겹치는가, 최대 몇개
    public int GetSameJobCount()
    {
        // Builds the local player plus every online occupied row, then for each finds how many
        // others share its charType and returns the largest count. Example: types A, A, B, A → 2;
        // a solo player → 0.
        List<PartyMemberInfo> partyList = new List<PartyMemberInfo>();
        partyList.Add(localPlayerInfo);

        for (int i = 0; i < memberInfo.Count; i++)
        {
            if (memberInfo[i].offline)
            {
                continue;
            }

            if (memberInfo[i].partyMemberKey > 0)
            {
                partyList.Add(memberInfo[i]);
            }
        }

        int maxSameCount = 0;
        int sameCount = 0;

        for (int i = 0; i < partyList.Count; i++)
        {
            sameCount = 0;

            for (int j = 0; j < partyList.Count; j++)
            {
                if (i == j)
                {
                    continue;
                }

                if (partyList[i].charType == partyList[j].charType)
                {
                    sameCount++;
                }
            }

            if (sameCount > maxSameCount)
            {
                maxSameCount = sameCount;
            }
        }
        return maxSameCount;
    }

    // 파티 버튼 위치 변경
    public void PartyTapPosition(bool _default)
    {
        // Moves only the party tab's x position: 255 for the default layout and 120 otherwise.
        Transform tran_party = transform.Find("Frame/Tab_Button/btn_party");

        float[] posX = { 120f, 255f };
        int idx = 1;

        if (!_default)
        {
            idx = 0;
        }

        Vector3 pos = tran_party.localPosition;
        pos.x = posX[idx];

        tran_party.localPosition = pos;
    }

    #region 화살표
    // 화살표 버튼 체크
    public void VisieblUI(bool _visible)
    {
        // IsHide is set before OnClickedOpen reads it, so true plays the expand tweens and false
        // the collapse tweens; the arrow is hidden when true.
        IsHide = _visible;

        OnClickedOpen();

        obj_open.gameObject.SetActive(!_visible);
    }
    #endregion 화살표

    #region 파티 리스트
    // 갱신 락
    public bool GetUpdateLock()
    {
        // Set by OnRequest_PartyList and cleared by callers through SetUpdateLock.
        return updateLock;
    }
    public void SetUpdateLock(bool _flag)
    {
        updateLock = _flag;
    }

    // 파티 리스트 요청
    public void OnRequest_PartyList()
    {
        // Locks refreshes, opens the board list if it is not open yet, shows the lock on its
        // button and requests the list with a trailing argument of 0.
        updateLock = true;
        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
        if (partyList == null)
        {
            UI_WorldMap.instance.OpenPartyList();
            partyList = UI_WorldMap.instance.GetPartyList();
        }

        partyList.Button_Change(updateLock);
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Board_List(MMO.WorldMap_CM_Protocol.CM_PARTY_BOARD_LIST, 0));
    }
    #endregion 파티 리스트

    #region 파티 입력
    // 파티 모집 문구 저장
    public void Set_InputMessage(string _message)
    {
        // Stored for the submit handler; the panel is not updated.
        str_message = _message;
    }

    // 파티 모집 작성 클릭
    public void OnClicked_PartyMake()
    {
        // The popup's first button is cancel (no action) and the second is accept, which runs
        // OnEvent_InputSubmit in INPUTPARTY input mode.
        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(
            CommonMethod.GetLocalText("IDS_Party_Make"),
            CommonMethod.GetLocalText("IDS_Party_Input_Join"),
            CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
            CommonMethod.GetLocalText("IDS_System_Button_Accept"),
            null, OnEvent_InputSubmit,
            eTitlePopupTwoBtn_Type.INPUTPARTY
            );
    }

    // 모집 문구 입력 완료
    public void OnEvent_InputSubmit()
    {
        // A message with prohibited words gets a tooltip; an empty message sends nothing. Without
        // a chat manager the word check is skipped.
        bool chat_state = false;
        if (ChattingManager.instance != null)
        {
            chat_state = ChattingManager.instance.CheckProhibitedWords(str_message);
        }

        if (chat_state)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Word"));
        }
        else if (str_message.Length > 0)
        {
            // Posts the stored message to the party board.
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Board_Insert(MMO.WorldMap_CM_Protocol.CM_PARTY_BOARD_INSERT, str_message));
        }
    }
    #endregion 파티 입력


    // 파티 모집 버튼 활성화/비활성화
    public void ChangeButton_PartyList(bool _able)
    {
        // Does nothing while the board list is not open. Disabling applies only when the local
        // player has a post on the board, enabling only when there is none; otherwise the button
        // is left unchanged.
        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
        if (tran_buttonRegist == null || partyList == null)
        {
            return;
        }

        UIButton button = tran_buttonRegist.transform.GetComponent<UIButton>();
        BoxCollider collider = tran_buttonRegist.transform.GetComponent<BoxCollider>();

        if (!_able)
        {
            if (partyList.IsContainMyBoard())
            {
                button.SetState(UIButtonColor.State.Disabled, true);
                collider.enabled = false;
            }
        }
        else
        {
            if (!partyList.IsContainMyBoard())
            {
                button.SetState(UIButtonColor.State.Normal, true);
                collider.enabled = true;
            }
        }
    }

    #region 파티 줄별 정보 갱신
    private void UpdateManualPartyInfo()
    {
        // Skipped for a full party or before the requests exist. A non-host shows default captions
        // on empty rows; the host hands out requested classes.
        if (request_Job == null || personnel == PARTY_PERSONNEL.FULL)
        {
            return;
        }

        if (!localPlayerInfo.host)
        {
            for (int i = 0; i < 3; i++)
            {
                if (memberInfo[i].partyMemberKey <= 0)
                {
                    // 기본값
                    Update_RequestPartyMember(i, new PartyInfo_Request());
                }
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                if (memberInfo[i].partyMemberKey <= 0)
                {
                    // Each empty row takes the first requested class not yet given out (non-zero
                    // id, isJoin false). Example: requests JOB2 and JOB4 with two empty rows → the
                    // first empty row gets JOB2 and the next JOB4.
                    int index = request_Job.FindIndex((PartyInfo_Request item) => { return item.isJoin == false && item.table_id != 0; });

                    if (index >= 0)
                    {
                        request_Job[index].isJoin = true;
                        Update_RequestPartyMember(i, request_Job[index]);
                    }
                    else
                    {
                        // 기본값
                        Update_RequestPartyMember(i, new PartyInfo_Request());
                    }

                }
                else
                {
                    // A filled row uses up the first open request whose table id equals its
                    // charType, so that class is not shown on an empty row as well.
                    PartyInfo_Request request = request_Job.Find((PartyInfo_Request item) => { return item.isJoin == false && item.table_id == memberInfo[i].charType; });

                    if (request != null)
                    {
                        request.isJoin = true;
                    }
                }
            }
        }
    }


    // 파티원 변경 ( 수동모드, 방장 클라이언트에서만 적용 )
    public void Update_RequestPartyMember(int _arrayIndex, PartyInfo_Request _requestInfo)
    {
        // Like Edit_RequestPartyMember but leaves the row's look alone. A localized caption gets a
        // fixed suffix, while an empty lookup shows the raw label.
        if (IsDungeon)
        {
            return;
        }

        if (partyType != PARTY_TYPE.MANUAL)
        {
            return;
        }

        // 텍스트
        UILabel lbl_name = array_Add[_arrayIndex].transform.Find("txt_name").GetComponent<UILabel>();

        if (lbl_name)
        {
            string jobType = CommonMethod.GetLocalText(_requestInfo.job_label);

            if (jobType.Length > 0)
            {
                lbl_name.text = CommonMethod.GetLocalText(_requestInfo.job_label) + " 모집";
            }
            else
            {
                lbl_name.text = _requestInfo.job_label;
            }
        }

        // 얼굴
        UISprite spt_face = array_Add[_arrayIndex].transform.Find("spt_bg_face").GetComponent<UISprite>();

        // The face comes from the request's table id; an id with no table entry, such as the
        // default request's, hides it.
        if (spt_face != null)
        {
            ITableDataResources table_data = TableManager.instance.tableResources.GetData((int)_requestInfo.table_id);

            if (table_data != null)
            {
                spt_face.spriteName = table_data.spriteName;
                spt_face.gameObject.SetActive(true);
            }
            else
            {
                spt_face.gameObject.SetActive(false);
            }
        }
    }
    #endregion 파티 줄별 정보 갱신코드
}
