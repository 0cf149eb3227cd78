/*
 * Shows a panel with a world-map raid dungeon's details before entry and sends the entry request.
 * DungeonDialog resolves a portal index through the portal, scene and raid tables. A normal raid
 * fills the board at once through InitData_SignBoard; an event raid only stores the dungeon and
 * asks the server for raid info, and SetData_SignBoard fills the board for a party member waiting
 * on someone else's request. SetUIData copies table rows into the labels, sprites and reward slots
 * that InitObjectLink finds once by hierarchy path. The shared flags IsOpen, isFirst, isWaitng and
 * isDecide decide whether Accept sends the party move request itself or answers the party answer
 * box, and which buttons stay enabled. An event-raid countdown runs as a repeating Invoke of
 * UpdateLimitTime until the deadline passes or the board closes.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;
using System;
using UnityEngine.SceneManagement;

//--------------------------------------------------------
//  월드맵에서 던젼 입장 전 정보를 보여주는 UI.
//--------------------------------------------------------
public class UI_DungeonSignBoard : MonoBehaviour
{
    #region Property

    /// <summary>
    /// Portal the board was opened for. ReSendRaidInfo sends it as the packet argument, and
    /// ResetBoard sets it back to 0.
    /// </summary>
    public int      portal_index    { set; get; }
    /// <summary>
    /// Raid table key currently shown. It is -1 after Awake and 0 after ResetBoard.
    /// InitData_SignBoard and SetData_SignBoard show the board only when it is above 0, and
    /// SelectDifficultyBtn replaces it with the chosen difficulty's key.
    /// </summary>
    public int      dungeonID       { set; get; }
    /// <summary>
    /// Set once Accept or Refuse has been answered. InitData_SignBoard and SetData_SignBoard enable
    /// the answer buttons only while it is false.
    /// </summary>
    public bool     isDecide        { set; get; }
    /// <summary>
    /// True when this client opened the board from a normal raid portal through DungeonDialog.
    /// Accept then checks the entry material and sends the party move request itself instead of
    /// answering the answer box.
    /// </summary>
    public bool     isFirst         { set; get; }
    /// <summary>
    /// Set by SetData_SignBoard and SetAccept, cleared by ResetBoard and ResetAccept. While it is
    /// set, DungeonDialog does not refill a normal raid board, and Refuse sends a cancel answer
    /// rather than closing.
    /// </summary>
    public bool     isWaitng        { set; get; }   // 파티요청자한테만 요청 날아가고 나머지 파티원들한테는 안날아가서 임시방편으로 처리

    /// <summary>
    /// Open state of the difficulty list popup. The toggle button flips it, and every
    /// InitData_SignBoard call forces it to false.
    /// </summary>
    public bool isOpenSelectGroup   { get; set; }
    #endregion

    #region ObjectVar

    /// <summary>
    /// Root of the visible panel. Toggling it hides the board, but this component's own GameObject
    /// stays alive.
    /// </summary>
    GameObject                      obj_board       = null;
    GameObject                      obj_limittime   = null;

    UILabel                         lbl_limittime   = null;
    UILabel                         lbl_title       = null;
    UILabel                         lb_dungeon_story= null;
    UILabel                         lb_dungeon_hidden = null;    
    UILabel                         lb_boss_name    = null;
    GameObject                      obj_timeDesc    = null;
    UILabel                         lb_battle_power_value = null;
    UILabel                         lb_species_value = null;
    UILabel                         lb_attribute_value = null;

    /// <summary>
    /// Difficulty list container. InitSelectBtnGroup resizes its UISprite height to fit the number
    /// of difficulties.
    /// </summary>
    GameObject                      popup_select_difficulty = null;

    UILabel                         lb_select_difficulty_text = null;

    /// <summary>
    /// Optional tweens replayed from the start each time the difficulty popup opens. Each is
    /// skipped while it is unassigned.
    /// </summary>
    TweenAlpha                      tween_alpha_popup_select = null;
    TweenPosition                   tween_pos_popup_select = null;

    /// <summary>
    /// Anchor whose world position GetTran_AnaswerBox returns.
    /// </summary>
    Transform                       Tran_AnswerBox  = null;

    /// <summary>
    /// Whole difficulty selection group. It is shown only for event raids whose table row has
    /// rank_btn_use above 0.
    /// </summary>
    GameObject                      obj_group_select = null;

    UIButton                        btn_accept = null;
    UIButton                        btn_refuse = null;

    UISprite                        img_boss_img    = null;
    UISprite                        bg_boss_img     = null;

    UILabel                         lb_warning      = null;

    private List<UI_Dungeon_ViewItemSlot>       listReward_ItemSlot = new List<UI_Dungeon_ViewItemSlot>();              // 보상 정보 슬롯.
    private List<GameObject>                    listDifficultyBtnObject = new List<GameObject>();                       // 난이도 변경 버튼
    private List<DungeonSelectBtnInfo>          listDifficultyBtnInfo = new List<DungeonSelectBtnInfo>();               // 난이도 버튼 하나의 정보

    private List<GameObject>                    listBtnLineBorderObject = new List<GameObject>();                       // 버튼 라인 오브젝트 리스트(라운드 처리 때문에 총 개수보다 하나 많은 개수로 잡아야함.)

    /// <summary>
    /// Guards InitObjectLink so the path lookups run once, whether Awake or an Init/Set call comes
    /// first.
    /// </summary>
    bool                            isInit = false;

    /// <summary>
    /// Absolute deadline on the local clock, set by StartTime. UpdateLimitTime counts down to it.
    /// </summary>
    System.DateTime                 LimitTime_Day;
    /// <summary>
    /// Raid type copied from the table row in InitData_SignBoard or SetData_SignBoard.
    /// Send_PartyMove uses it to choose between a portal reference id and 0 as the room id.
    /// </summary>
    int                             dungeon_type;

    /// <summary>
    /// Dungeon keys of the difficulties in the current dungeon group. Position i matches difficulty
    /// button i and OnClick_Select_i. It is null until InitSelectBtnGroup runs, and again after
    /// ResetBoard.
    /// </summary>
    List<int>                       listDiff;

    /// <summary>
    /// When true, an expired countdown resets and hides the board. When false, it shows an ended
    /// message and disables the answer buttons.
    /// </summary>
    bool                            auto_release;

    /// <summary>
    /// True while the board is registered with SupportManager as the raid popup. It stops
    /// OpenUIPopup from being called twice, and ShowBoard(false) and OnClicked_Close only close the
    /// popup while it is set.
    /// </summary>
    bool                            IsOpen;
    #endregion

    #region NormalFunction

    void Awake()
    {
        // Starts below 0 so that no dungeon counts as selected before data arrives.
        dungeonID = -1;             // 임시방편

        if (!isInit)
        {
            // Links the child objects before ShowBoard(false) touches obj_board.
            InitObjectLink();
        }

        // The board starts hidden. IsOpen is still false here, so no popup close is sent, but the
        // chat UI is restarted.
        ShowBoard(false);
    }

    /// <summary>
    /// Drops references and empties the lists when the component is destroyed. listDiff is
    /// null-checked because it may never have been built.
    /// </summary>
    public void OnDestroy()
    {
        lbl_title = null;
        lb_dungeon_story = null;
        lb_dungeon_hidden = null;
        lb_boss_name = null;
        lb_battle_power_value = null;
        lb_species_value = null;
        lb_attribute_value = null;

        popup_select_difficulty = null;

        lb_select_difficulty_text = null;

        listReward_ItemSlot.Clear();
        listReward_ItemSlot = null;

        listDifficultyBtnObject.Clear();
        listDifficultyBtnObject = null;
        
        listBtnLineBorderObject.Clear();
        listBtnLineBorderObject = null;

        listDifficultyBtnInfo.Clear();
        listDifficultyBtnInfo = null;

        tween_alpha_popup_select = null;
        tween_pos_popup_select = null;

        if (listDiff != null) listDiff.Clear();
        listDiff = null;
    }

    #endregion
    #region ClickEvent

    /// <summary>
    /// Closes through SupportManager only while the board is registered as open, so a click after
    /// the close does nothing.
    /// </summary>
    public void OnClicked_Close()
    {        
        if(IsOpen)
        SupportManager.instance.CloseUI(0);
    }


    /// <summary>
    /// Opens the help page that matches the raid type of the current dungeonID. Nothing happens
    /// when the row is missing, for example while dungeonID is still -1.
    /// </summary>
    public void OnClicked_Helper()
    {
        TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(this.dungeonID);
        if (RaidBossData == null)
        {
            return;
        }

        if(RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.RAID_BOSS)
        { 
            CommonMethod.CallHelper(HelperType.RAID_RAEDY);
        }
        else
        {
            CommonMethod.CallHelper(HelperType.EVENT_RAID_RAEDY);
        }
    }
    

    /// <summary>
    /// Close callback handed to SupportManager in ShowBoard. It clears IsOpen first, hides the
    /// party answer box, restarts chat and hides the panel, then destroys this whole GameObject.
    /// The board must therefore be created again before its next use.
    /// </summary>
    public void CloseEvent()
    {
        IsOpen = false;

        if(UI_PartyMove_AnswerBox.instance != null)
        {
            UI_PartyMove_AnswerBox.instance.Visible(false);
        }

        //채팅 UI 다시 노출
        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
        }
        if (obj_board != null)
            obj_board.SetActive(false);

        Destroy(gameObject);
    }

    /// <summary>
    /// Accept handler with two paths, chosen by isFirst.
    /// </summary>
    public void OnClicked_Accept()
    {
        LogMgr.LogWarning(LogEnum.Default, "[Send_DungeonGo] .....");


        // 보유갯수 확인후 재료아이템으로 레이드 입장 불가일시 팝업창으로 알림.
        if (isFirst)
        {
            // 0 means no entry material is required, which is also the result when the raid row is
            // missing.
            int material_item_id = 0;
            TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(this.dungeonID);
            if (RaidBossData != null)
            {
                material_item_id = RaidBossData.need_item_id;
            }

            if (material_item_id != 0)
            {
                int item_amount = GameItem.instance.GetItemAmount_UniqueID(material_item_id);
                // With none of the material in the inventory, a popup names the item, using a
                // separate text key for event raids. The method then returns before SetAccept, so
                // the buttons stay enabled.
                if (item_amount <= 0)
                {
                    string notice_str = CommonMethod.GetLocalText("IDS_Raid_NotBattleDesc", GameItem.instance.GetItemName(ProductType.MaterialItem, material_item_id));
                    if (RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.EVENT_RAID_BOSS)
                    {
                        notice_str = CommonMethod.GetLocalText("IDS_EventRaid_NotBattleDesc", GameItem.instance.GetItemName(ProductType.MaterialItem, material_item_id));
                    }

                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(
                        notice_str,
                        CommonMethod.GetLocalText("IDS_Raid_NotBattleTitle")
                        , null, null);

                    return;
                }
            }

            // Requester path: ask the server to move the party into the dungeon.
            Send_PartyMove();
        }
        else
        {
            // Member path: forward the acceptance to the party answer box, if one exists.
            if (null != UI_PartyMove_AnswerBox.instance)
            {
                UI_PartyMove_AnswerBox.instance.OnClicked_Accept();
            }
        }

        // Disables both answer buttons and marks the board as decided and waiting.
        SetAccept(true);
    }

    /// <summary>
    /// Refuse either answers a pending request or just closes the board.
    /// </summary>
    public void OnClicked_Refuse()
    {
        if (isWaitng)       // 대기중일땐 내 대답을 보내줌.
        {
            LogMgr.LogWarning(LogEnum.Default, "[Send_Refuse] .....");

            if (null != UI_PartyMove_AnswerBox.instance)
            {
                UI_PartyMove_AnswerBox.instance.OnClicked_Cancel();
            }
            // SetAccept(false) still marks the board as decided and waiting, but leaves both
            // buttons enabled.
            SetAccept(false);
        }
        else
        {
            // When nothing is pending, refusing is a plain close.
            OnClicked_Close();
        }
    }

    /// <summary>
    /// Toggles the difficulty popup. The flag flips first, so after the call it always matches the
    /// popup state.
    /// </summary>
    public void OnClick_OpenPopupSelectDiffieculty()
    {
        isOpenSelectGroup = !isOpenSelectGroup;
        if (isOpenSelectGroup) OpenPopupSelectDiffieculty();
        else ClosePopupSelectDiffieculty();
    }


    /// <summary>
    /// Each OnClick_Select_n picks difficulty n. SelectDifficultyBtn ignores a button index beyond
    /// the end of listDiff.
    /// </summary>
    public void OnClick_Select_0()
    {
        SelectDifficultyBtn(0);
    }

    public void OnClick_Select_1()
    {
        SelectDifficultyBtn(1);
    }


    public void OnClick_Select_2()
    {
        SelectDifficultyBtn(2);
    }


    public void OnClick_Select_3()
    {
        SelectDifficultyBtn(3);
    }

    public void OnClick_Select_4()
    {
        SelectDifficultyBtn(4);
    }
    #endregion
    #region SubFunction

    /// <summary>
    /// Entry point from a world-map portal. The lookup runs from portal to arrival portal row, then
    /// scene row, dungeon key and raid row, and returns silently at the first missing link or
    /// negative index.
    /// </summary>
    public void DungeonDialog(int _portal_index)
    {
        if(_portal_index < 0)
        {
            return;
        }

        //포탈 정보.
        portal_index = _portal_index;

        TableDataPortal TableData_Portel = WorldMap_PortalManager.GetArrivalPortalData(_portal_index);
        if (TableData_Portel == null)
        {
            return;
        }

        //레이드 던전 정보.
        TableDataSceneInfo TableData_Scene = TableManager.instance.tableDataSceneInfo.GetData(TableData_Portel.sceneNum);
        if(TableData_Scene == null)
        {
            return;
        }

        int dungeonKey = WorldMap_PortalManager.instance.GetDungeonID(TableData_Scene.reference_id);
        if (dungeonKey < 0)
        {
            return;
        }

        //레이드 던전 정보.
        TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(dungeonKey);
        if (RaidBossData == null)
        {
            return;
        }

        // Normal raid: the board is filled locally with no countdown, and this client becomes the
        // requester. This is skipped while a party request is pending, so the waiting board is not
        // replaced.
        if (RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.RAID_BOSS)
        {
            if (!isWaitng)
            {
                float timeSec = 0f;

                InitData_SignBoard(dungeonKey, timeSec, false);

                isFirst = true;
            }
        }
        else if (RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.EVENT_RAID_BOSS)
        {
            // Event raid: only the key is stored, and raid info is requested from the server; the
            // board is not filled here. Field scenes use the field packet, base and lobby scenes
            // use the map packet, and any other scene sends nothing.
            dungeonID = dungeonKey;

            switch(GlobalUtil.GetApplicationLoaded_SceneType())
            {
            case E_SceneType.FIELD:
                // _portal_index was checked to be non-negative above, so the uint cast keeps its
                // value.
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_PortalWarp(WorldMap_CM_Protocol.CM_PORTAL_RAID_INFO, (uint)_portal_index));
                break;
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_MapPortalWarp(WorldMap_CM_Protocol.CM_PORTAL_RAID_INFO, (uint)_portal_index));
                break;
            }
            
        }
    }

    /// <summary>
    /// 기존 UI가 떠있는 상태에서 다시 정보를 받아와야 할 경우.
    /// </summary>
    public void ReSendRaidInfo()
    {
        // Sends only while the board is open. Unlike DungeonDialog, every scene other than base or
        // lobby gets the field packet here.
        if (IsOpen)
        {

            // Base and lobby scenes use the map packet type; other scenes use the field packet type.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_MapPortalWarp(WorldMap_CM_Protocol.CM_PORTAL_RAID_INFO, (uint)portal_index));
                break;
            default:
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_PortalWarp(WorldMap_CM_Protocol.CM_PORTAL_RAID_INFO, (uint)portal_index));
                break;
            }
        }

    }
    /// <summary>
    /// Shows or hides the panel, and keeps the SupportManager registration and the chat and quest
    /// UI in step with it.
    /// </summary>
    public void ShowBoard(bool _isShow)
    {
        if(_isShow)
        {
            //퀘스트 UI 노출되어 있으면 끄기.
            if (UI_WorldQuest_Info.instance.gameObject.activeSelf)
            {
                UI_WorldQuest_Info.instance.OnClickedClose();
            }

            //채팅 UI 끄기.
            if(UI_Chatting.instance != null)
            {
                UI_Chatting.instance.StopChat_UI();
            }
        }
        else
        {
            //채팅 UI 다시 노출
            if (UI_Chatting.instance != null)
            {
                UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
            }
            // 던젼 사인보드가 닫혔을 경우 던젼 사인보드 상단의 DLG 라인을 닫아야하는 처리를 수행
            if (IsOpen)
            {
                // Unregisters the raid popup and clears IsOpen, so the next show registers it
                // again.
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.RAID_POPUP);
                IsOpen = false;
            }
            
        }

        if (obj_board != null)
            obj_board.SetActive( _isShow);

        // Registers only on the first show, so repeated ShowBoard(true) calls while open do not
        // add another popup entry. CloseEvent is the delegate handed over for the close.
        if (_isShow && IsOpen == false)
        {
            IsOpen = true;
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.RAID_POPUP, new EventDelegate(CloseEvent));

        }
    }

    /// <summary>
    /// World position of the answer box anchor, or Vector3.zero before InitObjectLink has linked
    /// it.
    /// </summary>
    public Vector3 GetTran_AnaswerBox()
    {
        return Tran_AnswerBox == null ? Vector3.zero : Tran_AnswerBox.position;
    }

    /// <summary>
    /// 던젼 정보창 초기 설정.
    /// isDecide 확인후 SetActiveDecideBtns(!isDecide) 결과에 따른 수락 or 거절 버튼 활성화.
    /// </summary>
    public void InitData_SignBoard(int _dungeonID, float _limitSec, bool _isAutoRelease)
    {
        if (!isInit)
        {
            InitObjectLink();
        }

        // Stored before the show check, so dungeonID reflects the request even when a key of 0 or
        // less hides the board.
        dungeonID = _dungeonID;
        auto_release = _isAutoRelease;

        // 선택된 던젼ID 가 존재할 경우 board 를 표시.
        if (dungeonID > 0)
        {
            ShowBoard(true);
        }
        else
        {
            ShowBoard(false);
            return;
        }

        TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeonID);
        if (RaidBossData != null)
        {
            dungeon_type = RaidBossData.dungeon_type;
        }

        //이벤트 레이드 던전일 경우에만 활성화
        if (RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.EVENT_RAID_BOSS)
        {
            // rank_btn_use above 0 turns on the difficulty group and builds its buttons from the
            // dungeon group.
            bool isShowRankGroup = RaidBossData.rank_btn_use > 0 ? true : false;
            if (isShowRankGroup)        // 하위난이도 버튼 서브로 보여줄 지 여부.
            {
                if (obj_group_select != null) obj_group_select.SetActive(true);

                InitSelectBtnGroup(_dungeonID);
            }
            else
            {
                if (obj_group_select != null) obj_group_select.SetActive(false);
            }
        }
        else
        {
            if (obj_group_select != null) obj_group_select.SetActive(false);
        }
                
        // Fills all panel texts, images and reward slots from the tables for the key that was
        // passed in.
        SetUIData(_dungeonID);


        // The difficulty popup always starts closed on a fresh setup: with the flag forced to
        // false, the else branch runs.
        isOpenSelectGroup = false;
        if (isOpenSelectGroup) OpenPopupSelectDiffieculty();
        else ClosePopupSelectDiffieculty();

        // Answer buttons are enabled only if no answer has been given yet.
        SetActiveDecideBtns(!isDecide);

        //이벤트 레이드 던전이면서 limit 타임이 들어오면 시간 갱신.
        if (RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.EVENT_RAID_BOSS)
        {
            // For event raids, the countdown row is shown only when the localize row's
            // time_ui_check is set. The countdown then starts from _limitSec.
            if (obj_limittime != null)
            {
                TableDataWorld_BossRaidLocalize RaidBossLozalizeData = TableManager.instance.tableDataWorldRaidLocal.GetData(_dungeonID);
                if (RaidBossLozalizeData != null)
                {
                    obj_limittime.SetActive(RaidBossLozalizeData.time_ui_check);
                    if (RaidBossLozalizeData.time_ui_check)
                    {
                        StartTime(_limitSec);
                    }
                }
                else
                {
                    obj_limittime.SetActive(false);
                }
            }  
        }
        else
        {
            if (obj_limittime != null)
            {
                obj_limittime.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 던젼 정보창 최초 설정 (진입/안함 버튼이 필요 없는 멀티시)
    /// </summary>
    public void SetData_SignBoard(int _portal_index, int _dungeonID, float _limitSec, bool _isAutoRelease)
    {
        if (!isInit)
        {
            InitObjectLink();
        }

        // Marks the board as waiting on a party request before anything else. DungeonDialog then
        // will not refill a normal raid board, and Refuse sends a cancel answer.
        isWaitng = true;
        portal_index = _portal_index;
        dungeonID = _dungeonID;
        auto_release = _isAutoRelease;

        // 선택된 던젼ID 가 존재할 경우 board 를 표시.
        if (dungeonID > 0)
        {
            ShowBoard(true);
        }
        else
        {
            ShowBoard(false);
            return;
        }

        TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeonID);
        if (RaidBossData != null)
        {
            dungeon_type = RaidBossData.dungeon_type;
        }


        // Difficulty selection is hidden on this path, because the caller fixes which dungeon is
        // shown.
        if (obj_group_select != null) obj_group_select.SetActive(false);

        SetActiveDecideBtns(!isDecide);        
        SetUIData(_dungeonID);

        //이벤트 레이드 던전이면서 limit 타임이 들어오면 시간 갱신.
        if (RaidBossData.dungeon_type == (int)RAID_BOSS_TYPE.EVENT_RAID_BOSS)
        {
            TableDataWorld_BossRaidLocalize RaidBossLozalizeData = TableManager.instance.tableDataWorldRaidLocal.GetData(_dungeonID);
            if (RaidBossLozalizeData != null)
            {
                obj_limittime.SetActive(RaidBossLozalizeData.time_ui_check);
                if (RaidBossLozalizeData.time_ui_check)
                {
                    // Cancels any running countdown before starting the new one, so only one
                    // repeating UpdateLimitTime call is active.
                    StopTime();
                    StartTime(_limitSec);
                }
            }
            else
            {
                obj_limittime.SetActive(false);
            }
        }
        else
        {
            if (obj_limittime != null)
            {
                obj_limittime.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Closes only when the id matches the shown dungeon, so a close meant for another dungeon
    /// leaves this board alone.
    /// </summary>
    public void CloseBoard(int _dungeonId)
    {
        if (dungeonID != _dungeonId)
        {
            return;
        }
        // ResetBoard runs before ShowBoard(false). The countdown is cancelled by its method name
        // string, which must match UpdateLimitTime exactly.
        ResetBoard();
        ShowBoard(false);
        this.CancelInvoke("UpdateLimitTime");
    }
    public void CloseBoard()
    {
        ResetBoard();
        ShowBoard(false);
        this.CancelInvoke("UpdateLimitTime");
    }
    /// <summary>
    /// Returns the board to its empty state: keys go to 0, answer flags are cleared, the difficulty
    /// list is dropped and both answer buttons are enabled. It does not hide the panel.
    /// </summary>
    public void ResetBoard()
    {
        portal_index = 0;
        dungeonID = 0;
        isDecide = false;
        isFirst = false;
        isWaitng = false;

        if (listDiff != null) listDiff.Clear();
        listDiff = null;

        SetActiveDecideBtns(true);
    }

    ///<summary>
    /// slotIndex 에 해당하는 툴팁만 활성화 하고 나머지 툴팁은 모두 비활성.
    ///</summary>
    public void CloseTouchInfo(int _slotIndex)
    {
        // The matching slot is skipped, not enabled, so its own tooltip state is left as it is.
        for (int i = 0; i < listReward_ItemSlot.Count; i++)
        {
            if (listReward_ItemSlot[i] == null)
            {
                continue;
            }

            if (listReward_ItemSlot[i].slot_index == _slotIndex)
            {
                continue;
            }

            listReward_ItemSlot[i].EnableTouchInfo(false);
        }
    }
    #endregion
    #region SetViewInfo & Cal
    /// <summary>
    /// Reads the raid row and its localize row for the key and writes every display field. If
    /// either row is missing, nothing changes and the earlier values stay on screen.
    /// </summary>
    private void SetUIData(int _dungeonID)
    {

        TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeonID);
        if(RaidBossData == null)
        {
            return;
        }
        TableDataWorld_BossRaidLocalize RaidBossLozalizeData = TableManager.instance.tableDataWorldRaidLocal.GetData(_dungeonID);
        if (RaidBossLozalizeData == null)
        {
            return;
        }

        //던젼 이름 설정.
        string dungeon_name = CommonMethod.GetLocalText(RaidBossLozalizeData.dungeon_name);
        SetDungeonName(dungeon_name);

        //보스 이름 설정.

        TableDataWorldMapRP RaidBossMonsterData = TableManager.instance.tableDataWorldMapRP.GetData(RaidBossData.bossID);
        if (RaidBossMonsterData != null)
        {
            // @ 원래 몬스터 검색시 삭제된 몬스터도 찾아지는 형식으로 되어있음. 고치려면 여기 부분 수정 필요함.
            TableDataWorldMonster RaidMonsterData = TableManager.instance.tableDataWorldMonster.GetData(RaidBossMonsterData.monsterID);
            if (RaidMonsterData != null)
            {
                string boss_name = CommonMethod.GetLocalText(RaidMonsterData.localizeName);
                SetBossName(boss_name);
            }
        }
        //보스 이미지 설정
        SetBossImage(RaidBossLozalizeData.dungeon_boss_sprite_path);

        SetBossDifficultyBG(RaidBossLozalizeData.dungeon_difficulty_path);

        //전투력.
        int my_power = (int)(NetworkData.UserInfo.instance.GetTotalPower(true)); ;     // 내 전투력.
        SetBattlePower(my_power, RaidBossLozalizeData.dungeon_fnt);

        // 종족.
        string species = CommonMethod.GetLocalText(RaidBossLozalizeData.dunegeon_species);
        SetSpeciesType(species);

        //속성.(샤바샤)
        string attribute = CommonMethod.GetLocalText(RaidBossLozalizeData.dunegeon_weekpoint);
        SetAttributeType(attribute);

        //설명.
        string dunegeon_story = CommonMethod.GetLocalText(RaidBossLozalizeData.dunegeon_story);
        string dunegeon_hidden = CommonMethod.GetLocalText(RaidBossLozalizeData.dunegeon_hidden);
        SetDesc(dunegeon_story, dunegeon_hidden);

        //보상 아이템 설정.
        SetRewardItem(_dungeonID);

        // The warning text uses the same localized key for every dungeon.
        SetWarningMessage(CommonMethod.GetLocalText("IDS_RaidDungeon_Warnning"));
    }

    /// <summary>
    /// Finds every child by a fixed hierarchy path under this transform, so renaming or moving a
    /// child in the prefab breaks the lookup. isInit is set at the end.
    /// </summary>
    private void InitObjectLink()
    {
        obj_board = transform.Find("Obj_Board").gameObject;

        //진입/거부 박스 위치 설정.
        Tran_AnswerBox = transform.Find("Obj_Board/AnswerBox_Tran").GetComponent<Transform>();

        //던젼 이름.
        lbl_title = transform.Find("Obj_Board/Group_DungeonInfo/lb_dungeonTitle").GetComponent<UILabel>();

        //던젼 보스몬스터 이름.
        lb_dungeon_story = transform.Find("Obj_Board/Group_Desc/lb_desc_story").GetComponent<UILabel>();
        lb_dungeon_hidden = transform.Find("Obj_Board/Group_Desc/lb_desc_hidden").GetComponent<UILabel>();
        lb_boss_name = transform.Find("Obj_Board/Group_DungeonInfo/lb_dungeonName").GetComponent<UILabel>();

        //시간제한 설명 텍스트.
        obj_timeDesc = transform.Find("Obj_Board/Group_DungeonInfo/Group_RaidTimeDesc").gameObject;
        // The time description group is hidden once here and is not turned on anywhere else in
        // this class.
        if (obj_timeDesc != null) obj_timeDesc.SetActive(false);

        //전투력.
        lb_battle_power_value = transform.Find("Obj_Board/Group_DungeonInfo/Group_BattlePower/lb_battlePower_value").GetComponent<UILabel>();

        //종족.
        lb_species_value = transform.Find("Obj_Board/Group_DungeonInfo/Group_Species/lb_species_value").GetComponent<UILabel>();


        //속성.
        lb_attribute_value = transform.Find("Obj_Board/Group_DungeonInfo/Group_Attribute/lb_attribute_value").GetComponent<UILabel>();
        
        //남은 입장 시간.
        obj_limittime = transform.Find("Obj_Board/Group_DungeonInfo/Group_LimitTime").gameObject;
        lbl_limittime = transform.Find("Obj_Board/Group_DungeonInfo/Group_LimitTime/lb_limit_time_value").GetComponent<UILabel>();

        // 보스 이미지
        img_boss_img = transform.Find("Obj_Board/Group_DungeonInfo/img_boss").GetComponent<UISprite>();

        bg_boss_img = transform.Find("Obj_Board/Group_DungeonInfo/bg_difficulty_frame").GetComponent<UISprite>();

        //보유템 리스트 
        if (listReward_ItemSlot != null)
        {
            listReward_ItemSlot = new List<UI_Dungeon_ViewItemSlot>();
        }

        // Slots are named dungeon_rewrard_slot_0 to _9. A slot without a UI_Dungeon_ViewItemSlot
        // component is left out, so a list position can differ from the index in the name.
        for (int i = 0; i < 10; i++)     // 10개의 슬롯
        {
            GameObject obj_tempitem_slot = transform.Find("Obj_Board/Group_Reward/list_reward_slot/dungeon_rewrard_slot_" + i).gameObject;

            if (obj_tempitem_slot == null)
            {
                continue;
            }

            UI_Dungeon_ViewItemSlot temp_item_slot = obj_tempitem_slot.GetComponent<UI_Dungeon_ViewItemSlot>();
            if (temp_item_slot == null)
            {
                continue;
            }
            listReward_ItemSlot.Add(temp_item_slot);
        }

        // [ S ]
        // 하위 던젼 선택 그룹

        obj_group_select = transform.Find("Obj_Board/Group_Difficulty_Select").gameObject;

        lb_select_difficulty_text = transform.Find("Obj_Board/Group_Difficulty_Select/btn_select_open/lb_text").GetComponent<UILabel>();

        if (listDifficultyBtnObject != null)
        {
            listDifficultyBtnObject = new List<GameObject>();
        }

        if (listDifficultyBtnInfo != null)
        {
            listDifficultyBtnInfo = new List<DungeonSelectBtnInfo>();
        }

        // There are five buttons, btn_select_0 to 4, matching OnClick_Select_0 to 4. Each gets a
        // DungeonSelectBtnInfo holding its label and its highlight sprite, which starts hidden.
        for (int i = 0; i < 5; i++)     // 5개의 슬롯
        {
            // 버튼
            GameObject obj = transform.Find("Obj_Board/Group_Difficulty_Select/Group_List_Difficulty_Select/btn_select_" + i).gameObject;

            if (obj == null)
            {
                continue;
            }

            listDifficultyBtnObject.Add(obj);

            DungeonSelectBtnInfo info = new DungeonSelectBtnInfo();

            // 선택되었을 때 표시되는 이미지
            info.select = transform.Find("Obj_Board/Group_Difficulty_Select/Group_List_Difficulty_Select/btn_select_" + i + "/spt_select").GetComponent<UISprite>();
            if (info.select != null)
            {
                info.select.gameObject.SetActive(false);
            }

            // 난이도 텍스트
            info.difficulty_text = transform.Find("Obj_Board/Group_Difficulty_Select/Group_List_Difficulty_Select/btn_select_" + i + "/lb_text").GetComponent<UILabel>();

            listDifficultyBtnInfo.Add(info);
        }


        if (listBtnLineBorderObject != null)
        {
            listBtnLineBorderObject = new List<GameObject>();
        }

        // Four border lines, bg_select_border_0 to 3, are drawn between the buttons.
        // InitSelectBtnGroup shows one fewer line than the number of difficulties.
        for (int i = 0; i < 4; i++)     // 4개의 슬롯 + 둥근 처리 때문에 하나 여유있게 잡자.
        {
            GameObject obj_temp_border = transform.Find("Obj_Board/Group_Difficulty_Select/Group_List_Difficulty_Select/bg_select_border_" + i).gameObject;

            if (obj_temp_border == null)
            {
                continue;
            }

            listBtnLineBorderObject.Add(obj_temp_border);
        }



        // The difficulty popup starts hidden.
        popup_select_difficulty = transform.Find("Obj_Board/Group_Difficulty_Select/Group_List_Difficulty_Select").gameObject;
        if (popup_select_difficulty != null) popup_select_difficulty.SetActive(false);

        // [ E ] 하위 던젼 선택 그룹



        btn_accept = transform.Find("Obj_Board/Button/btn_open").GetComponent<UIButton>();
        btn_refuse = transform.Find("Obj_Board/Button/btn_cancel").GetComponent<UIButton>();

        lb_warning = transform.Find("Obj_Board/Group_DungeonInfo/lb_warning").GetComponent<UILabel>();
        isInit = true;
    }

    /// <summary>
    /// Builds the difficulty buttons for the dungeon group of _dungeonID and highlights the entry
    /// for that dungeon.
    /// </summary>
    private void InitSelectBtnGroup(int _dungeonID)
    {
        TableDataWorld_BossRaid RaidBossData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeonID);
        if (RaidBossData == null)
        {
            return;
        }

        // Wrapped in a new list, so clearing it in ResetBoard or OnDestroy does not empty the list
        // the table manager returned.
        listDiff = new List<int>(TableManager.instance.GetRaidDiffiecultyList(RaidBossData.dungeon_group));

        int dungeon_num = listDiff.Count; 

        for(int i = 0; i < listDifficultyBtnObject.Count; i++)
        {
            if (listDifficultyBtnObject[i] == null)
            {
                continue;
            }
            
            // Buttons at positions below the count are shown. For example, 3 difficulties show
            // buttons 0 to 2 and hide 3 and 4.
            if(i < dungeon_num)
            {
                listDifficultyBtnObject[i].SetActive(true);
            }      
            else
            {
                listDifficultyBtnObject[i].SetActive(false);
            }
        }

        for (int i = 0; i < listBtnLineBorderObject.Count; i++)
        {
            if (listBtnLineBorderObject[i] == null)
            {
                continue;
            }

            if (i < (dungeon_num - 1))
            {
                listBtnLineBorderObject[i].SetActive(true);
            }
            else
            {
                listBtnLineBorderObject[i].SetActive(false);                
            }
        }

        for (int i = 0; i < listDifficultyBtnInfo.Count; i++)
        {
            if (i >= dungeon_num)
            {
                continue;
            }

            if (listDifficultyBtnInfo[i].difficulty_text == null)
            {
                continue;
            }

            TableDataWorld_BossRaid RaidBossData_Btn = TableManager.instance.tableDataWorldRaidDungeon.GetData(listDiff[i]);
            if (RaidBossData_Btn == null)
            {
                continue;
            }

            // Label text is the localized key IDS_Indun_Event_Rank_ followed by the row's
            // dungeon_rank.
            listDifficultyBtnInfo[i].difficulty_text.text = CommonMethod.GetLocalText("IDS_Indun_Event_Rank_" + RaidBossData_Btn.dungeon_rank);
        }


        if (dungeon_num > 0)
        {            
            if(popup_select_difficulty != null)
            {
                UISprite border = popup_select_difficulty.GetComponent<UISprite>();
                if(border != null)
                {
                    // Popup height starts at 59 and grows by 44 for each extra entry: 1 entry
                    // gives 59, and 3 entries give 59 + 2 * 44 = 147.
                    border.height = 59 + (dungeon_num - 1) * 44;
                }
            }

            // Finds the position of _dungeonID in listDiff. index is overwritten on each pass, so
            // when the key is absent it ends at the last position. For {101, 102, 103} and key 102
            // it is 1; for key 105 it is 2.
            int index = 0;
            for (int i = 0; i < listDiff.Count; i++)
            {
                index = i;
                if (listDiff[i] == _dungeonID)
                {                    
                    break;
                }               
            }
            SetBtnSelectDifficulty(index);            
        }
    }

    /// <summary>
    /// Switches the board to difficulty _index. The new key becomes dungeonID, so later
    /// Send_PartyMove and help lookups use it, and then the panel data and highlight are refreshed.
    /// A null list or an out-of-range index does nothing.
    /// </summary>
    private void SelectDifficultyBtn(int _index)
    {
        if (listDiff == null)
        {
            return;
        }

        if (listDiff.Count <= _index)
        {
            return;
        }

        dungeonID = listDiff[_index];
        SetUIData(dungeonID);
        SetBtnSelectDifficulty(_index);
    }

    /// <summary>
    /// Called once per second by InvokeRepeating from StartTime. It subtracts the local clock from
    /// LimitTime_Day, then either handles expiry or writes the remaining time.
    /// </summary>
    private void UpdateLimitTime()
    {
        System.DateTime currentTime = System.DateTime.Now;
        System.TimeSpan time = System.TimeSpan.Zero;

        time = LimitTime_Day - currentTime;

        // At or past the deadline, the repeating call is cancelled after handling, so this branch
        // runs only once.
        if (time <= System.TimeSpan.Zero)
        {
            // 던젼 종료시간이 끝나면 표시X
            if (auto_release)
            {
                ResetBoard();
                ShowBoard(false);
            }
            else
            {
                if (lbl_limittime != null)
                {
                    lbl_limittime.text = CommonMethod.GetLocalText("IDS_Indun_OpenTime_End");
                }

                SetActiveDecideBtns(false);
            }

            this.CancelInvoke("UpdateLimitTime");
            return;
        }

        // Each shown part is zero-padded to two digits, and the largest nonzero unit picks the
        // format. 1 h 2 min 5 s shows all three parts, 0 h 2 min 5 s shows minutes and seconds,
        // and 0 h 0 min 5 s shows only seconds.
        int hour = time.Hours;
        int min = time.Minutes;
        int sec = time.Seconds;

        //시간단위.
        if (hour > 0)
        {
            lbl_limittime.text =
                (hour < 10 ? "0" + hour.ToString() : hour.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineHour")
                + " "
                + (min < 10 ? "0" + min.ToString() : min.ToString()) + CommonMethod.GetLocalText("IDS_Status_Min")
                + " "
                + (sec < 10 ? "0" + sec.ToString() : sec.ToString()) + CommonMethod.GetLocalText("IDS_Status_Sec");
        }
        //분단위.
        else if (min > 0)
        {
            lbl_limittime.text =
                (min < 10 ? "0" + min.ToString() : min.ToString()) + CommonMethod.GetLocalText("IDS_Status_Min")
                + " "
                + (sec < 10 ? "0" + sec.ToString() : sec.ToString()) + CommonMethod.GetLocalText("IDS_Status_Sec");
        }
        //초단위.
        else
        {
            lbl_limittime.text =
                (sec < 10 ? "0" + sec.ToString() : sec.ToString()) + CommonMethod.GetLocalText("IDS_Status_Sec");
        }
    }

    /// <summary>
    /// 시간 증가/감소 시작.
    /// </summary>
    private void StartTime(float _limitSec)
    {
        // Splits _limitSec into whole hours, minutes and seconds, dropping fractions: 3725.5 gives
        // 1 h, 2 min and 5 s, so the deadline is now plus 1:02:05. A value of 0 leaves all parts
        // at 0, so the deadline is now and the first tick treats it as expired.
        int hour = 0;
        int min = 0;
        int sec = 0;

        if (_limitSec != 0)
        {
            hour = ((int)_limitSec) / 3600;
            min = ((int)(_limitSec % 3600)) / 60;
            sec = ((int)(_limitSec % 3600) % 60);
        }

        LimitTime_Day = System.DateTime.Now.AddHours((float)hour);                 //지금 부터 +x시간 시간 후 
        LimitTime_Day = LimitTime_Day.AddMinutes((float)min);
        LimitTime_Day = LimitTime_Day.AddSeconds((float)sec);

        // Activates this GameObject. The first UpdateLimitTime then runs at once, with a delay of
        // 0, and repeats every second.
        this.gameObject.SetActive(true);
        InvokeRepeating("UpdateLimitTime", 0, 1);        //0초에 1 초마다 콜..
    }

    /// <summary>
    /// 시간 증가/감소를 멈춤
    /// </summary>
    private void StopTime()
    {
        // Resets the deadline to now and cancels the repeating tick by its method name.
        LimitTime_Day = System.DateTime.Now;
        this.CancelInvoke("UpdateLimitTime");
    }


    // 던젼 이름
    private void SetDungeonName(string _name)
    {
        if (lbl_title != null)
        {
            lbl_title.text = _name;
        }
    }


    // 보스 몬스터 이름
    private void SetBossName(string _name)
    {
        if (lb_boss_name != null)
        {
            lb_boss_name.text = _name;
        }
    }

    // 경고창.
    private void SetWarningMessage(string text)
    {
        if (lb_warning != null)
        {
            lb_warning.text = text;
        }
    }

    // 보스 몬스터 이미지
    private void SetBossImage(string _path)
    {
        if (img_boss_img != null)
        {
            CommonMethod.SetSprite(img_boss_img, _path);
        }
    }

    private void SetBossDifficultyBG(string _path)
    {
        if(bg_boss_img != null)
        {
            CommonMethod.SetSprite(bg_boss_img, _path);
        }
    }

    //전투력.
    private void SetBattlePower(int _curPower, int _needPower)
    {
        // 요구 전투력이 내 전투력 보다 높은 경우, 텍스트 색상 변경.
        if (_needPower > _curPower)
        {
            // Uses the RGB tint 223, 71, 42 when the requirement exceeds the player's power, and
            // white otherwise. Equal values count as enough.
            lb_battle_power_value.color = new Color((223.0f / 255.0f), (71.0f / 255.0f), (42.0f / 255.0f));
        }
        else
        {
            lb_battle_power_value.color = Color.white;
        }

        if (lb_battle_power_value != null)
        {
            lb_battle_power_value.text = _needPower.ToString();
        }
    }

    //던젼 종족.
    private void SetSpeciesType(string _name)
    {
        if (lb_species_value != null)
        {
            lb_species_value.text = _name;
        }
    }

    //던젼 속성.
    private void SetAttributeType(string _name)
    {
        if (lb_attribute_value != null)
        {
            lb_attribute_value.text = _name;
        }
    }


    //보상 아이템.
    private void SetRewardItem(int _dungeonID)
    {
        if (listReward_ItemSlot == null)
        {
            return;
        }

        // Turns on every linked slot and passes it the dungeon key and its list position. What a
        // slot shows for that pair is decided by the slot.
        for (int i = 0; i < listReward_ItemSlot.Count; i++)
        {
            if (listReward_ItemSlot[i] == null)
            {
                continue;
            }

            listReward_ItemSlot[i].gameObject.SetActive(true);

            listReward_ItemSlot[i].InitSlotInfo(_dungeonID, i);
        }        
    }

    //설명.
    private void SetDesc(string _story, string _hidden)
    {
        if (lb_dungeon_story != null)
        {
            lb_dungeon_story.text = _story;
        }

        if (lb_dungeon_hidden != null)
        {
            lb_dungeon_hidden.text = _hidden;
        }
    }

    /// <summary>
    /// Highlights button _index: its select sprite is shown, its label is coloured 190, 245, 154,
    /// and its text is copied to the popup's header label. Every other button hides its sprite and
    /// uses 177, 199, 209.
    /// </summary>
    private void SetBtnSelectDifficulty(int _index)
    {
        if(listDifficultyBtnInfo != null)
        {
            if(listDifficultyBtnInfo.Count < _index)
            {
                return;
            }

            for(int i = 0; i < listDifficultyBtnInfo.Count; i++)
            {
                if(i == _index)
                {
                    listDifficultyBtnInfo[i].select.gameObject.SetActive(true);
                    listDifficultyBtnInfo[i].difficulty_text.color = new Color(190.0f / 255.0f, 245.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
                    SetSelectDifficultyText(listDifficultyBtnInfo[i].difficulty_text.text);
                }
                else
                {
                    listDifficultyBtnInfo[i].select.gameObject.SetActive(false);
                    listDifficultyBtnInfo[i].difficulty_text.color = new Color(177.0f / 255.0f, 199.0f / 255.0f, 209.0f / 255.0f, 255.0f / 255.0f);
                }
            }
        }
    }

    private void SetSelectDifficultyText(string _text)
    {
        if (lb_select_difficulty_text != null)
        {
            lb_select_difficulty_text.text = _text;
        }
    }


    // 결정 버튼 활성화 / 비활성화 제어
    private void SetActiveDecideBtns(bool _isActive)
    {
        // Sets the enabled state of both answer buttons together, skipping any that are null.
        if (btn_accept != null)
        {
            btn_accept.isEnabled = _isActive;
        }
        
        if (btn_refuse != null)
        {
            btn_refuse.isEnabled = _isActive;
        }
    }

    /// <summary>
    /// Marks an answer as given and waiting. Accepting disables both buttons; refusing leaves them
    /// enabled.
    /// </summary>
    private void SetAccept(bool _isAccpet)
    {
        isWaitng = true;
        isDecide = true;
        SetActiveDecideBtns(!_isAccpet);
    }

    /// <summary>
    /// Undoes SetAccept so the player can answer again.
    /// </summary>
    public void ResetAccept()
    {
        isWaitng = false;
        isDecide = false;
        SetActiveDecideBtns(true);
    }

    #endregion

    #region Util
    /// <summary>
    /// Shows the difficulty list and replays its tweens from the start if they are assigned.
    /// </summary>
    public void OpenPopupSelectDiffieculty()
    {
        if(popup_select_difficulty != null)
        {
            popup_select_difficulty.SetActive(true);

            if (tween_alpha_popup_select)
            {
                tween_alpha_popup_select.ResetToBeginning();
                tween_alpha_popup_select.PlayForward();
            }

            if (tween_pos_popup_select)
            {
                tween_pos_popup_select.ResetToBeginning();
                tween_pos_popup_select.PlayForward();
            }
        }        
    }

    /// <summary>
    /// Only hides the list; no closing tween is played.
    /// </summary>
    public void ClosePopupSelectDiffieculty()
    {
        if(popup_select_difficulty != null)
        {
            popup_select_difficulty.SetActive(false);
        }      
    }


    #endregion

    #region NetworkFunction
    // 파티요청
    public void Send_PartyMove()
    {
        // No entry request is sent while the party move alarm is showing.
        if (UI_PartyMove_Alarm.instance != null &&
                UI_PartyMove_Alarm.instance.gameObject.activeSelf == true)//파티가입 신청중이 어느 종류이건 일경우 입장 요청은 금지.
        {
            return;
        }

        // Stops the local player's autopilot with the ENTER_DUNGEON state. Base and lobby scenes
        // use the lobby controller, and field scenes use the field controller.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController controller_lobby = WorldMapLobby.instance.GetLocalPlayerController();
                if (controller_lobby != null)
                {
                    controller_lobby.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_DUNGEON);
                }
                break;
            case E_SceneType.FIELD:
                WorldMap_PC_Controller controller_field = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (controller_field != null)
                {
                    controller_field.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_DUNGEON);
                }
                break;
            default:
                break;
        }


        // idRoom : 포탈 레퍼런스 ID

        uint room_id = 0;
        // Event raids need a room id. The first portal row whose dungeonID equals the current
        // dungeonID supplies its reference_id; if no row matches, room_id stays 0.
        if (dungeon_type == (int)RAID_BOSS_TYPE.EVENT_RAID_BOSS)
        {
            int count = TableManager.instance.tableDataPortal.GetCount();

            for (int i = 0; i < count; i++)
            {
                TableDataPortal portal_data = TableManager.instance.tableDataPortal.GetDataByIndex(i);
                if (portal_data.dungeonID == dungeonID)
                {
                    room_id = (uint)portal_data.reference_id;
                    break;
                }
            }

            // Sends the warp packet that fits the scene and clears the local player's warp flag.
            // Other scene types send nothing.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.FIELD:
                    WorldMap_PacketManager.instance.SendPacket(new Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP, (uint)(room_id)));

                    WorldMap_PC_Controller field_controller = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (field_controller != null)
                    { field_controller.SetIsWarp(false, -1); }
                    break;
                case E_SceneType.BASE:
                case E_SceneType.LOBBY:
                    WorldMap_PacketManager.instance.SendPacket(new Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, (uint)(room_id)));

                    WorldMap_PC_LobbyController lobby_controller = WorldMapLobby.instance.GetLocalPlayerController();
                    if (lobby_controller != null)
                    { lobby_controller.SetIsWarp(false, -1); }
                    break;
            }
        }
        else
        {
            // Normal raids send 0 as the room id.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.FIELD:
                    WorldMap_PacketManager.instance.SendPacket(new Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP, 0));

                    WorldMap_PC_Controller field_controller = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (field_controller != null)
                    { field_controller.SetIsWarp(false, -1); }
                    break;
                case E_SceneType.BASE:
                case E_SceneType.LOBBY:
                    WorldMap_PacketManager.instance.SendPacket(new Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, 0));

                    WorldMap_PC_LobbyController lobby_controller = WorldMapLobby.instance.GetLocalPlayerController();
                    if (lobby_controller != null)
                    { lobby_controller.SetIsWarp(false, -1); }
                    break;
            }
        }

        LogMgr.LogWarning(LogEnum.Default, "[Send Field Packet] 파티 이동 요청 서버에 요청하기~~");
    }
    #endregion

    /// <summary>
    /// Pairs the highlight sprite and the label of one difficulty button, held by value in
    /// listDifficultyBtnInfo.
    /// </summary>
    private struct DungeonSelectBtnInfo
    {
        public UISprite select;
        public UILabel difficulty_text;
    }
}
