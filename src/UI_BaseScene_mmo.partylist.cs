/*
 * Builds and maintains a scrolling party board list. Server callbacks add, update or remove
 * UI_PartyList_Frame entries keyed by board ID, and each frame fills four UI_PartyList_Slot_Big
 * member slots. While entries are inserted, SelectMyBoard compares member nicknames with the local
 * player's to set myBoardID, which then drives the delete button and UI_Party_mmo's party-list
 * button. Refreshing goes through UI_Party_mmo's update lock: a request sets it, and a full list
 * reply clears it and re-enables the refresh button ten seconds later. Clicking a frame sends a
 * join request unless the board is full or already lists the local player.
 */
using System;
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine;


public class UI_PartyList : MonoBehaviour
{
	//------------------------ 멤버 변수
	private const string PARTYLIST_FRAME    = "Prefabs/OutGame/OutGameEtc/UI_PartyList_Frame";
	Transform tran_refresh;
	Transform tran_delete;
	////////////////////////////////////
	UIScrollView	scroll;
	UIGrid			grid;

	//------------------------ 멤버 변수
	Dictionary<int, GameObject> dic_partyinfo	= new Dictionary<int, GameObject>();
	//------------------------ 
	public	bool		isPartyBoard;
	////////////////////////////////////
    private string		_localPlayerNickName;
    /// <summary>
    /// -1 means no listed board has the local player as a member; otherwise it holds that board's
    /// ID, as set by SelectMyBoard.
    /// </summary>
    private int			myBoardID;
	

	/// <summary>
	/// Caches child widgets by fixed paths, starts with the delete button disabled and no own
	/// board, and hides the panel until a list arrives.
	/// </summary>
	void Awake() 
	{
		scroll					= transform.Find("Frame/List_Group").GetComponent<UIScrollView>();
		grid					= transform.Find("Frame/List_Group/Grid").GetComponent<UIGrid>();
		tran_refresh			= transform.Find("Frame/Top_Border/Refresh").GetComponent<Transform>();
		tran_delete				= transform.Find("Frame/Top_Border/Delete").GetComponent<Transform>();
		isPartyBoard			= false;
		myBoardID				= -1; 
		_localPlayerNickName	= string.Empty;	
		Button_Change(tran_delete, true);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The nickname is looked up once and kept while it is non-empty; outside LOBBY and BASE, or
	/// without a local controller, it stays empty and SelectMyBoard skips matching.
	/// </summary>
	private void SetMyNickName()
	{
		if (0 < _localPlayerNickName.Length) {
			return;
		}

		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			WorldMap_PC_LobbyController local_player = WorldMapLobby.instance.GetLocalPlayerController();
			if (local_player != null) {
				_localPlayerNickName = local_player.nickName;
			}
			break;
		}
	}
	
	void OnDestroy()
	{
		Reset_PartyList();
	}

	/// <summary>
	/// Showing the list stops the chat UI; hiding restarts chat only when a UI_Rank_Board instance
	/// exists and is not open.
	/// </summary>
	public void SetVisible(bool _visible)
	{
		if (_visible) {
			isPartyBoard = true;
			if (UI_Chatting.instance != null) {
				UI_Chatting.instance.StopChat_UI();
			}
		}
		else {
			isPartyBoard = false;
			if (UI_Rank_Board.instance != null && UI_Rank_Board.instance.IsRankBoard == false) {
				if (UI_Chatting.instance != null) {
					UI_Chatting.instance.StartChat_UI(CommonMethod.GetCurrentSceneName());
				}
			}
		}
		gameObject.SetActive(_visible);
	}
	
	/// <summary>
	/// Each frame is reparented out of the grid before Destroy, because Unity destroys objects only
	/// at the end of the frame and Reposition would otherwise still lay them out. The dictionary
	/// itself is left for Reset_PartyList to clear.
	/// </summary>
	void GridClear(UIGrid _refGrid, int _indexLast = 0)
	{
		if (dic_partyinfo != null) {
			var iter = dic_partyinfo.GetEnumerator();
			while(iter.MoveNext()) {
				GameObject child = iter.Current.Value;
				if (child == null) {
					continue;
				}
				child.transform.parent = scroll.gameObject.transform.parent;
				GameObject.Destroy(child);
			}
		}

		if (grid != null) {
			grid.Reposition();
		}

		if (scroll != null) {
			scroll.ResetPosition();
		}
	}

	/// <summary>
	/// Forgets the own board and the cached nickname so both are derived again on the next insert;
	/// the dictionary is cleared last because GridClear iterates it.
	/// </summary>
	private void Reset_PartyList()
	{
		myBoardID = -1;
		_localPlayerNickName = string.Empty;
		GridClear(grid);
		grid.Reposition();
		scroll.ResetPosition();
		dic_partyinfo.Clear();
	}

	public bool IsContainMyBoard()
	{
		return (myBoardID == -1) ? false : true;
	}

	/// <summary>
	/// With no own board, this only disables delete and enables refresh. With an own board, it
	/// forgets that board, tells UI_Party_mmo, unlocks and requests a fresh list.
	/// </summary>
	public void Reset_PartyButton()
	{
		if (dic_partyinfo.Count == 0) {
			return;
		}
		if (myBoardID == -1) {
			Button_Change(tran_delete, true);
			Button_Change(tran_refresh, false);
		}
		else {
			myBoardID = -1;
			_localPlayerNickName = string.Empty;
			UI_Party_mmo.instance.ChangeButton_PartyList(true);
			UI_Party_mmo.instance.SetUpdateLock(false);
			// OnRequest_Refresh sends only while the lock is false, so the unlock on the line
			// before must come first.
			OnRequest_Refresh();
		}
	}

	/// <summary>
	/// Boards whose ID is already present are skipped, so a duplicate ID keeps its first frame.
	/// Grid layout is left to the caller, which repositions once after the batch.
	/// </summary>
	private void PartyList_Insert(int _pageID, List<MMO.CSPACKET_PARTY_BOARDINFO> _partyInfo)
	{
		for (int i = 0; i < _partyInfo.Count; ++i) {
			if (dic_partyinfo.ContainsKey((int)_partyInfo[i].boardID) == false) {
				SelectMyBoard((int)_partyInfo[i].boardID, _partyInfo[i]);
				GameObject obj_slot = (RENNOTIA.AssetBundleManager.instance.Load(PARTYLIST_FRAME, true) as GameObject);
				if (obj_slot != null) {
					GameObject obj = NGUITools.AddChild(grid.gameObject, obj_slot);
					if (obj != null) {
						obj.GetComponent<UI_PartyList_Frame>().InitUI(_partyInfo[i]);
						dic_partyinfo.Add((int)_partyInfo[i].boardID, obj);
					}
				}
			}
		}
	}

	/// <summary>
	/// Single-entry variant used for live inserts; unlike the list version, it repositions the grid
	/// and scroll itself.
	/// </summary>
	private void PartyList_Insert(int _pageID, MMO.CSPACKET_PARTY_BOARDINFO _partyInfo)
	{
		if (dic_partyinfo.ContainsKey((int)_partyInfo.boardID) == false) {
			SelectMyBoard((int)_partyInfo.boardID, _partyInfo);
			GameObject obj_slot = (RENNOTIA.AssetBundleManager.instance.Load(PARTYLIST_FRAME, true) as GameObject);
			if (obj_slot != null) {
				GameObject obj = NGUITools.AddChild(grid.gameObject, obj_slot);
				if (obj != null) {
					obj.GetComponent<UI_PartyList_Frame>().InitUI(_partyInfo);
					dic_partyinfo.Add((int)_partyInfo.boardID, obj);
					grid.repositionNow = true;
					scroll.ResetPosition();
				}
			}
		}
	}

	/// <summary>
	/// An update for a board ID that has no frame is ignored.
	/// </summary>
	private void UpdateChild(MMO.CSPACKET_PARTY_BOARDINFO _partyInfo)
	{
		GameObject						partyFrameObj	= null;

		if (dic_partyinfo.TryGetValue((int)_partyInfo.boardID, out partyFrameObj)) {
			partyFrameObj.GetComponent<UI_PartyList_Frame>().UpdateChild(_partyInfo);
		}
	}

	/// <summary>
	/// Finds the frame by scanning grid children and comparing each one's board ID; only the first
	/// match is destroyed, and the result says whether one was found.
	/// </summary>
	private bool DeleteChild(int _boardID)
	{
		for (int i = 0; i < grid.transform.childCount; ++i) {
			GameObject child = grid.transform.GetChild (i).gameObject;
			if (child.GetComponent<UI_PartyList_Frame>().GetPartyBoardID() == _boardID) {
				NGUITools.Destroy(grid.transform.GetChild(i).gameObject);
				grid.repositionNow = true;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A player who has their own board keeps the world map's party list open; otherwise it is
	/// closed as well.
	/// </summary>
	public	void	OnClicked_Close() 
	{
		SetVisible(false);

		if (myBoardID == -1) {
			UI_WorldMap.instance.ClosePartyList();
		}
	}

	/// <summary>
	/// Only a player with their own board gets the confirmation popup. Accepting sends the delete
	/// request, and the frame is removed when Received_PartyDelete arrives.
	/// </summary>
	public	void	OnRequest_Delete() 
	{	
		if (myBoardID >= 0) {
			CommonMethod.CreateEventOpenTitlePopup_OneBtn (CommonMethod.GetLocalText ("IDS_Party_ListDelDesc"), 
			                                               CommonMethod.GetLocalText ("IDS_Party_ListDelTitle"), 
			                                               true, 
			                                               SendBoardDelete, 
			                                               null,
			                                               CommonMethod.GetLocalText ("IDS_System_Button_Accept"));
		}
	}

	private void SendBoardDelete()
	{
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Board_Delete(MMO.WorldMap_CM_Protocol.CM_PARTY_BOARD_DELETE));
	}

	/// <summary>
	/// The shared lock blocks repeated list requests until a reply clears it; the request always
	/// asks for page 0.
	/// </summary>
	public	void	OnRequest_Refresh() 
	{
		if (UI_Party_mmo.instance != null && UI_Party_mmo.instance.GetUpdateLock() == false) 
		{
			Button_Change(tran_refresh, true);
			UI_Party_mmo.instance.SetUpdateLock(true);
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Board_List(MMO.WorldMap_CM_Protocol.CM_PARTY_BOARD_LIST, 0));
		}
	}

	/// <summary>
	/// Same as the private overload with the refresh button fixed; true disables it.
	/// </summary>
	public void Button_Change(bool _updateLock)
	{
		UIButton button			= tran_refresh.transform.GetComponent<UIButton>();
		BoxCollider boxCollider = tran_refresh.transform.GetComponent<BoxCollider>();
		
		if (_updateLock) {
			button.SetState(UIButtonColor.State.Disabled, true);
			boxCollider.enabled = false;
		}
		else {
			button.SetState(UIButtonColor.State.Normal, true);
			boxCollider.enabled = true;
		}
	}

	/// <summary>
	/// true shows the Disabled state and turns off the BoxCollider so the button stops receiving
	/// clicks; false restores both.
	/// </summary>
	private void Button_Change(Transform _tranButton, bool _updateLock)
	{
		UIButton button			= _tranButton.transform.GetComponent<UIButton>();
		BoxCollider boxCollider = _tranButton.transform.GetComponent<BoxCollider>();

		if (_updateLock) {
			button.SetState(UIButtonColor.State.Disabled, true);
			boxCollider.enabled = false;
		}
		else {
			button.SetState(UIButtonColor.State.Normal, true);
			boxCollider.enabled = true;
		}
	}
	
	/// <summary>
	/// The lock is cleared at once, but the refresh button stays disabled until the delay ends. It
	/// is then set from the lock, so a request made in the meantime keeps it disabled. Example:
	/// with nothing sent during the 10 seconds, the lock is false and the button is enabled.
	/// </summary>
	public IEnumerator ButtonChange_Delay(float _delayTime)
	{
		if (UI_Party_mmo.instance != null) {
			UI_Party_mmo.instance.SetUpdateLock(false);
		}

		yield return new WaitForSeconds(_delayTime);
		
		// The button is touched only while the world map still reports a party list.
		var partyList = UI_WorldMap.instance.GetPartyList();
		if (partyList != null) {
			Button_Change(tran_refresh, UI_Party_mmo.instance.GetUpdateLock());
		}
	}


	//------------------------ 콜백 : 파티 목록 리시브
	public void Received_PartyList(MMO.Receive_Party_Board_List _boardInfo)
	{
		// Rebuilds the whole list from the reply and then settles the delete button. It is
		// disabled without an own board, enabled when the player has no party members or is host,
		// and disabled for a non-host member. A negative member count leaves it unchanged.
		Reset_PartyList();
		SetVisible(true);
		PartyList_Insert((int)_boardInfo.pageID, _boardInfo.lstboardinfo);
		
		// An empty list means there can be no own board.
		if (dic_partyinfo.Count == 0) {
			Button_Change(tran_delete, true);
			myBoardID = -1;
		}
		
		if (myBoardID == -1) {
			Button_Change(tran_delete, true);
		}
		else {
			int count = UI_Party_mmo.instance.GetPartyMemberCount();
			if (count == 0) {
				Button_Change(tran_delete, false);
			}
			else if (count > 0) {
				if (UI_Party_mmo.instance.IsHost()) {
					Button_Change(tran_delete, false);
				}
				else {
					Button_Change(tran_delete, true);
				}
			}
		}
		
		// Lays out once after all frames are added, then starts the ten-second refresh cooldown.
		grid.repositionNow = true;
		scroll.ResetPosition();
		StartCoroutine(ButtonChange_Delay(10.0f));
	}

	//------------------------ 콜백 : 파티 생성
	public void Received_PartyInsert(MMO.Receive_Party_Board_Insert _insert)
	{
		// Adds one board; a board ID that is already listed is ignored.
		PartyList_Insert(0, _insert.boardinfo);
	}

	//------------------------ 콜백 : 파티 삭제
	public void Received_PartyDelete(MMO.Receive_Party_Board_Delete _boardInfo)
	{
		// A delete notice for another player's board leaves my board state as it is.
		DeleteChild((int)_boardInfo.boardID);
		
		if (myBoardID != -1 && (int)_boardInfo.boardID != myBoardID) {
			return;
		}

		// Reached when the deleted board was the player's own or none was recorded: delete is
		// disabled and the party-list button is enabled again.
		Button_Change(tran_delete, true);
		myBoardID = -1;

		if (UI_Party_mmo.instance != null) {
			UI_Party_mmo.instance.ChangeButton_PartyList(true);
		}
	}

	//------------------------ 콜백 : 파티 초대 -> 파티 멤버에 추가
	public void Received_PartySubscribe(MMO.Receive_Party_Board_Subscribe _boardInfo)
	{
		UpdateChild(_boardInfo.boardinfo);
	}

	/// <summary>
	/// Compares the four member nicknames case-insensitively with the local player's, so "abc"
	/// matches "ABC". The first match records the board ID, sets the delete button by the same host
	/// rule as Received_PartyList and disables UI_Party_mmo's party-list button. memberInfo must
	/// hold at least four entries.
	/// </summary>
	private void SelectMyBoard(int _boardID, MMO.CSPACKET_PARTY_BOARDINFO _partyInfo)
	{
		SetMyNickName();
		if (_localPlayerNickName.Length == 0 || UI_Party_mmo.instance == null) {
			return;
		}

		int mycount = UI_Party_mmo.instance.GetPartyMemberCount();

		for (int i=0; i<4; ++i)
		{
			if (_partyInfo.memberInfo[i].nickname.Equals(_localPlayerNickName, StringComparison.OrdinalIgnoreCase))
			{
				myBoardID = _boardID;

				if (mycount == 0) {
					Button_Change(tran_delete, false);
				}
				else if (mycount > 0) {
					if (UI_Party_mmo.instance.IsHost()) {
						Button_Change(tran_delete, false);
					}
					else {
						Button_Change(tran_delete, true);
					}
				}
				
				UI_Party_mmo.instance.ChangeButton_PartyList(false);
				break;
			}
		}
	}
}





//-------------------------- 초대 리스트 : 프레임
//-------------------------- 초대 리스트 : 프레임 -> 슬롯 리스트
public class UI_PartyList_Frame : MonoBehaviour
{
	/// <summary>
	/// Prefab path loaded once per member slot.
	/// </summary>
	const string PARTYLIST_SLOT				= "Prefabs/OutGame/OutGameEtc/UI_PartySlot_Big";

	/// <summary>
	/// Only InitUI assigns this copy; GetPartyBoardID, IsFullMember, IsNickName and OnClicked_Join
	/// read it.
	/// </summary>
	MMO.CSPACKET_PARTY_BOARDINFO partyInfo	= new MMO.CSPACKET_PARTY_BOARDINFO();
	NGUIContainer ui_container;
	UILabel lbl_title;
	UILabel lbl_region;

	UIScrollView	scroll;
	UIGrid			grid;


	/// <summary>
	/// Slots in member order; index 0 is shown as the host.
	/// </summary>
	List<GameObject> listSlot					= new List<GameObject>();
	//------------------------ 
	
	private void InitWidget()
	{ 
		// Null checks let repeated calls reuse cached widgets and attach the Join click handler
		// only once.
		if (ui_container == null) {
			ui_container = new NGUIContainer(transform);
			ui_container.GetNGUI<UIEventTrigger>("Frame").onClick.Add(new EventDelegate(OnClicked_Join));
		}
		
		if (lbl_title == null) {
			lbl_title = transform.Find("Frame/lbl_title").GetComponent<UILabel>();
		}
		if (lbl_region == null) {
			lbl_region = transform.Find("Frame/lbl_region").GetComponent<UILabel>();
		}

		if (scroll == null) {
			scroll					= transform.Find("Frame/List_Group").GetComponent<UIScrollView>();
		}
		if (grid == null) {
			grid					= transform.Find("Frame/List_Group/Grid").GetComponent<UIGrid>();
		}
	}
	
	void OnDestroy()
	{
		Reset_PartyList();
	}
	
	/// <summary>
	/// Reparents each slot out of the grid before the deferred Destroy, then empties the list.
	/// </summary>
	void GridClear(UIGrid _refGrid, int _indexLast = 0)
	{
		if (listSlot != null) {
			for (int i=0; i<listSlot.Count; ++i)
			{
				if (listSlot[i] == null) {
					continue;
				}

				listSlot[i].transform.parent = scroll.gameObject.transform.parent;
				GameObject.Destroy(listSlot[i]);
			}
			listSlot.Clear();
		}
	}

	private void Reset_PartyList()
	{
        GridClear(grid);
		listSlot.Clear();
		grid.Reposition();
		scroll.ResetPosition();
	}
	
	/// <summary>
	/// Creates four slots and flags slot 0 as host. The region label shows the minimap's current
	/// area rather than data from the board.
	/// </summary>
	public void InitUI(MMO.CSPACKET_PARTY_BOARDINFO _partyInfo)
	{
		InitWidget();
		
		for (int i=0; i<4; ++i) 
		{
			//////////////////////////////////// 출력 슬롯 목록
			GameObject obj_slot = (RENNOTIA.AssetBundleManager.instance.Load(PARTYLIST_SLOT, true) as GameObject);
			if (obj_slot != null) {
				GameObject obj = NGUITools.AddChild(grid.gameObject, obj_slot);
				if (obj != null) {
					obj.GetComponent<UI_PartyList_Slot_Big>().InitUI(_partyInfo.memberInfo[i], (i==0) ? true : false);
					listSlot.Add(obj);
				}
			}
			////////////////////////////////////
			partyInfo = _partyInfo;
		}

		lbl_title.text  = partyInfo.titleName;
		lbl_region.text = UI_WorldMiniMap.instance.GetAreaName();

		grid.repositionNow = true;
		scroll.ResetPosition();

	}
	
	/// <summary>
	/// Requires InitUI to have created all four slots, since it indexes listSlot 0 to 3 directly.
	/// </summary>
	public void UpdateChild(MMO.CSPACKET_PARTY_BOARDINFO _partyInfo)
	{
		for (int i=0; i<4; ++i) 
		{
			listSlot[i].GetComponent<UI_PartyList_Slot_Big>().InitUI(_partyInfo.memberInfo[i], (i==0) ? true : false);
		}
	}

	public		void			SetVisible(bool _visible)			{ this.gameObject.SetActive(_visible); }
	public		int				GetPartyBoardID()					{ return (int)partyInfo.boardID; }

	/// <summary>
	/// A member counts as present when charLevel is above 0; for example, levels 12, 30, 0, 0 give
	/// 2, which is not full.
	/// </summary>
	private bool IsFullMember()
	{
		int count = 0;

		for (int i=0; i<4; ++i) 
		{
			if (partyInfo.memberInfo[i].charLevel > 0) {
				++count;
			}
		}
		return (count >= 4) ? true : false;
	}

	/// <summary>
	/// Case-insensitive match over all four member nicknames.
	/// </summary>
	private bool IsNickName(string _nickname)
	{
		for (int i=0; i<4; ++i) 
		{
			if (partyInfo.memberInfo[i].nickname.Equals(_nickname, StringComparison.OrdinalIgnoreCase)) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// No request is sent when the board is full or already lists the local player; outside LOBBY
	/// and BASE, the self check is skipped.
	/// </summary>
	public void OnClicked_Join()
	{
		if (IsFullMember()) {
			return;
		}

		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			if (WorldMapLobby.instance != null) {
				WorldMap_PC_LobbyController local_player = WorldMapLobby.instance.GetLocalPlayerController();
				if (local_player != null && IsNickName(local_player.nickName))
				{
					return;
				}
			}
			break;
		}

		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Party_Board_Subscribe(MMO.WorldMap_CM_Protocol.CM_PARTY_BOARD_SUBSCRIBE, partyInfo.boardID));
	}
}


//-------------------------- 초대 리스트 : 프레임 -> 슬롯 리스트 -> 큰슬롯
public class UI_PartyList_Slot_Big : MonoBehaviour
{
	UISprite spt_face;				// 플레이어 이미지 or + 버튼
	UISprite spt_plus;
	UISprite spt_host;				// 파티 호스트
	UILabel lbl_level;				// 플레이어 레벨
	UILabel lbl_nickname;			// 플레이어 닉네임

	///////////////////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	
	private void InitWidget()
	{
		if (spt_face == null)		spt_face						= transform.Find("spt_face").GetComponent<UISprite>();
		if (spt_plus == null)		spt_plus						= transform.Find("spt_plus").GetComponent<UISprite>();
		if (spt_host == null)		spt_host						= transform.Find("spt_host").GetComponent<UISprite>();
		if (lbl_level == null)		lbl_level						= transform.Find("lbl_level").GetComponent<UILabel>();
		if (lbl_nickname == null)	lbl_nickname					= transform.Find("lbl_nickname").GetComponent<UILabel>();
	}

	/// <summary>
	/// The face sprite comes from the resource table keyed by charType; without an entry, the plus
	/// sprite is shown instead. The level is hidden when charLevel is 0, and the host marker
	/// follows _host.
	/// </summary>
	public void InitUI(MMO.CSPACKET_PARTY_BOARD_MEMBERINFO _memberInfo, bool _host)		
	{ 
		InitWidget();
		
		ITableDataResources resTable = TableManager.instance.tableResources.GetData((int)_memberInfo.charType);
		if (resTable != null) {
			spt_face.spriteName = resTable.spriteName;
			spt_face.gameObject.SetActive(true);
			spt_plus.gameObject.SetActive(false);
		}
		else {
			spt_face.gameObject.SetActive(false);
			spt_plus.gameObject.SetActive(true);
		}

		if (_memberInfo.charLevel > 0) {
			lbl_level.text = _memberInfo.charLevel.ToString();
			lbl_level.gameObject.SetActive(true);
		}
		else {
			lbl_level.gameObject.SetActive(false);
		}

		lbl_nickname.text = _memberInfo.nickname;
		
		if (_host) {
			spt_host.gameObject.SetActive(true);
		}
		else {
			spt_host.gameObject.SetActive(false);
		}
	}
	
	public void SetVisible(bool _visible)				{ this.gameObject.SetActive(_visible); }
}
