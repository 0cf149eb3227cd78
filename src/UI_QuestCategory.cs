/*
 * Runs a quest-category popup with three linked levels: a row of depth-0 tabs, a table of depth-1
 * groups that each hold depth-2 entries, and a virtualized quest list driven by listSV_Quest. At
 * first show, Load_Table buckets category-table reference ids by depthUI into listUIDepth, and
 * Make_DefaultUI builds the tab row and group table from those buckets. Selection flows downward:
 * Set_SelectDepth0 rebuilds the group table, Set_SelectDepth1 gathers matching categories, and
 * MakeUI_Depth3 turns them into _list_QuestSlot rows that the list view reads through
 * OnGetQuestCount and OnUpdateQuest. The select_* fields, SelectQuestCategory and CurrentQuestInfo
 * carry the selection between these calls, so SetCurrentQuestInfo has to run before
 * FocusQuestSlotSetting, which reads CurrentQuestInfo.
 */
#define ENABLE_LOGS2

using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_QuestCategory : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the tab and group widgets call back into the popup through this reference from
	/// their click handlers.
	/// </summary>
	public static UI_QuestCategory instance;

	private UIScrollView scrollView_Depth0;
	private UIGrid grid_Depth0;

	private UIScrollView scrollView_Depth1;
	private UITable uitable_Depth1;

	private UIGrid grid_Depth3;

	private GameObject obj_empty_depth3;

	// Select Depth Category ID
	private int select_depth0 	= 10000;
	/// <summary>
	/// FocusQuestSlotSetting overwrites select_depth0, select_depth1 and both depth-2 ids in Start
	/// before any widget is built; the depth-2 ids go to every group widget so it can mark its
	/// selected child.
	/// </summary>
	private int select_depth1 	= 0;
	private int select_depth2_gid 	= 0;
	private int select_depth2_gsid 	= 0;

	/// <summary>
	/// While non-null, Set_SelectDepth1 lists this category alone and FocusQuestSlotSetting returns
	/// early; it is cleared once the slot for SelectQuestInfo is drawn.
	/// </summary>
	private CategoryInfo 				    SelectQuestCategory = null;
	/// <summary>
	/// SelectQuestInfo is the quest to highlight and scroll to; CurrentQuestInfo is the player's
	/// MMO quest for the current tab's repeat type, or a table fallback.
	/// </summary>
	public TableDataQuestMMO 			    SelectQuestInfo = null;
	private TableDataQuestMMO 			    CurrentQuestInfo = null;
	/// <summary>
	/// Maps a depthUI value to reference ids in table order; depths with no rows have no key.
	/// </summary>
	private SortedDictionary<int, List<int>> 	    listUIDepth = new SortedDictionary<int, List<int>>();

	/// <summary>
	/// _list_QuestSlot backs the list view and holds no duplicates; _selectInfo keeps the
	/// categories that produced quests so RefreshInfo can rebuild them when the popup is shown
	/// again.
	/// </summary>
	private List<QuestInfo> 			    _list_QuestSlot = new List<QuestInfo>();
	private List<CategoryInfo> 			    _listTemp = new List<CategoryInfo>();
	private List<CategoryInfo> 			    _selectInfo = new List<CategoryInfo>();

	public CUIListView listSV_Quest;
	public bool IsQuestCategory_PopUp = false;
	/// <summary>
	/// While true, Update asks the group table to lay out again on every frame.
	/// </summary>
	private bool updateUITable = false;

	void Awake()
	{
		instance = this;

		// Widgets are found by fixed child paths, so a renamed prefab node makes Find return null
		// and GetComponent throw.
		scrollView_Depth0 	= transform.Find("Frame/Depth_0").GetComponent<UIScrollView>();
		grid_Depth0 		= transform.Find("Frame/Depth_0/Grid").GetComponent<UIGrid>();

		scrollView_Depth1 	= transform.Find("Frame/Depth_1").GetComponent<UIScrollView>();
		uitable_Depth1		= transform.Find("Frame/Depth_1/Table").GetComponent<UITable>();

		grid_Depth3 		= transform.Find("Frame/Depth_3/Grid").GetComponent<UIGrid>();

		obj_empty_depth3 	= transform.Find("Frame/Empty").GetComponent<Transform>().gameObject;

		UILabel lbl_title = transform.Find("Frame/BG/lbl_text").GetComponent<UILabel>();
		if(lbl_title != null)
			lbl_title.text = CommonMethod.GetLocalText ("IDS_Quest_Title");

		if (listSV_Quest != null)
		{
			// Callbacks are attached before Init so the list view can ask for the row count and
			// fill rows.
			listSV_Quest.OnUpdateItem = OnUpdateQuest;
			listSV_Quest.OnGetItemCount = OnGetQuestCount;
			listSV_Quest.Init(false);
		}

		Reset_QuestList();
		// The popup starts hidden, and Unity runs Start only on its first activation, so the
		// tables load on the first SetVisible(true).
		gameObject.SetActive(false);
	}

	void Reset_QuestList()
	{
		_list_QuestSlot.Clear();
		_listTemp.Clear();
		_selectInfo.Clear();
	}

	void Start ()
	{
		// Load_Table must fill listUIDepth before Make_DefaultUI reads it.
		Load_Table();

		// select_depth0 still holds its initial 10000 here, giving repeatType 10000 / 10000 + 1 =
		// 2.
		SetCurrentQuestInfo(select_depth0);
		// Overwrites select_depth0 and the other select ids with the focused quest's category, so
		// the widgets built next highlight that path.
		FocusQuestSlotSetting(-1);

		Make_DefaultUI();

		obj_empty_depth3.gameObject.SetActive(false);

		Set_SelectDepth0(select_depth0);
	}

	void OnDestroy()
	{
		listUIDepth.Clear();
		_selectInfo.Clear ();
	}

	void OnEnable()
	{
		// On the first activation this runs before Start, while _selectInfo is empty, so nothing
		// is rebuilt then.
		RefreshInfo ();
	}

	void Update()
	{
		if(updateUITable && uitable_Depth1 != null)
		{
			// repositionNow asks NGUI to lay the table out again on its next update.
			uitable_Depth1.repositionNow = true;
		}
	}

	public void UpdateUITable(bool _update)
	{
		updateUITable = _update;
	}

	public void SetVisible(bool _visible)
	{
		// Chat is paused while the popup is open and restarted for the current scene when it
		// closes.
		if(_visible == true)
		{
			if (UI_Chatting.instance != null)
				UI_Chatting.instance.StopChat_UI ();
			
			IsQuestCategory_PopUp = true;
			// CloseEvent is handed over as the popup's delegate; it hides this popup and tells the
			// world map.
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.QUEST_CATEGORY_POPUP, new EventDelegate(CloseEvent));
		}
		else
		{
			if (UI_Chatting.instance != null)
				UI_Chatting.instance.StartChat_UI (CommonMethod.GetCurrentSceneName ());
			
			IsQuestCategory_PopUp = false;
		}

		gameObject.SetActive(_visible);
	}

	void Load_Table()
	{
		TableDataQuestCategory tData_Category = null;
		for (int i = 0, iMax = TableManager.instance.tableDataQuestCategory.GetCount (); i < iMax; i++)
		{
			tData_Category = TableManager.instance.tableDataQuestCategory.GetDataByIndex(i);

			// Rows with depthUI of zero or below never enter listUIDepth, so bucket 0 is always
			// absent.
			if (tData_Category.depthUI <= 0)
				continue;

			// Appends on every call, so running Load_Table twice would list each id twice.
			Add_UIDepth(tData_Category.depthUI, tData_Category.reference_id);
		}
	}

	/// <summary>
	/// Keeps table order within each bucket; for example rows (depth 1, id 10000) then (depth 1, id
	/// 20000) give {1: [10000, 20000]}.
	/// </summary>
	void Add_UIDepth(int _depthUI, int _refID)
	{
		List<int> tempList = null;
		if (listUIDepth.ContainsKey (_depthUI))
		{
			if( listUIDepth.TryGetValue(_depthUI, out tempList) == true)
			{
				tempList.Add (_refID);
			}
		}
		else
		{
			tempList = new List<int> ();
			tempList.Add (_refID);

			listUIDepth.Add (_depthUI, tempList);
		}
	}

	/// <summary>
	/// Returns null, not an empty list, for a depth with no rows; callers check for null.
	/// </summary>
	List<int> GetUIDepthList(int _depthUI)
	{
		List<int> tempList = null;
		if (listUIDepth.ContainsKey (_depthUI))
		{
			listUIDepth.TryGetValue(_depthUI, out tempList);	
		}

		return tempList;
	}

	/// <summary>
	/// Collects the ids of all rows whose group_upper equals _categoryID; returns null when none
	/// match, which MakeUI_Depth2 treats as empty.
	/// </summary>
	List<int> GetUICategoryList_Down(int _categoryID)
	{
		List<int> resultList = null;
		for (int i = 0, iMax = TableManager.instance.tableDataQuestCategory.GetCount (); i < iMax ; i++)
		{
			TableDataQuestCategory tData_Category = TableManager.instance.tableDataQuestCategory.GetDataByIndex(i);

			if (tData_Category.group_upper != _categoryID)
				continue;

			if(resultList == null)
				resultList = new List<int>();

			resultList.Add(tData_Category.reference_id);
		}

		return resultList;
	}

	/// <summary>
	/// Returns group_down of the first non-depth-3 row whose group_upper equals _categoryID, or -1;
	/// Set_SelectDepth0 only compares the result with -1.
	/// </summary>
	int GetUICategoryList_Upper(int _categoryID)
	{
		for (int i = 0, iMax = TableManager.instance.tableDataQuestCategory.GetCount (); i < iMax ; i++)
		{
			TableDataQuestCategory tData_Category = TableManager.instance.tableDataQuestCategory.GetDataByIndex(i);

			if (tData_Category.depthUI == 3)
				continue;

			if (tData_Category.group_upper == _categoryID)
				return tData_Category.group_down;
		}

		return -1;
	}

	void Make_DefaultUI()
	{
		// Bucket 1 becomes the tab row and bucket 2 the group table; depth-3 rows are built inside
		// each group widget, and bucket 0 is never filled.
		for (int i = 0; i < 4; i++)
		{
			List<int> tData_List = null;
			tData_List = GetUIDepthList(i);
			if (tData_List == null)
				continue;

			switch (i)
			{
			case 1:
				MakeUI_Depth0(tData_List, select_depth0);
				break;
			case 2:
				List<int> tData_List_Child = null;
				// This depth-3 list is passed on, but each group widget gets its children from
				// GetUICategoryList_Down instead.
				tData_List_Child = GetUIDepthList (3);
				MakeUI_Depth1(tData_List, tData_List_Child);
				break;
			}
		}
	}

	void MakeUI_Depth0(List<int> _tableList, int _selectDepth0)
	{
		if (_tableList.Count == 0)
			return;

		GameObject obj = RENNOTIA.AssetBundleManager.instance.Load ("Prefabs/OutGame/Quest/QuestCategory_Depth0", true) as GameObject;
		if (obj == null)
			return;

		TableDataQuestCategory refData = null;
		foreach (int refID in _tableList)
		{
			refData = TableManager.instance.tableDataQuestCategory.GetData(refID);
			if (refData == null)
				continue;

			CategoryInfo info = new CategoryInfo(refData.group_upper, refData.group_down, refData.group_idx, refData.group_sub_idx, refData.visible, CommonMethod.GetQuestLocalText(refData.localize_name));
			if (info == null)
				continue;

			// One prefab instance per id is parented under the grid; the tab whose group_down
			// equals _selectDepth0 starts highlighted.
			GameObject itemObj = NGUITools.AddChild(grid_Depth0.gameObject, obj);
			if (itemObj == null)
				continue;

			UI_QuestCategory_Depth0 script = itemObj.GetComponent<UI_QuestCategory_Depth0>();
			script.initUI(info, _selectDepth0);
		}

		grid_Depth0.repositionNow = true;
		// ResetPosition scrolls the view back to its start after the grid has been asked to
		// relayout.
		scrollView_Depth0.ResetPosition();
	}

	void MakeUI_Depth1(List<int> _tableList, List<int> _tableList_Child)
	{
		if (_tableList.Count == 0)
			return;

		GameObject obj = RENNOTIA.AssetBundleManager.instance.Load ("Prefabs/OutGame/Quest/QuestCategory_Depth1", true) as GameObject;
		if (obj == null)
			return;

		TableDataQuestCategory refData = null;
		foreach (int refID in _tableList)
		{
			refData = TableManager.instance.tableDataQuestCategory.GetData(refID);
			if (refData == null)
				continue;

			// A tab is identified by its row's group_down, and groups point up to it through
			// group_upper; with tab 10000 only rows whose group_upper is 10000 are built.
			if (select_depth0 != refData.group_upper)
				continue;

			CategoryInfo info = new CategoryInfo(refData.group_upper, refData.group_down, refData.group_idx, refData.group_sub_idx, refData.visible, CommonMethod.GetQuestLocalText(refData.localize_name));
			if (info == null)
				continue;

			GameObject itemObj = NGUITools.AddChild(uitable_Depth1.gameObject, obj);
			if (itemObj == null)
				continue;

			List<int> childList = null;
			// A group's depth-2 children are the rows whose group_upper equals this group's
			// group_down.
			childList = GetUICategoryList_Down(refData.group_down);

			UI_QuestCategory_Depth1 script = itemObj.GetComponent<UI_QuestCategory_Depth1>();
			script.initUI(info, childList, select_depth0, select_depth2_gid, select_depth2_gsid);
		}

		// Reposition lays the table out at once rather than on the next update.
		uitable_Depth1.Reposition();
		scrollView_Depth1.ResetPosition();
	}

	// Depth 3 : Quest List
	public void MakeUI_Depth3(List<CategoryInfo> _listInfo, bool _refresh = false)
	{
		// Clears rows and _selectInfo first, so a null or empty _listInfo leaves the quest list
		// empty.
		Reset_QuestList ();

		if (_refresh == true)
		{
			// With _refresh, as from RefreshInfo, the list view is initialised again before rows
			// are rebuilt.
			listSV_Quest.Init(false);
		}

		if (_listInfo == null)
			return;

		_selectInfo.Clear ();

		foreach (CategoryInfo info in _listInfo)
		{
			List<int> questList = null;
			// Quests are looked up by group id and sub id; a category with no quest list is
			// skipped and not kept in _selectInfo.
			questList = QuestGuideManager.instance.Find_QuestGategory(info.quest_group_id, info.quest_group_sub_id);
			List<QuestInfo> listQuestInfo = null;

			if(questList != null)
			{
				_selectInfo.Add (info);
				listQuestInfo = new List<QuestInfo>();
				for (int i = 0; i < questList.Count; i++)
				{
					QuestNodeInfo node = QuestGuideManager.instance.FindQuest_ID (questList [i]);
					if (node != null)
					{
						// Ids that FindQuest_ID cannot resolve are dropped.
						listQuestInfo.Add (node._qinfo);
					}
				}

				SetQuestData (listQuestInfo);
			}
		}

		// Reset comes after all rows are collected so the view reads the final count.
		listSV_Quest.Reset();

		if (SelectQuestInfo != null)
		{
			for (int i = 0; i < _list_QuestSlot.Count; i++)
			{
				// The first four rows never trigger SetFocus. With 6 rows, a match at index 5
				// gives SetFocus(5, true) and a match at index 4 gives SetFocus(4, false).
				if (i <= 3)
					continue;

				// Quest Slot Follow
				if (_list_QuestSlot [i].QuestMMO.questID == SelectQuestInfo.reference_id)
				{
					bool isScroll = i == (_list_QuestSlot.Count - 1) ? true : false;
					listSV_Quest.SetFocus (i, isScroll);
					break;
				}
			}
		}
	}

	void ListitemPosition()
	{
		uitable_Depth1.Reposition();
		scrollView_Depth1.ResetPosition();
	}

	/// <summary>
	/// Called by the group widget's reposition coroutine after it opens or closes its child list.
	/// </summary>
	public void Refresh_UITable()
	{
		uitable_Depth1.Reposition();
		scrollView_Depth1.ResetPosition();
	}

	/// <summary>
	/// Uses the first id of buckets 1 and 2 as the default tab and group, and only when their
	/// group_down is positive.
	/// </summary>
	void Default_Select()
	{
		TableDataQuestCategory tData_Category = null;
		for (int i = 0; i < 4; i++)
		{
			List<int> tData_List = null;
			tData_List = GetUIDepthList(i);
			if (tData_List == null)
				continue;

			// Index 0 exists because Add_UIDepth only creates a bucket when it adds an id.
			tData_Category = TableManager.instance.tableDataQuestCategory.GetData (tData_List [0]);
			if (tData_Category == null)
				continue;
			
			switch (i)
			{
			case 1:
				if (tData_Category.group_down > 0)
					select_depth0 = tData_Category.group_down;
				break;
			case 2:
				if (tData_Category.group_down > 0)
					select_depth1 = tData_Category.group_down;
				break;
			}
		}
	}

	// Depth Table Clear(Depth1)
	void Clear_UITable()
	{
		// Each group widget first destroys its own depth-2 children and is then destroyed itself.
		if (uitable_Depth1 == null)
			return;

		List<Transform> list = uitable_Depth1.children;
		if (list.Count > 0)
		{
			Transform tf = null;
			foreach (Transform child in list)
			{
				tf = child;
				if (tf != null)
				{
					UI_QuestCategory_Depth1 script = tf.GetComponent<UI_QuestCategory_Depth1>();
					if(script != null)
					{
						script.Clear_Child();
					}

					// Destroy takes effect at frame end, so the loop can walk the children list
					// while it destroys them.
					Destroy(tf.gameObject);
				}
			}
		}

		uitable_Depth1.repositionNow = true;
		uitable_Depth1.Reposition ();
		scrollView_Depth1.ResetPosition ();
	}
		
	// Click Event
	public void Set_SelectDepth0(int _select_depth0)
	{
		// Rebuilds the group table for the chosen tab, then reselects select_depth1 or clears the
		// quest rows, and finally highlights only the tab whose group_down matches.
		select_depth0 = _select_depth0;
		{
			List<int> tempList = null;
			tempList = GetUIDepthList (2);
			if (tempList != null)
			{
				List<int> tempList_Child = null;
				tempList_Child = GetUIDepthList (3);

				Clear_UITable();
				MakeUI_Depth1 (tempList, tempList_Child);

				// Reselection happens only when depth-3 rows exist.
				if (tempList_Child.Count > 0)
				{
					int result = GetUICategoryList_Upper (select_depth0);
					if (result != -1)
					{
						Set_SelectDepth1(select_depth1);
					}
					else
					{
						// A tab with no non-depth-3 children leaves the quest rows and remembered
						// categories empty.
						Reset_QuestList();
					}
				}
			}
		}

		for (int i = 0; i < grid_Depth0.transform.childCount; i++)
		{
			UI_QuestCategory_Depth0 script = grid_Depth0.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth0>();
			if (script != null)
			{
				if (script.GetCategoryInfo ().group_down == select_depth0)
				{
					script.Visible_Selected (true);
				}
				else
				{
					script.Visible_Selected (false);
				}
			}
		}
	}

	public void Set_SelectDepth1(int _select_depth1, bool isClick = false)
	{
		// Without a click, the list holds SelectQuestCategory alone when one is pending; otherwise
		// it holds the depth-2 entries under _select_depth1 that match CurrentQuestInfo's group
		// and sub ids. A click leaves the list empty, so MakeUI_Depth3 clears the quest rows.
		_listTemp.Clear ();

		List<CategoryInfo> tempList = new List<CategoryInfo>();
		if (isClick == false)
		{
			if (SelectQuestCategory == null)
			{
				for (int i = 0; i < uitable_Depth1.transform.childCount; i++)
				{
					List<CategoryInfo> list = null;
					// GetSubCategoryInfo keeps children whose group_upper equals the id, or
					// returns all children when the id is 0.
					list = uitable_Depth1.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth1>().GetSubCategoryInfo (_select_depth1);
					if (list == null)
						continue;

					foreach (CategoryInfo info in list)
					{
						if (CurrentQuestInfo.category_GroupID == info.quest_group_id && CurrentQuestInfo.category_Group_SubID == info.quest_group_sub_id)
						{
							_listTemp.Add (info);
							tempList.Add(info);
						}
					}
				}
			}
			else
			{
				tempList.Add (SelectQuestCategory);
			}
		}

		MakeUI_Depth3 (tempList);

		for (int i = 0; i < uitable_Depth1.transform.childCount; i++)
		{
			UI_QuestCategory_Depth1 script = uitable_Depth1.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth1>();
			if (script != null)
			{
				if (script.GetCategoryInfo ().group_down == _select_depth1)
				{
					script.Visible_Selected (true);
				}
				else
				{
					script.Visible_Selected (false);
				}
			}
		}
	}

	public void Set_SelectDepth2(int _select_depth2_gid, int _select_depth2_gsid)
	{
		// A depth-2 entry is highlighted only when both its group id and sub id match, both inside
		// the group widgets and in grid_Depth3.
		for (int i = 0; i < uitable_Depth1.transform.childCount; i++)
		{
			UI_QuestCategory_Depth1 script = uitable_Depth1.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth1>();
			if (script != null)
			{
				script.Visible_Selected_Child (_select_depth2_gid, _select_depth2_gsid);
			}
		}

		for (int i = 0; i < grid_Depth3.transform.childCount; i++)
		{
			UI_QuestCategory_Depth2 script = grid_Depth3.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth2>();
			if (script != null)
			{
				if (script.GetCategoryInfo ().quest_group_id == _select_depth2_gid && script.GetCategoryInfo ().quest_group_sub_id == _select_depth2_gsid)
				{
					script.Visible_Selected (true);
				}
				else
				{
					script.Visible_Selected (false);
				}
			}
		}
	}

	public void SetQuestData(List<QuestInfo> _questList)
	{
		if (_questList != null)
		{
			for(int i = 0; i < _questList.Count; i++)
			{
				// A null entry stops the method before the empty marker is updated, and the quests
				// that follow it are not added.
				if (_questList [i] == null)
				{
					LogMgr.Log(LogEnum.Default, "[QuestCategory] Add QuestInfo Null");
					return;
				}

				SetSlot_Quest (_questList [i]);
			}
		}
		else
		{
			obj_empty_depth3.gameObject.SetActive(true);
		}

		// Checks the rows gathered across every category so far, not just this call, so the marker
		// ends up right after the last category is added.
		if (_list_QuestSlot.Count > 0)
		{
			obj_empty_depth3.gameObject.SetActive(false);
		}
		else
		{
			obj_empty_depth3.gameObject.SetActive(true);
		}
	}

	public void SetSlot_Quest(QuestInfo _quest)
	{
		// A quest listed under two categories is added once.
		if(!_list_QuestSlot.Contains(_quest))
			_list_QuestSlot.Add (_quest);	
	}

	public void OnUpdateQuest(int index, GameObject obj)
	{
		// The list view calls this for each row it shows; an out-of-range index logs a warning and
		// leaves the row as it was.
		if (index >= _list_QuestSlot.Count)
		{
			LogMgr.LogWarning(LogEnum.Default, "[QuestCategory] Quest index가 없습니다. - {0}", index);
			return;
		}

		UI_QuestCategory_Slot script = obj.GetComponent<UI_QuestCategory_Slot>();
		SetSlotData_Quest(_list_QuestSlot [index], script);
	}

	public void SetSlotData_Quest(QuestInfo _Info, UI_QuestCategory_Slot _slot)
	{
		_slot.initUI (_Info);

		// When this row shows SelectQuestInfo, the effect is on only if that quest differs from
		// CurrentQuestInfo. Clearing SelectQuestCategory afterwards makes later selections scan
		// again, while SelectQuestInfo stays set.
		if (SelectQuestInfo != null && SelectQuestInfo.reference_id == _Info.QuestID)
		{
			_slot.SetQuestSlotEffect (CurrentQuestInfo.reference_id != SelectQuestInfo.reference_id);
			ResetSelectQuestData ();
		}
	}

	public int OnGetQuestCount()
	{
		return _list_QuestSlot.Count;
	}

	// Quest Close
	public void OnClicked_Close()
	{
		SupportManager.instance.CloseUI(0);
		UI_WorldMap.instance.CloseQuestCategory ();
	}

	void CloseEvent()
	{
		SetVisible (false);
		UI_WorldMap.instance.CloseQuestCategory ();
	}

	public void OnClicked_Helper()
	{
		CommonMethod.CallHelper(HelperType.QUESTLIST);
	}

	// Refresh
	void RefreshInfo()
	{
		// MakeUI_Depth3 clears _selectInfo before it reads its argument, so the categories are
		// copied into a new list first.
		List<CategoryInfo> states = new List<CategoryInfo>();
		foreach (CategoryInfo info in _selectInfo)
		{
			states.Add (new CategoryInfo(info));
		}

		if (states.Count > 0)
			MakeUI_Depth3 (states, true);
	}
		
	public void SetCurrentQuestInfo(int select_depth0)
	{
		List<QuestInfo> listQuestInfo = UI_WorldQuest_Manager.instance.listQuestInfo;
		// The tab id maps to a repeat type by integer division: 10000 gives 2 and 20000 gives 3.
		int repeatType = (select_depth0 / 10000) + 1;
		CurrentQuestInfo = null;

		for (int i = 0; i < listQuestInfo.Count; i++)
		{
			if (listQuestInfo [i].eQuestType == QuestType.MMO)
			{
				if (listQuestInfo [i].QuestMMO.repeatType == repeatType)
				{
					// Takes the first MMO quest in the world quest list with that repeat type.
					CurrentQuestInfo = listQuestInfo [i].QuestMMO;
					break;
				}
			}
		}

		if (CurrentQuestInfo == null)
		{
			// With no matching quest, a fixed table row is used, chosen by whether the repeat type
			// is 2.
			int tmpID = (repeatType == 2) ? 11001 : 30100;
			CurrentQuestInfo = TableManager.instance.tableDataQuestMMO.GetData (tmpID);
		}
	}

	void ResetSelectQuestData()
	{
		SelectQuestCategory = null;
	}

	public void FocusQuestSlotSetting(int id = -1)
	{
		if (SelectQuestCategory != null)
			return;
		
		// An id of -1 means the current quest.
		int questID = (id == -1) ? CurrentQuestInfo.reference_id : id;
		CategoryInfo value = null;
		TableDataQuestMMO tmpData = TableManager.instance.tableDataQuestMMO.GetData(questID);
		for (int i = 0, iMax = TableManager.instance.tableDataQuestCategory.GetCount (); i < iMax ; i++)
		{
			TableDataQuestCategory tData_Category = TableManager.instance.tableDataQuestCategory.GetDataByIndex(i);
			// Finds the first category row whose group and sub ids match the quest's category.
			if (tData_Category.group_idx == tmpData.category_GroupID && tData_Category.group_sub_idx == tmpData.category_Group_SubID)
			{
				value = new CategoryInfo(tData_Category.group_upper, tData_Category.group_down, tData_Category.group_idx, tData_Category.group_sub_idx, tData_Category.visible, CommonMethod.GetQuestLocalText(tData_Category.localize_name));
				break;
			}
		}

		for (int i = 0, iMax = TableManager.instance.tableDataQuestCategory.GetCount (); i < iMax ; i++)
		{
			TableDataQuestCategory tData_Category = TableManager.instance.tableDataQuestCategory.GetDataByIndex(i);
			// Climbs one level: the row whose group_down equals the entry's group_upper gives the
			// tab through its own group_upper. For example, an entry with group_upper 10100 under
			// a group row (10000 → 10100) gives select_depth0 10000 and select_depth1 10100.
			if (value.group_upper == tData_Category.group_down)
			{
				value.group_down = tData_Category.group_upper;
				break;
			}
		}

		select_depth0 = value.group_down;
		select_depth1 = value.group_upper;
		select_depth2_gid = value.quest_group_id;
		select_depth2_gsid = value.quest_group_sub_id;
		SelectQuestInfo = tmpData;

		// questID is -1 only when CurrentQuestInfo's id is -1, so the category is kept as pending
		// in every other case.
		if (questID != -1)
		{
			SelectQuestCategory = value;
		}
	}
}
