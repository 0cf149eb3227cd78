/*
 * Drives a dungeon list panel. In the guild lobby scene it shows guild raids built from the raid
 * table and server raid info; in other scenes it shows single-dungeon slots built from the
 * single-dungeon table. LoadTable picks one of the two list views as listView and wires its item
 * callbacks, and the view then calls the OnGet*Count and OnUpdate* methods to bind rows. Opening
 * plays the tweens forward and starts the unlock animation. Closing plays them in reverse, blocks
 * input through SupportManager.IsAnimation for the slot-panel tween duration, then navigates.
 * SetGuildRaidInfo must be called before LoadGuildRaidData, or the raid list stays empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MMO;
using UnityEngine;

public class UI_SingleDungeon : MonoBehaviour
	{
		/// <summary>
		/// Assigned in Awake, so it refers to the most recently awakened panel; TweenReverse and
		/// EventOpenRaidList reach this panel through it.
		/// </summary>
		public static UI_SingleDungeon instance;
		private UILabel							lbl_dungeon_title;
		private UILabel							lbl_notice;
		private TweenAlpha						tween_background;
		private TweenPosition					tween_slotpanel;
		private Transform						tran_scrollview;
		private UIPanel							panel_scrollview;

		/// <summary>
		/// Points at singleView or guildRaidView, whichever LoadTable chose last; every row lookup
		/// goes through it, so lookups only see the current mode's rows.
		/// </summary>
		private CUIListView						listView;
		public CUIListView					singleView;
		public CUIListView					guildRaidView;

		private const string					TIP_NOTICE			= "Frame/group_bg/notice/lbl_title";
		private const string					TWEEN_BACKGROUND	= "Frame/group_bg";
		private const string					TWEEN_SLOTPANEL		= "Frame/Slot_Panel";
		private const string					TRAN_SCROLLVIEW		= "Frame/Slot_Panel/ScrollView";
		private const string					DUNGEON_TITLE		= "Frame/group_bg/head/lbl_title";
		private const string					BG_INPUTLIMIT		= "Frame/bg_InputLimit";
		/// <summary>
		/// Received_UpdateInfo refreshes dungeon types 1 through this value.
		/// </summary>
		private const int						MAXSLOTTYPE			= 5;

		/// <summary>
		/// LoadSingleDungeonData returns early once this list has entries, so the table is read
		/// only on the first single-dungeon load.
		/// </summary>
		public List<SlotInfo>					listSlot = new List<SlotInfo>();
		public List<GuildRaidInfo>				lstRaidInfo = new List<GuildRaidInfo>();
		private Receive_GuildRaidInfo			guildRaidInfo;
		/// <summary>
		/// IsUnLock_Quest queues dungeon types here, and UnlockAnimation plays their effects in
		/// slot order and then clears the list.
		/// </summary>
		private List<SingleDungeonType>			listUnLockEffect = new List<SingleDungeonType>();
		private GameObject						bg_InputLimit = null;
		/// <summary>
		/// Set on the first call to SetIsReadyUnLockAnimation, so later calls return at once.
		/// </summary>
		private bool							isSetUnlockAnimation = false;

		private void Awake ()
		{
			instance				= this;

			// Each child path must exist under this transform; otherwise Find returns null and the
			// chained call throws.
			lbl_dungeon_title		= transform.Find (DUNGEON_TITLE).GetComponent<UILabel> ();
			lbl_notice				= transform.Find (TIP_NOTICE).GetComponent<UILabel>();
			tween_background		= transform.Find (TWEEN_BACKGROUND).GetComponent<TweenAlpha> ();
			tween_slotpanel			= transform.Find (TWEEN_SLOTPANEL).GetComponent<TweenPosition> ();
            tran_scrollview			= transform.Find(TRAN_SCROLLVIEW).GetComponent<Transform>();
            panel_scrollview		= transform.Find(TRAN_SCROLLVIEW).GetComponent<UIPanel>();
			bg_InputLimit			= transform.Find (BG_INPUTLIMIT).gameObject;

			// The tweens start disabled so they do not play on their own; EventOpen starts them
			// with PlayForward and the close coroutines reverse them.
			tween_background.enabled	= false;
			tween_slotpanel.enabled		= false;

			LoadTable ();
		}

		/// <summary>
		/// Reloads the data, rebinds the rows and springs the list back to its origin before the
		/// tweens play, so the panel always opens at the top with current data.
		/// </summary>
		public void EventOpen() {
			LoadTable();
			if(listView != null) {
				listView.Refresh();
				listView.SpringPanel_Target(Vector3.zero);
			}
			tween_background.PlayForward();
			tween_slotpanel.PlayForward();
			StartCoroutine(UnlockAnimation());
			// Scrolling is turned back on here because SetTutorialPanel turns it off while it
			// focuses a tutorial slot.
			SetlistViewScroll (true);

			UI_Chatting.instance.StopChat_UI();
			if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}

		/// <summary>
		/// Zeroes the clip offset and the scroll position so the next open starts at the top. It
		/// also clears the raid data, which LoadGuildRaidData rebuilds.
		/// </summary>
		public void EventClose() {
			if(panel_scrollview != null)
				panel_scrollview.clipOffset = Vector2.zero;
			if(tran_scrollview != null)
				tran_scrollview.localPosition = Vector3.zero; 
			guildRaidView.Clear();
			lstRaidInfo.Clear();
			UI_Chatting.instance.StartChat_UI("Level_GuildLobby_A");
		}

		public void EventOpenRaidList(){
			EventOpen();
			// Registers EventCloseRaidList as the popup's close callback, so closing the popup
			// plays the reverse tween and then closes the guild raid list.
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SINGLE_DUNGEON, new EventDelegate(instance.EventCloseRaidList), null);
		}
		public void EventCloseRaidList(){
			StartCoroutine(TweenReverseToGuild());
		}

		void OnEnable(){
		}
		void OnDisable(){
		}

		public void ResetPosition() {
			if(panel_scrollview != null)
				panel_scrollview.clipOffset = Vector2.zero;
			if(tran_scrollview != null)
				tran_scrollview.localPosition = Vector3.zero;
		}

		#region data
		/// <summary>
		/// The loaded scene picks the mode. Both loaders assign listView before returning, even on
		/// the single-dungeon early return, so the Refresh call below always has a view.
		/// </summary>
		public void LoadTable() {
			E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
			if(sceneType == E_SceneType.GUILDLOBBY) {
				LoadGuildRaidData();
			}
			else {
				LoadSingleDungeonData();
			}
			listView.Refresh();
			lbl_notice.text = CommonMethod.GetLocalText("IDS_SingleIndun_Notice");
		}

		/// <summary>
		/// Only the chosen view's item container is left active. Callbacks, Init and the slot build
		/// run only while listSlot is empty.
		/// </summary>
		public void LoadSingleDungeonData() {
			listView = singleView;
			singleView.m_ItemList.gameObject.SetActive(true);
			guildRaidView.m_ItemList.gameObject.SetActive(false);
			if(listSlot.Count > 0) {
				return;
			}
			listView.OnUpdateItem = OnUpdateSlot;
			listView.OnGetItemCount = OnGetSlotCount;
			listView.Init();

			listSlot.Clear();
			if(TableManager.instance.tableDataSingleDungeon == null) {
				return;
			}
			int nIndex = 0;
			int nCount = TableManager.instance.tableDataSingleDungeon.GetCount();

			for(nIndex = 0; nIndex < nCount; nIndex++) {
				TableDataSingleDungeon reference = TableManager.instance.tableDataSingleDungeon.GetDataByIndex(nIndex);
				if(null == reference) {
					// A null row ends the load at that point. Rows read so far are kept, and the
					// title is not set.
					return;
				}
				SlotInfo info = new SlotInfo();
				info._tableID = reference.reference_id;
				info._type = (SingleDungeonType)reference.type;
				// Every slot starts as waiting for its unlock animation; SetIsReadyUnLockAnimation
				// and UnlockAnimation clear this flag.
				info.isReadyUnLockAnimation = true;
				if(!listSlot.Contains(info))
					listSlot.Add(info);
			}

			lbl_dungeon_title.text = CommonMethod.GetLocalText("IDS_System_Menu_Dungeon");
		}

		public void SetGuildRaidInfo(Receive_GuildRaidInfo _raidInfo) {
			guildRaidInfo = _raidInfo;
		}

		/// <summary>
		/// Unlike the single-dungeon list, this one is rebuilt and its view re-initialised on every
		/// call.
		/// </summary>
		public void LoadGuildRaidData() {
			listView = guildRaidView;
			singleView.m_ItemList.gameObject.SetActive(false);
			guildRaidView.m_ItemList.gameObject.SetActive(true);
						
			listView.OnUpdateItem = OnUpdateGuildRaidSlot;
			listView.OnGetItemCount = OnGetGuildRaidCount;
			listView.Init();
						
			lstRaidInfo.Clear();
			if(guildRaidInfo != null)
			{
				TableDataGuildRaid reference = null;
				List<int> idList = TableManager.instance.tableDataGuildRaid.GetIDList();
				for(int i = 0; i < idList.Count; ++i)
				{
					reference = TableManager.instance.tableDataGuildRaid.GetData(idList[i]);
					if(reference == null)
						continue;

					GuildRaidInfo info = new GuildRaidInfo();
					info.raidID					= reference.reference_id;
					info.name					= CommonMethod.GetLocalText(reference.raidName);
					info.raidImage				= reference.raidImage;
					// lockState becomes true when the raid ID is in the server's unlock list. For
					// example, with the list [3,5] and raid 5, the first check sets it false and
					// the second sets it true and breaks. With an empty list the default value
					// stays.
					for(int j=0; j < guildRaidInfo.lst_GuildRaidUnlock.Count; j++) {
						if(info.raidID == guildRaidInfo.lst_GuildRaidUnlock[j]) {
							info.lockState = true;
							break;
						}
						else {
							info.lockState = false;
						}
					}
					// Only the raid whose ID matches the server's current guildRaidID is
					// enterable. Every entry gets the same finishTime, taken when it is positive
					// and 0 otherwise.
					info.entryPossible			= guildRaidInfo.guildRaidID == info.raidID ? true : false;
					info.remainOpenTime			= (guildRaidInfo.finishTime > 0 ? guildRaidInfo.finishTime : 0);
					info.unlockGuildLevel		= reference.unlockGuildLevel;
					info.openWealthValue01		= reference.openWealthValue01;
					info.openWealthValue02		= reference.openWealthValue02;
					info.openWealthTime01		= reference.openWealthTime01;
					info.openWealthTime02		= reference.openWealthTime02;
					lstRaidInfo.Add(info);
				}
			}
		
			lbl_dungeon_title.text = CommonMethod.GetLocalText("IDS_GuildRaid_Title");
		}

		/// <summary>
		/// Keeps the bound slot component on the info so UnlockAnimation can play the effect on
		/// that row.
		/// </summary>
		public void SetSlotData(SlotInfo _Info, UI_SingleDungeon_Slot slot)
		{
			_Info.com = slot;
			slot.InitDataSingleSlot(_Info._tableID, _Info.isReadyUnLockAnimation);
		}
		/// <summary>
		/// List-view callback. An index past the end of listSlot logs a warning and leaves the row
		/// unbound.
		/// </summary>
		public void OnUpdateSlot(int index, GameObject obj) {
			if(index >= listSlot.Count) {
				LogMgr.LogWarning(LogEnum.Default, "[Error] SingleDubgeon index가 없습니다. - {0}", index);
				return;
			}

			UI_SingleDungeon_Slot reference = obj.GetComponent<UI_SingleDungeon_Slot>();
			SetSlotData(listSlot[index], reference);
		}
		public int OnGetSlotCount() {
			int nCount = listSlot.Count;
			return nCount;
		}

		public int OnGetGuildRaidCount() {
			return lstRaidInfo.Count;
		}

		/// <summary>
		/// The entry is copied out, gets the bound row object, and is written back. This lets
		/// UnlockGuildRaid and OpenGuildRaidSlot reach the row later.
		/// </summary>
		public void OnUpdateGuildRaidSlot(int _index, GameObject _obj) {
			if(_index >= lstRaidInfo.Count)
				return;
			UI_SingleDungeon_Slot reference = _obj.GetComponent<UI_SingleDungeon_Slot>();

			GuildRaidInfo info = lstRaidInfo[_index];
			info.obj = _obj;
			lstRaidInfo[_index] = info;
			reference.InitDataGuildRaid(lstRaidInfo[_index], GuildData.GuildLevel());
		}

		/// <summary>
		/// Unknown raid IDs are ignored. The row object must already have been stored by
		/// OnUpdateGuildRaidSlot.
		/// </summary>
		public void UnlockGuildRaid(uint _raidID){
			int index = GetGuildRaidSlotIndex(_raidID);

			if(0 > index)
				return;
			GuildRaidInfo info = lstRaidInfo[index];
			info.lockState = true;
			lstRaidInfo[index] = info;
			lstRaidInfo[index].obj.GetComponent<UI_SingleDungeon_Slot>().UnlockGuildRaid();
		}

		/// <summary>
		/// Marks the raid enterable with its new finish time, then re-initialises the row with the
		/// updated copy and the current guild level.
		/// </summary>
		public void OpenGuildRaidSlot(uint _raidID, ulong _finishTime) {
			int idx = GetGuildRaidSlotIndex(_raidID);

			if(0 > idx)
				return;
			GuildRaidInfo info = lstRaidInfo[idx];
			info.entryPossible = true;
			info.remainOpenTime = _finishTime;
			lstRaidInfo[idx] = info;
			lstRaidInfo[idx].obj.GetComponent<UI_SingleDungeon_Slot>().InitDataGuildRaid(info, GuildData.GuildLevel());
		}

		/// <summary>
		/// Linear search over lstRaidInfo; returns -1 when no entry has this ID, and callers check
		/// for that.
		/// </summary>
		private int GetGuildRaidSlotIndex(uint _raidID){

			for(int i = 0; i < lstRaidInfo.Count; i++) {
				if(lstRaidInfo[i].raidID == (long)_raidID) {
					return i;
				}
			}
			
			return -1;
		}
		/// <summary>
		/// Returns 0 for a raid that is not in the list.
		/// </summary>
		public ulong GetRaidEndTime(uint _raidID) {

			int idx = GetGuildRaidSlotIndex(_raidID);
			if(0 > idx)
				return 0;
			return lstRaidInfo[idx].remainOpenTime;
		}

		#endregion data

		#region event
		/// <summary>
		/// Ignored while a close tween is still running.
		/// </summary>
		public void OnClicked_MainCategory()
		{
			if(SupportManager.instance.IsAnimation)			return;
			SupportManager.instance.CloseUI(0);
		}

		/// <summary>
		/// Unity cannot start a coroutine on an inactive object, so the reverse tween only runs
		/// while the panel is active.
		/// </summary>
		public void CloseEvent() {
			if(gameObject.activeSelf)
				StartCoroutine(TweenReverse());
		}

		/// <summary>
		/// Reverses both tweens and holds IsAnimation true for the slot panel's duration, then
		/// opens the shortcut for the chosen dungeon type. CloseEvent passes NONE, which matches no
		/// case.
		/// </summary>
		IEnumerator TweenReverse(SingleDungeonType _eType = SingleDungeonType.NONE, eEnterStep _step = eEnterStep.FREE)
		{
			tween_background.PlayReverse();
			tween_slotpanel.PlayReverse();
			SupportManager.instance.IsAnimation = true;
			yield return new WaitForSeconds(tween_slotpanel.duration);
			SupportManager.instance.IsAnimation = false;

			if(UI_Shortcut_MMO.instance == null)
			{
				yield return null;
			}

				bool castleAuction = false;
				switch(_eType)
				{
				case SingleDungeonType.STORY:			UI_Shortcut_MMO.instance.OnClickStory();				break;
				case SingleDungeonType.DAYDUNGEON:		UI_Shortcut_MMO.instance.OnClickWayOfTraning();			break;
				case SingleDungeonType.HEROCOMBAT:		UI_Shortcut_MMO.instance.OnClickColosseum();			break;
				case SingleDungeonType.SEALSTONE:		UI_Shortcut_MMO.instance.OnClickSealedMemory();			break;
				case SingleDungeonType.TRIALTOWER:		UI_Shortcut_MMO.instance.OnClickProminenceHell();		break;
				case SingleDungeonType.MINE:			UI_Shortcut_MMO.instance.OnClickMine();					break;
				case SingleDungeonType.PVP:				UI_Shortcut_MMO.instance.OnClickPvp();					break;
				case SingleDungeonType.CASTLE_AUCTION:	UI_Shortcut_MMO.instance.OnClickCastleAuction();		castleAuction = true;		break;   
				}

				bool isBattleState = false;
				if(WorldMap_FieldManager.instance != null)
				{
					WorldMap_PC_Controller playerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
					isBattleState = playerController.IsBattleState;
				}
				// For the castle auction, or while the local player is in battle, the panel is
				// hidden directly and the main category stays faded out instead of fading back in.
				if(castleAuction || isBattleState)
				{
					instance.ResetPosition();
					UI_WorldMap.instance.FadeOUT_MainCategory(false);
					this.gameObject.SetActive(false);
					EventClose();
					yield break;
				}

			if(UI_WorldMap.instance == null)
			{
				yield return null;
			}
			// The normal path: the world map's main category fades back in, then the panel state
			// is reset.
			UI_WorldMap.instance.FadeIN_MainCategory();
			EventClose();
			yield return null;
		}

		/// <summary>
		/// Uses the same input-blocking reverse as TweenReverse, then tells the world map to close
		/// the guild raid list.
		/// </summary>
		IEnumerator TweenReverseToGuild()
		{
			tween_background.PlayReverse();
			tween_slotpanel.PlayReverse();
			SupportManager.instance.IsAnimation = true;
			yield return new WaitForSeconds(tween_slotpanel.duration);
			SupportManager.instance.IsAnimation = false;
			EventClose();
			UI_WorldMap.instance.CloseGuildRaidList();
		}

		/// <summary>
		/// Called with the chosen slot's type; CloseUI(1) runs first, then the reverse tween opens
		/// that dungeon.
		/// </summary>
		public void OnEventSlot(SingleDungeonType _dungeonType, eEnterStep _step)
		{
			if(SupportManager.instance.IsAnimation)			return;
			SupportManager.instance.CloseUI(1);
			StartCoroutine(TweenReverse(_dungeonType, _step));
		}

		/// <summary>
		/// Lock states are refreshed only once the player's level is above 0. The loop maps i to
		/// type i+1, so i=0 updates type 1, using its free play count, its ticket item amount and
		/// the crystal balance.
		/// </summary>
		public void Received_UpdateInfo()
		{
			if(NetworkData.UserInfo.instance.GetLevel() > 0)
				Update_LockState();
			for(int i = 0; i < MAXSLOTTYPE; i++)
			{
				int nFreeCoin		= NetworkData.UserInfo.instance.GetDungeonPlayCount((SingleDungeonType)(i + 1));
				int nCashTicket	    = GameItem.instance.GetItemAmount_UniqueID(CommonMethod.GetItemId_SingleTicket((SingleDungeonType)(i + 1)));
				long nCharge		= (int)NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal);
				Update_SlotDirty((SingleDungeonType)(i + 1), nFreeCoin, nCashTicket, nCharge);
			}
		}

		/// <summary>
		/// Only the first slot of the given type that has a row from GetItem gets the marks; the
		/// method returns right after.
		/// </summary>
		public void Update_SlotDirty(SingleDungeonType _type, int _freeCoin, int _cashTicket, long _charge)
		{

			if(listView == null) {
				return;
			}
			GameObject obj = null;
			for(int i = 0; i < listSlot.Count; ++i)
			{ 
				SlotInfo info = listSlot[i];
				if(null != info)
				{
					if(info._type != _type) {
						continue;
					}
					obj				= listView.GetItem(i);
					if (null != obj)
					{

						UI_SingleDungeon_Slot ComSlot = obj.GetComponent<UI_SingleDungeon_Slot>();
						ComSlot.SetDirtyMark(_freeCoin, _cashTicket, _charge);
						return;
					}
				}
			}
		}
		/// <summary>
		/// With NONE, every row recomputes its own lock state; otherwise only rows of that type get
		/// the given state.
		/// </summary>
		public void Update_LockState(SingleDungeonType _sdType = SingleDungeonType.NONE, eLockState _lockState = eLockState.LOCK)
		{
			if(listView == null) {
				return;
			}
			GameObject obj = null;
			for(int i = 0; i < listSlot.Count; ++i)
			{
				SlotInfo info = listSlot[i];
				if(null != info)
				{
					obj				= listView.GetItem(i);
					if (null != obj)
					{
						UI_SingleDungeon_Slot ComSlot = obj.GetComponent<UI_SingleDungeon_Slot>();
						if(_sdType == SingleDungeonType.NONE)
						{
							ComSlot.SetLockState();
						}
						else
						{
							if(ComSlot.GetSingleDungeonType() == _sdType)
							{
								ComSlot.SetLockState(_lockState);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the single-dungeon table. Level-unlock rows the player has reached that still
		/// await their animation are queued for the unlock effect. Of those, the row with the
		/// highest openValue gives the returned name. The first quest row matching the completed
		/// quest unlocks its slot and returns at once. An empty string means nothing unlocked.
		/// </summary>
		public string IsUnLock_Quest(int _completeQuestID, int _currentLevel)
		{
			int _count = TableManager.instance.tableDataSingleDungeon.GetCount();
			string _tableName = string.Empty;
			
			int _lowIndex = 0;

			for(int i = 0 ; i < _count; ++i)
			{
				TableDataSingleDungeon _data = TableManager.instance.tableDataSingleDungeon.GetDataByIndex(i);
				if(null == _data)
					return string.Empty;

				switch(_data.openType)
				{
				case (int)OPENTYPE.UNLOCK:
					if((!_data.type.Equals(SingleDungeonType.TUTORIAL)) && GetIsReadyUnLockAnimation((SingleDungeonType)_data.type) && _currentLevel >= _data.openValue)
					{
						if(!listUnLockEffect.Contains((SingleDungeonType)_data.type))
							listUnLockEffect.Add((SingleDungeonType)_data.type);
						// Keeps the highest threshold; with <=, a later row with an equal value
						// replaces an earlier one. For example, rows at 10 and 20 with level 25
						// both queue, and the name returned is the row at 20.
						if(_lowIndex <= _data.openValue)
						{
							_lowIndex = _data.openValue;
							if(SupportManager.instance != null)
								SupportManager.instance.UnLockDataSettingDungeon(_data.type);
							_tableName = CommonMethod.GetLocalText(_data.localize_name);
						}
					}
					break;
				case (int)OPENTYPE.QUEST:
					if(_data.conditionQuest == _completeQuestID)
					{
						if(SupportManager.instance != null)
							SupportManager.instance.UnLockDataSetting(_data.eventId, _data.single_dungeon_type);
						Update_LockState((SingleDungeonType)_data.type, eLockState.UNLOCK);
						return CommonMethod.GetLocalText(_data.localize_name);
					}
					break;
				}	
			}
			return _tableName;
		}

		/// <summary>
		/// Reports UNLOCK when there is no view or no row of this type is found.
		/// </summary>
		public eLockState IsSlotLockState(SingleDungeonType _dungeonType)
		{
			if(listView == null) {
				return eLockState.UNLOCK;
			}
			GameObject obj = null;
			for(int i = 0; i < listSlot.Count; ++i)
			{
				SlotInfo info = listSlot[i];
				if(null != info)
				{
					if(info._type == _dungeonType)
					{
						obj = listView.GetItem(i);
						if (null != obj)
						{
							UI_SingleDungeon_Slot reference = obj.GetComponent<UI_SingleDungeon_Slot>();
							return reference.GetLockState();
						}
					}
				}
			}
			return eLockState.UNLOCK;
		}

		/// <summary>
		/// Asks every row of this type that GetItem returns to check its entry condition and move
		/// into the dungeon.
		/// </summary>
		public void Update_EnterCondition(SingleDungeonType _dungeonType)
		{
			GameObject obj = null;
			for(int i = 0; i < listSlot.Count; ++i)
			{
				SlotInfo info = listSlot[i];
				if(null != info)
				{
					if(info._type == _dungeonType)
					{
						obj = listView.GetItem(i);
						if (null != obj) {
							UI_SingleDungeon_Slot reference = obj.GetComponent<UI_SingleDungeon_Slot>();
							reference.ValidateAndGoto(_dungeonType);
						}
					}
				}
			}
		}

		/// <summary>
		/// True when any bound row carries a dirty mark.
		/// </summary>
		public bool IsDirtyMark()
		{
			GameObject obj = null;
			for(int i = 0; i < listSlot.Count; ++i)
			{
				SlotInfo info = listSlot[i];
				if(null != info)
				{
					obj				= listView.GetItem(i);
					if (null != obj) {
						UI_SingleDungeon_Slot reference = obj.GetComponent<UI_SingleDungeon_Slot>();
						if(reference != null && reference.isDirty) {
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// For each queued slot, in list order, it scrolls to rows past index 3, plays the row's
		/// effect, blocks input with bg_InputLimit, clears the ready flag and waits 4 seconds.
		/// Afterwards it unblocks input, empties the queue, resets SupportManager's unlock data and
		/// starts the tutorial focus.
		/// </summary>
		IEnumerator UnlockAnimation()
		{
			if(SupportManager.instance != null)
			{
				int dungeonType = SupportManager.instance.GetSingleDungionType();
				if(dungeonType.Equals(0))
					yield return null;

				for(int i=0; i<listSlot.Count; ++i)
				{
					if(listUnLockEffect.Contains(listSlot[i]._type))
					{
						if(i > 3) {
							listView.SetFocus(i, false);
							listView.Refresh();
						}
						if(listSlot[i].com != null) {
							listSlot[i].com.UnlockEffectOn();
						}						
						if(bg_InputLimit != null)
							bg_InputLimit.SetActive(true);
						listSlot[i].isReadyUnLockAnimation = false;
						yield return new WaitForSeconds(4f);
					}
				}
				if(bg_InputLimit != null)
					bg_InputLimit.SetActive(false);
				listUnLockEffect.Clear();
				SupportManager.instance.UnLockDataReset();

				StartCoroutine(SetTutorialPanel());
				yield return null;
			}
		}

		/// <summary>
		/// Counts the raids currently marked enterable by LoadGuildRaidData or OpenGuildRaidSlot.
		/// </summary>
		public int GetOpenDungeonCount () {
			int count = 0;
			for( int i = 0; i < lstRaidInfo.Count; ++i) {
				if(lstRaidInfo[i].entryPossible)
					count++;
			}
			return count;
		}
		#endregion event
		
		#region func
		/// <summary>
		/// Uses the first slot of the type; returns false when no slot has it, so IsUnLock_Quest
		/// queues nothing for unknown types.
		/// </summary>
		bool GetIsReadyUnLockAnimation(SingleDungeonType dungeonType)
		{
			for(int i=0; i<listSlot.Count; ++i)
			{
				if(listSlot[i]._type == dungeonType)
				{
					return listSlot[i].isReadyUnLockAnimation;
				}
			}
			return false;
		}
		/// <summary>
		/// Runs once, and only in the field or lobby scenes. Slot i is paired with table row i.
		/// Slots whose openValue is at or below the player's level stop waiting for their
		/// animation, so dungeons already open at login get no unlock effect.
		/// </summary>
		public void SetIsReadyUnLockAnimation(int playerLevel)
		{
            if( GlobalUtil.GetApplicationLoaded_SceneType()!= E_SceneType.FIELD
				 && GlobalUtil.GetApplicationLoaded_SceneType()!= E_SceneType.LOBBY) {
				return;
            }

            if (isSetUnlockAnimation)
				return;
			if(listUnLockEffect == null)
				return;
			isSetUnlockAnimation = true;
			listUnLockEffect.Clear();
			LoadTable();
			for(int i=0; i<listSlot.Count; ++i)
			{
				TableDataSingleDungeon data = TableManager.instance.tableDataSingleDungeon.GetDataByIndex(i);
				if(listUnLockEffect.Contains((SingleDungeonType)data.type))
					continue;
				if(data.openValue <= playerLevel) {
					listSlot[i].isReadyUnLockAnimation = false;
				}
			}
		}

		/// <summary>
		/// Outside a tutorial it stops this component's coroutines. Otherwise it focuses the slot
		/// whose tutorial state is set, waits briefly, locks scrolling, advances the tutorial and
		/// stops the coroutines.
		/// </summary>
		IEnumerator SetTutorialPanel()
		{
			if(TutorialManager.instance != null && !TutorialManager.instance.IsTutorial())
			{
                StopAllCoroutines();
                yield return null;
            }

			for(int i=0; i<listSlot.Count; ++i)
			{
				if(TutorialManager.instance.GetSingleDungeonTutoState(listSlot[i]._type))
				{
					listView.SetFocus(i, false);
					yield return new WaitForSeconds(0.1f);
					SetlistViewScroll(false);
					TutorialManager.instance.TouchTutorialNextStep();
					StopAllCoroutines();
				}
			}
        }
		/// <summary>
		/// Toggles the scroll component of the current listView only; EventOpen turns it on and
		/// SetTutorialPanel turns it off.
		/// </summary>
		public void SetlistViewScroll(bool _value)
		{
			listView.GetScrollViewComponent().enabled = _value;
		}
		#endregion func
	}
