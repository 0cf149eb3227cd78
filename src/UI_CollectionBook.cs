/*
 * Builds and runs a monster collection book screen: world regions and their sub-maps come from the
 * table data and form an expandable list, and picking a sub-map asks the server for its monster
 * entries, which then fill a grid of rows. Server replies arrive as EventManager events that are
 * wired up in EventSetting and released in Termi, so replies and button clicks go through the same
 * handler methods. Selection state is shared through currSelectArea and currSubSelectArea, and
 * most handlers index the lists with them. Item use, level-up, collect-all, group reward and move
 * or warp requests go out as packets, and the matching success handlers redraw the affected row,
 * the sub-map reward bar and the red-dot markers.
 */
using LitJson;
using MMO;
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_CollectionBook : MonoBehaviour
{
	private enum CommonState
	{
		Default
	}

	private enum AreaAniState
	{
		OPEN,
		CLOSE
	}

	/// <summary>
	/// Written into UI_CollectionBookListItem.TYPE on each spawned row, so the list item knows
	/// whether it is a region, a sub-map or a monster row.
	/// </summary>
	public enum CollectionBookItemType
	{
		NONE,
		AREA,
		SUB_AREA,
		MONSTER
	}

	/// <summary>
	/// Event payload for ItemInfoClick: idx is the row in _lstCollectionBook, and value sets
	/// whether that row's gift info panel is shown.
	/// </summary>
	public class ItemInfoParam
	{
		public int idx;

		public bool value;
	}

	/// <summary>
	/// One monster row: the server's entry index and progress value, the journal table row for that
	/// index, the travel target, and cached child objects of the spawned row.
	/// </summary>
	public class CollectionBookInfo
	{
		public int Idx;

		public int Value;

		public TableDataJournalStat TbInfo;

		public string SceneName;

		public Vector3 Pos;

		/// <summary>
		/// True when Value has reached TbInfo.journal_levelup_cost, so the row's button sends a
		/// level-up request instead of an item use.
		/// </summary>
		public bool LevelUpCheck;

		public GameObject obj;

		public GameObject ItemInfoObj;

		public GameObject MaxInfo;

		public GameObject Info;
	}

	/// <summary>
	/// One top-level region in the area list together with its sub-maps; IsDot is true when any
	/// sub-map has a pending marker.
	/// </summary>
	public class CollectionAreaInfo
	{
		public int Idx;

		public UILabel NameObj;

		public string Name;

		public GameObject obj;

		public bool Select;

		public bool IsDot;

		public GameObject SelectEff;

		public List<CollectionAreaSubInfo> SubList;

		public UISprite InfoDot;
	}

	/// <summary>
	/// One sub-map under a region; tw is the TweenPosition that slides the row open or shut.
	/// </summary>
	public class CollectionAreaSubInfo
	{
		public int Idx;

		public UILabel NameObj;

		public string Name;

		public GameObject obj;

		public TweenPosition tw;

		public bool Select;

		public bool IsDot;

		public UISprite SelectEffOn;

		public UISprite SelectEffOff;

		public UISprite InfoDot;
	}

	/// <summary>
	/// Payload of the collection book server events; handlers read monsterlst[0] as the affected
	/// entry on item use or level-up, and read the whole list on a load.
	/// </summary>
	public class ReciveCollectionBookInfo
	{
		public bool GiftCheck;

		public int Count;

		public int costCount;

		public List<CSPACKET_MONSTERBOOKINFO> monsterlst;

		public List<CSPACKET_EQUIPITEMINFO> equipitemlst;

		public List<CSPACKET_INVEN_COUNT_INFO> costitemlst;

		public List<CSPACKET_WEALTHINFO> wealthlst;

		public List<CSPACKET_SKILLBOOKITEMINFO> skillboooklst;

		public int ItemId;

		public int GroupId;
	}

	private bool isOpen;

	/// <summary>
	/// Set by Init just before ListForcus, so the first focus snaps the linked region open with no
	/// tween; ListForcus clears it afterwards.
	/// </summary>
	private bool FirstOpen;

	/// <summary>
	/// True while a region's sub-list is tweening; Update keeps repositioning the table during that
	/// time, and click handlers ignore input until ListAniEnd clears it.
	/// </summary>
	private bool AreaListMoveCh;

	/// <summary>
	/// The region whose sub-items ListAniEnd hides once its close tween ends; -1 means none.
	/// </summary>
	private int beforSelectArea;

	/// <summary>
	/// Row that was last acted on through LevelUpClick; ItemUseSuccess and LevelUpSuccess apply
	/// single-row replies to this row.
	/// </summary>
	private int currSelectMonster;

	/// <summary>
	/// Region and sub-map positions, inside the built lists, for the map that CollectionBookLink
	/// points to; both are 0 when no link is set.
	/// </summary>
	private int linkArea;

	private int linkSubArea;

	/// <summary>
	/// -1 means no region or sub-map is selected; ListAni sets both back to -1 when the open region
	/// is clicked again.
	/// </summary>
	private int currSelectArea = -1;

	private int currSubSelectArea = -1;

	private int[] OpenSubAreaAniCount = new int[2];

	/// <summary>
	/// Set from the load reply and by GroupRewardSuccess; while it is true the group reward button
	/// stays gray and GiftMaxCheck stays false.
	/// </summary>
	private bool GiftCheck;

	/// <summary>
	/// True only when the reward is unclaimed and every row in the sub-map has journal_lv above 1;
	/// MainGiftButtonClick needs it to send a claim.
	/// </summary>
	private bool GiftMaxCheck;

	private List<CollectionBookInfo> _lstCollectionBook;

	private List<CollectionAreaInfo> _lstCollectionArea;

	private GameObject MonsterObjListObj;

	private int Moveidx;

	private int ListItemBodyDepth;

	private int ListItemComponentDepth;

	public UILabel MainTitleLabel;

	public GameObject MainGiftObj;

	public UILabel MainGiftInfoLabel;

	public UISprite MainGiftInfoSprite;

	public UILabel MainGiftInfoValueLabel;

	public UILabel MainGiftButtonLabel;

	public UIProgressBar MainGiftProgressBar;

	public UILabel MainGiftProgressValueLabel;

	public UIScrollView AreaScrollview;

	public UITable AreaTable;

	public UIScrollView MonsterScrollview;

	public UIGrid MonsterGrid;

	public GameObject Popup;

	public UILabel PopupMainTitle;

	public UILabel LevelBefore;

	public UILabel LevelAfter;

	public UILabel StatBefor;

	public UILabel StatAfter;

	public UILabel InfoTitle;

	public UILabel InfoBefore;

	public UILabel InfoAfter;

	public UILabel PopupButtonLabel;

	public GameObject MovePopup;

	public UILabel WarpCostlabel;

	public UILabel TicketCountlabel;

	public GameObject MonsterInfoPopup;

	public UILabel MonsterName;

	public UISprite MonsterGrade;

	public GameObject MonsterIconPosition;

	public UILabel MonsterInfoValue;

	public UILabel MonsterBaseInfoTitle;

	public UILabel MonsterLevelLabel;

	public UILabel MonsterBaseInfoValue;

	public UILabel MonsterInfoTitle;

	public UILabel MonsterInfoValue2;

	public UIButton AllRegistButton;

	public UILabel AllRegistLabel;

	/// <summary>
	/// Blocks a second level-up request until buttonCheck clears it one second after a row update,
	/// or until a new region or sub-map is picked.
	/// </summary>
	private bool LevelButtonCh;

	/// <summary>
	/// Collect-all replies gathered so far; once there are as many as HaveItemList holds,
	/// AllRegistUpdate applies them all at once.
	/// </summary>
	private List<ReciveCollectionBookInfo> updateList = new List<ReciveCollectionBookInfo>();

	private UI_ItemObjectSlot ItemSlot;

	/// <summary>
	/// Inventory journal items whose ids appear in the journal stat table; AllRegistButtonSetting
	/// rebuilds it, and SendPacket walks it by sendPacketCount.
	/// </summary>
	private List<CommonClass.ItemInfo> HaveItemList = new List<CommonClass.ItemInfo>();

	/// <summary>
	/// True while a collect-all run is in progress; it sends ItemUseSuccess and LevelUpSuccess
	/// replies into updateList rather than applying them to currSelectMonster.
	/// </summary>
	private bool isClickAllRegistButton = true;

	private int sendPacketCount;

	private void Start()
	{
		Init();
		// Registering CloseEvent with SupportManager lets the shared UI stack close this screen,
		// which destroys it and so runs Termi.
		SupportManager.instance.OpenUI(UI_STATE.MONSTER_COLECTION, new EventDelegate(CloseEvent));
	}

	private void Update()
	{
		// Rows under the table move while sub-items tween, so the table is repositioned every
		// frame until the tween end clears AreaListMoveCh.
		if (AreaListMoveCh && AreaTable != null)
		{
			AreaTable.repositionNow = true;
		}
	}

	private void OnDestroy()
	{
		Termi();
	}

	/// <summary>
	/// Setup order matters: events are registered before data is built, AreaListSetting must create
	/// the row objects before ListForcus touches them, and ListForcus reads the link indices that
	/// DataSetting stored. It returns false if the row prefab fails to load, and the rest of the
	/// setup is skipped.
	/// </summary>
	private bool Init()
	{
		MonsterObjListObj = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_CollectionBookMonsterListItem") as GameObject;
		if (MonsterObjListObj == null)
		{
			return false;
		}
		EventSetting();
		_lstCollectionBook = new List<CollectionBookInfo>();
		_lstCollectionArea = new List<CollectionAreaInfo>();
		if (!DataSetting())
		{
			return false;
		}
		OpenSubAreaAniCount[0] = 0;
		OpenSubAreaAniCount[1] = 0;
		currSelectArea = -1;
		isOpen = false;
		TicketCountlabel.text = SupportManager.instance.GetTicketCount().ToString();
		AreaListSetting();
		MainGiftObj.SetActive(false);
		FirstOpen = true;
		ListForcus(linkArea, linkSubArea);
		AllRegistLabel.text = CommonMethod.GetLocalText("IDS_Button_CollectAll");
		AllRegistButtonSetting();
		return true;
	}

	private void Termi()
	{
		// Releases the same event objects that EventSetting created, so no handler stays
		// registered on a destroyed component.
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, 102);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, 103);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, 104);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, 105);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, 106);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_POPUP_SETTING);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ATTEMPT_SETTING);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_WEALTH_SETTING);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ADD_SETTING);
		EventManager.instance.ReleaseEventObject((int)FSMState.Inventory, 184);
		EventManager.instance.ReleaseEventState(typeof(UI_CollectionBook).GetHashCode());
		_lstCollectionBook.Clear();
		_lstCollectionArea.Clear();
	}

	private void CloseEvent()
	{
		SupportManager.instance.CollectionBookClose();
		UnityEngine.Object.Destroy(base.transform.gameObject);
	}

	/// <summary>
	/// Each event id is bound to one handler under this type's hash code; the three success events
	/// carry ReciveCollectionBookInfo payloads, and the rest carry a row or area index.
	/// </summary>
	private void EventSetting()
	{
		CreateEventState();
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, 102, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, AreaListItemClick, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, 103, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, SubAreaListItemClick, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, 104, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, ItemInfoClick, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, 105, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, MoveClick, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, 106, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, LevelUpClick, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_POPUP_SETTING, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, MonsterDataLoadSuccess, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ATTEMPT_SETTING, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, LevelUpSuccess, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ADD_SETTING, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, ItemUseSuccess, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_WEALTH_SETTING, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, GroupRewardSuccess, true);
		eventObject = EventManager.instance.CreateEventObject((int)FSMState.Inventory, 184, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_CollectionBook).GetHashCode(), 0, OpenMonsterInfo, true);
	}

	private void CreateEventState()
	{
		// The state for this type's hash always passes, so the handlers registered under that hash
		// can run.
		EventManager.instance.CreateEventState(typeof(UI_CollectionBook).GetHashCode(), 0, 0, delegate
		{
			return true;
		});
	}

	/// <summary>
	/// Builds _lstCollectionArea from the tables and works out where the requested link lands.
	/// Regions need collectoin_view == 1 and the WORLD region type. Their sub-maps are base maps
	/// whose region_group_id equals the region's reference_id and whose map_type is not MAP_NORMAL.
	/// For example, if the link's basemap_id is the second kept sub-map of the third kept region,
	/// then linkArea = 2 and linkSubArea = 1.
	/// </summary>
	private bool DataSetting()
	{
		int collectionBookLink = SupportManager.instance.CollectionBookLink;
		int linkBaseMapId = 0;
		linkArea = 0;
		linkSubArea = 0;
		// The link is consumed here, so the next time the screen opens it starts at the first
		// region unless a new link has been set.
		SupportManager.instance.CollectionBookLink = 0;
		if (!collectionBookLink.Equals(0))
		{
			TableDataJournalStat data = TableManager.instance.tableDataJournalStat.GetData(collectionBookLink);
			if (data != null)
			{
				linkBaseMapId = data.basemap_id;
			}
		}
		Dictionary<int, TableDataRegionMap>.Enumerator enumerator = TableManager.instance.tableDataRegionMap.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.Value.collectoin_view != 1 || enumerator.Current.Value.regionType != (int)RegionType.WORLD)
			{
				continue;
			}
			CollectionAreaInfo collectionAreaInfo = new CollectionAreaInfo();
			collectionAreaInfo.SubList = new List<CollectionAreaSubInfo>();
			collectionAreaInfo.Idx = enumerator.Current.Key;
			collectionAreaInfo.Name = CommonMethod.GetLocalText(enumerator.Current.Value.name);
			bool hasDot = false;
			Dictionary<int, TableDataBaseMap>.Enumerator baseMapEnumerator = TableManager.instance.tableDataBaseMap.GetEnumerator();
			while (baseMapEnumerator.MoveNext())
			{
				if (!baseMapEnumerator.Current.Value.region_group_id.Equals(enumerator.Current.Value.reference_id))
				{
					continue;
				}
				CollectionAreaSubInfo collectionAreaSubInfo = new CollectionAreaSubInfo();
				if (!baseMapEnumerator.Current.Value.map_type.Equals(MapType.MAP_NORMAL))
				{
					collectionAreaSubInfo.Idx = baseMapEnumerator.Current.Value.reference_id;
					collectionAreaSubInfo.Name = CommonMethod.GetLocalText(baseMapEnumerator.Current.Value.name);
					if (linkBaseMapId.Equals(collectionAreaSubInfo.Idx))
					{
						// The positions are taken before the Add calls below, so the current
						// counts are exactly the indices these items will have.
						linkArea = _lstCollectionArea.Count;
						linkSubArea = collectionAreaInfo.SubList.Count;
					}
					if (SupportManager.instance.GetIsCollectionBookDot(collectionAreaSubInfo.Idx))
					{
						// Marks the sub-map and also sets the local flag, so that the region gets
						// a marker if any of its sub-maps has one.
						hasDot = (collectionAreaSubInfo.IsDot = true);
					}
					collectionAreaInfo.SubList.Add(collectionAreaSubInfo);
				}
			}
			if (hasDot)
			{
				collectionAreaInfo.IsDot = true;
			}
			_lstCollectionArea.Add(collectionAreaInfo);
		}
		return true;
	}

	/// <summary>
	/// Spawns one table row per region and nests its sub-map rows under it, hidden and with their
	/// tweens disabled. Each sub row is made a child of the previous sub row rather than of the
	/// region, so the rows form a chain. Depths go down by 2 for each step: sub row 0 has body -2
	/// and labels -1, and sub row 1 has -4 and -3. This way each row's body and labels stay paired,
	/// and later rows draw beneath earlier ones.
	/// </summary>
	private void AreaListSetting()
	{
		EventDelegate item = new EventDelegate(ListAniEnd);
		GameObject areaItemPrefab = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_CollectionBookAreaListItem") as GameObject;
		if (areaItemPrefab == null)
		{
			return;
		}
		for (int i = 0; i < _lstCollectionArea.Count; i++)
		{
			// If a region row or its name label is missing, the loop stops, and later regions get
			// no objects.
			_lstCollectionArea[i].obj = NGUITools.AddChild(AreaTable.gameObject, areaItemPrefab);
			if (_lstCollectionArea[i].obj == null)
			{
				break;
			}
			_lstCollectionArea[i].obj.GetComponent<UI_CollectionBookListItem>().TYPE = CollectionBookItemType.AREA;
			_lstCollectionArea[i].SelectEff = _lstCollectionArea[i].obj.transform.Find("Select").gameObject;
			_lstCollectionArea[i].SelectEff.SetActive(value: false);
			_lstCollectionArea[i].Select = false;
			_lstCollectionArea[i].NameObj = _lstCollectionArea[i].obj.transform.Find("text_Name").GetComponent<UILabel>();
			if (_lstCollectionArea[i].NameObj == null)
			{
				break;
			}
			_lstCollectionArea[i].InfoDot = _lstCollectionArea[i].obj.transform.Find("img_Dot").GetComponent<UISprite>();
			if (_lstCollectionArea[i].IsDot)
			{
				_lstCollectionArea[i].InfoDot.gameObject.SetActive(value: true);
			}
			else
			{
				_lstCollectionArea[i].InfoDot.gameObject.SetActive(value: false);
			}
			_lstCollectionArea[i].NameObj.text = _lstCollectionArea[i].Name;
			// The row is named after its list index, which the list item can send back as the area
			// index in click events.
			_lstCollectionArea[i].obj.name = i.ToString();
			GameObject subItemParent = _lstCollectionArea[i].obj.transform.Find("SubList").gameObject;
			ListItemBodyDepth = -2;
			ListItemComponentDepth = -1;
			for (int j = 0; j < _lstCollectionArea[i].SubList.Count; j++)
			{
				GameObject original = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_CollectionBookAreaSubListItem") as GameObject;
				if (original == null)
				{
					break;
				}
				_lstCollectionArea[i].SubList[j].obj = NGUITools.AddChild(subItemParent, original);
				_lstCollectionArea[i].SubList[j].obj.GetComponent<UI_CollectionBookListItem>().TYPE = CollectionBookItemType.SUB_AREA;
				subItemParent = _lstCollectionArea[i].SubList[j].obj;
				_lstCollectionArea[i].SubList[j].NameObj = _lstCollectionArea[i].SubList[j].obj.transform.Find("txt_Name").GetComponent<UILabel>();
				_lstCollectionArea[i].SubList[j].NameObj.depth = ListItemComponentDepth;
				_lstCollectionArea[i].SubList[j].NameObj.text = _lstCollectionArea[i].SubList[j].Name;
				_lstCollectionArea[i].SubList[j].NameObj.color = new Color(0.5f, 0.5f, 0.5f);
				_lstCollectionArea[i].SubList[j].SelectEffOn = _lstCollectionArea[i].SubList[j].obj.transform.Find("img_SelectIconOn").GetComponent<UISprite>();
				_lstCollectionArea[i].SubList[j].SelectEffOff = _lstCollectionArea[i].SubList[j].obj.transform.Find("img_SelectIconOff").GetComponent<UISprite>();
				_lstCollectionArea[i].SubList[j].SelectEffOn.gameObject.SetActive(value: false);
				_lstCollectionArea[i].SubList[j].SelectEffOn.depth = ListItemComponentDepth;
				_lstCollectionArea[i].SubList[j].SelectEffOff.depth = ListItemComponentDepth;
				_lstCollectionArea[i].SubList[j].InfoDot = _lstCollectionArea[i].SubList[j].obj.transform.Find("img_Dot").GetComponent<UISprite>();
				_lstCollectionArea[i].SubList[j].InfoDot.depth = ListItemComponentDepth;
				if (_lstCollectionArea[i].SubList[j].IsDot)
				{
					_lstCollectionArea[i].SubList[j].InfoDot.gameObject.SetActive(value: true);
				}
				else
				{
					_lstCollectionArea[i].SubList[j].InfoDot.gameObject.SetActive(value: false);
				}
				_lstCollectionArea[i].SubList[j].tw = _lstCollectionArea[i].SubList[j].obj.transform.GetComponent<TweenPosition>();
				// ListAniEnd is hooked to the first sub row's tween only, so the end handling runs
				// once per open or close rather than once per row.
				if (j.Equals(0))
				{
					_lstCollectionArea[i].SubList[j].tw.SetOnFinished(item);
				}
				_lstCollectionArea[i].SubList[j].tw.enabled = false;
				_lstCollectionArea[i].SubList[j].obj.transform.GetComponent<UISprite>().depth = ListItemBodyDepth;
				_lstCollectionArea[i].SubList[j].obj.SetActive(value: false);
				_lstCollectionArea[i].SubList[j].obj.name = j.ToString();
				ListItemBodyDepth -= 2;
				ListItemComponentDepth -= 2;
			}
		}
		AreaTable.Reposition();
		AreaScrollview.ResetPosition();
		// The table is laid out again after a short delay, once newly added widgets have had a
		// frame to compute their sizes.
		Invoke("ListitemPosition", 0.1f);
	}

	private void ListitemPosition()
	{
		AreaTable.Reposition();
		AreaScrollview.ResetPosition();
	}

	/// <summary>
	/// Rebuilds HaveItemList from the inventory and turns the collect-all button on or off, graying
	/// it out when no item qualifies.
	/// </summary>
	private void AllRegistButtonSetting()
	{
		List<CommonClass.ItemInfo> findItems_Kind = GameItem.instance.GetFindItems_Kind(7, ItemKind.JOURNAL);
		HaveItemList.Clear();
		if (findItems_Kind != null)
		{
			for (int i = 0; i < findItems_Kind.Count; i++)
			{
				if (CheckTableDataJouralStateItem(findItems_Kind[i].table_id))
				{
					HaveItemList.Add(findItems_Kind[i]);
				}
			}
		}
		if (HaveItemList.Count > 0)
		{
			AllRegistLabel.color = new Color(1f, 1f, 1f);
			AllRegistButton.defaultColor = new Color(1f, 1f, 1f);
			AllRegistButton.enabled = true;
		}
		else
		{
			AllRegistLabel.color = new Color(0.5f, 0.5f, 0.5f);
			AllRegistButton.defaultColor = new Color(0.5f, 0.5f, 0.5f);
			AllRegistButton.enabled = false;
		}
	}

	/// <summary>
	/// Asks the server for the monster entries of the selected sub-map; the reply comes back
	/// through MonsterDataLoadSuccess.
	/// </summary>
	private void MonsterDataLoad()
	{
		int idx = _lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Idx;
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_MonsterBookInfo(WorldMap_CM_Protocol.CM_MONSTERBOOK_INFO, idx));
		}
	}

	/// <summary>
	/// Rebuilds the grid from a load reply. Entries with no journal row are logged and skipped, but
	/// count still includes them, so the reward bar's total is the reply's Count. An entry counts
	/// as leveled when journal_lv &gt; 1. For example, Count 5 with 3 leveled entries gives a bar
	/// of 3/5.
	/// </summary>
	public void MonsterDataLoadSuccess(EventManager.EventParam event_param_)
	{
		MonsterListClear();
		ReciveCollectionBookInfo reciveCollectionBookInfo = (ReciveCollectionBookInfo)event_param_.param;
		if (reciveCollectionBookInfo != null && reciveCollectionBookInfo.Count > 0)
		{
			int leveledCount = 0;
			int count = reciveCollectionBookInfo.Count;
			for (int i = 0; i < count; i++)
			{
				TableDataJournalStat data = TableManager.instance.tableDataJournalStat.GetData((int)reciveCollectionBookInfo.monsterlst[i].nIndex);
				if (data == null)
				{
					LogMgr.Log(LogEnum.Default, "idx : " + (int)reciveCollectionBookInfo.monsterlst[i].nIndex);
					continue;
				}
				CollectionBookInfo collectionBookInfo = new CollectionBookInfo();
				collectionBookInfo.Idx = (int)reciveCollectionBookInfo.monsterlst[i].nIndex;
				collectionBookInfo.Value = (int)reciveCollectionBookInfo.monsterlst[i].nValue;
				collectionBookInfo.TbInfo = data;
				if (collectionBookInfo.Value >= data.journal_levelup_cost)
				{
					collectionBookInfo.LevelUpCheck = true;
				}
				else
				{
					collectionBookInfo.LevelUpCheck = false;
				}
				TableDataBaseMap baseMapData = TableManager.instance.tableDataBaseMap.GetData(data.basemap_id);
				// GetData is used here with no null check, so every journal row's basemap_id must
				// resolve to a base map.
				collectionBookInfo.SceneName = baseMapData.scene_name;
				TableDataPortal portalData = TableManager.instance.tableDataPortal.GetData(data.world_portal_id);
				if (portalData == null)
				{
					LogMgr.Log(LogEnum.Default, "Journal TB id : {0}, world_portal_id : {1}", data.reference_id, data.world_portal_id);
				}
				// Without a portal, Pos keeps its default zero vector, and BaseMove would path to
				// that point.
				if (portalData != null)
				{
					collectionBookInfo.Pos = portalData.endPos;
				}
				if (data.journal_lv > 1)
				{
					leveledCount++;
				}
				_lstCollectionBook.Add(collectionBookInfo);
			}
			GiftCheck = reciveCollectionBookInfo.GiftCheck;
			SubAreaGiftSetting(currSubSelectArea, leveledCount, count);
			MonsterListSetting();
		}
	}

	/// <summary>
	/// Spawns one grid row per entry and names it after its index, which the row's buttons send
	/// back as the event param for level-up, move, info and monster info.
	/// </summary>
	private void MonsterListSetting()
	{
		for (int i = 0; i < _lstCollectionBook.Count; i++)
		{
			_lstCollectionBook[i].obj = NGUITools.AddChild(MonsterGrid.gameObject, MonsterObjListObj);
			UI_CollectionBookListItem listItem = _lstCollectionBook[i].obj.GetComponent<UI_CollectionBookListItem>();
			listItem.TYPE = CollectionBookItemType.MONSTER;
			MonsterInfoRenewal(i);
			_lstCollectionBook[i].ItemInfoObj.SetActive(value: false);
			_lstCollectionBook[i].obj.transform.name = i.ToString();
		}
		MonsterGrid.repositionNow = true;
		MonsterScrollview.ResetPosition();
	}

	/// <summary>
	/// Fills one monster row from its journal row. If journal_next_lv is 0 there is no next row,
	/// the entry counts as maxed, and the MaxInfo panel shows the final stat and the request
	/// reward. Otherwise the Info panel shows the current and next level. dotCh also refreshes the
	/// red markers from the player's remaining item count.
	/// </summary>
	private void MonsterInfoRenewal(int i, bool dotCh = false)
	{
		TableDataJournalStat tableDataJournalStat = null;
		if (!_lstCollectionBook[i].TbInfo.journal_next_lv.Equals(0))
		{
			tableDataJournalStat = TableManager.instance.tableDataJournalStat.GetData(_lstCollectionBook[i].TbInfo.journal_next_lv);
		}
		string itemName = GameItem.instance.GetItemName(ProductType.MaterialItem, _lstCollectionBook[i].TbInfo.item_id);
		_lstCollectionBook[i].obj.transform.Find("txt_Name").GetComponent<UILabel>().text = CommonMethod.GetLocalText(_lstCollectionBook[i].TbInfo.journal_monster_name, itemName);
		UISprite iconSprite = _lstCollectionBook[i].obj.transform.Find("IconBG/Icon").GetComponent<UISprite>();
		string spriteName = TableManager.instance.tableMaterialItem.GetData(_lstCollectionBook[i].TbInfo.item_id).spriteName;
		CommonMethod.SetSprite(iconSprite, spriteName);
		UIProgressBar gauge = _lstCollectionBook[i].obj.transform.Find("Gauge").GetComponent<UIProgressBar>();
		// Value 30 against a cost of 50 gives a bar at 0.6 and the text "30/50".
		gauge.value = (float)_lstCollectionBook[i].Value / (float)_lstCollectionBook[i].TbInfo.journal_levelup_cost;
		_lstCollectionBook[i].obj.transform.Find("Gauge/txt_Value").GetComponent<UILabel>().text = $"{_lstCollectionBook[i].Value}/{_lstCollectionBook[i].TbInfo.journal_levelup_cost}";
		// Rank_Type 3 gives the sprite name "Icon_Raid_Rank_03".
		_lstCollectionBook[i].obj.transform.Find("img_Grade").GetComponent<UISprite>().spriteName = "Icon_Raid_Rank_0" + _lstCollectionBook[i].TbInfo.Rank_Type;
		UILabel moveLabel = _lstCollectionBook[i].obj.transform.Find("btn_Move/txt_Move").GetComponent<UILabel>();
		moveLabel.text = CommonMethod.GetLocalText("IDS_Party_Teleport_Btn");
		UIButton levelUpButton = _lstCollectionBook[i].obj.transform.Find("btn_LevelUp").GetComponent<UIButton>();
		UILabel levelUpLabel = levelUpButton.transform.Find("txt_LevelUp").GetComponent<UILabel>();
		BoxCollider levelUpCollider = levelUpButton.GetComponent<BoxCollider>();
		_lstCollectionBook[i].MaxInfo = _lstCollectionBook[i].obj.transform.Find("MaxInfo").gameObject;
		_lstCollectionBook[i].Info = _lstCollectionBook[i].obj.transform.Find("Info").gameObject;
		_lstCollectionBook[i].ItemInfoObj = _lstCollectionBook[i].obj.transform.Find("GiftInfo").gameObject;
		int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(_lstCollectionBook[i].TbInfo.item_id);
		_lstCollectionBook[i].obj.transform.Find("txt_ItemCount").GetComponent<UILabel>().text = $"x{itemAmount_UniqueID}";
		if (dotCh)
		{
			DotRenewal(_lstCollectionBook[i].TbInfo.item_id, itemAmount_UniqueID);
		}
		// The button goes gray and takes no clicks only when the player holds none of the item and
		// the row cannot level up yet.
		if (itemAmount_UniqueID.Equals(0) && !_lstCollectionBook[i].LevelUpCheck)
		{
			levelUpButton.defaultColor = new Color(0.5f, 0.5f, 0.5f);
			levelUpLabel.color = new Color(0.5f, 0.5f, 0.5f);
			levelUpCollider.enabled = false;
		}
		else
		{
			levelUpButton.defaultColor = new Color(1f, 1f, 1f);
			levelUpLabel.color = new Color(1f, 1f, 1f);
			levelUpCollider.enabled = true;
		}
		if (tableDataJournalStat == null)
		{
			_lstCollectionBook[i].MaxInfo.transform.Find("txt_Level").GetComponent<UILabel>().text = "MAX";
			TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(_lstCollectionBook[i].TbInfo.reward_index);
			if (data == null)
			{
				LogMgr.Log(LogEnum.Default, "error : " + _lstCollectionBook[i].TbInfo.reward_index);
				// A missing stat row stops the refresh here, and the rest of the row's labels keep
				// their earlier values.
				return;
			}
			string localText = CommonMethod.GetLocalText(data.name_kor);
			string value = string.Empty;
			if (data.type.Equals("value"))
			{
				value = _lstCollectionBook[i].TbInfo.reward_count.ToString();
			}
			else
			{
				// Non-"value" stats are stored in hundredths of a percent: 250 gives "2.5%", and
				// 123456 gives "1,234.56%".
				value = $"{(float)_lstCollectionBook[i].TbInfo.reward_count * 0.01f:#,##0.###}%";
			}
			_lstCollectionBook[i].MaxInfo.transform.Find("txt_Stat").GetComponent<UILabel>().text = $"{localText} {value}";
			UISprite giftIcon = _lstCollectionBook[i].MaxInfo.transform.Find("btn_Gift/img_Gift").GetComponent<UISprite>();
			string giftSpriteName = TableManager.instance.tableMaterialItem.GetData(_lstCollectionBook[i].TbInfo.request_reward_index).spriteName;
			CommonMethod.SetSprite(giftIcon, giftSpriteName);
			_lstCollectionBook[i].MaxInfo.transform.Find("btn_Gift/txt_Gift").GetComponent<UILabel>().text = $"x{_lstCollectionBook[i].TbInfo.request_reward_count}";
			string giftItemName = GameItem.instance.GetItemName((ProductType)_lstCollectionBook[i].TbInfo.item_type, _lstCollectionBook[i].TbInfo.request_reward_index);
			_lstCollectionBook[i].ItemInfoObj.transform.Find("ItemName").GetComponent<UILabel>().text = giftItemName;
			UISprite itemIcon = _lstCollectionBook[i].ItemInfoObj.transform.Find("ItemBG/ItemIcon").GetComponent<UISprite>();
			CommonMethod.SetSprite(itemIcon, giftSpriteName);
			_lstCollectionBook[i].ItemInfoObj.transform.Find("ItemValue").GetComponent<UILabel>().text = $"x{_lstCollectionBook[i].TbInfo.request_reward_count}";
			_lstCollectionBook[i].MaxInfo.SetActive(value: true);
			_lstCollectionBook[i].Info.SetActive(value: false);
			if (_lstCollectionBook[i].LevelUpCheck)
			{
				levelUpLabel.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
			}
			else
			{
				levelUpLabel.text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_UseAmountTitle");
			}
		}
		else
		{
			TableDataStatusID statData = TableManager.instance.tableDataStatusID.GetData(tableDataJournalStat.reward_index);
			if (statData == null)
			{
				LogMgr.Log(LogEnum.Default, "error : " + _lstCollectionBook[i].TbInfo.reward_index);
				return;
			}
			string statName = CommonMethod.GetLocalText(statData.name_kor);
			string statValue = string.Empty;
			if (statData.type.Equals("value"))
			{
				statValue = _lstCollectionBook[i].TbInfo.reward_count.ToString();
			}
			else
			{
				statValue = $"{(float)_lstCollectionBook[i].TbInfo.reward_count * 0.01f:#,##0.###}%";
			}
			_lstCollectionBook[i].Info.transform.Find("txt_Level_0").GetComponent<UILabel>().text = $"Lv.{_lstCollectionBook[i].TbInfo.journal_lv}";
			_lstCollectionBook[i].Info.transform.Find("txt_Stat_0").GetComponent<UILabel>().text = $"{statName} {statValue}";
			int reward_count = tableDataJournalStat.reward_count;
			if (tableDataJournalStat.journal_next_lv.Equals(0))
			{
				_lstCollectionBook[i].Info.transform.Find("txt_Level_1").GetComponent<UILabel>().text = "MAX";
			}
			else
			{
				_lstCollectionBook[i].Info.transform.Find("txt_Level_1").GetComponent<UILabel>().text = $"Lv.{tableDataJournalStat.journal_lv}";
			}
			if (statData.type.Equals("value"))
			{
				statValue = reward_count.ToString();
			}
			else
			{
				statValue = $"{(float)reward_count * 0.01f:#,##0.###}%";
			}
			_lstCollectionBook[i].Info.transform.Find("txt_Stat_1").GetComponent<UILabel>().text = statValue.ToString();
			_lstCollectionBook[i].MaxInfo.SetActive(value: false);
			_lstCollectionBook[i].Info.SetActive(value: true);
			if (_lstCollectionBook[i].LevelUpCheck)
			{
				levelUpLabel.text = CommonMethod.GetLocalText("IDS_LevelUp_Msg_LevelUp");
			}
			else
			{
				levelUpLabel.text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_UseAmountTitle");
			}
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so each row is deactivated first to hide it at
	/// once.
	/// </summary>
	private void MonsterListClear()
	{
		for (int i = 0; i < _lstCollectionBook.Count; i++)
		{
			_lstCollectionBook[i].obj.SetActive(value: false);
			UnityEngine.Object.Destroy(_lstCollectionBook[i].obj);
		}
		_lstCollectionBook.Clear();
	}

	/// <summary>
	/// Runs only when the player has no more of the item. It removes that item's marker for the
	/// current sub-map, hides the sub-map dot if SupportManager reports none left, and then
	/// recomputes the region dot from all its sub-maps.
	/// </summary>
	private void DotRenewal(int idx, int Count)
	{
		if (Count <= 0)
		{
			SupportManager.instance.CollectionBookDotDel(_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Idx, idx);
			if (!SupportManager.instance.GetIsCollectionBookDot(_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Idx))
			{
				_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].IsDot = false;
				_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].InfoDot.gameObject.SetActive(value: false);
			}
			bool hasSubAreaDot = false;
			for (int i = 0; i < _lstCollectionArea[currSelectArea].SubList.Count; i++)
			{
				if (_lstCollectionArea[currSelectArea].SubList[i].IsDot)
				{
					hasSubAreaDot = true;
					break;
				}
			}
			if (hasSubAreaDot)
			{
				_lstCollectionArea[currSelectArea].IsDot = true;
			}
			else
			{
				_lstCollectionArea[currSelectArea].IsDot = false;
				_lstCollectionArea[currSelectArea].InfoDot.gameObject.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Used after collect-all. Sub-map dots are hidden only where SupportManager no longer reports
	/// one, but every region's dot is cleared.
	/// </summary>
	private void DotAllRenewal()
	{
		for (int i = 0; i < _lstCollectionArea.Count; i++)
		{
			for (int j = 0; j < _lstCollectionArea[i].SubList.Count; j++)
			{
				if (!SupportManager.instance.GetIsCollectionBookDot(_lstCollectionArea[i].SubList[j].Idx))
				{
					_lstCollectionArea[i].SubList[j].IsDot = false;
					_lstCollectionArea[i].SubList[j].InfoDot.gameObject.SetActive(value: false);
				}
			}
			_lstCollectionArea[i].IsDot = false;
			_lstCollectionArea[i].InfoDot.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Fills the group reward bar of the current sub-map from the zone reward table, which is keyed
	/// by the sub-map's Idx, and hides the bar when there is no entry. value/max sets the progress,
	/// so 3/5 gives 0.6. The button label is bright only when the reward is unclaimed and value
	/// &gt;= max.
	/// </summary>
	private void SubAreaGiftSetting(int idx, int value, int max)
	{
		int subAreaIdx = _lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Idx;
		TableDataZoneReward data = TableManager.instance.tableDataZoneReward.GetData(subAreaIdx);
		if (data == null)
		{
			MainGiftObj.SetActive(value: false);
			return;
		}
		CommonMethod.SetSprite(MainGiftInfoSprite, data.Reward_Icon_ID);
		MainGiftInfoValueLabel.text = $"x{data.Reward_Item_Count}";
		MainGiftProgressValueLabel.text = $"{value}/{max}";
		MainGiftProgressBar.value = (float)value / (float)max;
		MainGiftInfoLabel.text = CommonMethod.GetLocalText(data.Localize_ID);
		if (GiftCheck)
		{
			GiftMaxCheck = false;
			MainGiftButtonLabel.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else if (value >= max)
		{
			GiftMaxCheck = true;
			MainGiftButtonLabel.color = new Color(1f, 1f, 1f);
		}
		else
		{
			GiftMaxCheck = false;
			MainGiftButtonLabel.color = new Color(0.5f, 0.5f, 0.5f);
		}
		MainGiftObj.SetActive(value: true);
	}

	/// <summary>
	/// Recounts the leveled rows after a row changes, using the same journal_lv &gt; 1 rule as the
	/// load, and then redraws the reward bar.
	/// </summary>
	private void SubAreaGiftRenewal()
	{
		int leveledCount = 0;
		int count = _lstCollectionBook.Count;
		for (int i = 0; i < count; i++)
		{
			if (_lstCollectionBook[i].TbInfo.journal_lv > 1)
			{
				leveledCount++;
			}
		}
		SubAreaGiftSetting(currSubSelectArea, leveledCount, count);
	}

	/// <summary>
	/// Clicking the open region tweens its sub rows shut and clears the selection to -1. Clicking
	/// another region tweens its rows open, and if a region was already open, tweens that one shut
	/// and remembers it in beforSelectArea so ListAniEnd can hide its rows. Both paths set
	/// AreaListMoveCh, which locks clicks until the tween ends.
	/// </summary>
	private void ListAni(int area)
	{
		if (area.Equals(currSelectArea))
		{
			for (int i = 0; i < _lstCollectionArea[currSelectArea].SubList.Count; i++)
			{
				_lstCollectionArea[currSelectArea].SubList[i].obj.SetActive(value: true);
				_lstCollectionArea[currSelectArea].SubList[i].tw.PlayReverse();
			}
			isOpen = false;
			_lstCollectionArea[currSelectArea].Select = false;
			_lstCollectionArea[currSelectArea].SelectEff.SetActive(value: false);
			beforSelectArea = currSelectArea;
			if (!currSubSelectArea.Equals(-1))
			{
				_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOn.gameObject.SetActive(value: false);
				_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOff.gameObject.SetActive(value: true);
				_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Select = false;
				_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].NameObj.color = new Color(0.5f, 0.5f, 0.5f);
			}
			currSelectArea = -1;
			currSubSelectArea = -1;
		}
		else
		{
			for (int j = 0; j < _lstCollectionArea[area].SubList.Count; j++)
			{
				_lstCollectionArea[area].SubList[j].obj.SetActive(value: true);
				_lstCollectionArea[area].SubList[j].tw.PlayForward();
			}
			_lstCollectionArea[area].Select = true;
			_lstCollectionArea[area].SelectEff.SetActive(value: true);
			if (isOpen)
			{
				// Only the tweens are reversed here; the old region's rows stay active until
				// ListAniEnd hides them.
				for (int k = 0; k < _lstCollectionArea[currSelectArea].SubList.Count; k++)
				{
					_lstCollectionArea[currSelectArea].SubList[k].tw.PlayReverse();
				}
				_lstCollectionArea[currSelectArea].Select = false;
				_lstCollectionArea[currSelectArea].SelectEff.SetActive(value: false);
				beforSelectArea = currSelectArea;
				if (!currSubSelectArea.Equals(-1))
				{
					if (_lstCollectionArea[currSelectArea].SubList.Count > 0)
					{
						_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOn.gameObject.SetActive(value: false);
						_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOff.gameObject.SetActive(value: true);
						_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Select = false;
						_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].NameObj.color = new Color(0.5f, 0.5f, 0.5f);
					}
					currSubSelectArea = -1;
				}
			}
			else
			{
				beforSelectArea = -1;
			}
			isOpen = true;
			currSelectArea = area;
		}
		AreaListMoveCh = true;
	}

	/// <summary>
	/// Called when the first sub row's tween finishes; it unlocks clicks and hides the rows of the
	/// region that was just closed, so they take no space in the table.
	/// </summary>
	private void ListAniEnd()
	{
		AreaListMoveCh = false;
		if (!beforSelectArea.Equals(-1))
		{
			for (int i = 0; i < _lstCollectionArea[beforSelectArea].SubList.Count; i++)
			{
				_lstCollectionArea[beforSelectArea].SubList[i].obj.SetActive(value: false);
			}
		}
		AreaTable.repositionNow = true;
	}

	/// <summary>
	/// Selects a region and a sub-map, highlights the sub-map, and starts the monster load. Callers
	/// must pass indices that exist in the lists, because nothing checks their ranges.
	/// </summary>
	private void ListForcus(int area, int subArea)
	{
		isOpen = true;
		currSelectArea = area;
		currSubSelectArea = subArea;
		if (FirstOpen)
		{
			// On the first open, a zero-length forward tween snaps the rows into place. The
			// duration then goes back to 0.25 with a zero start point, so later tweens animate.
			for (int i = 0; i < _lstCollectionArea[currSelectArea].SubList.Count; i++)
			{
				_lstCollectionArea[currSelectArea].SubList[i].tw.duration = 0f;
				_lstCollectionArea[currSelectArea].SubList[i].tw.PlayForward();
				_lstCollectionArea[currSelectArea].SubList[i].obj.SetActive(value: true);
				_lstCollectionArea[currSelectArea].SubList[i].tw.from = Vector3.zero;
				_lstCollectionArea[currSelectArea].SubList[i].tw.duration = 0.25f;
			}
			_lstCollectionArea[currSelectArea].Select = true;
			_lstCollectionArea[currSelectArea].SelectEff.SetActive(value: true);
			FirstOpen = false;
			AreaTable.repositionNow = true;
		}
		if (_lstCollectionArea[currSelectArea].SubList.Count > 0)
		{
			_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOn.gameObject.SetActive(value: true);
			_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOff.gameObject.SetActive(value: false);
			_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Select = true;
			_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].NameObj.color = new Color(1f, 1f, 1f);
			// The load is delayed by 0.25 s, the same as the tween duration, so the grid fills
			// after the list has moved.
			Invoke("MonsterDataLoad", 0.25f);
		}
	}

	/// <summary>
	/// Handles an item-use reply. During a collect-all run, or when the returned index differs from
	/// the row's current Idx (the level changed), the reply is passed to LevelUpSuccess. Otherwise
	/// only the progress value changed: the row is updated in place, redrawn with dot refresh, and
	/// a tooltip and sound confirm the use.
	/// </summary>
	public void ItemUseSuccess(EventManager.EventParam event_param_)
	{
		ReciveCollectionBookInfo reciveCollectionBookInfo = (ReciveCollectionBookInfo)event_param_.param;
		if (reciveCollectionBookInfo != null)
		{
			if (!isClickAllRegistButton && _lstCollectionBook[currSelectMonster].Idx != (int)reciveCollectionBookInfo.monsterlst[0].nIndex)
			{
				LevelUpSuccess(event_param_);
				return;
			}
			if (isClickAllRegistButton)
			{
				LevelUpSuccess(event_param_);
				return;
			}
			_lstCollectionBook[currSelectMonster].Idx = (int)reciveCollectionBookInfo.monsterlst[0].nIndex;
			_lstCollectionBook[currSelectMonster].Value = (int)reciveCollectionBookInfo.monsterlst[0].nValue;
			TableDataJournalStat data = TableManager.instance.tableDataJournalStat.GetData(_lstCollectionBook[currSelectMonster].Idx);
			if (_lstCollectionBook[currSelectMonster].Value >= data.journal_levelup_cost)
			{
				_lstCollectionBook[currSelectMonster].LevelUpCheck = true;
			}
			else
			{
				_lstCollectionBook[currSelectMonster].LevelUpCheck = false;
			}
			_lstCollectionBook[currSelectMonster].TbInfo = data;
			MonsterInfoRenewal(currSelectMonster, dotCh: true);
			SubAreaGiftRenewal();
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Soul_use"));
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_ESSENCE_USE), 0f);
			AllRegistButtonSetting();
		}
	}

	/// <summary>
	/// In a collect-all run, each new reply object is stored once and the next item is sent, until
	/// updateList has as many replies as HaveItemList has items; then all of them are applied
	/// together. A single action instead updates currSelectMonster right away, with a popup.
	/// </summary>
	public void LevelUpSuccess(EventManager.EventParam event_param_)
	{
		ReciveCollectionBookInfo reciveCollectionBookInfo = (ReciveCollectionBookInfo)event_param_.param;
		if (reciveCollectionBookInfo != null)
		{
			if (isClickAllRegistButton)
			{
				if (!updateList.Contains(reciveCollectionBookInfo))
				{
					updateList.Add(reciveCollectionBookInfo);
					if (updateList.Count >= HaveItemList.Count)
					{
						AllRegistUpdate();
					}
					else
					{
						SendPacket();
					}
				}
			}
			else
			{
				ChangeCollectionBooklistItemInfo(reciveCollectionBookInfo, currSelectMonster, isShowRewardPopup: true);
				AllRegistButtonSetting();
			}
		}
	}

	/// <summary>
	/// Replaces a row's entry with the reply's first monster entry and redraws it. previousInfo
	/// keeps the old Idx and TbInfo, while updatedInfo is the live list entry itself. If Idx did
	/// not change, the reply carries an item: an equip item is preferred and added to the
	/// inventory, otherwise a cost item is used. If Idx did change, the before and after level
	/// popup is shown. Either popup appears only when isShowRewardPopup is set.
	/// </summary>
	private void ChangeCollectionBooklistItemInfo(ReciveCollectionBookInfo data, int slotIndex, bool isShowRewardPopup)
	{
		CollectionBookInfo previousInfo = new CollectionBookInfo();
		CollectionBookInfo updatedInfo = new CollectionBookInfo();
		previousInfo.Idx = _lstCollectionBook[slotIndex].Idx;
		previousInfo.TbInfo = _lstCollectionBook[slotIndex].TbInfo;
		_lstCollectionBook[slotIndex].Idx = (int)data.monsterlst[0].nIndex;
		_lstCollectionBook[slotIndex].Value = (int)data.monsterlst[0].nValue;
		TableDataJournalStat statData = TableManager.instance.tableDataJournalStat.GetData(_lstCollectionBook[slotIndex].Idx);
		if (_lstCollectionBook[slotIndex].Value >= statData.journal_levelup_cost)
		{
			_lstCollectionBook[slotIndex].LevelUpCheck = true;
		}
		else
		{
			_lstCollectionBook[slotIndex].LevelUpCheck = false;
		}
		_lstCollectionBook[slotIndex].TbInfo = statData;
		MonsterInfoRenewal(slotIndex, dotCh: true);
		SubAreaGiftRenewal();
		updatedInfo = _lstCollectionBook[slotIndex];
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MONSTER_BOOK_LEVEL_UP), 0f);
		// Outside a collect-all run this block always runs; during one, it runs only for rows that
		// can level up again.
		if (!isClickAllRegistButton || (isClickAllRegistButton && _lstCollectionBook[slotIndex].LevelUpCheck))
		{
			if (previousInfo.Idx.Equals(updatedInfo.Idx))
			{
				CommonClass.ItemInfo item = null;
				if (data.equipitemlst == null || data.equipitemlst.Count.Equals(0))
				{
					if (data.costitemlst != null && data.costitemlst.Count > 0)
					{
						item = new CommonClass.ItemInfo(data.costitemlst[0]);
					}
				}
				else
				{
					item = new CommonClass.ItemInfo(data.equipitemlst[0]);
					GameItem.instance.AddInventoryItemData(data.equipitemlst);
				}
				if (isShowRewardPopup)
				{
					CommonMethod.CreateEventOpenPopupReward(item);
				}
			}
			else if (isShowRewardPopup)
			{
				OpenPopup(previousInfo, updatedInfo);
			}
		}
		// Only the change in stat goes to the character. For example, reward_count going from 150
		// to 250 adds 100 to the stat at reward_index.
		NetworkData.UserInfo.instance.UpdateCharacter_MonsterBookStat(updatedInfo.TbInfo.reward_index, updatedInfo.TbInfo.reward_count - previousInfo.TbInfo.reward_count);
		StartCoroutine(buttonCheck());
	}

	/// <summary>
	/// Applies the gathered collect-all replies. Each reply is matched to a grid row by
	/// integer-dividing both indices by 100, so 1203 and 1205 both give 12 and refer to the same
	/// row. A reply whose value has reached the level-up cost sends a level-up request. That sets
	/// isClickAllRegistButton back to true, which changes how the later entries in this loop and
	/// the next replies are handled.
	/// </summary>
	private void AllRegistUpdate()
	{
		// Cleared before the loop, so that ChangeCollectionBooklistItemInfo treats the first
		// entries as single updates; isShowRewardPopup is false, so no popup opens for them.
		isClickAllRegistButton = false;
		for (int i = 0; i < updateList.Count; i++)
		{
			ReciveCollectionBookInfo reciveCollectionBookInfo = updateList[i];
			int slotIndex = -1;
			for (int j = 0; j < _lstCollectionBook.Count; j++)
			{
				if (_lstCollectionBook[j].Idx / 100 == (int)reciveCollectionBookInfo.monsterlst[0].nIndex / 100)
				{
					slotIndex = j;
					break;
				}
			}
			if (slotIndex > -1)
			{
				ChangeCollectionBooklistItemInfo(reciveCollectionBookInfo, slotIndex, isShowRewardPopup: false);
			}
			TableDataJournalStat data = TableManager.instance.tableDataJournalStat.GetData((int)reciveCollectionBookInfo.monsterlst[0].nIndex);
			if (reciveCollectionBookInfo.monsterlst[0].nValue >= data.journal_levelup_cost)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_MonsterBookLevelup(WorldMap_CM_Protocol.CM_MONSTERBOOK_LEVELUP, data.item_id));
				isClickAllRegistButton = true;
			}
		}
		DotAllRenewal();
		AllRegistButtonSetting();
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_sysMessage_Dogam_Finish"));
		// Cleared last, because the loop and the slot lookups above still read the stored replies.
		updateList.Clear();
	}

	/// <summary>
	/// Marks the sub-map reward as claimed and picks the tooltip from the first wealth entry's id;
	/// when the wealth list is empty, the skill message is shown.
	/// </summary>
	public void GroupRewardSuccess(EventManager.EventParam event_param_)
	{
		ReciveCollectionBookInfo reciveCollectionBookInfo = (ReciveCollectionBookInfo)event_param_.param;
		if (reciveCollectionBookInfo != null)
		{
			GiftCheck = true;
			MainGiftButtonLabel.color = new Color(0.5f, 0.5f, 0.5f);
			if (reciveCollectionBookInfo.wealthlst.Count > 0)
			{
				CSPACKET_WEALTHINFO cSPACKET_WEALTHINFO = reciveCollectionBookInfo.wealthlst[0];
				if (cSPACKET_WEALTHINFO.wealth_id.Equals(50000007u))
				{
					CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Journal_ZoneResult_stat_msg"));
				}
				else
				{
					CSPACKET_WEALTHINFO cSPACKET_WEALTHINFO2 = reciveCollectionBookInfo.wealthlst[0];
					if (cSPACKET_WEALTHINFO2.wealth_id.Equals(50000004u))
					{
						CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Journal_ZoneResult_skill_msg"));
					}
				}
			}
			else
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Journal_ZoneResult_skill_msg"));
			}
		}
	}

	/// <summary>
	/// Started after each row update; it re-enables level-up one second later.
	/// </summary>
	private IEnumerator buttonCheck()
	{
		yield return new WaitForSeconds(1f);
		LevelButtonCh = false;
	}

	private void PopupCloseEvent()
	{
		Popup.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Fills the level-change popup. The stat name and format come from afterData's stat row and
	/// are used for both the before and after values. "MAX" is shown when the new level has no next
	/// level.
	/// </summary>
	private void OpenPopup(CollectionBookInfo beforeData, CollectionBookInfo afterData)
	{
		string itemName = GameItem.instance.GetItemName(GameItem.instance.GetItemType_ProductType(beforeData.TbInfo.item_id), beforeData.TbInfo.item_id);
		PopupMainTitle.text = CommonMethod.GetLocalText(beforeData.TbInfo.journal_monster_name, itemName);
		TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(afterData.TbInfo.reward_index);
		if (data == null)
		{
			LogMgr.Log(LogEnum.Default, "error : " + afterData.TbInfo.reward_index);
			return;
		}
		string localText = CommonMethod.GetLocalText(data.name_kor);
		string value = string.Empty;
		if (data.type.Equals("value"))
		{
			value = beforeData.TbInfo.reward_count.ToString();
		}
		else
		{
			value = $"{(float)beforeData.TbInfo.reward_count * 0.01f:#,##0.###}%";
		}
		LevelBefore.text = $"Lv.{beforeData.TbInfo.journal_lv}";
		StatBefor.text = $"{localText} {value}";
		if (afterData.TbInfo.journal_next_lv.Equals(0))
		{
			LevelAfter.text = "MAX";
		}
		else
		{
			LevelAfter.text = $"Lv.{afterData.TbInfo.journal_lv}";
		}
		if (data.type.Equals("value"))
		{
			value = afterData.TbInfo.reward_count.ToString();
		}
		else
		{
			value = $"{(float)afterData.TbInfo.reward_count * 0.01f:#,##0.###}%";
		}
		StatAfter.text = $"{localText} {value}";
		InfoTitle.transform.parent.gameObject.SetActive(value: false);
		Popup.gameObject.SetActive(value: true);
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COLLECTION_STATUS_POPUP, new EventDelegate(PopupCloseEvent));
	}

	/// <summary>
	/// Shows the move popup with the warp ticket cost of the row in Moveidx; MoveClick sets that
	/// row first.
	/// </summary>
	private void OpenMovePopup()
	{
		WarpCostlabel.text = _lstCollectionBook[Moveidx].TbInfo.Move_Ticket_Cnt.ToString();
		MovePopup.SetActive(value: true);
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COLLECTION_BOOK_MOVE_POPUP, new EventDelegate(CloseMovePopupEvent));
		}
	}

	private void DungeonOut()
	{
		if (UI_Shortcut_MMO.instance != null)
		{
			UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
		}
	}

	private void CloseMovePopupEvent()
	{
		MovePopup.SetActive(value: false);
	}

	/// <summary>
	/// In PVP, mine or castle sub-scenes, or in a guild lobby or raid, this closes the UI and
	/// leaves the special map instead of pathing; guild scenes also switch the lobby type to MMO
	/// first. Elsewhere it starts pathing to the row's scene and portal end position, and the UIs
	/// close only if path finding accepts the request.
	/// </summary>
	private void BaseMove(int id)
	{
		bool isSpecialSubScene = false;
		bool isGuildScene = false;
		switch (GlobalUtil.GetApplicationLoaded_SubSceneType())
		{
		case E_FIELDSCENE_SUBTYPE.PVP:
		case E_FIELDSCENE_SUBTYPE.MINE:
		case E_FIELDSCENE_SUBTYPE.CASTLE:
			isSpecialSubScene = true;
			break;
		}
		if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY || GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID)
		{
			isGuildScene = true;
		}
		if (isSpecialSubScene || isGuildScene)
		{
			SupportManager.instance.CloseUI();
			if (isGuildScene)
			{
				UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
			}
			if (UI_Shortcut_MMO.instance != null)
			{
				UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
			}
		}
		else
		{
			PathGoTo pathGoTo = new PathGoTo();
			pathGoTo.destSceneName = _lstCollectionBook[id].SceneName;
			pathGoTo.position = _lstCollectionBook[id].Pos;
			if (!QuestGuideManager.instance.Call_PathFind(pathGoTo))
			{
				return;
			}
			SupportManager.instance.AutoMoveCh = true;
			SupportManager.instance.CloseUIAll();
		}
	}

	/// <summary>
	/// Needs enough tickets and a non-zero BaseMapObject_id. Field scenes and the lobby-type scenes
	/// use different direct-move protocols, and other scene types send no request. Navigation is
	/// stopped and the UI is closed in every case that passes both checks.
	/// </summary>
	private void WarpMove(int id)
	{
		if (_lstCollectionBook[Moveidx].TbInfo.Move_Ticket_Cnt > SupportManager.instance.GetTicketCount())
		{
			string msg = CommonMethod.GetLocalText("IDS_System_TeleportFail");
			CommonMethod.CreateEventOpenTooltip(msg);
			return;
		}
		if (_lstCollectionBook[Moveidx].TbInfo.BaseMapObject_id.Equals(0))
		{
			return;
		}
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.FIELD:
			WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE, _lstCollectionBook[Moveidx].TbInfo.BaseMapObject_id));
			break;
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
			WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE, _lstCollectionBook[Moveidx].TbInfo.BaseMapObject_id));
			break;
		}
		QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
		SupportManager.instance.CloseUI();
		BackButtonClick();
	}

	/// <summary>
	/// The item slot is created on the first call and parented under MonsterIconPosition; later
	/// calls reuse it and only replace its data.
	/// </summary>
	public void OpenMonsterInfo(EventManager.EventParam event_param_)
	{
		int idx = (int)event_param_.param;
		CommonClass.ItemInfo item = new CommonClass.ItemInfo(2, _lstCollectionBook[idx].TbInfo.item_id, _lstCollectionBook[idx].TbInfo.item_id, 1);
		if (ItemSlot == null)
		{
			ItemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			ItemSlot.gameObject.SetActive(value: true);
			if (MonsterIconPosition != null)
			{
				ItemSlot.gameObject.transform.parent = MonsterIconPosition.transform;
			}
			ItemSlot.gameObject.transform.localPosition = Vector3.zero;
			ItemSlot.gameObject.transform.localRotation = Quaternion.identity;
			ItemSlot.gameObject.transform.localScale = Vector3.one;
		}
		if (ItemSlot != null)
		{
			ItemSlot.SetSlotData(item, ItemSlotSize.Small);
			ItemSlot.SetViewOnly(true);
			ItemSlot.SetItemCount(false, 0L, ItemSlotSize.Big);
			ItemSlot.SetTrade(false);
			ItemSlot.SetItemSubName(false, string.Empty);
		}
		PopupDataSetting(item, _lstCollectionBook[idx].TbInfo.MonsterId);
		MonsterInfoPopup.SetActive(value: true);
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COLLECTIONBOOK_MONSTER_INFO, new EventDelegate(CloseMonsterInfoPopupEvent));
	}

	/// <summary>
	/// Fills the monster info popup from the world monster table. If the monster is missing, the UI
	/// is closed instead. Grade colors are looked up at grade - 1, so grade 1 maps to entry 0. Each
	/// attribute entry that is 0 is left as an empty line.
	/// </summary>
	private void PopupDataSetting(CommonClass.ItemInfo info, int monsterID)
	{
		if (MonsterGrade != null)
		{
			CommonMethod.SetSprite(MonsterGrade, GameItem.instance.GetItemGradeHeadLineSpriteName(info.grade));
		}
		TableDataWorldMonster data = TableManager.instance.tableDataWorldMonster.GetData(monsterID);
		if (data == null)
		{
			SupportManager.instance.CloseUI();
			return;
		}
		MonsterName.text = CommonMethod.GetLocalText(data.localizeName);
		if (info.grade >= 1)
		{
			MonsterName.color = GameItem.instance.GetItemGradeColor(info.grade - 1);
		}
		MonsterInfoValue.text = CommonMethod.GetLocalText(data.korName);
		MonsterBaseInfoTitle.text = CommonMethod.GetLocalText("IDS_Mon_info_title_00");
		MonsterLevelLabel.text = data.level.ToString();
		MonsterBaseInfoValue.text = CommonMethod.GetLocalText("IDS_MobClass_" + data.monsterclass);
		MonsterInfoTitle.text = CommonMethod.GetLocalText("IDS_Indun_Attribute_Title");
		string firstWeakness = string.Empty;
		string secondWeakness = string.Empty;
		if (!data.weakAttribute[0].Equals(0))
		{
			firstWeakness = CommonMethod.GetLocalText(data.weakAttribute[0]);
		}
		if (!data.weakAttribute[1].Equals(0))
		{
			secondWeakness = CommonMethod.GetLocalText(data.weakAttribute[1]);
		}
		MonsterInfoValue2.text = $"{firstWeakness}\n{secondWeakness}";
	}

	private void CloseMonsterInfoPopupEvent()
	{
		MonsterInfoPopup.SetActive(value: false);
	}

	public void BackButtonClick()
	{
		SupportManager.instance.CloseUI();
	}

	public void ClosePopup()
	{
		SupportManager.instance.CloseUI();
	}

	/// <summary>
	/// Ignored while the list is tweening, or unless GiftMaxCheck shows a claimable reward; the
	/// reply arrives at GroupRewardSuccess.
	/// </summary>
	public void MainGiftButtonClick()
	{
		if (AreaListMoveCh || !GiftMaxCheck)
		{
			return;
		}
		int idx = _lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Idx;
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_MonsterbookAcceptGroupReward(WorldMap_CM_Protocol.CM_MONSTERBOOK_ACCEPT_GROUP_REWARD, idx));
		}
	}

	public void HelperButtonClick()
	{
		CommonMethod.CallHelper(HelperType.COLLECTIONBOOK);
	}

	public void MovePopupCloseButtonClick()
	{
		SupportManager.instance.CloseUI();
	}

	public void BaseMoveButtonClick()
	{
		BaseMove(Moveidx);
	}

	public void WarpMoveButtonClick()
	{
		WarpMove(Moveidx);
	}

	/// <summary>
	/// Picking another region clears the grid, resets the level-up lock, tweens the list, and
	/// focuses the region's first sub-map; clicking the open region does nothing here.
	/// </summary>
	public void AreaListItemClick(EventManager.EventParam event_param_)
	{
		if (!AreaListMoveCh)
		{
			int areaIndex = (int)event_param_.param;
			if (!areaIndex.Equals(currSelectArea))
			{
				LevelButtonCh = false;
				MainGiftObj.SetActive(value: false);
				MonsterListClear();
				ListAni(areaIndex);
				ListForcus(areaIndex, 0);
			}
		}
	}

	/// <summary>
	/// Moves the highlight from the old sub-map to the new one and reloads the grid after the same
	/// 0.25 s delay that ListForcus uses.
	/// </summary>
	public void SubAreaListItemClick(EventManager.EventParam event_param_)
	{
		if (!AreaListMoveCh)
		{
			int subAreaIndex = (int)event_param_.param;
			if (!subAreaIndex.Equals(currSubSelectArea))
			{
				LevelButtonCh = false;
				MainGiftObj.SetActive(value: false);
				MonsterListClear();
				_lstCollectionArea[currSelectArea].SubList[subAreaIndex].SelectEffOn.gameObject.SetActive(value: true);
				_lstCollectionArea[currSelectArea].SubList[subAreaIndex].SelectEffOff.gameObject.SetActive(value: false);
				_lstCollectionArea[currSelectArea].SubList[subAreaIndex].Select = true;
				_lstCollectionArea[currSelectArea].SubList[subAreaIndex].NameObj.color = new Color(1f, 1f, 1f);
				if (!currSubSelectArea.Equals(-1))
				{
					_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOn.gameObject.SetActive(value: false);
					_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].SelectEffOff.gameObject.SetActive(value: true);
					_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].Select = false;
					_lstCollectionArea[currSelectArea].SubList[currSubSelectArea].NameObj.color = new Color(0.5f, 0.5f, 0.5f);
				}
				currSubSelectArea = subAreaIndex;
				Invoke("MonsterDataLoad", 0.25f);
			}
		}
	}

	public void ItemInfoClick(EventManager.EventParam event_param_)
	{
		ItemInfoParam itemInfoParam = (ItemInfoParam)event_param_.param;
		_lstCollectionBook[itemInfoParam.idx].ItemInfoObj.SetActive(itemInfoParam.value);
	}

	/// <summary>
	/// A row that can level up sends a level-up request, guarded by LevelButtonCh. Otherwise, if
	/// the player holds the row's item, it sends an item use for the whole stack; if not, a tooltip
	/// is shown. Both requests end the collect-all mode, so replies are applied to this row.
	/// </summary>
	public void LevelUpClick(EventManager.EventParam event_param_)
	{
		int monsterIndex = (int)event_param_.param;
		currSelectMonster = monsterIndex;
		if (_lstCollectionBook[monsterIndex].LevelUpCheck)
		{
			if (LevelButtonCh)
			{
				return;
			}
			LogMgr.Log(LogEnum.Default, LevelButtonCh);
			LevelButtonCh = true;
			WorldMap_PacketManager.instance.SendPacket(new Request_MonsterBookLevelup(WorldMap_CM_Protocol.CM_MONSTERBOOK_LEVELUP, _lstCollectionBook[monsterIndex].TbInfo.item_id));
			isClickAllRegistButton = false;
			return;
		}
		CommonClass.ItemInfo inventoryItem = GameItem.instance.GetInventoryItem(_lstCollectionBook[monsterIndex].TbInfo.item_id);
		if (inventoryItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Soul_not_use"));
			return;
		}
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.FIELD:
			WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.FIELD_CM_ITEM_USE, (uint)inventoryItem.unique_id, (uint)inventoryItem.item_amount));
			isClickAllRegistButton = false;
			break;
		default:
			WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.LOBBY_CM_ITEM_USE, (uint)inventoryItem.unique_id, (uint)inventoryItem.item_amount));
			isClickAllRegistButton = false;
			break;
		}
	}

	/// <summary>
	/// After confirmation, the run starts at the first HaveItemList entry, and each reply then
	/// triggers the next send through LevelUpSuccess.
	/// </summary>
	public void AllRegistClick()
	{
		CommonMethod.CreateEventOpenTitlePopup_OneBtn(content_: CommonMethod.GetLocalText("IDS_Message_Dogam_Start"), _title: CommonMethod.GetLocalText("IDS_Button_CollectAll"), onConfirm: delegate
		{
			sendPacketCount = 0;
			SendPacket();
		});
	}

	/// <summary>
	/// Sends the item at sendPacketCount and moves the cursor forward; the protocol depends on
	/// whether the current scene is a field or not.
	/// </summary>
	private void SendPacket()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.FIELD:
			WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.FIELD_CM_ITEM_USE, (uint)HaveItemList[sendPacketCount].unique_id, (uint)HaveItemList[sendPacketCount].item_amount));
			isClickAllRegistButton = true;
			sendPacketCount++;
			break;
		default:
			WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.LOBBY_CM_ITEM_USE, (uint)HaveItemList[sendPacketCount].unique_id, (uint)HaveItemList[sendPacketCount].item_amount));
			isClickAllRegistButton = true;
			sendPacketCount++;
			break;
		}
	}

	/// <summary>
	/// Scans the whole journal stat table for a row whose item_id matches; the cost grows with the
	/// table size, for each item checked.
	/// </summary>
	private bool CheckTableDataJouralStateItem(int itemId)
	{
		for (int i = 0; i < TableManager.instance.tableDataJournalStat.GetCount(); i++)
		{
			if (TableManager.instance.tableDataJournalStat.GetDataByIndex(i).item_id == itemId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stores the row index for the move popup's warp and walk buttons, which read Moveidx later.
	/// </summary>
	public void MoveClick(EventManager.EventParam event_param_)
	{
		Moveidx = (int)event_param_.param;
		OpenMovePopup();
	}

	public void CloseMonsterInfoPopup()
	{
		SupportManager.instance.CloseUI();
	}
}
