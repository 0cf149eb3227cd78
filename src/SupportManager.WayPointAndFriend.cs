/*
 * Runs two popups on the manager: a waypoint travel list and a friend list. The waypoint half
 * loads every table waypoint into AllWayPoint and builds one list item per waypoint. It marks the
 * waypoints the player has registered in lstMyWayPoint, then sends a move request and closes the
 * popup. The friend half sends one friend-info request and routes the reply through
 * MMOFriendSuccess according to currPage. It rebuilds the item list for that page, and
 * SELECT_FRIEND_LIST_ITEM_IDX and BEFORE_SELECT_FRIEND_LIST_ITEM_IDX drive the expand and collapse
 * animation of My List items.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SupportManager : MonoBehaviour
{
	private void CreateListItem()
	{
		// Hides the old items first so they vanish from the grid at once, before ClearWayItem
		// deals with the stored entries.
		for (int i = 0; i < this.wayListItems.Count; i++)
		{
			this.wayListItems[i].MainObj.gameObject.SetActive(false);
		}
		this.ClearWayItem();
		// The prefab is loaded once and instantiated once per waypoint, so AllWayPoint must
		// already be filled by WayPointDataSetting.
		GameObject wayPointItemPrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WayPointListItem", true, false) as GameObject;
		for (int j = 0; j < this.AllWayPoint.Count; j++)
		{
			GameObject wayPointItem = NGUITools.AddChild(this.wayPointPopupObject.scrollGrid.gameObject, wayPointItemPrefab);
			wayPointItem.transform.localPosition = Vector3.zero;
			wayPointItem.transform.localScale = Vector3.one;
			wayPointItem.GetComponent<UI_WorldMapItem>().TYPE = WorldMapItemType.WayPoint_Item;
			wayPointItem.GetComponent<UIDragScrollView>().scrollView = this.wayPointPopupObject.ScrollObj;
			// Each item is named after its reference_id, and WayListItemClick finds the clicked
			// row by comparing this name with the id it receives.
			wayPointItem.name = this.AllWayPoint[j].reference_id.ToString();
			WayPointListItemData wayPointListItemData = new WayPointListItemData();
			wayPointListItemData.MainObj = wayPointItem.transform.GetComponent<UISprite>();
			wayPointListItemData.coll = wayPointItem.transform.GetComponent<BoxCollider>();
			wayPointListItemData.btnCom = wayPointItem.transform.GetComponent<UIButton>();
			wayPointListItemData.Eff = wayPointItem.transform.Find("WayPointSelect").gameObject;
			wayPointListItemData.Eff.SetActive(false);
			wayPointListItemData.MoveButton = wayPointItem.transform.Find("btn_Move").gameObject;
			wayPointListItemData.MoveButton.SetActive(false);
			wayPointListItemData.Deco = wayPointItem.transform.Find("img_Deco").GetComponent<UISprite>();
			wayPointListItemData.DecoLabel = wayPointItem.transform.Find("img_Deco/lb_deco").GetComponent<UILabel>();
			// The cost label and icon sit on the move button, so they stay hidden until the row is
			// selected.
			wayPointListItemData.MoveButton.transform.Find("txt_Cost").GetComponent<UILabel>().text = this.AllWayPoint[j].wealth_type_count.ToString();
			string spriteName = string.Empty;
			// The sprite follows the three wealth codes that WayMoveButtonClick also compares. Any
			// other code leaves spriteName empty, so the cost icon shows no sprite.
			switch (this.AllWayPoint[j].wealth_type)
			{
			case 50000001:
				spriteName = "item_wealth_01";
				break;
			case 50000002:
				spriteName = "item_wealth_03";
				break;
			case 50000010:
				spriteName = "item_wealth_02";
				break;
			}
			wayPointListItemData.MoveButton.transform.Find("img_CostType").GetComponent<UISprite>().spriteName = spriteName;
			UILabel nameLabel = wayPointItem.transform.Find("Name").GetComponent<UILabel>();
			// When the player has no registered waypoints, this block is skipped and every row
			// keeps the prefab's default colours, labels and Open value.
			if (this.lstMyWayPoint.Count > 0)
			{
				// A waypoint counts as registered when its reference_id appears in lstMyWayPoint,
				// and -1 means it does not.
				int myWayPointIndex = this.lstMyWayPoint.FindIndex((int item) => item.Equals(this.AllWayPoint[j].reference_id));
				if (myWayPointIndex.Equals(-1))
				{
					// Unregistered rows use the darker background for every button state, so hover
					// and press give no visual change, and the name is greyed.
					wayPointListItemData.btnCom.defaultColor = new Color(0.09411765f, 0.1254902f, 0.15686275f);
					wayPointListItemData.btnCom.disabledColor = new Color(0.09411765f, 0.1254902f, 0.15686275f);
					wayPointListItemData.btnCom.hover = new Color(0.09411765f, 0.1254902f, 0.15686275f);
					wayPointListItemData.btnCom.pressed = new Color(0.09411765f, 0.1254902f, 0.15686275f);
					wayPointListItemData.Open = false;
					wayPointListItemData.Deco.spriteName = "Icon_WayPoint_off";
					wayPointListItemData.DecoLabel.text = CommonMethod.GetLocalText("IDS_WayPoint_Button_Off");
					nameLabel.text = CommonMethod.GetLocalText(this.AllWayPoint[j].name);
					nameLabel.color = new Color(0.5f, 0.5f, 0.5f);
				}
				else
				{
					// Registered rows use a lighter background, again the same for all four button
					// states.
					wayPointListItemData.btnCom.defaultColor = new Color(0.13333334f, 0.18039216f, 0.22745098f);
					wayPointListItemData.btnCom.disabledColor = new Color(0.13333334f, 0.18039216f, 0.22745098f);
					wayPointListItemData.btnCom.hover = new Color(0.13333334f, 0.18039216f, 0.22745098f);
					wayPointListItemData.btnCom.pressed = new Color(0.13333334f, 0.18039216f, 0.22745098f);
					wayPointListItemData.Open = true;
					wayPointListItemData.Deco.spriteName = "Icon_WayPoint_on";
					wayPointListItemData.DecoLabel.text = CommonMethod.GetLocalText("IDS_WayPoint_Button_On");
					// The row for the current waypoint is marked at build time: its select effect
					// is on, and the "now station" text follows its name in a highlight colour.
					if (this.CurrentWayId.Equals(this.lstMyWayPoint[myWayPointIndex]))
					{
						wayPointListItemData.Eff.SetActive(true);
						nameLabel.text = string.Format("{0} {1}", CommonMethod.GetLocalText(this.AllWayPoint[j].name), CommonMethod.GetLocalText("IDS_WayPoint_NowStation"));
						nameLabel.color = new Color(1f, 0.93333334f, 0.6313726f);
					}
					else
					{
						nameLabel.text = CommonMethod.GetLocalText(this.AllWayPoint[j].name);
						nameLabel.color = new Color(1f, 1f, 1f);
					}
				}
			}
			this.wayListItems.Add(wayPointListItemData);
		}
		// Reposition lays out the new children at once and ResetPosition scrolls back to the top;
		// without them new rows would stack at the origin.
		this.wayPointPopupObject.scrollGrid.Reposition();
		this.wayPointPopupObject.ScrollObj.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// A null list is ignored and the previous list is kept. A non-null list is stored by
	/// reference, so later changes to the caller's list show here too.
	/// </summary>
	public void WayPointInfoSetting(List<int> _wayList)
	{
		if (_wayList != null)
		{
			this.lstMyWayPoint = _wayList;
		}
	}

	/// <summary>
	/// Registers a newly reached waypoint, plays a sound, shows the waypoint tooltip and reopens
	/// the waypoint UI.
	/// </summary>
	public void AddWayPointInfo(int WayPointIndex)
	{
		this.lstMyWayPoint.Add(WayPointIndex);
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGE_START, false), 0f);
		this.TooltipMessage(WorldMapMassage.WayPointCheck);
		this.OpenWayPointUI();
	}

	/// <summary>
	/// Tries three camera setups in order: the free camera when that mode is on, then a
	/// CameraManager instance, then a Camera_Test component on the main camera. If none is found,
	/// nothing happens.
	/// </summary>
	private void CameraMove(bool value)
	{
		if (GlobalUtil.GetUseFreeCamera())
		{
			MainCameraManager.instance.SetChatMovePos(value);
		}
		else if (CameraManager.instance != null)
		{
			CameraManager.instance.SetChatMovePos(value);
		}
		else if (Camera.main != null)
		{
			Camera_Test cameraTest = Camera.main.gameObject.GetComponent<Camera_Test>();
			if (cameraTest != null)
			{
				cameraTest.SetChatMovePos(value);
			}
		}
	}

	/// <summary>
	/// Appends every row of the waypoint table to AllWayPoint in the dictionary's enumeration order
	/// without clearing the list first. If the table is null, the list is left unchanged.
	/// </summary>
	private void WayPointDataSetting()
	{
		if (TableManager.instance.tableDataWayPoint != null)
		{
			using (Dictionary<int, TableDataWayPoint>.Enumerator enumerator = TableManager.instance.tableDataWayPoint.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TableDataWayPoint value = enumerator.Current.Value;
					this.AllWayPoint.Add(value);
				}
			}
		}
	}

	/// <summary>
	/// Clicks on waypoints that are not in lstMyWayPoint do nothing. Otherwise only the clicked row
	/// shows its select effect, and its move button appears unless it is the current waypoint.
	/// </summary>
	public void WayListItemClick(int idx)
	{
		int myWayPointIndex = this.lstMyWayPoint.FindIndex((int item) => item.Equals(idx));
		if (myWayPointIndex.Equals(-1))
		{
			return;
		}
		for (int i = 0; i < this.wayListItems.Count; i++)
		{
			if (this.wayListItems[i].MainObj.transform.name.Equals(idx.ToString()))
			{
				if (this.CurrentWayId.Equals(idx))
				{
					this.wayListItems[i].MoveButton.SetActive(false);
				}
				else
				{
					this.wayListItems[i].MoveButton.SetActive(true);
				}
				this.wayListItems[i].Eff.SetActive(true);
			}
			else
			{
				// Every other row loses its select effect and move button, so at most one row
				// looks selected.
				this.wayListItems[i].MoveButton.SetActive(false);
				this.wayListItems[i].Eff.SetActive(false);
			}
		}
	}

	/// <summary>
	/// AllWayPoint is indexed at idx - 1, so this expects idx to equal the waypoint's 1-based
	/// position in AllWayPoint. For example, idx 3 reads AllWayPoint[2].
	/// </summary>
	public void WayMoveButtonClick(int idx)
	{
		LogMgr.Log(LogEnum.Default, "Move[{0}][{1}]", new object[]
		{
			idx,
			this.AllWayPoint[idx - 1].world_potal_id
		});
		if (this.CurrentWayId.Equals(idx))
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_This_Location_not_move"));
			return;
		}
		// Only two wealth codes are checked against the player's gold and crystal balances, each
		// with its own shortage message. Any other wealth type passes with no balance check here.
		if (this.AllWayPoint[idx - 1].wealth_type.Equals(50000001))
		{
			if (this.AllWayPoint[idx - 1].wealth_type_count > NetworkData.UserInfo.instance.GetGoods(WealthType.Gold))
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_GoldShort"));
				return;
			}
		}
		else if (this.AllWayPoint[idx - 1].wealth_type.Equals(50000002) && this.AllWayPoint[idx - 1].wealth_type_count > NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal))
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_IDS_System_Msg_BuyGem"));
			return;
		}
		// The protocol depends on the loaded scene: the field uses the field move packet, and the
		// lobby-type scenes use the lobby move packet. Any other scene type sends nothing, but the
		// popup still closes below.
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.FIELD:
			WorldMap_PacketManager.instance.SendPacket<MMO.Request_WayPointMove>(new MMO.Request_WayPointMove(MMO.WorldMap_CM_Protocol.FIELD_CM_WAYPOINT_MOVE, this.AllWayPoint[idx - 1].reference_id));
			break;
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
			WorldMap_PacketManager.instance.SendPacket<MMO.Request_WayPointMove>(new MMO.Request_WayPointMove(MMO.WorldMap_CM_Protocol.LOBBY_CM_WAYPOINT_MOVE, this.AllWayPoint[idx - 1].reference_id));
			break;
		case E_SceneType.PRIVATELOBBY:
			WorldMap_PacketManager.instance.SendPacket<MMO.Request_WayPointMove>(new MMO.Request_WayPointMove(MMO.WorldMap_CM_Protocol.LOBBY_CM_WAYPOINT_MOVE, this.AllWayPoint[idx - 1].reference_id));
			break;
		}
		// Restores the camera and chat for the scene, then plays the popup's open tween in reverse
		// with CloseAniEnd as the finish callback.
		this.CameraMove(false);
		UI_Chatting.instance.StartChat_UI(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		EventDelegate ed = new EventDelegate(new EventDelegate.Callback(this.CloseAniEnd));
		this.wayPointPopupObject.twCom.SetOnFinished(ed);
		this.wayPointPopupObject.twCom.PlayReverse();
		// Sets the tween target's local position straight to the tween's start value right after
		// PlayReverse.
		this.wayPointPopupObject.twCom.transform.localPosition = new Vector3(this.wayPointPopupObject.twCom.from.x, this.wayPointPopupObject.twCom.from.y, this.wayPointPopupObject.twCom.from.z);
	}

    /// <summary>
    /// The order matters: IsFriend and the popup are set up first, FriendUIPageSetting needs
    /// friendPopupObject to exist, and FriendButtonCh is set to true so the friend-info button
    /// works again.
    /// </summary>
    public void OpenFriend()
    {
        this.IsFriend = true;
        this.InitFriend();
        this.CreateFriendUI();
        this.FriendLabelSetting();
        TopinfoSetting();
        this.FriendUIPageSetting(FriendPage.MY_LIST);
        this.isFriendSearchFirstInput = true;
        this.FriendButtonCh = true;
        this.friendPopupObject.FriendNoticeImg.SetActive(isFriendRequestsExistFromServer);
        // FriendCloseEvent is handed over as the close callback, so the popup's teardown runs when
        // the UI closes.
        this.OpenUI(UI_STATE.FRIEND, new EventDelegate(FriendCloseEvent));
    }
    public void CloseFriend()
    {
        this.CloseUI(0);
    }

    /// <summary>
    /// Restarts chat, empties three of the item lists and destroys the popup body.
    /// friendPopupObject becomes null after this, so later calls that touch it need a new
    /// OpenFriend.
    /// </summary>
    void FriendCloseEvent()
    {
        UI_Chatting.instance.StartChat_UI(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        lstMyFriendData.Clear();
        lstWaitFriendData.Clear();
        lstSearchFriendData.Clear();
        UnityEngine.Object.Destroy(this.friendPopupObject.PopupBody);
        this.friendPopupObject = null;
        this.IsFriend = false;
        AlarmDataStting(null);
    }

    #region FriendUI INIT
    /// <summary>
    /// Each branch hides its items first, because Destroy only takes effect at the end of the
    /// frame, and then empties the list. The selected page's list is always empty after the call.
    /// </summary>
    void ListClear(FriendPage type)
    {
        if (type == FriendPage.MY_LIST)
        {
            for (int i = 0; i < lstMyFriendData.Count; i++)
            {
                lstMyFriendData[i].ItemObj.SetActive(false);
                Destroy(lstMyFriendData[i].ItemObj);
            }
            lstMyFriendData.Clear();
        }
        else if (type == FriendPage.WAIT_LIST)
        {
            for (int i = 0; i < lstWaitFriendData.Count; i++)
            {
                lstWaitFriendData[i].ItemObj.SetActive(false);
                Destroy(lstWaitFriendData[i].ItemObj);
            }
            lstWaitFriendData.Clear();
        }
        else if (type == FriendPage.SEARCH_LIST)
        {
            for (int i = 0; i < lstSearchFriendData.Count; i++)
            {
                lstSearchFriendData[i].ItemObj.SetActive(false);
                Destroy(lstSearchFriendData[i].ItemObj);
            }
            lstSearchFriendData.Clear();
        }
        else if (type == FriendPage.RECOMMEND_LIST)
        {
            for (int i = 0; i < lstRecommendFriendData.Count; i++)
            {
                lstRecommendFriendData[i].ItemObj.SetActive(false);
                Destroy(lstRecommendFriendData[i].ItemObj);
            }
            lstRecommendFriendData.Clear();
        }
    }

    /// <summary>
    /// Clicking the tab that is already open does nothing, so the list is not re-requested.
    /// </summary>
    public void MyListButtonClick()
    {
        if (currPage == FriendPage.MY_LIST)
            return;

        ListClear(FriendPage.WAIT_LIST);
        ListClear(FriendPage.SEARCH_LIST);
        FriendUIPageSetting(FriendPage.MY_LIST);
    }

    public void OtherListButtonClick()
    {
        if (currPage == FriendPage.WAIT_LIST)
            return;

        ListClear(FriendPage.MY_LIST);
        this.FriendUIPageSetting(FriendPage.WAIT_LIST);
        UI_MainCategory.instance.SetDirty(eEventDelegate.FRIEND, isFriendRequestsExistFromServer);
    }

    /// <summary>
    /// Both selection indexes return to -1, so no My List item counts as open after a page switch.
    /// </summary>
    void FriendUIPageSetting(FriendPage page)
    {
        SELECT_FRIEND_LIST_ITEM_IDX = -1;
        BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = -1;

        if (page == FriendPage.MY_LIST)
        {
            currPage = FriendPage.MY_LIST;
            this.friendPopupObject.FriendCount.transform.parent.gameObject.SetActive(true);
            this.friendPopupObject.MyList.SetActive(true);
            this.friendPopupObject.OtherList.SetActive(false);
            this.friendPopupObject.MainButton[0].normalSprite = "bg_tab_01_on";
            this.friendPopupObject.MainButton[1].normalSprite = "bg_tab_01_off";
            this.friendPopupObject.MainButtonLabel[0].color = new Color(1, 1, 1);
            this.friendPopupObject.MainButtonLabel[1].color = new Color(0.7490196f, 0.7490196f, 0.7490196f);
            this.MyFriendSetting();
            this.friendPopupObject.MyFriendNotice.SetActive(false);
        }
        else if (page == FriendPage.WAIT_LIST || page == FriendPage.SEARCH_LIST)
        {
            // SEARCH_LIST is stored as WAIT_LIST, so both pages share one tab and MMOFriendSuccess
            // routes their reply the same way.
            currPage = FriendPage.WAIT_LIST;
            this.friendPopupObject.FriendCount.transform.parent.gameObject.SetActive(false);
            this.friendPopupObject.MyList.SetActive(false);
            this.friendPopupObject.OtherList.SetActive(true);
            this.friendPopupObject.MainButton[0].normalSprite = "bg_tab_01_off";
            this.friendPopupObject.MainButton[1].normalSprite = "bg_tab_01_on";
            this.friendPopupObject.MainButtonLabel[0].color = new Color(0.7490196f, 0.7490196f, 0.7490196f);
            this.friendPopupObject.MainButtonLabel[1].color = new Color(1, 1, 1);
            this.friendPopupObject.Descript[2].gameObject.SetActive(true);

            // The search input gets its placeholder text, and the visible label is written
            // directly as well.
            this.friendPopupObject.FriendFindInput.value = CommonMethod.GetLocalText("IDS_Guild_Search_InputText");
            this.friendPopupObject.FriendFindInput.transform.Find("InputLabel").GetComponent<UILabel>().text = this.friendPopupObject.FriendFindInput.value;

            // Sends the same request as MyFriendSetting. Because currPage is already WAIT_LIST,
            // MMOFriendSuccess will build the wait list from the reply.
            this.WaitFriendSetting();
            this.RecommendFriendSetting();
            this.friendPopupObject.FriendNoticeImg.SetActive(isFriendRequestsExistFromServer);
        }
    }
    #endregion
    #region MY LIST SETTING
    /// <summary>
    /// Sends the friend-info request. The reply comes back through MMOFriendSuccess, which only
    /// builds My List while currPage is MY_LIST.
    /// </summary>
    void MyFriendSetting()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket<MMO.Request_FriendInfo>(
                new MMO.Request_FriendInfo(
                    MMO.WorldMap_CM_Protocol.CM_FRIEND_INFO)
                    );
        }
    }
    /// <summary>
    /// The old items are cleared before the null check, so a null list empties the page but leaves
    /// the count label and the empty-list message as they were.
    /// </summary>
    public void MyFriendSettingSuccess(List<FriendSimpleInfo> lst)
    {
        ListClear(FriendPage.MY_LIST);

        int Num = 0;

        if (lst == null)
            return;

        Num = lst.Count;

        CURR_FRIEND_COUNT = lst.Count;
        // Shows the count against the cap: with 3 friends the label reads "3/" followed by
        // MAX_FRIEND_COUNT.
        friendPopupObject.FriendCount.text = string.Format("{0}/{1}", Num, MAX_FRIEND_COUNT);

        if (Num > 0)
        {
            // In the guild lobby and guild scenes each party button is disabled and greyed.
            bool Isparty = true;
            if (GlobalUtil.GetApplicationLoaded_SceneType(null).Equals(E_SceneType.GUILDLOBBY))
                Isparty = false;
            else if (GlobalUtil.GetApplicationLoaded_SceneType(null).Equals(E_SceneType.GUILD))
                Isparty = false;

            this.friendPopupObject.Descript[0].gameObject.SetActive(false);
            var Table = this.friendPopupObject.MyListTable.gameObject;
            var Item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_FriendListItem", true, false) as GameObject;

            for (int x = 0; x < Num; x++)
            {
                if (Table == null && Item == null)
                    break;

                GameObject obj = NGUITools.AddChild(Table, Item);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<UI_FriendListItem>().TYPE = FriendPage.MY_LIST;
                obj.GetComponent<UIDragScrollView>().scrollView = this.friendPopupObject.ListScrollView[0];
                // Items are named by their position, so the name matches their index in
                // lstMyFriendData, which the selection and button handlers use.
                obj.name = x.ToString();

                if (!Isparty)
                {
                    var PartyBtn = obj.transform.Find("Main/btn_Party");
                    if (PartyBtn != null)
                    {
                        PartyBtn.GetComponent<UIButton>().enabled = false;
                        PartyBtn.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    }
                }

                MyFriendData Data = new MyFriendData();
                // The "Sub" child holds the expand panel. It starts hidden and closed, and the
                // ForwardAniStart and ReverseAniStart tweens open and close it.
                Data.TwCom = obj.transform.Find("Sub").GetComponent<TweenPosition>();
                Data.TwCom.gameObject.SetActive(false);
                Data.Open = false;

                Data.Eff = obj.transform.Find("Main/Eff").gameObject;
                Data.Eff.SetActive(false);

                Data.ItemObj = obj;
                Data.ItemCom = obj.transform.GetComponent<UI_FriendListItem>();

                FriendListItemData PartyData = new FriendListItemData();
                PartyData.NickName = lst[x].Nickname;
                PartyData.Level = lst[x].CharacterLv;
                PartyData.CharacterId = lst[x].Leader;

                PartyData.logon = lst[x].logon;
                PartyData.logoffTime = lst[x].logoffTime;

                // The full server record is kept beside the display data, because the button
                // handlers read its Nickname, Leader and guild fields.
                Data.Data = (FriendSimpleInfo)lst[x];

                Data.ItemCom.UIDataSetting(PartyData);
                lstMyFriendData.Add(Data);
            }

            this.friendPopupObject.MyListTable.Reposition();
            this.friendPopupObject.ListScrollView[0].ResetPosition();
        }
        else
            this.friendPopupObject.Descript[0].gameObject.SetActive(true);
    }
    #endregion
    #region WAIT LSIT SETTING
    void WaitFriendSetting()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket<MMO.Request_FriendInfo>(
                new MMO.Request_FriendInfo(
                    MMO.WorldMap_CM_Protocol.CM_FRIEND_INFO)
                    );
        }
    }
    /// <summary>
    /// Works like MyFriendSettingSuccess but for incoming requests. These items get no TwCom or
    /// Eff, so the expand and collapse methods apply only to lstMyFriendData.
    /// </summary>
    public void WaitFriendSuccess(List<FriendSimpleInfo> lst)
    {
        ListClear(FriendPage.WAIT_LIST);

        int Num = 0;

        if (lst == null)
            return;

        Num = lst.Count;

        friendPopupObject.WaitCount.text = string.Format("{0}/{1}", Num, MAX_WAIT_COUNT);

        if (Num > 0)
        {
            this.friendPopupObject.Descript[1].gameObject.SetActive(false);
            var Table = this.friendPopupObject.WaitListGrid.gameObject;
            var Item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_FriendWaitListItem", true, false) as GameObject;

            for (int x = 0; x < Num; x++)
            {
                GameObject obj = NGUITools.AddChild(Table, Item);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<UI_FriendListItem>().TYPE = FriendPage.WAIT_LIST;
                obj.GetComponent<UIDragScrollView>().scrollView = this.friendPopupObject.ListScrollView[1];
                obj.name = x.ToString();

                MyFriendData Data = new MyFriendData();
                Data.ItemObj = obj;
                Data.ItemCom = obj.transform.GetComponent<UI_FriendListItem>();

                FriendListItemData PartyData = new FriendListItemData();
                PartyData.NickName = lst[x].Nickname;
                PartyData.Level = lst[x].CharacterLv;
                PartyData.CharacterId = lst[x].Leader;

                Data.Data = (FriendSimpleInfo)lst[x];

                Data.ItemCom.UIDataSetting(PartyData);
                lstWaitFriendData.Add(Data);
            }

            this.friendPopupObject.ListScrollView[1].ResetPosition();

            // Sets repositionNow, so the grid lays out its children on its next update rather than
            // at once.
            this.friendPopupObject.WaitListGrid.repositionNow = true;
        }
        else
            this.friendPopupObject.Descript[1].gameObject.SetActive(true);
    }
    #endregion
    #region MMO
    /// <summary>
    /// One reply serves both pages: m_list becomes My List and m_listRequest becomes the wait list,
    /// chosen by currPage. On any other page the reply is dropped.
    /// </summary>
    public void MMOFriendSuccess(MMO.Receive_FriendInfo data)
    {
        var lst = new List<FriendSimpleInfo>();
        FriendSimpleInfo Info = null;

        if (currPage == FriendPage.MY_LIST)
        {
            for (int x = 0; x < data.m_list.Count; x++)
            {
                Info = new FriendSimpleInfo();
                Info.Nickname = data.m_list[x].nickName;
                Info.Leader = (int)data.m_list[x].nCharacter;
                Info.CharacterLv = (int)data.m_list[x].nCharacterLevel;
                // Only My List entries carry logon state and last logoff time; request entries
                // leave them at their defaults.
                Info.logon = data.m_list[x].nIsLogon;
                Info.logoffTime = data.m_list[x].nLastLogoffTime;
                lst.Add(Info);
            }
            MyFriendSettingSuccess(lst);
        }
        else if (currPage == FriendPage.WAIT_LIST || currPage == FriendPage.SEARCH_LIST)
        {
            for (int x = 0; x < data.m_listRequest.Count; x++)
            {
                Info = new FriendSimpleInfo();
                Info.Nickname = data.m_listRequest[x].nickName;
                Info.Leader = (int)data.m_listRequest[x].nCharacter;
                Info.CharacterLv = (int)data.m_listRequest[x].nCharacterLevel;
                lst.Add(Info);
            }
            WaitFriendSuccess(lst);
        }
    }
    #endregion
    /// <summary>
    /// Asks for a deferred relayout, and does nothing once the popup has been torn down.
    /// </summary>
    void MyFriendListReposition()
    {
        if (friendPopupObject != null && friendPopupObject.MyListTable != null)
        {
            friendPopupObject.MyListTable.repositionNow = true;
        }
    }
    #region MyList Item
    /// <summary>
    /// The panel is activated before PlayForward so the tween runs on a visible object. ANI_STATE
    /// stays true until ForwardAniEnd, and MyFriendListItemClick ignores clicks until then.
    /// </summary>
    void ForwardAniStart()
    {
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.gameObject.SetActive(true);
        EventDelegate ed = new EventDelegate(ForwardAniEnd);
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.SetOnFinished(ed);
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.PlayForward();
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Eff.SetActive(true);

        ANI_STATE = true;
    }

    void ForwardAniEnd()
    {
        // Clearing onFinished stops this callback from firing again on a later play of the same
        // tween.
        this.lstMyFriendData[this.SELECT_FRIEND_LIST_ITEM_IDX].TwCom.onFinished.Clear();
        this.lstMyFriendData[this.SELECT_FRIEND_LIST_ITEM_IDX].Open = true;
        ANI_STATE = false;
    }

    /// <summary>
    /// The panel stays active while the reverse tween runs and is hidden only in ReverseAniEnd.
    /// </summary>
    void ReverseAniStart()
    {
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.PlayReverse();
        EventDelegate ed = new EventDelegate(ReverseAniEnd);
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.SetOnFinished(ed);
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Eff.SetActive(false);
        ANI_STATE = true;
    }

    void ReverseAniEnd()
    {
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.onFinished.Clear();
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].TwCom.gameObject.SetActive(false);
        this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Open = false;
        ANI_STATE = false;
        // After a full collapse, BEFORE is set to SELECT so the next click on this item counts as
        // the same item.
        BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = SELECT_FRIEND_LIST_ITEM_IDX;
        this.friendPopupObject.MyListTable.repositionNow = true;
    }

    /// <summary>
    /// Collapses the previously open item alongside the new one's expansion. This does not set
    /// ANI_STATE, so only the new item's tween blocks clicks.
    /// </summary>
    void BeforeItemClose()
    {
        this.lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].TwCom.PlayReverse();
        EventDelegate ed = new EventDelegate(BeforeItemCloseEnd);
        this.lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].TwCom.SetOnFinished(ed);
        this.lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].Eff.SetActive(false);
    }

    void BeforeItemCloseEnd()
    {
        this.lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].TwCom.onFinished.Clear();
        this.lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].TwCom.gameObject.SetActive(false);
        this.lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].Open = false;
        // When the old item finishes closing, BEFORE moves to the item now selected.
        BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = SELECT_FRIEND_LIST_ITEM_IDX;
        this.friendPopupObject.MyListTable.repositionNow = true;
    }
    #endregion
    #region Button Bind
    /// <summary>
    /// Works as an accordion. With nothing open, clicking item 2 sets BEFORE and SELECT to 2 and
    /// expands it. Clicking item 5 while 2 is open starts closing 2 and expands 5. Clicking 5 again
    /// collapses it.
    /// </summary>
    public void MyFriendListItemClick(int Idx)
    {
        if (ANI_STATE)
            return;
        if (lstMyFriendData == null)
            return;
        if (lstMyFriendData.Count.Equals(0))
            return;
        // Also returns when the stored selection is past the end of the list, as it can be after
        // the list was rebuilt shorter.
        if (lstMyFriendData.Count <= SELECT_FRIEND_LIST_ITEM_IDX)
            return;

        if (!Idx.Equals(BEFORE_SELECT_FRIEND_LIST_ITEM_IDX))
        {
            if (BEFORE_SELECT_FRIEND_LIST_ITEM_IDX >= 0)
            {
                if (lstMyFriendData[BEFORE_SELECT_FRIEND_LIST_ITEM_IDX].Open)
                    BeforeItemClose();
                else
                    BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = Idx;
            }
            else
                BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = Idx;

        }
        else
            BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = Idx;

        SELECT_FRIEND_LIST_ITEM_IDX = Idx;

        if (lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Open)
            ReverseAniStart();
        else
            ForwardAniStart();
    }

    void ListPivot()
    {
    }
    #region PartyJoin
    /// <summary>
    /// Sends a party join by the friend's nickname taken from the item at Idx.
    /// </summary>
    public void PartyButtonclick(int Idx)
    {
        string PartyPlayerName = this.lstMyFriendData[Idx].Data.Nickname;
        CommonMethod.PartyJoin(PartyPlayerName);
    }
    /// <summary>
    /// Only reply 0 resets the party button on every My List item whose nickname matches; other
    /// replies change nothing.
    /// </summary>
    public void RejectFriendParty(string NickName, ushort reply)
    {
        if (lstMyFriendData == null || lstMyFriendData.Count == 0)
            return;

        if (reply == 0)
        {
            for (int x = 0; x < lstMyFriendData.Count; x++)
            {
                if (lstMyFriendData[x].Data.Nickname.Equals(NickName))
                {
                    lstMyFriendData[x].ItemCom.PartyButtonSetting(true);
                }
            }
        }
    }
    #endregion
    #region Send Massage
    /// <summary>
    /// Opens the mail composer with the friend's nickname already filled in; the rest of the mail
    /// entity is left empty.
    /// </summary>
    public void SendMassageButtonClick(int Idx)
    {
        string PartyPlayerName = this.lstMyFriendData[Idx].Data.Nickname;
        RES_PostEntity pcRecvEntity = new RES_PostEntity();
        pcRecvEntity.senderNick = PartyPlayerName;
        CommonMethod.CreateEventOpenSendMail(pcRecvEntity);
    }
    #endregion
    #region DeleteButton Click
    /// <summary>
    /// The index is stored here and read later by DeleteFriendSend, so it must not change while the
    /// delete sub-popup is open.
    /// </summary>
    public void DeleteFriendButtonClick(int Idx)
    {
        SELECT_FRIEND_LIST_ITEM_IDX = Idx;

        this.FriendSubPopupOpen(FriendSubPopupType.Delete);
    }
    void DeleteFriendSend()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket<MMO.Request_FriendDelete>(
                new MMO.Request_FriendDelete(
                    MMO.WorldMap_CM_Protocol.CM_FRIEND_DELETE,
                    this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.Nickname)
                    );
        }
    }
    /// <summary>
    /// Resets selection and rebuilds My List from the list it receives, then closes the sub-popup.
    /// </summary>
    public void DeleteFriendSuccess(List<FriendSimpleInfo> lst)
    {
        SELECT_FRIEND_LIST_ITEM_IDX = -1;
        BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = -1;
        ListClear(FriendPage.MY_LIST);
        MyFriendSettingSuccess(lst);
        FriendSubPopupClese();
    }
    /// <summary>
    /// Rebuilds by sending a new friend-info request through FriendUIPageSetting rather than from a
    /// list passed in.
    /// </summary>
    public void MMODeleteFriendSuccess()
    {
        ListClear(FriendPage.MY_LIST);
        FriendUIPageSetting(FriendPage.MY_LIST);
        FriendSubPopupClese();
    }
    #endregion
    #region Friend Info Click
    /// <summary>
    /// FriendButtonCh blocks repeat requests: it is cleared after sending and set back to true in
    /// OpenFriend. The index is stored for FriendInfoSuccess to read.
    /// </summary>
    public void FriendInfoButtonClick(int Idx)
    {
        if (!FriendButtonCh)
            return;

        SELECT_FRIEND_LIST_ITEM_IDX = Idx;

        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket<MMO.Request_HeroOtherHeroInfo>(
                new MMO.Request_HeroOtherHeroInfo(
                    MMO.WorldMap_CM_Protocol.CM_HERO_OTHER_HERO_INFO,
                    lstMyFriendData[Idx].Data.Nickname, 0)
                    );
        }

        FriendButtonCh = false;
        this.sendShowOtherFriend = true;
    }

    /// <summary>
    /// Builds the user-info popup data from the friend chosen in FriendInfoButtonClick together
    /// with the received character status.
    /// </summary>
    public void FriendInfoSuccess(CharacterStatus data)
    {
        if (data == null)
            return;

        ChatUserInfoData chatUserData = new ChatUserInfoData();
        chatUserData.user_nick = this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.Nickname;
        chatUserData.character_type = this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.Leader;

        // A null or empty guild name means no guild membership.
        if (string.IsNullOrEmpty(this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.GuildName))
            chatUserData.isGuild_member = false;
        else
            chatUserData.isGuild_member = true;

        chatUserData.grade_in_guild = (int)this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.GuildMark;
        chatUserData.guild_name = this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.GuildName;

        // The guild mark is looked up in the guild flag table, and guild_mark is set only when a
        // row exists.
        TableDataGuildFlag guildFlagData = TableManager.instance.tableDataGuildFlag.GetData((int)this.lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.GuildMark);
        if (guildFlagData != null)
        {
            chatUserData.guild_mark = guildFlagData.sprite_name;
        }

        CommonMethod.CreateEventOpenPopupUserInfo(chatUserData, data, null);
    }
    #endregion

    #endregion
}
