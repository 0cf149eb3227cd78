/*
 * Drives the guild castle-occupation auction screen: it builds one entry per displayable castle
 * from the castle tables, shows the selected castle's details, reward, occupant and top three
 * bidders, and lets the guild leader bid, switch castles, cancel a bid or enter the occupation
 * battle. Data flows from TableManager into lst_castleData in CreateBaseData, and dic_castleID
 * maps a castle's region code to its list index. Server replies arrive through the three
 * UpdateCastleAuctionItem overloads, which rewrite that list and the my-guild fields and then
 * redraw through OnClickCastleItem. Grid items are named "1" to "N", and every handler turns a
 * name back into currentCastleIndex, so CreateBaseData must run before anything reads the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using RENNOTIA;

/// <summary>
/// Built by one of the two Open overloads, which look up UI children by fixed hierarchy paths.
/// Button handlers are wired through NGUI EventDelegate by method name, so renaming a handler
/// silently breaks its button.
/// </summary>
public class UI_CastleAuction : MonoBehaviour {

    /// <summary>
    /// Holds the gold, experience and guild points shown in the reward popup for one outcome of a
    /// castle battle.
    /// </summary>
    private struct CastleOccupationReward
    {
        public int gold;
        public int exp;
        public int guildPoint;

        public CastleOccupationReward(int _gold, int _exp, int _guildPoint) {
            gold = _gold;
            exp = _exp;
            guildPoint = _guildPoint;
        }

        /// <summary>
        /// Chooses the success-reward columns of the battle table row when _success is true and the
        /// fail-reward columns otherwise; CreateBaseData builds one of each per castle.
        /// </summary>
        public CastleOccupationReward(TableDataBaseCastleBattle _battleData, bool _success) {
            gold = _success ? _battleData.successRewardGold : _battleData.failRewardGold;
            exp = _success ? _battleData.successRewardExp : _battleData.failRewardExp;
            guildPoint = _success ? _battleData.successRewardGuildPoint : _battleData.failRewardGuildPoint;
        }
    }

    /// <summary>
    /// Per-castle state kept in lst_castleData. It is a struct, so list reads give copies: changes
    /// to occupyGuild must be written back into the list, while lst_guild is a reference and is
    /// shared by every copy.
    /// </summary>
    private struct CastleData
    {
        public int regionCode;
        public string castleName;
        public string castleDesc;

        public CastleOccupationReward success;
        public CastleOccupationReward fail;

        public int baseTenderMoney;
        public int minTenderMoney;
        public int maxTenderMoney;
        public int auctionFeesValue;

        /// <summary>
        /// Guild currently holding the castle; an empty or null guildName means no owner.
        /// </summary>
        public GuildInfo occupyGuild;
        /// <summary>
        /// Bidding guilds as the server reported them, padded by the auction-info and bid handlers
        /// to exactly three entries, with default GuildInfo values in the empty slots.
        /// </summary>
        public List<GuildInfo> lst_guild;
    }

    /// <summary>
    /// Row data for one guild. A default instance has a null guildName and rank 0, which the
    /// display and ranking code treat as an empty slot.
    /// </summary>
    private struct GuildInfo
    {
        public string guildName;
        public string guildMasterName;
        public int guildMark;
        public ulong tenderMoney;
        public int guildLevel;
        public int guildRank;
        public ulong idx;
    }

    private const float REFRESH_TIME = 10f;

    public UI_TopMenu menu;

    /// <summary>
    /// Maps a castle's region code (reference_id) to its index in lst_castleData and in the grid,
    /// where the grid item is named index + 1.
    /// </summary>
    private Dictionary<int, int> dic_castleID;
    /// <summary>
    /// Castle entries in table enumeration order, after skipping hidden castles and castles with no
    /// battle data.
    /// </summary>
    private List<CastleData> lst_castleData;

    /// <summary>
    /// Bid amount typed on the popup keypad, one decimal digit at a time; in castle-change mode
    /// OnClickTender overwrites it with the castle's base tender money.
    /// </summary>
    private ulong tenderMoney = 0;
    /// <summary>
    /// Region code of the castle my guild has bid on; 0 means no active bid, and the rank label and
    /// cancel button depend on it.
    /// </summary>
    private int myGuildTenderCastleID = 0;
    private int myGuildRank = 0;
    private ulong myGuildTenderMoney = 0;
    /// <summary>
    /// Set by UpdateCastleInfo when my guild already bids on another castle, which switches the
    /// tender popup to its castle-change layout and fixed price.
    /// </summary>
    private bool changeCastle = false;

    /// <summary>
    /// Blocks a second castle-info request from a list click until the auction-info reply clears
    /// it.
    /// </summary>
    private bool sendCastleItemInfo = false;
    /// <summary>
    /// Marks that an info request was sent for bidding, so the auction-info reply opens the tender
    /// popup with fresh ranking data instead of stale numbers.
    /// </summary>
    private bool sendCastleInfoForBidding = false;

    /// <summary>
    /// Both change only in _CastleUpdateAuctionTime: once the auction countdown ends, bidding
    /// closes and entry to the battle opens.
    /// </summary>
    private bool enterPossible = false;
    private bool tenderPossible = true;

    /// <summary>
    /// Stays -1 until CreateBaseData sets it to 0; each click on a castle then replaces it with the
    /// grid item's name minus one.
    /// </summary>
    private int currentCastleIndex = -1;

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Opens the screen without server data: it fills the castle list from tables, adds generated
	/// guilds through TestData, and starts no countdown, so bidding stays open and entry stays
	/// closed.
	/// </summary>
	public void Open()
	{
        menu = transform.Find ( "Panel_TopMenu" ).GetComponent<UI_TopMenu> ();

        CreateBaseData();

        // Must run after CreateBaseData, because it writes into lst_castleData entries and their
        // guild lists.
        TestData();

        UpdateFrameUI();
        CreateCastleItemList();
        ButtonRegist();
        // Selects the first castle on open, which requires at least one displayable castle so that
        // grid item "1" exists.
        OnClickCastleItem(transform.Find("Left/Panel_CastleList/Grid/1"));

        UpdateDetailPage(false);

        SupportManager.instance.OpenUI(UI_STATE.CASTLE_AUCTION, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Opens the screen from the server's basic auction info: it stores my guild's rank, bid castle
    /// and bid amount, pushes the guild gold balance into UserInfo, builds the list and starts the
    /// two countdowns.
    /// </summary>
    public void Open(Receive_CastleAuctionBasicInfo _basicInfo)
    {
        enterPossible = false;
        tenderPossible = true;

        menu = transform.Find("Panel_TopMenu").GetComponent<UI_TopMenu>();

        // These must be set before CreateCastleItemList, because each grid item's rank label and
        // bid marker compare against myGuildTenderCastleID.
        myGuildRank = (int)_basicInfo.guildRank;
        myGuildTenderCastleID = (int)_basicInfo.guildCastleID;
        myGuildTenderMoney = _basicInfo.guildBidGold;

        // The popup's guild-gold label and OnClickTender's balance check both read this value back
        // through GetGoods.
        NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, (long)_basicInfo.guildGold);

        CreateBaseData();

        UpdateFrameUI();
        CreateCastleItemList();
        ButtonRegist();
        OnClickCastleItem(transform.Find("Left/Panel_CastleList/Grid/1"));

        UpdateDetailPage(false);

        // Both coroutines write the same remaining-time label, so the label shows whichever of
        // them wrote to it last.
        StartCoroutine(_CastleUpdateAuctionTime(_basicInfo.auctionFinishTime, _basicInfo.occupyWarEnterRemainTime));
        // Started by name, which lets Unity stop this coroutine by the same string.
        StartCoroutine("_CastleOccupationTime", _basicInfo.occupyWarEnterEndTime);

        SupportManager.instance.OpenUI(UI_STATE.CASTLE_AUCTION, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Tells SupportManager to close the top UI, then destroys the parent object that holds this
    /// screen and its popups.
    /// </summary>
    public void Close()
    {
        SupportManager.instance.CloseUI(0);

        GameObject.Destroy(transform.parent.gameObject);
        SupportManager.instance.CloseCastleAuction();
    }

    /// <summary>
    /// Registered with SupportManager in Open as the close callback; it destroys the screen like
    /// Close but does not call CloseUI.
    /// </summary>
    public void CloseEvent()
    {
        GameObject.Destroy(transform.parent.gameObject);
        SupportManager.instance.CloseCastleAuction();
    }

    /// <summary>
    /// Instantiates one list item per castle under the grid, naming each by its one-based position
    /// so click handlers can map the name back to an index; NGUI's UIGrid then lays them out.
    /// </summary>
    void CreateCastleItemList()
    {
        Transform target = transform.Find("Left/Panel_CastleList/Grid");
        if (target == null)
        {
            return;
        }

        GameObject o = AssetBundleManager.instance.Load("Prefabs/InGame/CastleAuctionItem", false, false) as GameObject;
        if (o == null)
        {
            return;
        }

        GameObject _item = null;
        for (int i = 0; i < lst_castleData.Count; i++)
        {
            _item = GameObject.Instantiate(o) as GameObject;
            // The name is the only link between a grid item and its castle: "3" is index 2, and
            // the handlers and selection code parse it with int.Parse.
            _item.name = string.Format("{0}", (i + 1).ToString());

            _item.transform.parent = target;
            _item.transform.localScale = Vector3.one;

            UpdateCastleItemInfo(_item.transform, lst_castleData[i]);
        }

        UIGrid attr = target.GetComponent<UIGrid>();
        if(attr == null)
        {
            return;
        }

        attr.enabled = true;
        attr.Reposition();
    }

    /// <summary>
    /// Builds the tender popup under this screen. It is refused once the bidding time has ended or
    /// when my guild already holds rank 1 on the selected castle. It then chooses the change-castle
    /// or normal layout and wires the close, confirm, digit and clear buttons.
    /// </summary>
    void OpenBiddingPopup()
    {
        if(!tenderPossible)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Not_Bid_Time"));
            return;
        }

        // CheckFirstRanker compares guild names, so a guild already in first place cannot raise
        // its own bid.
        if(CheckFirstRanker())
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Auction_Error_Notic_01"));
            return;
        }

        GameObject o = Instantiate(AssetBundleManager.instance.Load("Prefabs/InGame/Popup_Tender", false, false)) as GameObject;

        if(o == null)
        {
            return;
        }

        Transform _target = o.transform;
        _target.name = "Popup_Tender";
        _target.parent = transform;
        _target.localScale = Vector3.one;

        CommonMethod.UpdateUILabel(_target, "TenderInfo/CurrentGuildMoney/lbl_Value", NetworkData.UserInfo.instance.GetGoods(WealthType.guild_gold).ToString("#,##0"));

        // changeCastle was set by the last UpdateCastleInfo for currentCastleIndex, so the layout
        // follows the castle shown on screen.
        if (changeCastle)
        {
            UpdateChangeCastleUI(_target);
        }else
        {
            UpdateTenderUI(_target);
        }

        // The popup is found again through this screen's hierarchy, which works only because it
        // was just parented here under the name "Popup_Tender".
        UIEventTrigger _trigger = transform.Find("Popup_Tender/btn_Close").GetComponent<UIEventTrigger>();
        if(_trigger != null)
        {
            EventDelegate e = new EventDelegate(this, "OnClick_ClosePopupTender");
            e.parameters[0] = new EventDelegate.Parameter();
            e.parameters[0].obj = _target;
            e.parameters[0].expectedType = typeof(Transform);
            _trigger.onClick.Add(e);
        }

        _trigger = transform.Find("Popup_Tender/TenderInfo/btn_Tender").GetComponent<UIEventTrigger>();
        if(_trigger != null)
        {
            _trigger.onClick.Add(new EventDelegate(this, "OnClickTender"));
        }

        Transform _child = null;

        // Keypad children named "0" to "9" are wired to OnClickNumber with their own Transform,
        // and the digit is read back from that name; a missing key only logs a warning.
        for (int i = 0; i < 10; i++)
        {
            _child = _target.Find(string.Format("Caculate/{0}", i));
            if(_child == null)
            {
                Debug.LogWarning(string.Format("Not Found Target : Caculate/{0}", i));
                continue;
            }

            _trigger = _child.GetComponent<UIEventTrigger>();

            EventDelegate e = new EventDelegate(this, "OnClickNumber");
            e.parameters[0] = new EventDelegate.Parameter();
            e.parameters[0].expectedType = typeof(Transform);
            e.parameters[0].obj = _child;
            _trigger.onClick.Add(e);
        }

        _child = _target.Find(string.Format("Caculate/Back"));
        if(_child != null)
        {
            _trigger = _child.GetComponent<UIEventTrigger>();
            if(_trigger != null)
            {
                _trigger.onClick.Add(new EventDelegate(this, "OnClickClearNumber"));
            }
        }
    }

    #region UI Update
    /// <summary>
    /// Writes the fixed localized captions of the left, center and right panels once, at open time.
    /// </summary>
    void UpdateFrameUI()
    {
        CommonMethod.UpdateUILabel(transform, "Panel_TopMenu/BackGroup/LB_PageName", CommonMethod.GetLocalText("IDS_Guild_Occup_Title"));

        Transform _target = transform.Find("Left");
        CommonMethod.UpdateUILabel(_target, "AuctionTime/lbl_EndText", CommonMethod.GetLocalText("IDS_Occup_Bid_Time_End"));

        _target = transform.Find("Center");
        CommonMethod.UpdateUILabel(_target, "Guild/lbl_Name", CommonMethod.GetLocalText("IDS_Occupy_Guild"));
        CommonMethod.UpdateUILabel(_target, "RewardInfo/lbl_Name", CommonMethod.GetLocalText("IDS_Occup_Reward"));
        CommonMethod.UpdateUILabel(_target, "ButtonSet/btn_Reward/lbl_ButtonName", CommonMethod.GetLocalText("IDS_Occup_Reward_All"));
        CommonMethod.UpdateUILabel(_target, "ButtonSet/btn_Rule/lbl_ButtonName", CommonMethod.GetLocalText("IDS_Occup_Rule"));
        CommonMethod.UpdateUILabel(_target, "RewardInfo/RewardIcon_01/lbl_ItemName", CommonMethod.GetLocalText("IDS_Result_UITitle_Exp"));
        CommonMethod.UpdateUILabel(_target, "RewardInfo/RewardIcon_02/lbl_ItemName", CommonMethod.GetLocalText("IDS_Shop_Category_Name_4"));
        CommonMethod.UpdateUILabel(_target, "RewardInfo/RewardIcon_03/lbl_ItemName", CommonMethod.GetLocalText("IDS_Guild_wealth_Point"));

        _target = transform.Find("Right");
        CommonMethod.UpdateUILabel(_target, "lbl_Name", CommonMethod.GetLocalText("IDS_Occup_Guild"));
        CommonMethod.UpdateUILabel(_target, "btn_Update/lbl_ButtonName", CommonMethod.GetLocalText("IDS_QuestInfo_Title_GradeUpdate"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/lbl_TenderInfo", CommonMethod.GetLocalText("IDS_My_Bid_Info"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/btn_Tender/lbl_Tender", CommonMethod.GetLocalText("IDS_Occup_Bid_Confirm"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/btn_Entry/lbl_Entry", CommonMethod.GetLocalText("IDS_Occup_Entry_Button"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/btn_Cancel/lbl_Cancel", CommonMethod.GetLocalText("IDS_Auction_Cancel"));
    }

    /// <summary>
    /// Hides the center and right panels before the first selection; OnClickCastleItem shows them
    /// again.
    /// </summary>
    void UpdateDetailPage(bool _visible)
    {
        transform.Find("Center").gameObject.SetActive(_visible);
        transform.Find("Right").gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Refreshes a castle's grid item: its name, minimum tender, my guild's rank for this castle or
    /// "-", and the bid marker. It also registers the click that requests the castle's info.
    /// </summary>
    void UpdateCastleItemInfo(Transform _target, CastleData _data)
    {
        CommonMethod.UpdateUILabel(
            _target, "lbl_CastleName", _data.castleName);
        CommonMethod.UpdateUILabel(
            _target, "lbl_AuctionRank", CommonMethod.GetLocalText("IDS_Occup_Bid_Rank"));
        CommonMethod.UpdateUILabel(
            _target, "lbl_MinTender", CommonMethod.GetLocalText("IDS_Occup_Bid_Value_Min"));
        CommonMethod.UpdateUILabel(
            _target, "lbl_MinTender/lbl_MinTenderValue", _data.baseTenderMoney.ToString());
        CommonMethod.UpdateUILabel(
            _target, "lbl_Tender", CommonMethod.GetLocalText("IDS_Occup_Intender"));

        // The marker and rank appear only on the castle my guild bid on, so these labels change
        // whenever myGuildTenderCastleID changes.
        bool _visible = myGuildTenderCastleID == _data.regionCode;

        string _rank = myGuildTenderCastleID == _data.regionCode ? myGuildRank.ToString() : "-";
        CommonMethod.UpdateUILabel(
            _target, "lbl_AuctionRank/lbl_AuctionRank_Value", CommonMethod.GetLocalText("IDS_Occup_Bid_Rank_Count", _rank));

        Transform _child = _target.Find("lbl_Tender");
        _child.gameObject.SetActive(_visible);

        // The click goes through OnClickSendCastleItemInfo, which asks the server first; the
        // detail view is redrawn when the reply arrives.
        UIEventTrigger _trigger = _target.GetComponent<UIEventTrigger>();
        EventDelegate e = new EventDelegate(this, "OnClickSendCastleItemInfo");
        e.parameters[0] = new EventDelegate.Parameter();
        e.parameters[0].expectedType = typeof(Transform);
        e.parameters[0].obj = _target;
        _trigger.onClick.Add(e);
    }

    /// <summary>
    /// Shows the castle's name and description and recomputes changeCastle for it. For example,
    /// with a bid on castle 101 and castle 102 selected, changeCastle becomes true; with no bid
    /// (0), it stays false.
    /// </summary>
    void UpdateCastleInfo(int _castleID)
    {
        if (_castleID > lst_castleData.Count)
        {
            return;
        }

        var _data = lst_castleData[_castleID];

        changeCastle = myGuildTenderCastleID != _data.regionCode && myGuildTenderCastleID > 0;

        var _target = transform.Find("Center/Castle");
        CommonMethod.UpdateUILabel(_target, "lbl_Name", _data.castleName);
        CommonMethod.UpdateUILabel(_target, "Desc/lbl_Desc", _data.castleDesc);
    }

    /// <summary>
    /// Shows the occupying guild's name and flag, and hides the icon and info button when the flag
    /// table has no row for the mark.
    /// </summary>
    void UpdateOccupationGuildMaster(int _castleID)
    {
        if (_castleID > lst_castleData.Count)
        {
            return;
        }

        var _data = lst_castleData[_castleID];
        var _target = transform.Find("Center/Guild");

        // The "no owner" text replaces the name only in this local copy of the struct, so
        // lst_castleData keeps the empty name that CheckOccupyCastle and OnClickEnter compare
        // against.
        if(string.IsNullOrEmpty(_data.occupyGuild.guildName))
        {
            _data.occupyGuild.guildName = CommonMethod.GetLocalText("IDS_Not_Owner");
        }

        CommonMethod.UpdateUILabel(_target, "lbl_GuildMasterName", _data.occupyGuild.guildName);
        
        TableDataGuildFlag _guildFlag = TableManager.instance.tableDataGuildFlag.GetData(_data.occupyGuild.guildMark);
        if(_guildFlag == null)
        {
            _target.Find("spt_GuildIcon").gameObject.SetActive(false);
            _target.Find("btn_Info").gameObject.SetActive(false);
            return;
        }

        // The info button is hidden whether or not a flag is found.
        _target.Find("btn_Info").gameObject.SetActive(false);

        CommonMethod.UpdateUISprite(_target, "spt_GuildIcon", _guildFlag.sprite_name);
    }

    /// <summary>
    /// Fills my guild's row in the right panel from GuildData when the selected castle is the one
    /// my guild bid on, and hides that row and the cancel button otherwise.
    /// </summary>
    void UpdateMyGuildInfo(int _castleID)
    {
        if (_castleID > lst_castleData.Count)
        {
            return;
        }

        var _data = lst_castleData[_castleID];

        var _target = transform.Find("Right/TenderInfo/GuildInfo");

        if (myGuildTenderCastleID == _data.regionCode)
        {
            _target.gameObject.SetActive(true);
            _target.Find("btn_Detail").gameObject.SetActive(false);
            CommonMethod.UpdateUILabel(_target, "lbl_Rank", myGuildRank.ToString());
            CommonMethod.UpdateUILabel(_target, "lbl_Level", string.Format("LV {0}", GuildData.GuildLevel()));
            CommonMethod.UpdateUILabel(_target, "lbl_GuildMasterName", GuildData.GuildName());
            CommonMethod.UpdateUILabel(_target, "lbl_TenderMoney", myGuildTenderMoney.ToString());

            // Only the guild leader, matched by player name, sees the cancel-bid button.
            if(GuildData.GuildLeader() == CommonMethod.GetLocalPlayerName())
            {
                CommonMethod.UpdateGameObjectVisible(transform, "Right/TenderInfo/btn_Cancel", true);
            }else
            {
                CommonMethod.UpdateGameObjectVisible(transform, "Right/TenderInfo/btn_Cancel", false);
            }

            string guildMark = GuildData.GetGuildMark();

            if (string.IsNullOrEmpty(guildMark))
            {
                _target.Find("spt_GuildIcon").gameObject.SetActive(false);
                return;
            }

            CommonMethod.UpdateUISprite(_target, "spt_GuildIcon", guildMark);
        }
        else
        {
            _target.gameObject.SetActive(false);
            CommonMethod.UpdateGameObjectVisible(transform, "Right/TenderInfo/btn_Cancel", false);
        }
    }

    /// <summary>
    /// Fills the three ranking rows of the right panel in rank order; rows without a matching guild
    /// get a default GuildInfo, which UpdateTenderGuildInfo hides.
    /// </summary>
    void UpdateTenderGuildRank(int _castleIndex)
    {
        if (_castleIndex > lst_castleData.Count)
        {
            return;
        }

        var _data = lst_castleData[_castleIndex];
        
        GuildInfo _guildInfo;

        List<int> _rankIdx = GetRankIndex(_data.lst_guild);

        // The UI has exactly three rows, GuildInfo_01 to GuildInfo_03, so extra indices from ties
        // in GetRankIndex are not shown.
        for (int i = 0; i < 3; i++)
        {
            if(i >= _rankIdx.Count)
            {
                _guildInfo = new GuildInfo();
            }else
            {
                _guildInfo = _data.lst_guild[_rankIdx[i]];
            }

            UpdateTenderGuildInfo(transform.Find(string.Format("Right/Rank/GuildInfo_0{0}", (i + 1))), _guildInfo);
        }
    }

    /// <summary>
    /// Returns the list positions of guilds in rank order 1, 2, 3. For example, ranks [2, 1, 0]
    /// give [1, 0]: rank 1 is at index 1, rank 2 at index 0, and the rank-0 padding entry matches
    /// no rank.
    /// </summary>
    List<int> GetRankIndex(List<GuildInfo> _info)
    {
        int _currentRank = 1;
        int _count = 0;

        List<int> _indexs = new List<int>();

        // Each pass collects every guild with the current rank, so guilds that share a rank all
        // appear, in list order.
        for (int i = 0; i < 3; i++)
        {
            // Stops early once as many indices have been collected as there are entries.
            if(_count >= _info.Count)
            {
                break;
            }

            for (int j = 0; j < _info.Count; j++)
            {
                if(_info[j].guildRank == _currentRank)
                {
                    _indexs.Add(j);
                    ++_count;
                }
            }
            ++_currentRank;
        }

        return _indexs;
    }

    /// <summary>
    /// Shows one ranking row, or hides it when the guild name is empty, which is how padded and
    /// default entries disappear.
    /// </summary>
    void UpdateTenderGuildInfo(Transform _target, GuildInfo _data)
    {
        // This check depends on the padding entries being default GuildInfo values with a null
        // name.
        if(string.IsNullOrEmpty(_data.guildName))
        {
            _target.gameObject.SetActive(false);
            return;
        }

        CommonMethod.UpdateGameObjectVisible(_target, "btn_Detail", false);

        _target.gameObject.SetActive(true);
        CommonMethod.UpdateUILabel(_target, "lbl_GuildMasterName", _data.guildName);
        CommonMethod.UpdateUILabel(_target, "lbl_TenderMoney", _data.tenderMoney.ToString());
        CommonMethod.UpdateUILabel(_target, "lbl_Level", string.Format("LV {0}", _data.guildLevel));
        CommonMethod.UpdateUILabel(_target, "lbl_Rank", _data.guildRank.ToString());

        TableDataGuildFlag _guildFlag = TableManager.instance.tableDataGuildFlag.GetData(_data.guildMark);
        if (_guildFlag == null)
        {
            return;
        }

        CommonMethod.UpdateUISprite(_target, "spt_GuildIcon", _guildFlag.sprite_name);
    }

    /// <summary>
    /// Sets up the popup for moving my bid to the selected castle: it shows the fee and the
    /// base-plus-fee total, names the target castle, and hides the digit input and current-bid
    /// rows.
    /// </summary>
    void UpdateChangeCastleUI(Transform _target)
    {
        CommonMethod.UpdateUILabel(_target, "lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Occup_Bid"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/spt_Frame/lbl_CastleTender", CommonMethod.GetLocalText("IDS_Castle_Bid"));

        CommonMethod.UpdateUILabel(_target, "TenderInfo/CurrentGuildMoney/lbl_Name", CommonMethod.GetLocalText("IDS_Have_GuildGold"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/MaxTenderValue/lbl_Name", CommonMethod.GetLocalText("IDS_Fees"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/MinTenderValue/lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Bid_Change"));

        CommonMethod.UpdateUILabel(_target, "TenderInfo/btn_Tender/lbl_Tender", CommonMethod.GetLocalText("IDS_Occup_Bid_Confirm"));

        CommonMethod.UpdateUILabel(_target, "TenderInfo/ChangeCastle/lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Change"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/ChangeTip/lbl_Text", CommonMethod.GetLocalText("IDS_Change_Fees_Desc"));

        // Reads the castle that currentCastleIndex points to, which is the selected castle, not my
        // guild's current bid castle.
        CastleData _castleData = lst_castleData[currentCastleIndex];

        CommonMethod.UpdateUILabel(_target, "TenderInfo/MaxTenderValue/lbl_Value", _castleData.auctionFeesValue.ToString("#,##0"));
        // Shows base tender plus fee; for example, a base of 1,000 and a fee of 200 show "1,200".
        CommonMethod.UpdateUILabel(_target, "TenderInfo/MinTenderValue/lbl_Value", (_castleData.baseTenderMoney + _castleData.auctionFeesValue).ToString("#,##0"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/ChangeCastle/lbl_Value", _castleData.castleName);

        Transform _child = _target.Find("TenderInfo/ChangeCastle");
        if(_child != null)
        {
            _child.gameObject.SetActive(true);
        }

        _child = _target.Find("TenderInfo/ChangeTip");
        if(_child != null)
        {
            _child.gameObject.SetActive(true);
        }

        _child = _target.Find("TenderInfo/Input");
        if(_child != null)
        {
            _child.gameObject.SetActive(false);
        }

        _child = _target.Find("TenderInfo/CurrentTenderValue");
        if(_child != null)
        {
            _child.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets up the normal bid popup: it shows the input and current-bid rows, resets the typed
    /// amount, and shows the allowed minimum and maximum and my guild's existing bid.
    /// </summary>
    void UpdateTenderUI(Transform _target)
    {
        CommonMethod.UpdateUILabel(_target, "lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Occup_Bid"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/spt_Frame/lbl_CastleTender", CommonMethod.GetLocalText("IDS_Castle_Bid"));

        CommonMethod.UpdateUILabel(_target, "TenderInfo/CurrentGuildMoney/lbl_Name", CommonMethod.GetLocalText("IDS_Have_GuildGold"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/CurrentTenderValue/lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Bid_Value"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/MaxTenderValue/lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Bid_Max"));
        CommonMethod.UpdateUILabel(_target, "TenderInfo/MinTenderValue/lbl_Name", CommonMethod.GetLocalText("IDS_Castle_Bid_Min"));

        CommonMethod.UpdateUILabel(_target, "TenderInfo/btn_Tender/lbl_Tender", CommonMethod.GetLocalText("IDS_Occup_Bid_Confirm"));

        Transform _child = _target.Find("TenderInfo/ChangeCastle");
        if (_child != null)
        {
            _child.gameObject.SetActive(false);
        }

        _child = _target.Find("TenderInfo/ChangeTip");
        if (_child != null)
        {
            _child.gameObject.SetActive(false);
        }

        _child = _target.Find("TenderInfo/Input");
        if (_child != null)
        {
            _child.gameObject.SetActive(true);
        }

        _child = _target.Find("TenderInfo/CurrentTenderValue");
        if (_child != null)
        {
            _child.gameObject.SetActive(true);
        }

        // Resets the typed amount to 0, so a reopened popup never carries over digits typed
        // before.
        OnClickClearNumber();

        // Both limits are computed from the selected castle's ranking data, the same way
        // OnClickTender checks them.
        string _minValue = GetCastleMinMoney(lst_castleData[currentCastleIndex]).ToString("#,##0");
        string _maxValue = GetCastleMaxMoney(lst_castleData[currentCastleIndex]).ToString("#,##0");

        CommonMethod.UpdateUILabel(_target, "TenderInfo/MinTenderValue/lbl_Value", _minValue);
        CommonMethod.UpdateUILabel(_target, "TenderInfo/MaxTenderValue/lbl_Value", _maxValue);

        CommonMethod.UpdateUILabel(_target, "TenderInfo/CurrentTenderValue/lbl_Value", myGuildTenderMoney.ToString("#,##0"));
    }
    #endregion

    #region Variable Update
    /// <summary>
    /// Rebuilds lst_castleData and dic_castleID from the castle table. A castle is kept only when a
    /// battle row exists under the same table key and onoffdisplay is nonzero. Each kept castle
    /// gets its rewards, tender limits and an empty guild list.
    /// </summary>
    void CreateBaseData()
    {
        int _index = 0;

        CastleData _data;

        TableDataBaseCastleBattle _dataTenderTime = null;
        TableDataBaseCastle _dataBaseCastle = null;

        dic_castleID = new Dictionary<int, int>();
        lst_castleData = new List<CastleData>();

        // List order, and so the grid names and indices, follows the table's enumeration order.
        var e = TableManager.instance.tableDataBaseCastle.GetEnumerator();
        while (e.MoveNext())
        {
            // The battle row is looked up by the castle table's key, while the castle is later
            // identified by reference_id.
            _dataTenderTime = TableManager.instance.tableDataBaseCastleBattle.GetData(e.Current.Key);
            if (_dataTenderTime == null)
            {
                continue;
            }
			
            _dataBaseCastle = e.Current.Value;

            if(_dataBaseCastle.onoffdisplay == 0)
            {
                continue;
            }

            _data = new CastleData();
            _data.occupyGuild = new GuildInfo();

            _data.regionCode = _dataBaseCastle.reference_id;
            _data.castleName = CommonMethod.GetLocalText(_dataTenderTime.name);
            _data.castleDesc = CommonMethod.GetLocalText(_dataTenderTime.desc);

            _data.baseTenderMoney = _dataBaseCastle.baseAuctionGuildGold;
            _data.minTenderMoney = _dataBaseCastle.minAuctionGuildGold;
            _data.maxTenderMoney = _dataBaseCastle.maxAuctionGuildGold;
            _data.auctionFeesValue = _dataBaseCastle.auctionFeesValue;

            _data.success = new CastleOccupationReward(_dataTenderTime, true);
            _data.fail = new CastleOccupationReward(_dataTenderTime, false);

            _data.lst_guild = new List<GuildInfo>();

            // Dictionary.Add throws if two displayed castles share a reference_id.
            dic_castleID.Add(_data.regionCode, _index);
            lst_castleData.Add(_data);
            ++_index;
        }

        // Resets the selection to the first castle; the Open methods then select grid item "1".
        currentCastleIndex = 0;
    }

    /// <summary>
    /// Checks that a region code maps to a valid list index and reads that entry, but changes
    /// nothing.
    /// </summary>
    void UpdateCastleData(int _castleID)
    {
        if(!dic_castleID.ContainsKey(_castleID))
        {
            return;
        }

        int _index = dic_castleID[_castleID];
        if(_index >= lst_castleData.Count)
        {
            Debug.LogWarning("Castle Data List Count Over");
            return;
        }

        var _data = lst_castleData[_index];
    }

    /// <summary>
    /// Applies the server's info reply for one castle. It syncs my guild's bid castle, rank and
    /// amount, stores the occupant, and replaces the castle's guild list with up to three bidders.
    /// It then redraws the selection and item, clears the pending-request flag, and opens the
    /// tender popup if the request came from the bid button.
    /// </summary>
    public void UpdateCastleAuctionItem(Receive_CastleAuctionInfo _castleAuctionInfo)
    {
        if (!dic_castleID.ContainsKey((int)_castleAuctionInfo.castleID))
        {
            return;
        }

        int _castleIndex = dic_castleID[(int)_castleAuctionInfo.castleID];
        var _castleInfo = lst_castleData[_castleIndex];

        // When the server names a different castle for my guild, that castle's grid item is
        // redrawn and the my-guild fields are replaced; the redraw happens before the fields
        // change.
        if(_castleAuctionInfo.myGuildCastle != 0 && myGuildTenderCastleID != _castleAuctionInfo.myGuildCastle)
        {
            int _myGuildCastleIndex = dic_castleID[(int)_castleAuctionInfo.myGuildCastle];

            var _myGuildCastleData = lst_castleData[_myGuildCastleIndex];

            UpdateCastleItemInfo(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _myGuildCastleIndex + 1)), _myGuildCastleData);

            myGuildRank = (int)_castleAuctionInfo.myGuildRank;
            myGuildTenderCastleID = (int)_castleAuctionInfo.myGuildCastle;
            myGuildTenderMoney = _castleAuctionInfo.myGuildBidGold;
        }

        // Zero values are treated as "not sent" and leave the stored rank and bid amount as they
        // were.
        if (_castleAuctionInfo.myGuildRank != 0)
            myGuildRank = (int)_castleAuctionInfo.myGuildRank;

        if (_castleAuctionInfo.myGuildBidGold != 0)
            myGuildTenderMoney = _castleAuctionInfo.myGuildBidGold;

        // occupyGuild is a struct field of a copy, so these changes take effect only through the
        // write-back into the list further down.
        _castleInfo.occupyGuild.guildName = _castleAuctionInfo.occupyGuildName;
        _castleInfo.occupyGuild.guildMark = (int)_castleAuctionInfo.occupyGuildMark;

        // Clearing and refilling mutates the list shared with lst_castleData, so the stored entry
        // holds exactly three guilds afterwards.
        _castleInfo.lst_guild.Clear();
        for (int i = 0; i < 3; ++i)
        {
            if(i >= _castleAuctionInfo.lst_auctionInfo.Count)
            {
                _castleInfo.lst_guild.Add(new GuildInfo());
                continue;
            }

            GuildInfo _guildInfo;

            _guildInfo = new GuildInfo();
            _guildInfo.guildRank = (int)_castleAuctionInfo.lst_auctionInfo[i].rank;
            _guildInfo.guildMark = (int)_castleAuctionInfo.lst_auctionInfo[i].guildMark;
            _guildInfo.guildName = _castleAuctionInfo.lst_auctionInfo[i].guildName;
            _guildInfo.tenderMoney = _castleAuctionInfo.lst_auctionInfo[i].totalBidGold;

            _guildInfo.guildLevel = TableManager.instance.GetGuildExpToLevel((long)_castleAuctionInfo.lst_auctionInfo[i].guildTotalExp);
            _guildInfo.idx = _castleAuctionInfo.lst_auctionInfo[i].guildIdx;
            _castleInfo.lst_guild.Add(_guildInfo);
        }

        // Writes the copy back so the new occupant name and mark are kept.
        lst_castleData[_castleIndex] = _castleInfo;

        // The reply moves the selection to this castle even if the user clicked another one in the
        // meantime.
        OnClickCastleItem(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _castleIndex + 1)));
        UpdateCastleItemInfo(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _castleIndex + 1)), _castleInfo);
        // Clearing this only after the redraw lets the next list click send a new request.
        sendCastleItemInfo = false;

        // The popup opens only after the data above is current, so its limits reflect this reply.
        if (sendCastleInfoForBidding)
        {
            OpenBiddingPopup();
            sendCastleInfoForBidding = false;
        }
    }

    /// <summary>
    /// Applies a successful bid reply. It clears the marker on my guild's previous castle if the
    /// bid moved, stores the new rank, bid amount and guild gold balance, refills the castle's
    /// three ranking slots, redraws, and shows a success tooltip.
    /// </summary>
    public void UpdateCastleAuctionItem(Receive_CastleAuctionBid _bidInfo)
    {
        if (!dic_castleID.ContainsKey((int)_bidInfo.castleID))
        {
            return;
        }

        // A bid on a different castle moves my guild's marker; the old item is redrawn after
        // myGuildTenderCastleID changes, so its marker and rank go away.
        if(_bidInfo.castleID != myGuildTenderCastleID && myGuildTenderCastleID != 0)
        {
            int _myBeforeCastleIndex = dic_castleID[myGuildTenderCastleID];

            CastleData _beforeCastleData = lst_castleData[_myBeforeCastleIndex];

            myGuildTenderCastleID = (int)_bidInfo.castleID;

            UpdateCastleItemInfo(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _myBeforeCastleIndex + 1)), _beforeCastleData);
        }

        int _castleIndex = dic_castleID[(int)_bidInfo.castleID];
        var _castleInfo = lst_castleData[_castleIndex];

        // The server's final rank and bid replace the local values, so the popup limits next time
        // include this bid.
        myGuildRank = (int)_bidInfo.finalRank;
        myGuildTenderCastleID = _castleInfo.regionCode;
        myGuildTenderMoney = _bidInfo.finalBidGuildGold;

        // GetGoods reads this balance back when the next bid is checked against guild gold.
        NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, (long)_bidInfo.finalGuildgold);

        // The list is shared with the stored struct, so no write-back is needed, and the occupant
        // is left unchanged.
        _castleInfo.lst_guild.Clear();
        for (int i = 0; i < 3; ++i)
        {
            if (i >= _bidInfo.lst_auctionInfo.Count)
            {
                _castleInfo.lst_guild.Add(new GuildInfo());
                continue;
            }

            GuildInfo _guildInfo;

            _guildInfo = new GuildInfo();
            _guildInfo.guildRank = (int)_bidInfo.lst_auctionInfo[i].rank;
            _guildInfo.guildMark = (int)_bidInfo.lst_auctionInfo[i].guildMark;
            _guildInfo.guildName = _bidInfo.lst_auctionInfo[i].guildName;
            _guildInfo.tenderMoney = _bidInfo.lst_auctionInfo[i].totalBidGold;

            _guildInfo.guildLevel = TableManager.instance.GetGuildExpToLevel((long)_bidInfo.lst_auctionInfo[i].guildTotalExp);
            _castleInfo.lst_guild.Add(_guildInfo);
        }

        OnClickCastleItem(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _castleIndex + 1)));
        UpdateCastleItemInfo(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _castleIndex + 1)), _castleInfo);

        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Bid_Goods_Success"));
    }

    /// <summary>
    /// Applies a cancelled bid: it refunds the gold balance from the reply, clears all my-guild bid
    /// fields, and redraws the castle so its marker, rank and cancel button disappear.
    /// </summary>
    public void UpdateCastleAuctionItem(Receive_CastleAuctionGiveup _giveup)
    {
        NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, (long)_giveup.finalGuildGold);

        // A zero castle ID is the "no bid" state that OnClickOpenBiddingPopup, GetCastleMinMoney
        // and the grid labels test for.
        myGuildRank = 0;
        myGuildTenderCastleID = 0;
        myGuildTenderMoney = 0;

        int _index = dic_castleID[(int)_giveup.castleID];
        var _castleInfo = lst_castleData[_index];

        OnClickCastleItem(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _index + 1)));
        UpdateCastleItemInfo(transform.Find(string.Format("Left/Panel_CastleList/Grid/{0}", _index + 1)), _castleInfo);
    }

    /// <summary>
    /// Returns the highest bid among the selected castle's guilds, or 0 if there are none; padded
    /// entries contribute 0.
    /// </summary>
    ulong GetCurrentRankerMoney()
    {
        var _currentCastleData = lst_castleData[currentCastleIndex];

        var _rankers = _currentCastleData.lst_guild;
        if (_rankers == null)
        {
            return 0;
        }

        ulong _rankerMoney = 0;

        for (int i = 0; i < _rankers.Count; i++)
        {
            if (_rankers[i].tenderMoney > _rankerMoney)
            {
                _rankerMoney = _rankers[i].tenderMoney;
            }
        }

        return _rankerMoney;
    }

    /// <summary>
    /// Counts the selected castle's guild slots that have a name, so the three padding entries of
    /// an empty auction give 0.
    /// </summary>
    int GetCurrentRankerCount()
    {
        var _currentCastleData = lst_castleData[currentCastleIndex];

        var _rankers = _currentCastleData.lst_guild;
        if (_rankers == null)
        {
            return 0;
        }

        int _count = 0;

        for (int i = 0; i < _rankers.Count; i++)
        {
            if(string.IsNullOrEmpty(_rankers[i].guildName))
            {
                continue;
            }

            ++_count;
        }

        return _count;
    }

    /// <summary>
    /// Minimum typed bid. It is base plus min when nobody has bid yet or when my guild holds no bid
    /// anywhere, and only the min increment when others have bid and my guild already holds a bid.
    /// For example, base 1,000 and min 100 give 1,100 or 100.
    /// </summary>
    ulong GetCastleMinMoney(CastleData _data)
    {
        ulong _money = 0;
        
        int _rankerCount = GetCurrentRankerCount();

        // The ranker count comes from currentCastleIndex, not from _data, so the result is right
        // only for the selected castle.
        if(_rankerCount > 0)
        {
            if(myGuildTenderCastleID == 0)
            {
                _money = (ulong)(_data.baseTenderMoney + _data.minTenderMoney);
            }else
            {
                _money = (ulong)_data.minTenderMoney;
            }
        }else
        {
            _money = (ulong)(_data.baseTenderMoney + _data.minTenderMoney);
        }

        return _money;
    }

    /// <summary>
    /// Maximum typed bid. With bidders, it is the top bid plus the min increment, less what my
    /// guild already bid; for example, a top bid of 5,000, min 100 and my bid of 3,000 give 2,100.
    /// Without bidders, it is base plus max.
    /// </summary>
    ulong GetCastleMaxMoney(CastleData _data)
    {
        ulong _money = 0;

        int _rankerCount = GetCurrentRankerCount();
        ulong _rankerMoney = GetCurrentRankerMoney();

        // Both the count and the top bid are read from the selected castle, like in
        // GetCastleMinMoney.
        if (_rankerCount > 0)
        {
            _money = _rankerMoney + (ulong)_data.minTenderMoney - myGuildTenderMoney;
        }else
        {
            _money = (ulong)(_data.baseTenderMoney + _data.maxTenderMoney);
        }

        return _money;
    }

    /// <summary>
    /// Returns true if any guild on the selected castle has exactly this total bid, which
    /// OnClickTender uses to reject a tie.
    /// </summary>
    bool CheckRankerMoney(ulong _money)
    {
        var _data = lst_castleData[currentCastleIndex];

        for (int i = 0; i < _data.lst_guild.Count; i++)
        {
            if(_data.lst_guild[i].tenderMoney == _money)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the guild with rank 1 on the selected castle has my guild's name. With no
    /// rank-1 guild, an empty string is compared instead.
    /// </summary>
    bool CheckFirstRanker()
    {
        var _data = lst_castleData[currentCastleIndex];

        string _firstRanker = string.Empty;

        for (int i = 0; i < _data.lst_guild.Count; i++)
        {
            if (_data.lst_guild[i].guildRank == 1)
            {
                _firstRanker = _data.lst_guild[i].guildName;
                break;
            }
        }

        string _myGuild = GuildData.GuildName();

        // string.Equals is ordinal, so the match is exact and case-sensitive.
        return string.Equals(_firstRanker, _myGuild);
    }

    /// <summary>
    /// Returns true if the named guild occupies any castle in the list; OnClickOpenBiddingPopup
    /// uses this to stop an occupying guild from bidding.
    /// </summary>
    bool CheckOccupyCastle(string _guildName)
    {
        for (int i = 0; i < lst_castleData.Count; i++)
        {
            CastleData _data = lst_castleData[i];
            if(_data.occupyGuild.guildName == _guildName)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region NetworkCallBack
    /// <summary>
    /// Counts down the auction in seconds from now, updating the hours and minutes label each
    /// second. It then closes bidding, opens entry, waits out the entry time and shows the
    /// entry-end text.
    /// </summary>
    IEnumerator _CastleUpdateAuctionTime(ulong _tenderEndTime, ulong _enterTime)
    {
        // The server sends relative seconds, so the deadline is fixed once against the local
        // clock, and later waits measure against it.
        DateTime _time = System.DateTime.Now.AddSeconds(_tenderEndTime);
        TimeSpan _auctionTime = _time - System.DateTime.Now;

        if (_auctionTime.TotalSeconds > 0)
        {
            // TimeSpan.Hours is only the hours component (0 to 23), so a remaining time over a day
            // shows without its days.
            CommonMethod.UpdateUILabel(transform, "Left/AuctionTime/lbl_RemainTime", CommonMethod.GetLocalText("IDS_Occup_Time_Count", _auctionTime.Hours.ToString(), _auctionTime.Minutes.ToString()));
            while (_auctionTime.TotalSeconds > 0)
            {
                yield return new WaitForSeconds(1f);
                _auctionTime = _time - System.DateTime.Now;

                CommonMethod.UpdateUILabel(transform, "Left/AuctionTime/lbl_RemainTime", CommonMethod.GetLocalText("IDS_Occup_Time_Count", _auctionTime.Hours.ToString(), _auctionTime.Minutes.ToString()));
            }
        }

        // These two flags switch at the same moment: OpenBiddingPopup then refuses, and
        // OnClickEnter then allows.
        tenderPossible = false;
        CommonMethod.UpdateUILabel(transform, "Left/AuctionTime/lbl_RemainTime", CommonMethod.GetLocalText("IDS_Guild_Occup_Preparing"));
        enterPossible = true;

        // The entry wait starts when bidding ends, not when the screen opened.
        _time = System.DateTime.Now.AddSeconds(_enterTime);
        TimeSpan _enterTime2 = _time - System.DateTime.Now;

        while (_enterTime2.TotalSeconds > 0)
        {
            _enterTime2 = _time - System.DateTime.Now;
            yield return new WaitForSeconds(1f);
        }

        CommonMethod.UpdateUILabel(transform, "Left/AuctionTime/lbl_RemainTime", CommonMethod.GetLocalText("IDS_Occup_Entry_End"));
    }

    /// <summary>
    /// Waits the given seconds once, then sets the remaining-time label to the entry-end notice.
    /// </summary>
    IEnumerator _CastleOccupationTime(ulong _enterTime)
    {
        DateTime _time = System.DateTime.Now.AddSeconds(_enterTime);
        TimeSpan _auctionTime = _time - System.DateTime.Now;

        if (_auctionTime.TotalSeconds > 0)
        {
            yield return new WaitForSeconds((float)_auctionTime.TotalSeconds);
        }

        CommonMethod.UpdateUILabel(transform, "Left/AuctionTime/lbl_RemainTime", CommonMethod.GetLocalText("IDS_Entry_EndTime_Notic"));
    }
    #endregion

    #region UI Events
    /// <summary>
    /// Wires the fixed buttons of the center and right panels by method name; Open calls it once
    /// after the grid is built.
    /// </summary>
    void ButtonRegist()
    {
        UIEventTrigger _trigger;

        _trigger = transform.Find("Center/Guild/btn_Info").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickCurrentOccupationGuildMaster"));

        _trigger = transform.Find("Center/ButtonSet/btn_Reward").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClick_Open_Popup_OccupationReward"));

        _trigger = transform.Find("Center/ButtonSet/btn_Rule").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClick_Open_Popup_Rule"));

        // The refresh button is hidden here and gets no handler.
        transform.Find("Right/btn_Update").gameObject.SetActive(false);

        _trigger = transform.Find("Right/TenderInfo/btn_Tender").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickOpenBiddingPopup"));

        _trigger = transform.Find("Right/TenderInfo/btn_Entry").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickEnter"));

        _trigger = transform.Find("Right/TenderInfo/GuildInfo/btn_Detail").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickMyGuildInfo"));

        _trigger = transform.Find("Right/TenderInfo/btn_Cancel").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickTenderCancel"));
    }

    /// <summary>
    /// Handles a grid click by requesting that castle's auction info from the server. It ignores
    /// the click while an info request or a bidding request is pending. The detail view is redrawn
    /// later in the reply handler.
    /// </summary>
    void OnClickSendCastleItemInfo(Transform _target)
    {
        if(sendCastleItemInfo)
        {
            return;
        }

        if (sendCastleInfoForBidding)
        {
            return;
        }

        string _name = _target.name;
        // The selection changes right away, so a later reply for this request redraws this castle.
        currentCastleIndex = int.Parse(_name) - 1;

        int _code = lst_castleData[currentCastleIndex].regionCode;

        // The flag is set after sending and cleared in
        // UpdateCastleAuctionItem(Receive_CastleAuctionInfo).
        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionInfo(_code));
        sendCastleItemInfo = true;
    }

    /// <summary>
    /// Selects the castle named by the grid item and redraws its item, details, ranking, occupant
    /// and my-guild row from stored data. It then shows the detail panels and moves the selection
    /// frame onto the item.
    /// </summary>
    void OnClickCastleItem(Transform _target)
    {
        string _name = _target.name;
        currentCastleIndex = int.Parse(_name) - 1;

        UpdateCastleItemInfo(_target, lst_castleData[currentCastleIndex]);

        UpdateCastleInfo(currentCastleIndex);
        UpdateTenderGuildRank(currentCastleIndex);
        UpdateOccupationGuildMaster(currentCastleIndex);
        UpdateMyGuildInfo(currentCastleIndex);

        UpdateDetailPage(true);

        // The frame is moved in world position to match the item.
        var _selectFrame = transform.Find("Left/Panel_CastleList/spt_SelectFrame");
        if(_selectFrame == null)
        {
            return;
        }

        _selectFrame.position = _target.position;
    }

    void OnClickCurrentOccupationGuildMaster() 
    {
        Debug.LogWarning(string.Format("OnClickCurrentOccupationGuildMaster"));
    }

    /// <summary>
    /// Requests the selected castle's info and starts a coroutine by the name "RefreshUpdate".
    /// </summary>
    void OnClickUpdateOccupationGuild()
    {
        var _data = lst_castleData[currentCastleIndex];

        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionInfo(_data.regionCode));

        StartCoroutine("RefreshUpdate");
    }

    /// <summary>
    /// Checks the preconditions for bidding and then requests fresh info; the popup itself opens
    /// when the reply arrives. Bidding is refused on a castle other than the one my guild already
    /// bid on, and for any guild that occupies a castle.
    /// </summary>
    void OnClickOpenBiddingPopup()
    {
        if(myGuildTenderCastleID > 0)
        {
            if (myGuildTenderCastleID != lst_castleData[currentCastleIndex].regionCode)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Occup_NotChangeMap"));
                return;
            }
        }

        // This compares my guild's name against every castle's occupant, not just the selected
        // one.
        if (CheckOccupyCastle(GuildData.GuildName()))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Occup_Notic07"));
            return;
        }

        if (sendCastleInfoForBidding)
        {
            return;
        }

        // The info reply sees sendCastleInfoForBidding and calls OpenBiddingPopup.
        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionInfo(lst_castleData[currentCastleIndex].regionCode));
        sendCastleInfoForBidding = true;
    }

    /// <summary>
    /// Closes the reward or rule popup, found by its fixed name "Popup" beside this screen.
    /// </summary>
    void OnClickPopClose()
    {
        var _target = transform.parent.Find("Popup");
        if(_target == null)
        {
            return;
        }

        GameObject.Destroy(_target.gameObject);
    }

    /// <summary>
    /// Opens the reward popup for the selected castle, filling success and fail rewards from
    /// CastleData and the occupation buff text from the world buff table.
    /// </summary>
    void OnClick_Open_Popup_OccupationReward()
    {
        if(currentCastleIndex > lst_castleData.Count)
        {
            return;
        }

        var _data = lst_castleData[currentCastleIndex];

        GameObject o = Instantiate(AssetBundleManager.instance.Load("Prefabs/InGame/Popup_Reward", false, false)) as GameObject;
        if (o == null)
        {
            return;
        }

        Transform _target = o.transform;
        _target.Find("RewardType").gameObject.SetActive(true);
        _target.Find("RuleType").gameObject.SetActive(false);

        // The popup is placed beside this screen under the name "Popup", which is how
        // OnClickPopClose finds it.
        _target.parent = transform.parent;
        _target.localScale = Vector3.one;
        _target.name = "Popup";

        CommonMethod.UpdateUILabel(_target, "lbl_Name", CommonMethod.GetLocalText("IDS_Occup_Reward_Info"));

        CommonMethod.UpdateUILabel(_target, "RewardType/Result/Column/lbl_Win", CommonMethod.GetLocalText("IDS_Occup_Success"));
        CommonMethod.UpdateUILabel(_target, "RewardType/Result/Column/lbl_Lose", CommonMethod.GetLocalText("IDS_Occup_Fail"));
        CommonMethod.UpdateUILabel(_target, "RewardType/Reward/lbl_Name",     CommonMethod.GetLocalText("IDS_Occuping_Reward"));
        CommonMethod.UpdateUILabel(_target, "RewardType/Reward/WahthIcon_01/lbl_Desc", CommonMethod.GetLocalText("IDS_Occup_Reward_Buff"));
        CommonMethod.UpdateUILabel(_target, "RewardType/Reward/WahthIcon_02/lbl_Desc", CommonMethod.GetLocalText("IDS_Occup_Reward_Gold"));
        CommonMethod.UpdateUILabel(_target, "RewardType/Reward/WahthIcon_03/lbl_Desc", CommonMethod.GetLocalText("IDS_Occup_Reward_Gpoint"));

        CommonMethod.UpdateUILabel(_target, "btn_Tender/lbl_Tender", CommonMethod.GetLocalText("IDS_System_Button_Accept"));

        CommonMethod.UpdateUILabel(_target, "RewardType/Result/Exp/lbl_Win", _data.success.exp.ToString());
        CommonMethod.UpdateUILabel(_target, "RewardType/Result/Gold/lbl_Win", _data.success.gold.ToString());
        CommonMethod.UpdateUILabel(_target, "RewardType/Result/GuildPoint/lbl_Win", _data.success.guildPoint.ToString());

        CommonMethod.UpdateUILabel(_target, "RewardType/Result/Exp/lbl_Lose", _data.fail.exp.ToString());
        CommonMethod.UpdateUILabel(_target, "RewardType/Result/Gold/lbl_Lose", _data.fail.gold.ToString());
        CommonMethod.UpdateUILabel(_target, "RewardType/Result/GuildPoint/lbl_Lose", _data.fail.guildPoint.ToString());

        UIEventTrigger _trigger = _target.Find("btn_Tender").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickPopClose"));

        TableDataBaseCastle _data2 = TableManager.instance.tableDataBaseCastle.GetData(_data.regionCode);
        if(_data2 == null)
        {
            return;
        }

        TableDataWorldBuff _data3 = TableManager.instance.tableDataWorldBuff.GetData(_data2.occupyGuildBuffID);
        if(_data3 == null)
        {
            return;
        }

        // The buff value is scaled by 0.01 before formatting; for example, 1500 is shown as "15".
        string _text = CommonMethod.GetLocalText(_data3.messageLocalize, (_data2.occupyGuildBuffValue * 0.01f).ToString());
        CommonMethod.UpdateUILabel(_target, "RewardType/Reward/WahthIcon_01/lbl_Desc", _text);
    }
    /// <summary>
    /// Opens the same popup prefab with the rule section shown instead of the reward section.
    /// </summary>
    void OnClick_Open_Popup_Rule()
    {
        GameObject o = Instantiate(AssetBundleManager.instance.Load("Prefabs/InGame/Popup_Reward", false, false)) as GameObject;
        if (o == null)
        {
            return;
        }

        Transform _target = o.transform;
        _target.Find("RewardType").gameObject.SetActive(false);
        _target.Find("RuleType").gameObject.SetActive(true);

        _target.parent = transform.parent;
        _target.localScale = Vector3.one;
        _target.name = "Popup";

        CommonMethod.UpdateUILabel(_target, "RuleType/lbl_EnterOrExit", CommonMethod.GetLocalText("IDS_Occup_Desc_Title_01"));
        CommonMethod.UpdateUILabel(_target, "RuleType/lbl_EnterOrExitDesc", CommonMethod.GetLocalText("IDS_Occup_Desc_Desc_01"));
        CommonMethod.UpdateUILabel(_target, "RuleType/lbl_BattleRule", CommonMethod.GetLocalText("IDS_Occup_Desc_Title_02"));
        CommonMethod.UpdateUILabel(_target, "RuleType/lbl_BattleRuleDesc", CommonMethod.GetLocalText("IDS_Occup_Desc_Desc_02"));
        CommonMethod.UpdateUILabel(_target, "lbl_Name", CommonMethod.GetLocalText("IDS_Occup_Rule"));

        CommonMethod.UpdateUILabel(_target, "btn_Tender/lbl_Tender", CommonMethod.GetLocalText("IDS_System_Button_Accept"));

        UIEventTrigger _trigger = _target.Find("btn_Tender").GetComponent<UIEventTrigger>();
        _trigger.onClick.Add(new EventDelegate(this, "OnClickPopClose"));
    }
    #region Bidding Function
    /// <summary>
    /// Appends the key's digit, taken from the key object's name, to the typed bid.
    /// </summary>
    void OnClickNumber(Transform _target)
    {
        ulong _num = (ulong)int.Parse(_target.name);

        // Shifts the amount left by one decimal place; for example, 12 followed by key 5 gives
        // 125.
        tenderMoney = tenderMoney * 10 + _num;

        CommonMethod.UpdateUILabel(transform, "Popup_Tender/TenderInfo/Input/lbl_Value", tenderMoney.ToString("#,##0"));
    }

    /// <summary>
    /// Resets the typed bid. The label is written without the thousands separator that
    /// OnClickNumber uses.
    /// </summary>
    void OnClickClearNumber()
    {
        tenderMoney = 0;

        CommonMethod.UpdateUILabel(transform, "Popup_Tender/TenderInfo/Input/lbl_Value", tenderMoney.ToString());
    }

    /// <summary>
    /// Validates and sends a bid. Only the guild leader may bid. In change mode, the amount is the
    /// base tender money; otherwise, the typed amount must be within guild gold, within the min and
    /// max limits, and must not tie an existing total. On success, the bid packet is sent and the
    /// popup is destroyed.
    /// </summary>
    void OnClickTender()
    {
        if(GuildData.GuildLeader() != CommonMethod.GetLocalPlayerName())
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Not_Bid_Member"));
            return;
        }

        var _castleInfo = lst_castleData[currentCastleIndex];

        // In change mode, any typed digits are replaced with the base tender money before the gold
        // check.
        if(changeCastle)
        {
            tenderMoney = (ulong)_castleInfo.baseTenderMoney;

            if (tenderMoney > (ulong)NetworkData.UserInfo.instance.GetGoods(WealthType.guild_gold))
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Bid_Goods_Empty"));
                return;
            }

        }else
        {
            if (tenderMoney > (ulong)NetworkData.UserInfo.instance.GetGoods(WealthType.guild_gold))
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Bid_Goods_Empty"));
                return;
            }

            ulong _minValue = GetCastleMinMoney(_castleInfo);
            ulong _maxValue = GetCastleMaxMoney(_castleInfo);

            if (_minValue > tenderMoney || tenderMoney > _maxValue)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Bid_Goods_Fail"));
                return;
            }

            // The typed amount adds to my guild's existing bid, so the tie check uses the new
            // total; for example, 2,000 typed on top of 3,000 is rejected if some guild has
            // exactly 5,000.
            if(CheckRankerMoney(tenderMoney + myGuildTenderMoney))
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Auction_Error_Notic_02"));
                return;
            }
        }

        // The popup closes before the server answers; the reply arrives in
        // UpdateCastleAuctionItem(Receive_CastleAuctionBid).
        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionBid((uint)lst_castleData[currentCastleIndex].regionCode, tenderMoney));
        OnClick_ClosePopupTender(transform.Find("Popup_Tender"));
    }
    #endregion
    /// <summary>
    /// Allows entry only after bidding has ended, and only for the occupying guild or the guild
    /// that bid on the selected castle. It then asks for confirmation and moves through
    /// OnClickSendPacket.
    /// </summary>
    void OnClickEnter()
    {
        if(!enterPossible)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Occup_Preparing"));
            return;
        }

        var _castleInfo = lst_castleData[currentCastleIndex];

        CastleData _currentCastle = lst_castleData[currentCastleIndex];
        // The occupant's name is compared with the player's guild name; failing that, my guild's
        // bid castle must be the selected castle.
        if (_currentCastle.occupyGuild.guildName != CommonMethod.GetLocalPlayerGuildName())
        {
            if (myGuildTenderCastleID != lst_castleData[currentCastleIndex].regionCode)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Not_BattleGuild"));
                return;
            }
        }

        string _title = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
        string _castleName = _castleInfo.castleName;

        string _message = CommonMethod.GetLocalText("IDS_GuildWar_MoveMsg", _castleName);

        // Ok -> Move to castle.
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message, _title, true, OnClickSendPacket, null, null);
    }

    /// <summary>
    /// Confirms entry: it flags castle occupation on the world map, stores the selected castle's
    /// guild slots (including empty padding) in GuildData, and sends a warp packet with the
    /// castle's region code.
    /// </summary>
    public void OnClickSendPacket()
    {
        UI_WorldMap.instance.SetCastleOccupation(true);

        var _castleInfo = lst_castleData[currentCastleIndex];
        List<GuildData.GuildOccupation> _occupations = new List<GuildData.GuildOccupation>();
        GuildData.GuildOccupation _occupy = null;

        for (int i = 0; i < _castleInfo.lst_guild.Count; i++)
        {
            _occupy = new GuildData.GuildOccupation(_castleInfo.lst_guild[i].guildName, _castleInfo.lst_guild[i].guildMark, _castleInfo.lst_guild[i].idx);
            _occupations.Add(_occupy);
        }

        GuildData.SetOccupationGuilds(_occupations);
        WorldMap_PacketManager.instance.SendPacket(new Request_DungeonPortalWarp(WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)_castleInfo.regionCode));
    }

    /// <summary>
    /// Registers OpenGuildInfo for the guild-info reply and then sends the request, so the callback
    /// is in place before the answer can arrive.
    /// </summary>
    public void OnClickMyGuildInfo()
    {
        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), OpenGuildInfo, null);
        WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Attendance_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
    }

    /// <summary>
    /// Asks for confirmation before cancelling, and only when the selected castle is the one my
    /// guild bid on.
    /// </summary>
    public void OnClickTenderCancel()
    {
        if (lst_castleData[currentCastleIndex].regionCode != myGuildTenderCastleID)
        {
            return;
        }

        string message = CommonMethod.GetLocalText("IDS_Auction_Cancel_Notic");
        string title = CommonMethod.GetLocalText("IDS_Auction_Cancel");
        string yes = CommonMethod.GetLocalText("IDS_Party_Button_Label_Yes");
        string no = CommonMethod.GetLocalText("IDS_Party_Button_Label_No");

        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(title, message, yes, no, OnClickCancel, null, eTitlePopupTwoBtn_Type.DEFAULT);
    }

    /// <summary>
    /// Sends the give-up request and then an info request for the same castle; their replies arrive
    /// through the give-up and auction-info overloads of UpdateCastleAuctionItem.
    /// </summary>
    public void OnClickCancel()
    {
        var _data = lst_castleData[currentCastleIndex];

        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionGiveup((uint)_data.regionCode));
        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionInfo(_data.regionCode));
    }

    public void OnClickSubPopupClose()
    {
        SupportManager.instance.CloseUI(0);
    }

    /// <summary>
    /// Destroys the tender popup; a null target, which happens when the popup is already gone, is
    /// ignored.
    /// </summary>
    void OnClick_ClosePopupTender(Transform _target)
    {
        if(_target == null)
        {
            return;
        }

        GameObject.Destroy(_target.gameObject);
    }

    /// <summary>
    /// Receives the guild-info reply registered in OnClickMyGuildInfo and opens the guild info view
    /// from it.
    /// </summary>
    public void OpenGuildInfo(object param)
    {
        CommonMethod.CreateEventOpenGuildInfo(new RES_GuildInfoDataContainer(param as Receive_Guild_Info));
    }

    /// <summary>
    /// Stores the selected castle's guild slots in GuildData the same way OnClickSendPacket does,
    /// without sending anything.
    /// </summary>
    public void SaveGuildData()
    {
        CastleData _currentCastle = lst_castleData[currentCastleIndex];

        List<GuildData.GuildOccupation> _occupations = new List<GuildData.GuildOccupation>();
        GuildData.GuildOccupation _occupy = null;

        for (int i = 0; i < _currentCastle.lst_guild.Count; i++)
        {
            _occupy = new GuildData.GuildOccupation(_currentCastle.lst_guild[i].guildName, _currentCastle.lst_guild[i].guildMark, _currentCastle.lst_guild[i].idx);
            _occupations.Add(_occupy);
        }

        GuildData.SetOccupationGuilds(_occupations);
    }
    #endregion

    /// <summary>
    /// Fills lst_castleData with generated occupants and bidders: each castle gets an occupant on a
    /// random roll, and castle i gets i % 4 bidders with formatted names and increasing marks,
    /// levels and amounts. Bidders get no rank, so GetRankIndex puts none of them in the ranking
    /// rows.
    /// </summary>
    public void TestData()
    {
        int _testGuildMark = 0;
        int _testGuildLevel = 0;
        int _testGuildTender = 0;

        string _testGuildName = "TestGuild_{0}";

        int _rankCount = 0;
        for (int i = 0; i < lst_castleData.Count; i++)
        {
            // Range with int arguments excludes the upper bound, so 0 to 4 is drawn, and a nonzero
            // draw (four of five values) sets an occupant.
            _rankCount = UnityEngine.Random.Range(0, 5);
            if(_rankCount > 0)
            {
                var _testData = lst_castleData[i];

                _testData.occupyGuild.guildLevel = i;
                _testData.occupyGuild.guildName = string.Format("테스트 길드_{0}", (i + 1));
                _testData.occupyGuild.guildMark = i + 1;
                _testData.occupyGuild.tenderMoney = 1000000;
                _testData.occupyGuild.guildMasterName = string.Format("테스트 길드 마스터_{0}", (i + 1));

                lst_castleData[i] = _testData;
            }

            // Each castle's bidder count is its index mod 4; for example, castle index 5 gets 1
            // bidder, and index 3 gets 3.
            _rankCount = i % 4;
            for (int j = 0; j < _rankCount; j++)
            {
                GuildInfo _testGuild;
                _testGuild = new GuildInfo();

                _testGuild.guildMark = _testGuildMark;
                _testGuild.guildLevel = _testGuildLevel;

                _testGuild.guildName = string.Format(_testGuildName, i + j);

                _testGuild.tenderMoney = (ulong)_testGuildTender;

                _testGuildMark++;

                _testGuildLevel = i + j;
                _testGuildTender = 100 * (i + j);

                lst_castleData[i].lst_guild.Add(_testGuild);
            }

            _testGuildMark = 0;

            ++_rankCount;
        }
    }
}
