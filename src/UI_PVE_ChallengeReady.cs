/*
 * Runs the pre-battle screen for a PvE challenge. It shows both teams, lets the player pick which
 * of their characters to control and rearrange their start order, then pays for and launches the
 * match. InitChallengeReady fills the two team panels and the start-position icons, and picks the
 * start button's look from CheckEnterType. Character slots call back through the static instance
 * into SelectSlot, and ready_state decides what a slot click means. Position swaps edit a working
 * copy that replaces PVE_Data.player_start_position only when the position mode is left, so
 * disabling the screen or starting the battle ends any open mode first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Mode of the ready screen. COMMON means slot clicks do nothing, and each of the other two values
/// routes slot clicks in SelectSlot to its own handler.
/// </summary>
public enum PvE_ChallengeReadyState
{
    COMMON = 0,
    SELECT_CONTROLL_CHARACTER,
    SET_BATTLE_POSITION,
}


public class UI_PVE_ChallengeReady : MonoBehaviour
{
    /// <summary>
    /// Payment route for the next entry, chosen by CheckEnterType. It decides both how
    /// InitGameStartBtn draws the start button and what OnClick_StartReady does when pressed.
    /// </summary>
    enum EnterTicketType_PVE
    {
        Free = 0,
        Ticket = 1,
        Cash1 = 2,
        Cash2 = 3,
        Dont = 4,
    }

    /// <summary>
    /// Set in Awake so character slots can reach this screen through
    /// UI_PVE_ChallengeReady.instance.SelectSlot.
    /// </summary>
    public static UI_PVE_ChallengeReady instance;
    /// <summary>
    /// Index 0 is the player's team panel and index 1 the enemy's, as InitChallengeReady fills
    /// them.
    /// </summary>
    UI_PVE_ChallengeReady_Team[] arrTeamSlot;

    UISprite spt_StartBtn_bg;
    UISprite spt_StartBtn_icon;
    UILabel lbl_StartBtn;
    UILabel lbl_StartBtn_Ticket;
    UILabel lbl_StartBtn_Ticket_Count;

    /// <summary>
    /// Four face icons per side showing the start order; the index is the start slot.
    /// </summary>
    UISprite[] player_start_position = new UISprite[4];
    UISprite[] enemy_start_position = new UISprite[4];

    GameObject obj_controll_select_player;

    UILabel lbl_SelectControllBtn_text;
    UILabel lbl_ChangePosBtn_text;

    /// <summary>
    /// Written by the menu toggles and reset to COMMON by InitChallengeReady and OnDisable.
    /// </summary>
    public PvE_ChallengeReadyState ready_state { get; set; }

    public UIButton btn_select_char;
    GameObject obj_dimmed;

    /// <summary>
    /// Label colors for the ticket cost and the cash cost on the start button.
    /// </summary>
    static Color color_ticket = new Color(1f, 1f, 1f);

    static Color color_cash = new Color(1f, 1f, 1f);

    /// <summary>
    /// Dungeon rules row (free, ticket and cash entry limits and costs) found in InitObjectLink; it
    /// stays null if no row's type matches the stage.
    /// </summary>
    TableDataSingleDungeon table_data;

    /// <summary>
    /// Stage event record loaded once in InitObjectLink; its stageType selects table_data and the
    /// play-count and reset-count lookups.
    /// </summary>
    StageEventInfo baseInfo;

    /// <summary>
    /// Opponent id and team name kept from InitChallengeReady and passed to UI_PVE.PVE_START.
    /// </summary>
    long enemy_user_idx = 0;

    string enemy_nick;

    bool isInit = false;

    /// <summary>
    /// Index into arrTeamSlot of the player's own panel; InitChallengeReady sets it to 0.
    /// </summary>
    int my_team_index = 0;

    /// <summary>
    /// First slot picked in a swap, or -1 when none is picked yet.
    /// </summary>
    int before_index = -1;

    /// <summary>
    /// Working copy of the start order edited during SET_BATTLE_POSITION; OnClick_ChangePosition
    /// copies it in on entry and back out on exit.
    /// </summary>
    int[] temp_player_start_position = new int[4];

    /// <summary>
    /// Links child objects once; InitChallengeReady repeats the isInit check in case it runs before
    /// Awake.
    /// </summary>
    void Awake()
    {
        instance = this;

        if (isInit == false)
            InitObjectLink();
    }

    /// <summary>
    /// Ends whichever mode is open when the screen is hidden. Leaving position mode through
    /// OnClick_ChangePosition commits the swapped order into PVE_Data, so edits made before hiding
    /// are kept.
    /// </summary>
    void OnDisable()
    {
        if (ready_state == PvE_ChallengeReadyState.SELECT_CONTROLL_CHARACTER)
        {
            OnClick_CloseSelectPlayerMenu();
        }
        else if (ready_state == PvE_ChallengeReadyState.SET_BATTLE_POSITION)
        {
            OnClick_ChangePosition();
        }

        ready_state = PvE_ChallengeReadyState.COMMON;
    }

    BoxCollider StartButtonColl;

    /// <summary>
    /// Looks up the child UI components by path and loads the stage data this screen depends on. It
    /// sets isInit so the lookup runs only once.
    /// </summary>
    void InitObjectLink()
    {
        Transform trans = null;

        // Sized for four panels, but only Team_Info_1 and Team_Info_2 are searched, filling
        // indexes 0 and 1.
        arrTeamSlot = new UI_PVE_ChallengeReady_Team[4];
        for (int i = 0; i < 2; i++)
        {
            trans = null;
            trans = this.transform.Find("Team_Info_" + (i + 1));
            if (trans != null)
            {
                arrTeamSlot[i] = trans.GetComponent<UI_PVE_ChallengeReady_Team>();
            }
        }

        spt_StartBtn_bg = this.transform.Find("StartButton/SpriteButton").GetComponent<UISprite>();
        spt_StartBtn_icon = this.transform.Find("StartButton/SpriteIcon").GetComponent<UISprite>();
        lbl_StartBtn = this.transform.Find("StartButton/Label").GetComponent<UILabel>();
        lbl_StartBtn_Ticket = this.transform.Find("StartButton/LabelTicket").GetComponent<UILabel>();
        lbl_StartBtn_Ticket_Count = this.transform.Find("StartButton/LabelTicketCount").GetComponent<UILabel>();


        lbl_ChangePosBtn_text = this.transform.Find("btn_set_change_pos/Label").GetComponent<UILabel>();
        lbl_SelectControllBtn_text = this.transform.Find("btn_select_play_char/Label").GetComponent<UILabel>();
        
        obj_controll_select_player = this.transform.Find("Group_Select_Player").gameObject;
        if (obj_controll_select_player != null)
        {
            obj_controll_select_player.SetActive(false);
        }

        baseInfo = TableManager.instance.stageEventBaseData.GetStageEventData(40000001);
        // Takes the first single-dungeon row whose type matches the stage's dungeon type and stops
        // there.
        foreach(var item in TableManager.instance.tableDataSingleDungeon)
        {
            if (item.Value.type == (int)CommonMethod.GetSingleDungeonType(baseInfo.stageType))
            {
                table_data = item.Value;
                break;
            }
        }

        player_start_position[0] = this.transform.Find("Group_StartPosition/icon_face_player_1").GetComponent<UISprite>();
        player_start_position[1] = this.transform.Find("Group_StartPosition/icon_face_player_2").GetComponent<UISprite>();
        player_start_position[2] = this.transform.Find("Group_StartPosition/icon_face_player_3").GetComponent<UISprite>();
        player_start_position[3] = this.transform.Find("Group_StartPosition/icon_face_player_4").GetComponent<UISprite>();

        enemy_start_position[0] = this.transform.Find("Group_StartPosition/icon_face_enemy_1").GetComponent<UISprite>();
        enemy_start_position[1] = this.transform.Find("Group_StartPosition/icon_face_enemy_2").GetComponent<UISprite>();
        enemy_start_position[2] = this.transform.Find("Group_StartPosition/icon_face_enemy_3").GetComponent<UISprite>();
        enemy_start_position[3] = this.transform.Find("Group_StartPosition/icon_face_enemy_4").GetComponent<UISprite>();


        btn_select_char = this.transform.Find("btn_select_play_char").GetComponent<UIButton>();

        trans = null;
        trans = this.transform.Find("btn_select_play_char/img_dimmed");
        if (trans != null)
        {
            obj_dimmed = trans.gameObject;
            trans = null;
        }

        isInit = true;

        StartButtonColl = this.transform.Find("StartButton").GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Fills the screen for one opponent. It returns early, with nothing drawn, if either info is
    /// null, and it resets the swap selection and mode each time the screen is reopened.
    /// </summary>
    public void InitChallengeReady(PVE_ChallengeReadyInfo _info_enemy, PVE_ChallengeReadyInfo _info_player)
    {
        if (isInit == false)
            InitObjectLink();

        if (_info_enemy == null)
            return;
        if (_info_player == null)
            return;
        // Re-enables the control-character button, which position mode disables.
        EnableButton_SelectChar(true);
        before_index = -1;
        ready_state = PvE_ChallengeReadyState.COMMON;

        // A control type of 0 means none chosen yet, so it falls back to the user's leader
        // character.
        if (PVE_Data.controll_char_type == 0)
        {
            PVE_Data.controll_char_type = NetworkData.UserInfo.instance.data.LeaderCharater;
        }

        enemy_user_idx = _info_enemy.user_idx;
        enemy_nick = _info_enemy.team_name;

        my_team_index = 0;

        #region 기본 진형 배열로 서버에서 받도록 되어 있음

        for (int i = 0; i < _info_enemy.char_data.Length; i++)
        {
            SetEnemyStartPositionView(i, _info_enemy.char_data[i].char_id);
        }

        // The server order seeds PVE_Data only while its first entry is 0, so an order arranged
        // earlier survives reopening the screen.
        if (PVE_Data.player_start_position[0] == 0)
        {
            for (int i = 0; i < _info_player.char_data.Length; i++)
            {
                PVE_Data.player_start_position[i] = _info_player.char_data[i].char_id;
            }
        }

        // Player icons are drawn from PVE_Data rather than from the server data, so they show the
        // kept order.
        for (int i = 0; i < PVE_Data.player_start_position.Length; i++)
        {
            SetPlayerStartPositionView(i, PVE_Data.player_start_position[i]);
        }

        #endregion

        arrTeamSlot[0].InitChallengeReady_Team(_info_player);
        arrTeamSlot[1].InitChallengeReady_Team(_info_enemy);

        InitGameStartBtn();

        if (lbl_SelectControllBtn_text != null)
        {
            lbl_SelectControllBtn_text.text = CommonMethod.GetLocalText("IDS_PVP_BtnPlayer");

        }

        if (lbl_ChangePosBtn_text != null)
        {
            lbl_ChangePosBtn_text.text = CommonMethod.GetLocalText("IDS_PVP_BtnChange");
        }
    }

    /// <summary>
    /// Shows a character's face icon in a start slot. An id missing from the character table, for
    /// example 0, leaves the sprite as it was.
    /// </summary>
    void SetPlayerStartPositionView(int _index, int _char_type)
    {
        TableDataBaseCharacter temp_data = TableManager.instance.tableBaseCharacter.GetData(_char_type);

        if (temp_data != null)
        {
            CommonMethod.SetSprite(player_start_position[_index], temp_data.fath_spritename_icon);
        }
    }

    void SetEnemyStartPositionView(int _index, int _char_type)
    {
        TableDataBaseCharacter temp_data = TableManager.instance.tableBaseCharacter.GetData(_char_type);

        if (temp_data != null)
        {
            CommonMethod.SetSprite(enemy_start_position[_index], temp_data.fath_spritename_icon);
        }
    }

    /// <summary>
    /// Entry point for character-slot clicks. In COMMON mode the click is ignored.
    /// </summary>
    public void SelectSlot(int _index, int _char_type)
    {
        if (ready_state == PvE_ChallengeReadyState.SELECT_CONTROLL_CHARACTER)
        {
            SetControllCharacter(_char_type);
        }
        else if (ready_state == PvE_ChallengeReadyState.SET_BATTLE_POSITION)
        {
            ChangeBattlePosition(_index);
        }
    }

    /// <summary>
    /// Stores the choice in PVE_Data, where it outlives this screen, and moves the control mark on
    /// the player's panel.
    /// </summary>
    public void SetControllCharacter(int _char_type)
    {
        PVE_Data.controll_char_type = _char_type;
        arrTeamSlot[my_team_index].SetControllMark(_char_type);
    }

    /// <summary>
    /// Two-click swap on the working copy. The first click marks a slot and the second swaps the
    /// two slots. Example: with temp {11,22,33,44}, clicking 1 then 3 gives {11,44,33,22}; both
    /// panel entries and both icons are redrawn, and the mark is cleared.
    /// </summary>
    public void ChangeBattlePosition(int _index)
    {
        if (before_index == -1)
        {
            before_index = _index;
            arrTeamSlot[my_team_index].ActivateSelectMark(_index);
        }
        else
        {
            // Clicking the marked slot again does nothing, and the selection stays.
            if(before_index == _index)
            {
                return;
            }

            int temp_int_0 = temp_player_start_position[before_index];
            temp_player_start_position[before_index] = temp_player_start_position[_index];
            temp_player_start_position[_index] = temp_int_0;

            arrTeamSlot[my_team_index].UpdatePlayerData(before_index, temp_player_start_position[before_index]);
            arrTeamSlot[my_team_index].UpdatePlayerData(_index, temp_player_start_position[_index]);

            SetPlayerStartPositionView(before_index, temp_player_start_position[before_index]);
            SetPlayerStartPositionView(_index, temp_player_start_position[_index]);

            arrTeamSlot[my_team_index].DeactivateSelectMark();
            before_index = -1;
        }
    }

    /// <summary>
    /// Draws the start button for the route CheckEnterType picks: a play-count label for Free, an
    /// item icon and count for Ticket, or a currency icon with the reset text for Cash1 and Cash2.
    /// </summary>
    void InitGameStartBtn()
    {
        switch (CheckEnterType())
        {
            case EnterTicketType_PVE.Free:
                {
                    spt_StartBtn_bg.spriteName = "btn_regular_02";
                    spt_StartBtn_icon.gameObject.SetActive(false);

                    lbl_StartBtn.gameObject.SetActive(true);
                    lbl_StartBtn.text = CommonMethod.GetLocalText("IDS_Story_Term_Start") +
                        "(" + NetworkData.UserInfo.instance.GetDungeonPlayCount(CommonMethod.GetSingleDungeonType(baseInfo.stageType)) +
                        "/" + table_data.free_maxentercount + ")";
                    lbl_StartBtn_Ticket.gameObject.SetActive(false);
                    lbl_StartBtn_Ticket_Count.gameObject.SetActive(false);
                }
                break;
            case EnterTicketType_PVE.Ticket:
                {
                    var temp_ticket_data = TableManager.instance.tableMaterialItem.GetData(table_data.ticket_id);
                    if (temp_ticket_data != null)
                    {
                        spt_StartBtn_bg.spriteName = "btn_regular_02";
                        spt_StartBtn_icon.gameObject.SetActive(true);
                        CommonMethod.SetSprite(spt_StartBtn_icon, temp_ticket_data.spriteName);

                        lbl_StartBtn.gameObject.SetActive(false);
                        lbl_StartBtn_Ticket.gameObject.SetActive(true);
                        lbl_StartBtn_Ticket.color = color_ticket;
                        lbl_StartBtn_Ticket.text = CommonMethod.GetLocalText(temp_ticket_data.name_kor);
                        lbl_StartBtn_Ticket_Count.gameObject.SetActive(true);
                        lbl_StartBtn_Ticket_Count.text = table_data.ticket_entercount.ToString();
                    }

                }
                break;
            case EnterTicketType_PVE.Cash1:
                {
                    var temp_cash_data = TableManager.instance.tableDataWealth.GetData(table_data.cash_id);
                    if (temp_cash_data != null)
                    {
                        spt_StartBtn_bg.spriteName = "btn_regular_03";
                        spt_StartBtn_icon.gameObject.SetActive(true);
                        CommonMethod.SetSprite(spt_StartBtn_icon, temp_cash_data.IconImage);

                        lbl_StartBtn.gameObject.SetActive(false);
                        lbl_StartBtn_Ticket.gameObject.SetActive(true);
                        lbl_StartBtn_Ticket.color = color_cash;
                        lbl_StartBtn_Ticket.text = CommonMethod.GetLocalText("IDS_Dungeon_Btn_Text_Reset");
                        lbl_StartBtn_Ticket_Count.gameObject.SetActive(true);
                        lbl_StartBtn_Ticket_Count.text = table_data.cash_entercount.ToString();
                    }

                }
                break;
            case EnterTicketType_PVE.Cash2:
                {
                    var temp_cash_data = TableManager.instance.tableDataWealth.GetData(table_data.cash_id2);
                    if (temp_cash_data != null)
                    {
                        spt_StartBtn_bg.spriteName = "btn_regular_03";
                        spt_StartBtn_icon.gameObject.SetActive(true);
                        CommonMethod.SetSprite(spt_StartBtn_icon, temp_cash_data.IconImage);

                        lbl_StartBtn.gameObject.SetActive(false);
                        lbl_StartBtn_Ticket.gameObject.SetActive(true);
                        lbl_StartBtn_Ticket.color = color_cash;
                        lbl_StartBtn_Ticket.text = CommonMethod.GetLocalText("IDS_Dungeon_Btn_Text_Reset");
                        lbl_StartBtn_Ticket_Count.gameObject.SetActive(true);
                        lbl_StartBtn_Ticket_Count.text = table_data.cash_entercount2.ToString();
                    }
                }
                break;
            default:
                {
                    spt_StartBtn_icon.gameObject.SetActive(false);
                    lbl_StartBtn.gameObject.SetActive(true);
                    lbl_StartBtn.text = CommonMethod.GetLocalText("SysMsg_Not_money");
                    lbl_StartBtn_Ticket.gameObject.SetActive(false);
                    lbl_StartBtn_Ticket_Count.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Picks the first route the user can afford, in the order free, ticket, first currency, second
    /// currency.
    /// </summary>
    EnterTicketType_PVE CheckEnterType()
    {
        // The sum reduces to free_entercount <= play count. Example: max 5, played 3,
        // free_entercount 1 gives 5-3+1=3, which is at most 5, so the entry is Free.
        if (table_data.free_maxentercount - NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.HEROCOMBAT)
            + table_data.free_entercount <= table_data.free_maxentercount)
        {
            return EnterTicketType_PVE.Free;
        }

        int item_amount = GameItem.instance.GetItemAmount_UniqueID(CommonMethod.GetItemId_SingleTicket(SingleDungeonType.HEROCOMBAT));
        if (item_amount >= table_data.ticket_entercount)
        {
            return EnterTicketType_PVE.Ticket;
        }

        if (NetworkData.UserInfo.instance.GetGoods((WealthType)table_data.cash_id) >= table_data.cash_entercount)
        {
            return EnterTicketType_PVE.Cash1;
        }

        if (NetworkData.UserInfo.instance.GetGoods((WealthType)table_data.cash_id2) >= table_data.cash_entercount2)
        {
            return EnterTicketType_PVE.Cash2;
        }

        // Returned even when neither currency covers its cost, so a user short on both still gets
        // the second currency's popup.
        return EnterTicketType_PVE.Cash2;
    }

    #region //btn_select_player
    /// <summary>
    /// The dimmed overlay is shown exactly when the button is disabled.
    /// </summary>
    public void EnableButton_SelectChar(bool _isEnable)
    {
        if (btn_select_char != null)
        {
            btn_select_char.isEnabled = _isEnable;
        }

        if (obj_dimmed != null)
        {
            obj_dimmed.SetActive(!_isEnable);
        }
    }
    #endregion


    #region //Buttons
    /// <summary>
    /// While positions are being changed, Close only leaves that mode and commits the order;
    /// otherwise it asks UI_PVE to close the ready screen.
    /// </summary>
    public void OnClick_Close()
    {
        if (ready_state == PvE_ChallengeReadyState.SET_BATTLE_POSITION)
        {
            OnClick_ChangePosition();
        }
        else if (UI_PVE.instance != null)
        {
            UI_PVE.instance.CloseChallengeReady();
        }
    }

    /// <summary>
    /// Free and Ticket entries start the battle at once. Cash entries first show a cost popup to
    /// buy a reset.
    /// </summary>
    public void OnClick_StartReady()
    {
        {
            string temp_charge_before_msg = string.Empty;
            string temp_charge_after_msg = string.Empty;

            switch (CheckEnterType())
            {
                case EnterTicketType_PVE.Free:
                    GameStart();
                    break;
                case EnterTicketType_PVE.Ticket:
                    GameStart();
                    break;
                case EnterTicketType_PVE.Cash1:
                    {
                        // Remaining daily resets shown in the popup. Example: charge_day_max 3
                        // with 1 reset used shows "2".
                        temp_charge_before_msg = (table_data.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(CommonMethod.GetSingleDungeonType(baseInfo.stageType))).ToString();
                        temp_charge_after_msg = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoingreen", new string[] { temp_charge_before_msg });
                        CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_Battle_PopUp"),
                            temp_charge_after_msg,
                            table_data.cash_entercount, table_data.cash_id,
                            CommonMethod.GetLocalText("IDS_SingleIndun_Reset"), () =>
                            {
                                // Confirming sends the reset request and does not start the
                                // battle. The reply runs PacketResultRestoreCount, which redraws
                                // the button so the next press sees the new counts.
                                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Freeuse_Init(MMO.WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
                                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount, null);
                            },
                            null, UI_Common.CostType.WEALTH, true);
                    }
                    break;
                case EnterTicketType_PVE.Cash2:
                    {
                        temp_charge_before_msg = (table_data.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(CommonMethod.GetSingleDungeonType(baseInfo.stageType))).ToString();
                        temp_charge_after_msg = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoin", new string[] { temp_charge_before_msg });
                        CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_Battle_PopUp"),
                            temp_charge_after_msg,
                            table_data.cash_entercount2, table_data.cash_id2,
                            CommonMethod.GetLocalText("IDS_SingleIndun_Reset"), () =>
                            {
                                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Freeuse_Init(MMO.WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
                                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount, null);
                            },
                            null, UI_Common.CostType.WEALTH, true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Callback for the reset reply; it only refreshes the start button.
    /// </summary>
    void PacketResultRestoreCount(System.Object result_)
    {
        InitGameStartBtn();
    }

    public void GameStart()
    {
        StartPveBattle();
    }


    /// <summary>
    /// Commits any open position edit before starting so PVE_START sees the final order. It does
    /// nothing more if UI_PVE is missing.
    /// </summary>
    public void StartPveBattle()
    {
        if (ready_state == PvE_ChallengeReadyState.SET_BATTLE_POSITION)
        {
            OnClick_ChangePosition();
        }
        if (UI_PVE.instance == null)
        {
            return;
        }

        // From the ranking view the camera move is turned on before the battle starts.
        if (UI_PVE.instance.curUIstate == PVE_READY_STATE.PVE_RANKING)
        {
            UI_PVE.instance.SetCameraMove(true);
        }

        UI_PVE.instance.PVE_START(enemy_user_idx, enemy_nick);
    }


    /// <summary>
    /// Backs out of the start by turning the camera move back on in the ranking view; it changes no
    /// mode or data here.
    /// </summary>
    public void CancelPveBattle()
    {
        if (UI_PVE.instance == null)
        {
            return;
        }

        if (UI_PVE.instance.curUIstate == PVE_READY_STATE.PVE_RANKING)
        {
            UI_PVE.instance.SetCameraMove(true);
        }
    }

    /// <summary>
    /// Turns the start button's collider on or off, which decides whether it can be clicked.
    /// </summary>
    public void StartButtonEnable(bool value)
    {
        StartButtonColl.enabled = value;
    }

    /// <summary>
    /// Toggles the control-character panel, switching ready_state and the button label between
    /// choosing and done. It is ignored while positions are being changed.
    /// </summary>
    public void OnClick_OpenSelectPlayerMenu()
    {
        if(ready_state == PvE_ChallengeReadyState.SET_BATTLE_POSITION)
        {
            return;
        }


        if (obj_controll_select_player != null)
        {
            if(obj_controll_select_player.activeSelf)
            {
                obj_controll_select_player.SetActive(false);
                ready_state = PvE_ChallengeReadyState.COMMON;

                if (lbl_SelectControllBtn_text != null)
                {
                    lbl_SelectControllBtn_text.text = CommonMethod.GetLocalText("IDS_PVP_BtnPlayer");
                }
            }
            else
            {
                obj_controll_select_player.SetActive(true);
                ready_state = PvE_ChallengeReadyState.SELECT_CONTROLL_CHARACTER;

                if (lbl_SelectControllBtn_text != null)
                {
                    lbl_SelectControllBtn_text.text = CommonMethod.GetLocalText("IDS_ItemSelect_Complete");

                }
            }

        }
    }
    /// <summary>
    /// Closes the panel and returns to COMMON without toggling, as OnDisable needs.
    /// </summary>
    public void OnClick_CloseSelectPlayerMenu()
    {
        if (obj_controll_select_player != null)
        {
            obj_controll_select_player.SetActive(false);
            ready_state = PvE_ChallengeReadyState.COMMON;
            if (lbl_SelectControllBtn_text != null)
            {
                lbl_SelectControllBtn_text.text = CommonMethod.GetLocalText("IDS_PVP_BtnPlayer");
            }
        }
    }


    /// <summary>
    /// Toggles position mode. Entering copies the kept order into the working copy, shows slot
    /// numbers and blocks the control-character button. Leaving commits the copy and restores both.
    /// Either way any half-made swap is dropped.
    /// </summary>
    public void OnClick_ChangePosition()
    {
        before_index = -1;
        if (ready_state == PvE_ChallengeReadyState.COMMON)
        {
            ready_state = PvE_ChallengeReadyState.SET_BATTLE_POSITION;
            // Cloned so swaps do not touch PVE_Data until the mode is left.
            temp_player_start_position = (int[])PVE_Data.player_start_position.Clone();

            if (lbl_ChangePosBtn_text != null)
            {
                lbl_ChangePosBtn_text.text = CommonMethod.GetLocalText("IDS_PVP_BtnChangeEnd");
            }

            arrTeamSlot[my_team_index].ActivateSlotNumber();
            EnableButton_SelectChar(false);
        }
        else if (ready_state == PvE_ChallengeReadyState.SET_BATTLE_POSITION)
        {
            ready_state = PvE_ChallengeReadyState.COMMON;
            // Cloned back so later edits to the working copy cannot alter the committed order.
            PVE_Data.player_start_position = (int[])temp_player_start_position.Clone();
            if (lbl_ChangePosBtn_text != null)
            {
                lbl_ChangePosBtn_text.text = CommonMethod.GetLocalText("IDS_PVP_BtnChange");
            }

            arrTeamSlot[my_team_index].DeactivateSlotNumber();
            arrTeamSlot[my_team_index].DeactivateSelectMark();
            EnableButton_SelectChar(true);
        }
    }


    #endregion

}
