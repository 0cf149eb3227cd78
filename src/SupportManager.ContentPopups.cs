/*
 * Opens and closes the lobby's content popups: friends, collection books, market, item crafting,
 * boss raid times, PvP, titles, vehicles, class upgrade, storage and the costume shop. Most popups
 * follow one of two paths. Some send a request packet and build their UI only in the matching
 * Success callback; others build it at once. Each popup is instantiated from an asset bundle under
 * this manager. Its open flag is raised and chat is usually stopped, and the paired Close method
 * lowers the flag and restarts chat for the active scene. The same partial class also keeps friend
 * and alarm notice state, the recommend-refresh cooldown, unlock data, camera field of view and
 * the collection-book red-dot table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MMO;

public partial class SupportManager : MonoBehaviour
{
	private void FriendLabelSetting()
	{
		// Every label here is found by a fixed child path under the popup, so renaming or moving
		// any of these objects in the prefab makes Find return null and the GetComponent call
		// throw.
		friendPopupObject.PopupBody.transform.Find("Panel_TopMenu/BackGroup/LB_PageName").GetComponent<UILabel>().text =
			CommonMethod.GetLocalText("IDS_System_Menu_Commu");


		friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/Buttons/Info/info_title").GetComponent<UILabel>().text =
			CommonMethod.GetLocalText("IDS_System_Menu_Commu");

		friendPopupObject.OtherList.transform.Find("Wait/WaitTitleLabel").GetComponent<UILabel>().text =
			CommonMethod.GetLocalText("IDS_Friend_Local_03");

		friendPopupObject.SubPopupButton[0].transform.Find("Label").GetComponent<UILabel>().text =
			CommonMethod.GetLocalText("IDS_Party_Button_Label_No");

		friendPopupObject.SubPopupButton[1].transform.Find("Label").GetComponent<UILabel>().text =
			CommonMethod.GetLocalText("IDS_Party_Button_Label_Yes");

		friendPopupObject.MainButtonLabel[0].text = CommonMethod.GetLocalText("IDS_Friend_Tap_01");
		friendPopupObject.MainButtonLabel[1].text = CommonMethod.GetLocalText("IDS_Friend_Tap_02");

		friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/WaitList/Search/RecommendTitleLabel").GetComponent
			<UILabel>().text =
			CommonMethod.GetLocalText("SysMsg_Recommended_Friend");

		friendPopupObject.Descript[0].text = CommonMethod.GetLocalText("IDS_Friend_Local_02");
		friendPopupObject.Descript[1].text = CommonMethod.GetLocalText("IDS_Friend_Local_08");
		friendPopupObject.Descript[2].text = CommonMethod.GetLocalText("IDS_Friend_Local_09");
	}

	public void FriendUIOn()
	{
		// Both toggles do nothing unless IsFriend is set and the popup object exists.
		if (IsFriend)
		{
			if (friendPopupObject != null)
				friendPopupObject.PopupBody.SetActive(true);
		}
	}

	public void FriendUIOff()
	{
		if (IsFriend)
		{
			if (friendPopupObject != null)
				friendPopupObject.PopupBody.SetActive(false);
		}
	}

	private void RecommendFriendSetting()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			// The false argument is the only difference from the manual refresh request in
			// RecommendRefreshButtonClick, which sends true.
			Request_RecommendFriendInfo rcmFriendInfo = new Request_RecommendFriendInfo(WorldMap_CM_Protocol.CM_FRIEND_RECOMMEND_INFO, false);
			WorldMap_PacketManager.instance.SendPacket(rcmFriendInfo);
		}
	}

	public void SetFriendRequestsExistFromServer(bool isExist)
	{
		// The stored flag outlives the popup and is read back by AlarmDataStting and
		// IsExistDirtyFlagInFriends, so it must be set even when the icon cannot be updated.
		isFriendRequestsExistFromServer = isExist;
		if (friendPopupObject != null)
			friendPopupObject.FriendNoticeImg.SetActive(isExist);
	}

	public bool IsExistDirtyFlagInFriends()
	{
		return isFriendRequestsExistFromServer;
	}

	public void RecommendFriendSuccess(Receive_RecommendFriendInfo data)
	{
		// The list is cleared before the null check, so a null response still empties the
		// recommend list.
		ListClear(FriendPage.RECOMMEND_LIST);

		if (data == null)
			return;

		if (data.nCountFriends > 0)
		{
			// The prefab is loaded once and cloned once per friend; data.m_list must hold at least
			// nCountFriends entries or the indexing throws.
			GameObject ParentObj = friendPopupObject.RecommendListGrid.gameObject;
			GameObject NewItem =
				RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_FriendWaitListItem") as
					GameObject;
			for (int i = 0; i < data.nCountFriends; i++)
			{
				GameObject Item = NGUITools.AddChild(ParentObj, NewItem);
				Item.transform.localPosition = Vector3.zero;
				Item.transform.localScale = Vector3.one;
				Item.GetComponent<UI_FriendListItem>().TYPE = FriendPage.RECOMMEND_LIST;
				// Index 3 of ListScrollView is the scroll view this grid uses, and the same index
				// is reset after the loop.
				Item.GetComponent<UIDragScrollView>().scrollView = friendPopupObject.ListScrollView[3];

				// Each item is named by its index, so the first three rows are named "0", "1" and
				// "2".
				Item.name = i.ToString();

				MyFriendData newDataSet = new MyFriendData();
				newDataSet.ItemObj = Item;
				newDataSet.ItemCom = Item.transform.GetComponent<UI_FriendListItem>();

				// Each row is filled twice from the same entry: DataTemp feeds the item's display,
				// and FriendSimpleInfo is kept in lstRecommendFriendData alongside the item object
				// and component.
				FriendListItemData DataTemp = new FriendListItemData();
				DataTemp.NickName = data.m_list[i].nickName;
				DataTemp.Level = (int) data.m_list[i].nCharacterLevel;
				DataTemp.CharacterId = (int) data.m_list[i].nCharacter;

				FriendSimpleInfo newFriendData = new FriendSimpleInfo();
				newFriendData.Nickname = data.m_list[i].nickName;
				newFriendData.Leader = (int) data.m_list[i].nCharacter;
				newFriendData.CharacterLv = (int) data.m_list[i].nCharacterLevel;
				newDataSet.Data = newFriendData;

				newDataSet.ItemCom.UIDataSetting(DataTemp);
				lstRecommendFriendData.Add(newDataSet);
			}

			// Resetting the scroll view and setting repositionNow after all children are added
			// lets the grid lay out the full set in one pass.
			friendPopupObject.ListScrollView[3].ResetPosition();
			friendPopupObject.RecommendListGrid.repositionNow = true;
		}
	}

	private void RecommendRefreshButtonClick()
	{
		// FriendReCommendCheck acts as a cooldown gate: the click is ignored until
		// RecommendRefreshButtonCheck sets it back to true.
		if (!FriendReCommendCheck)
			return;

		if (WorldMap_PacketManager.instance != null)
		{
			Request_RecommendFriendInfo rcmFriendInfo = new Request_RecommendFriendInfo(WorldMap_CM_Protocol.CM_FRIEND_RECOMMEND_INFO, true);
			WorldMap_PacketManager.instance.SendPacket(rcmFriendInfo);
			// The cooldown starts only when a packet was actually sent, so a click with no packet
			// manager leaves the button usable.
			FriendReCommendCheck = false;
		}
	}

	private void RecommendRefreshButtonCheck()
	{
		if (!FriendReCommendCheck)
		{
			// The timer advances by Time.deltaTime, so this method must run once per frame for the
			// cooldown to track real time.
			RecommendTimer += Time.deltaTime;
			if (IsFriend && friendPopupObject != null && friendPopupObject.RecommendRefreshBtnlabel != null)
			{
				// The countdown is truncated to an int; with ReCommendTime 30 and RecommendTimer
				// 12.7, the label shows 17.
				friendPopupObject.RecommendRefreshBtnlabel.text =
					CommonMethod.GetLocalText("IDS_Option_5014", ((int) (ReCommendTime - RecommendTimer)).ToString());
			}

			if (RecommendTimer >= ReCommendTime)
			{
				// Resetting the timer to zero and re-arming the flag ends the cooldown, and the
				// label switches from the countdown to the reset text.
				RecommendTimer = 0;
				FriendReCommendCheck = true;

				if (friendPopupObject != null && friendPopupObject.RecommendRefreshBtnlabel != null)
				{
					friendPopupObject.RecommendRefreshBtnlabel.text = CommonMethod.GetLocalText("IDS_Battle_Reset");
				}
			}
		}
	}

	private void GoldButtonClick()
	{
		// Both currency buttons close all other UI, set the shop category and then open the shop;
		// the gold button uses category 5 and the green-cash button uses 2.
		instance.AllClose();
		CommonMethod.showshopcategory = 5;
		instance.OpenShop();
	}

	private void GreenCashButtonClick()
	{
		instance.AllClose();
		CommonMethod.showshopcategory = 2;
		instance.OpenShop();
	}

	private void HelperButtonClick()
	{
		CommonMethod.CallHelper(HelperType.FRIEND);
	}

	public void NewMailSetting(bool value)
	{
		if (value)
		{
			UI_Shortcut_MMO.instance.SetDirty_Post(true);
		}
		else
		{
			UI_Shortcut_MMO.instance.SetDirty_Post(false);
		}
	}

	/// <summary>
	/// A null list returns before any flag or notice is touched.
	/// </summary>
	public void AlarmDataStting(List<int> lst)
	{
		if (lst == null)
			return;

		bool MyFriend = false;
		bool FriendPost = false;
		// Each code is checked against both values, so a list holding 0x8000 and 0x4000 sets both
		// locals; duplicates change nothing.
		for (int i = 0; i < lst.Count; i++)
		{
			// 0x8000 내가 요청받은 친구가 있는지.
			if (lst[i].Equals(0x8000))
			{
				FriendPost = true;
			}

			// 0x4000 우체통에서 새로운 메일이 도착했는지.
			if (lst[i].Equals(0x4000))
			{
				MyFriend = true;
			}
		}

		if (UI_Shortcut_MMO.instance != null)
		{
			// The 0x4000 code alone drives the mail shortcut dirty mark.
			UI_Shortcut_MMO.instance.SetDirty_Post(MyFriend);
		}

		if (IsFriend)
		{
			// The friend-request icon comes from the stored server flag, not from this list, while
			// the 0x8000 code drives MyFriendNotice.
			friendPopupObject.FriendNoticeImg.SetActive(isFriendRequestsExistFromServer);
			friendPopupObject.MyFriendNotice.SetActive(FriendPost);
		}

		if (UI_MainCategory.instance != null)
		{
			// The FRIEND category is marked dirty if either the stored request flag or the 0x8000
			// code is present. For example, a list of {0x4000} with no stored request clears it.
			if (isFriendRequestsExistFromServer || FriendPost)
			{
				UI_MainCategory.instance.SetDirty(eEventDelegate.FRIEND, true);
			}
			else
			{
				UI_MainCategory.instance.SetDirty(eEventDelegate.FRIEND, false);
			}
		}
	}

	public void UnLockDataSetting(int EventID, int DungeonType)
	{
		UIEventID = EventID;
	}

	public void UnLockDataSettingDungeon(int DungeonType)
	{
		// A DungeonType of 0 leaves the previous value in place; only UnLockDataReset sets it back
		// to zero.
		if (!DungeonType.Equals(0))
			TypeSingleDungeon = DungeonType;
	}

	public int GetUIEventID()
	{
		return UIEventID;
	}

	public int GetSingleDungionType()
	{
		return TypeSingleDungeon;
	}

	public void UnLockDataReset()
	{
		UIEventID = 0;
		TypeSingleDungeon = 0;
	}

	public void SingleDungeonCheckStart()
	{
		DungeonCheck = true;
	}

	public void SingleDungeonCheckEnd()
	{
		// DungeonCheck makes the end step run at most once per SingleDungeonCheckStart.
		if (DungeonCheck)
		{
			if (UI_WorldMap.instance != null)
			{
				UI_WorldMap.instance.FadeOUT_MainCategory(true);
			}

			DungeonCheck = false;

			UI_Chatting.instance.StopChat_UI();
		}
	}

	// 도감페이지 팝업.
	public void CollectionBookOpen()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			// The open flag is raised only when a packet manager exists; without one a fixed
			// tooltip is shown and nothing is built.
			ISCollectionBook = true;

			Object FriendPopup = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_CollectionBook");

			GameObject NewObject = Instantiate(FriendPopup) as GameObject;
			// The prefab's local position is captured before reparenting, because setting
			// transform.parent keeps the world position and would shift the local one. Restoring
			// it places the popup at the prefab's offset relative to this manager, and the same
			// steps recur in every popup below.
			Vector3 v3 = new Vector3(NewObject.transform.localPosition.x, NewObject.transform.localPosition.y, NewObject.transform.localPosition.z);
			NewObject.transform.parent = this.transform;
			NewObject.transform.localPosition = v3;

			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip("개인 로비에서는 도감을 열 수 없습니다.");
		}
	}

	public void CollectionBookClose()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		ISCollectionBook = false;
	}

	public int CollectionBookLink { get; set; }

	public void CollectionBookDotAdd(int Area, int Idx, int Count)

	{
		// An existing Idx entry is removed and re-added, so the newest Count replaces the old one.
		if (DicCollectionBookDot.ContainsKey(Area))
		{
			if (DicCollectionBookDot[Area].ContainsKey(Idx))
			{
				DicCollectionBookDot[Area].Remove(Idx);
				DicCollectionBookDot[Area].Add(Idx, Count);
			}
			else
			{
				DicCollectionBookDot[Area].Add(Idx, Count);
			}
		}
		else
		{
			Dictionary<int, int> _DicAreaData = new Dictionary<int, int>();
			_DicAreaData.Add(Idx, Count);
			DicCollectionBookDot.Add(Area, _DicAreaData);
		}
		// The notice refresh runs on every add, even when the entry only replaces an older count.
		NoticeManager.instance.RefreshNotice(NoticeType.COLLECTION_BOOK, true, true);
		
	}

	public bool GetIsCollectionBookDot(int Area)
	{
		var TExists = false;

		// An area counts as having a dot whenever its key is present; CollectionBookDotDel removes
		// the key once its last index is gone.
		if (DicCollectionBookDot.ContainsKey(Area))
		{
			TExists = true;
		}

		return TExists;
	}

	public void ClearCollectionBookDotData()
	{
		DicCollectionBookDot.Clear();
	}

	public void CollectionBookDotDel(int Area, int Idx)
	{
		if (DicCollectionBookDot.ContainsKey(Area))
		{
			// Removing an Idx that is not stored is harmless, because Dictionary.Remove returns
			// false.
			DicCollectionBookDot[Area].Remove(Idx);
			if (DicCollectionBookDot[Area].Count <= 0)
			{
				DicCollectionBookDot.Remove(Area);
			}

			// The notice is refreshed only when the whole table becomes empty, not on every
			// removal.
			if (DicCollectionBookDot.Count <= 0)
			{
				NoticeManager.instance.RefreshNotice(NoticeType.COLLECTION_BOOK, true, true);
			}
		}
	}

	public bool IsMainCategoryCollectionBookDot()
	{
		if (DicCollectionBookDot.Count > 0)
		{
			return true;
		}

		return false;
	}

	// 아이템 도감.
	public void ItemCollectionBookOpen()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			IsItemCollectionBook = true;

			Object PVP =
				RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_ItemCollectionBook");

			GameObject NewObject = Instantiate(PVP) as GameObject;
			Vector3 v3 = new Vector3(NewObject.transform.localPosition.x, NewObject.transform.localPosition.y, NewObject.transform.localPosition.z);
			NewObject.transform.parent = this.transform;
			NewObject.transform.localPosition = v3;
		}
	}

	public void ItemCollectionBookClose()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		IsItemCollectionBook = false;
	}

	//거래소
	public void MarketOpen()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			IsMarket = true;

			// Chat is stopped before the market UI is built and restarted by MarketkClose.
			UI_Chatting.instance.StopChat_UI();

			Object MakeItem =
				RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Market/UI_Market");

			GameObject NewObject = Instantiate(MakeItem) as GameObject;
			Vector3 v3 = new Vector3(NewObject.transform.localPosition.x, NewObject.transform.localPosition.y, NewObject.transform.localPosition.z);
			NewObject.transform.parent = this.transform;
			NewObject.transform.localPosition = v3;

			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip("개인 로비에서는 거래소를 열 수 없습니다.");
		}
	}


	public void MarketkClose()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		IsMarket = false;
	}

	public void MarketExit()
	{
		// Exit does not close the market directly; it raises a UI fade-out event for the market
		// ID.
		EventManager.instance.CreateEventRegister<EventManager.EventParam>((int) EventManager.eEventType.UI_FADE_OUT, (int) eUIID.MARKET,
			EventManager.eEventDisseminate.None);
	}

	private void GotoSpecialMakeItem()
	{
		// makeItemNpcID is stored by OpenMakeItem before the two-button popup appears, so this
		// callback opens crafting for that NPC.
		NormalMakeItemOpen(makeItemNpcID);
	}

	private void GotoRestoreItem()
	{
		WorldMap_PacketManager.instance.SendPacket(
			new Request_Inven_Equip_RestoreBox_List(WorldMap_CM_Protocol.CM_INVEN_EQUIP_RESTOREBOX_LIST));
	}

	// 스펠 제작상자.
	public void OpenMakeItem(int npcID)
	{
		// The NPC ID is stored before branching so the popup callbacks can read it later.
		makeItemNpcID = npcID;

		// A nonzero NPC first gets a choice between crafting and the restore-box list; an ID of 0
		// opens crafting at once.
		if (npcID != 0)
		{
			CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_NPC_Moru_Menu_Title"),
				CommonMethod.GetLocalText("IDS_NPC_Moru_Menu_Text"),
				CommonMethod.GetLocalText("IDS_NPC_Moru_Menu_Button1"),
				CommonMethod.GetLocalText("IDS_NPC_Moru_Menu_Button2"),
				GotoSpecialMakeItem, GotoRestoreItem, eTitlePopupTwoBtn_Type.MAKE_ITEM); // 제작하기. 회수하기.
		}
		else
		{
			NormalMakeItemOpen(npcID);
		}
	}

	// 일반아이템제작.
	private void NormalMakeItemOpen(int npcID)
	{
		if (WorldMap_PacketManager.instance != null)
		{
			IsNormalMakeItem = true;

			UI_Chatting.instance.StopChat_UI();

			Object MakeItem =
				RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NormalMakeItem/UI_MakeItem");

			GameObject NewObject = Instantiate(MakeItem) as GameObject;
			Vector3 v3 = new Vector3(NewObject.transform.localPosition.x, NewObject.transform.localPosition.y, NewObject.transform.localPosition.z);
			NewObject.transform.parent = this.transform;
			NewObject.transform.localPosition = v3;

			NewObject.GetComponent<UI_NormalMakeItem>().Open(npcID);

			// Only NPC-launched crafting pushes the area-name popup state. MakeNpcPush records the
			// push so NormalMakeItemClose can undo it.
			if (!npcID.Equals(0))
			{
				MakeNpcPush = true;
				EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(
					(int) EventManager.eEventType.AREA_NAME_POPUP_OPEN,
					(int) AreaNamePopup.DungeonOption,
					EventManager.eEventDisseminate.None).event_param.param = false;
			}

			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip("개인 로비에서는 일반아이템제작을 열 수 없습니다.");
		}
	}

	public void NormalMakeItemClose()
	{
		// MakeNpcPush is shared with the boss-info popup, so whichever close runs first sets the
		// area-name popup parameter back to true and clears the flag.
		if (MakeNpcPush)
		{
			MakeNpcPush = false;
			EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(
				(int) EventManager.eEventType.AREA_NAME_POPUP_OPEN,
				(int) AreaNamePopup.DungeonOption,
				EventManager.eEventDisseminate.None).event_param.param = true;
		}
		
		IsNormalMakeItem = false;
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
	}

	public void SetMakeNPCSetting(int id)
	{
		makeNPCId = id;
	}

	public int GetMakeNPCId()
	{
		return makeNPCId;
	}

	public int MakeItemLinkId { get; set; }

	//레이드 시간정보.
	public void BossInfoOpen(int _npc_id)
	{
		if (WorldMap_PacketManager.instance != null)
		{
			IsBossInfo = true;

			UI_Chatting.instance.StopChat_UI();

			// The area-name push happens only when the boss-info UI exists; otherwise the open
			// flag is set and chat stopped without it.
			if (UI_BossInfo.instance != null)
			{
				UI_BossInfo.instance.OpenPopup(_npc_id);

				MakeNpcPush = true;
				EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(
					(int) EventManager.eEventType.AREA_NAME_POPUP_OPEN,
					(int) AreaNamePopup.DungeonOption,
					EventManager.eEventDisseminate.None).event_param.param = false;
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip("개인 로비에서는 레이드 시간정보를 열 수 없습니다.");
		}
	}

	public void BossInfoClose()
	{
		if (MakeNpcPush)
		{
			MakeNpcPush = false;
			EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(
				(int) EventManager.eEventType.AREA_NAME_POPUP_OPEN,
				(int) AreaNamePopup.DungeonOption,
				EventManager.eEventDisseminate.None).event_param.param = true;
		}

		IsBossInfo = false;
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
	}

	public void SetBossInfoNPCSetting(int id)
	{
		bossInfoNPCId = id;
	}

	public int GetBossInfoNPCId()
	{
		return bossInfoNPCId;
	}

	// 난투전 .친구전.
	public void PvpOpen()
	{
		// Only the request is sent here; the PvP UI is built in PvpOpenSuccess when the server
		// answers.
		if (WorldMap_PacketManager.instance == null)
		{
			return;
		}
		
		Request_FreeBattle_Info info = new Request_FreeBattle_Info(WorldMap_CM_Protocol.CM_FREEBATTLE_INFO);
		WorldMap_PacketManager.instance.SendPacket(info);
	}

	public void PvpOpenSuccess(MMO.Receive_FreeBattle_Info info)
	{
		if (WorldMap_PacketManager.instance != null)
		{
			IsPvpPage = true;

			UI_Chatting.instance.StopChat_UI();

			Object PVP =
				RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/PVP/UI_PVP");

			GameObject NewObject = Instantiate(PVP) as GameObject;
			Vector3 v3 = new Vector3(NewObject.transform.localPosition.x, NewObject.transform.localPosition.y, NewObject.transform.localPosition.z);
			NewObject.transform.parent = this.transform;
			NewObject.transform.localPosition = v3;

			UI_Pvp _newPvP = NewObject.GetComponent<UI_Pvp>();

			if (_newPvP != null)
			{
				_newPvP.DataSetting(info);
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip("개인 로비에서는 난투전을 열 수 없습니다.");
		}
	}

	public void PvpClose()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		IsPvpPage = false;
	}

	public void OpenNickNameTitle()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			// netCheck blocks repeat requests until TitleOpenSuccess clears it, so rapid taps send
			// a single title request.
			if (!netCheck)
			{
				netCheck = true;
				WorldMap_PacketManager.instance.SendPacket(new Request_TitleInfo(WorldMap_CM_Protocol.CM_TITLE_INFO));

				if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
				{
					TutorialManager.instance.TouchTutorialNextStep();
				}
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip("개인 로비에서는 칭호 등록창을 열수 없습니다.");
		}
	}

	public void TitleOpenSuccess(Receive_TitleInfo _title_Info)
	{
		netCheck = false;
		// The title UI and its table data are created only once while IsNickNameTitle is set.
		// Later responses only reload the server data and reopen the existing window.
		if (!IsNickNameTitle)
		{
			IsNickNameTitle = true;
			UI_Chatting.instance.StopChat_UI();

			GameObject prefab =
				RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NickTitle/UI_NickNameTitle") as GameObject;

			GameObject obj = Instantiate(prefab) as GameObject;
			Vector3 v3 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = v3;

			// 테이블 데이터 받아두기.
			UI_NickNameTitle.instance.LoadTableData();
		}

		// 서버에서 보낸 데이터 처리.
		NickTitleData.InitTitleData(_title_Info);
		// 메세지 창 띄우기
		if (UI_NickNameTitle.instance != null)
		{
			UI_NickNameTitle.instance.OpenNickNameTitle();
		}
	}

	public void CloseNickNameTitle()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		IsNickNameTitle = false;
	}

	public void OpenVehicle()
	{
		// The vehicle UI is not built here; OpenVehicleUI builds it separately.
		WorldMap_PacketManager.instance.SendPacket(new Request_VehiclInfo(WorldMap_CM_Protocol.CM_VEHICLE_INFO));
	}

	public void OpenVehicleUI()
	{
		// 채팅 내리기.
		UI_Chatting.instance.StopChat_UI();

		var prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_Vehicle", false, false) as GameObject;
		var obj = Instantiate(prefab);
		var v3 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = v3;

		var ui = obj.GetComponent<UI_VehicleManager>();
		ui.Initialize();

		if (UI_WorldMap.instance != null)
		{
			// The joystick stays hidden until CloseVehicle shows it again.
			UI_WorldMap.instance.SetVisible_Joystick(false);
		}
	}

	public void CloseVehicle()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
		
		if (UI_WorldMap.instance != null)
		{
			UI_WorldMap.instance.SetVisible_Joystick(true);
		}
	}

	public void OpenUpgradeClass()
	{
		UI_Chatting.instance.StopChat_UI();

		var prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_UpgradeClass", false, false) as GameObject;
		var obj = Instantiate(prefab);
		var v3 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = v3;

		var ui = obj.GetComponent<UI_UpgradeClass>();
		// If the prefab lacks the component, the method returns after chat has already been
		// stopped, and the joystick is left visible.
		if(ui == null)
			return;
		
		ui.Initialize();

		if (UI_WorldMap.instance != null)
		{
			UI_WorldMap.instance.SetVisible_Joystick(false);
		}
	}

	public void CloseUpgradeClass()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
		
		if (UI_WorldMap.instance != null)
		{
			UI_WorldMap.instance.SetVisible_Joystick(true);
		}
	}

	public void SetCameraView(float Fov)
	{
		// The free-camera setting picks MainCameraManager. Otherwise it tries CameraManager, then
		// a Camera_Test component on the main camera, and if none exists the call does nothing.
		var useFreeCamera = GlobalUtil.GetUseFreeCamera();

		if(useFreeCamera)
		{
			if (MainCameraManager.instance != null)
			{
				MainCameraManager.instance.SetCameraView(Fov);
			}
		}
		else
		{
			if (CameraManager.instance != null)
			{	// 시네마틱 카메라(옛날버전)
				CameraManager.instance.SetCameraView(Fov);
			}
			else
			{
				if (Camera.main != null)
				{
					Camera_Test camera_Test = Camera.main.gameObject.GetComponent<Camera_Test>();

					if (camera_Test != null)
					{
						camera_Test.SetCameraView(Fov);
					}
				}
			}
		}
	}

	public float GetCameraView()
	{
		// The main camera is cached on first use; Unity's null check on a destroyed camera makes a
		// later call look it up again.
		if (_curCamera == null)
		{
			if (Camera.main == null)
			{
				// With no camera at all the value comes from the game options, or 35 if those are
				// missing too.
				if (GameOption.instance == null)
				{
					return 35f;
				}

				return GameOption.instance.cameraFOV;
			}

			_curCamera = Camera.main;
		}

		return _curCamera.fieldOfView;
	}

	public void OpenCommonItemInfo(CommonClass.ItemInfo info)
	{
		Object itemInfoPopup =
			RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_CommonItemInfo");
		GameObject obj = Instantiate(itemInfoPopup) as GameObject;
		Vector3 v3 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y,
			obj.transform.localPosition.z);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = v3;
		obj.GetComponent<UI_CommonItemInfo>().init(info);
	}
	
	
	public void OpenVehicleInfo(int id)
	{
		// This uses the same popup prefab as OpenCommonItemInfo and differs only in initializing
		// from an integer ID.
		Object itemInfoPopup =
			RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_CommonItemInfo");
		GameObject obj = Instantiate(itemInfoPopup) as GameObject;
		Vector3 v3 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y,
			obj.transform.localPosition.z);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = v3;
		obj.GetComponent<UI_CommonItemInfo>().init(id);
	}


	public void CloseCommonItemInfo()
	{
	}

	public void OpenWarpMovePopup(string value, int baseMapObjID)
	{
		Object movePopup =
			RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_CommonMovePopup");

		GameObject obj = Instantiate(movePopup) as GameObject;
		Vector3 v3 = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y,
			obj.transform.localPosition.z);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = v3;
		// The popup receives the caller's string and base map object ID unchanged.
		obj.GetComponent<UI_CommonMovePopup>().Init(value, baseMapObjID);
	}

	// 창고
	public void OpenStorage()
	{
		// The request is skipped while storage is open, and StorageOpenSuccess also guards on
		// IsStorage, so a late second response does not build a second window.
		if (!IsStorage)
		{
			Request_Awarehouse_Item_Info info =
				new Request_Awarehouse_Item_Info(WorldMap_CM_Protocol.CM_AWAREHOUSE_ITEM_INFO);

			WorldMap_PacketManager.instance.SendPacket(info);
		}
	}

	public void StorageOpenSuccess(Receive_Awarehouse_Item_Info data)
	{
		if (IsStorage)
		{
			return;
		}

		IsStorage = true;
		UI_Chatting.instance.StopChat_UI();

		var NewObject = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Storage/UI_Storage") as GameObject;
		var Obj = Instantiate(NewObject);
		var v3 = new Vector3(Obj.transform.localPosition.x, Obj.transform.localPosition.y, Obj.transform.localPosition.z);
		Obj.transform.parent = this.transform;
		Obj.transform.localPosition = v3;

		Obj.GetComponent<UI_Storage>().Init(data);
	}

	public void CloseStorage()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		IsStorage = false;
	}

	// 코스츔 상점.
	public void OpenCostumeShop()
	{
		// The stored ShopVersion is sent with the request; CostumeShopOpenSuccess replaces it with
		// the server's version.
		var costumeShopInfo = new Request_Shop_Costume_Infos(WorldMap_CM_Protocol.CM_SHOP_COSTUME_INFOS, ShopVersion);
		
		WorldMap_PacketManager.instance.SendPacket(costumeShopInfo);
	}

	public int GetCostumeShopVersion()
	{
		return ShopVersion;
	}

	public void CostumeShopOpenSuccess(Receive_Shop_Costume_Infos data)
	{
		if (ISCostumeShop)
		{
			return;
		}

		if (data == null)
			return;

		// The version is saved before the open check completes, so it updates even when no new
		// data comes with it.
		ShopVersion = (int) data.nShopVersion;

		// The cached shop table is rebuilt only when the response flags new data; otherwise the
		// previous CostumeShopData is kept and shown.
		if (data.nNewVersion > 0)
		{
			CostumeShopDataSsetting(data);
		}

		ISCostumeShop = true;
		UI_Chatting.instance.StopChat_UI();

		var NewObject = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/Costume/UI_CostumeShop") as GameObject;
		var Obj = Instantiate(NewObject);
		var v3 = new Vector3(Obj.transform.localPosition.x, Obj.transform.localPosition.y, Obj.transform.localPosition.z);
		Obj.transform.parent = this.transform;
		Obj.name = "UI_CostumeShop";
		Obj.transform.localPosition = v3;

		Obj.GetComponent<UI_CostumeShop>().Init();
	}

	// 코스츔 상점 결과.
	private void CostumeShopDataSsetting(Receive_Shop_Costume_Infos data)
	{
		// The table is replaced rather than merged, grouped first by the job that can buy an item
		// and then by item ID.
		CostumeShopData = new Dictionary<int, Dictionary<int, CostumeItemData>>();

		bool IsBuy = false;

		for (int i = 0; i < data.nCountlistCostume; i++)
		{
			// With no purchase-limit entries IsBuy stays false for every item. Otherwise it is
			// true when the item's ID appears in the limit list and false when it does not.
			if (data.nCount_listPurchaseLimit > 0)
			{
				if (data.listPurchaselimit.FindIndex((item => item.m_nID.Equals(data.listCostume[i].nID))).Equals(-1))
				{
					IsBuy = false;
				}
				else
				{
					IsBuy = true;
				}
			}

			CostumeItemData _newCostumeItemData = new CostumeItemData();
			_newCostumeItemData.IsBuy = IsBuy;
			_newCostumeItemData.Data = data.listCostume[i];
			int _Job = (int) data.listCostume[i].m_nBuy_Job;

			if (CostumeShopData.ContainsKey(_Job))
			{
				// Dictionary.Add throws if two costumes share an ID under the same job.
				CostumeShopData[_Job].Add((int) data.listCostume[i].nID, _newCostumeItemData);
			}
			else
			{
				Dictionary<int, CostumeItemData> _newDic = new Dictionary<int, CostumeItemData>();
				_newDic.Add((int) data.listCostume[i].nID, _newCostumeItemData);
				CostumeShopData.Add(_Job, _newDic);
			}
		}
	}
}
