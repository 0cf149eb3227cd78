/*
 * Builds a three-level category tree (root, top and bottom entries) from the collection-book
 * table, fills an item grid for the chosen bottom category, and opens a detail popup when an item
 * is clicked. Start links the scene children and loads three list-item prefabs. It then builds the
 * tree in table order, hides every top entry's sublist, and selects the root taken from row index
 * 0. Selecting a root cascades to one of its top entries, and that cascades to a bottom entry,
 * which refills the item grid. curRootCategory, curTopCategory and curBottomCategory hold the
 * selection, and list items call back through the static instance set in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using static CommonClass;

public class UI_ItemCollectionBook : MonoBehaviour {
	/// <summary>
	/// Set in Start; every list item's OnClickButton routes clicks through it.
	/// </summary>
	public static UI_ItemCollectionBook instance = null;

	private UITable categoryScrollViewTable = null;
	private UIGrid itemScollViewGrid = null;

	private GameObject rootObj = null;
	private GameObject categoryObj = null;
	private GameObject itemListObj = null;

	/// <summary>
	/// Each lookup is keyed by the entry's table reference_id and is cleared only in OnDestroy.
	/// </summary>
	private Dictionary<int, UI_ItemCollectionBookListItem> dicRootCategory = new Dictionary<int, UI_ItemCollectionBookListItem>();
	private Dictionary<int, UI_ItemCollectionBookListItem> dicTopCategory = new Dictionary<int, UI_ItemCollectionBookListItem>();
	private Dictionary<int, UI_ItemCollectionBookListItem> dicBottomCategory = new Dictionary<int, UI_ItemCollectionBookListItem>();

	/// <summary>
	/// Pool of item slots reused across bottom-category selections; it only grows, up to the
	/// largest grade count selected so far.
	/// </summary>
	private List<UI_ItemCollectionBookListItem> listItemInfo = new List<UI_ItemCollectionBookListItem>();
	private Transform popupItemInfo = null;

	/// <summary>
	/// Zero means nothing selected yet; each Select method compares against these values to skip a
	/// repeated selection.
	/// </summary>
	private int curRootCategory = 0;
	private int curTopCategory = 0;
	private int curBottomCategory = 0;

	public enum ListItemType
	{
		CategoryTopRoot = 0,
		CategoryTop,
		CategoryBottom,
		ItemList,
		Max
	};

	void Start() {
		instance = this;

		InitObjectLink ();
		SetListItem ();

		// Needs the dictionaries built by SetListItem; the first root is the reference_id of row
		// index 0, whatever that row's depth.
		SelectRootCategory(TableManager.instance.tableDataCollectionBookItem.GetDataByIndex(0).reference_id);
		SupportManager.instance.OpenUI (UI_STATE.ITEM_COLLECTION_BOOK, new EventDelegate (CloseEvent));		
	}

	void OnDestroy() {
		dicRootCategory.Clear ();
		dicTopCategory.Clear();
		dicBottomCategory.Clear();
		listItemInfo.Clear ();
	}

	public void CloseEvent() {
		SupportManager.instance.ItemCollectionBookClose ();
		// Destroying the component runs OnDestroy, which clears the lookups before the object
		// itself goes.
		Object.Destroy (this);
		Object.Destroy (gameObject);
	}

	public void CloseItemInfoPopupEvent() {
		popupItemInfo.gameObject.SetActive (false);
	}

	private void InitObjectLink() {
		Transform findTransform = transform.Find ("Panel_Body/Body/Left/ScrollView/Table");
		if (findTransform != null) {
			categoryScrollViewTable = findTransform.GetComponent<UITable> ();
			findTransform = null;
		}

		findTransform = transform.Find ("Panel_Body/Body/Right/ScrollView/Grid");
		if (findTransform != null) {
			itemScollViewGrid = findTransform.GetComponent<UIGrid> ();
			findTransform = null;
		}

		findTransform = transform.Find ("Popup_ItemInfo");
		if (findTransform != null) {
			popupItemInfo = findTransform;
			findTransform = null;
		}
	
		// Item slots, category entries (top and bottom share one prefab) and root entries;
		// AddListObject picks among them by ListItemType.
		GameObject loadObj = AssetBundleManager.instance.Load ("Prefabs/OutGame/OutGameEtc/UI_ItemCollectionBookListItem", true, false) as GameObject;
		if (loadObj != null) {
			itemListObj = loadObj;
			loadObj = null;
		}

		loadObj = AssetBundleManager.instance.Load ("Prefabs/OutGame/OutGameEtc/UI_ItemCollectionBookCategoryListItem", true, false) as GameObject;
		if (loadObj != null) {
			categoryObj = loadObj;
			loadObj = null;
		}

		loadObj = AssetBundleManager.instance.Load ("Prefabs/OutGame/OutGameEtc/UI_ItemCollectionBookRootListItem", true, false) as GameObject;
		if (loadObj != null) {
			rootObj = loadObj;
			loadObj = null;
		}
	}

	private void SetListItem() {
		// SetGrid must follow SetTopCategory because it walks dicTopCategory to hide each sublist.
		SetTopCategory ();
		SetGrid ();
	}

	private void SetGrid() {
		itemScollViewGrid.Reposition ();

		Transform findTransform = null;
		var e = dicTopCategory.GetEnumerator();
		while(e.MoveNext())
		{
			// Each top entry's own sublist grid is laid out, its TweenScale rewound to its start
			// and then hidden, so every sublist begins hidden.
			findTransform = e.Current.Value.transform.Find ("Top/SubList/Grid");
			if (findTransform != null) {
				findTransform.GetComponent <UIGrid> ().Reposition ();
				findTransform.GetComponent<TweenScale> ().ResetToBeginning ();
				findTransform.gameObject.SetActive (false);
			}
		}
			
		// Laid out last, after all sublists are hidden, so their space is not counted.
		categoryScrollViewTable.Reposition();
	}

	private void SetTopCategory() {
		TableDataCollectBookItem tableTemp = null;
		Transform createTransform = null;
		Transform bottomCategoryTransform = null;

		// Rows are read in index order, and each child attaches to the most recently created
		// parent, so a root must come before its top rows and a top row before its bottom rows. A
		// top row attaches only if the current root's object name equals the row's category; for
		// example, root 100 followed by a depth-1 row with category 100 goes under
		// Root/Grid/Table, and rows that don't match are skipped.
		for (int i = 0; i < TableManager.instance.tableDataCollectionBookItem.GetCount (); i++) {
			tableTemp = TableManager.instance.tableDataCollectionBookItem.GetDataByIndex (i);

			if (tableTemp != null) {
				// createTransform survives across iterations and marks the current root; a
				// repeated root id creates nothing and leaves the current root unchanged.
				if (tableTemp.categoryDepth == 0 && !dicRootCategory.ContainsKey (tableTemp.reference_id)) {
					createTransform = AddListObject (UI_ItemCollectionBook.ListItemType.CategoryTopRoot, tableTemp.reference_id, categoryScrollViewTable.transform);
					if (createTransform != null) {
						dicRootCategory.Add (tableTemp.reference_id, createTransform.GetComponent<UI_ItemCollectionBookListItem> ());
					}
				}
					
				if (tableTemp.categoryDepth == 1) {
					if (!dicTopCategory.ContainsKey (tableTemp.reference_id) && createTransform != null) {
						if (createTransform.name.Equals (tableTemp.category.ToString ())) {
							
							bottomCategoryTransform = AddListObject (UI_ItemCollectionBook.ListItemType.CategoryTop, tableTemp.reference_id, createTransform.Find ("Root/Grid/Table"));
							if (bottomCategoryTransform != null) {
								dicTopCategory.Add (tableTemp.reference_id, bottomCategoryTransform.GetComponent<UI_ItemCollectionBookListItem> ());
							}
						}
					}
				} else if (tableTemp.categoryDepth == 2) {
					// bottomCategoryTransform likewise holds the latest top entry, and a bottom
					// row attaches only when that entry's name equals the row's category.
					if (bottomCategoryTransform != null) {
						if (bottomCategoryTransform.name.Equals (tableTemp.category.ToString ())) {
							SetBottomCategory (tableTemp, bottomCategoryTransform); 
						}
					}
				}
			}

		}
	}	

	private void SetBottomCategory(TableDataCollectBookItem data, Transform parent) {
		// Also requires the row's category to be a registered top id and skips ids already added;
		// the entry goes under the top entry's Top/SubList/Grid, which SetGrid later hides.
		if (dicTopCategory.ContainsKey (data.category) && !dicBottomCategory.ContainsKey (data.reference_id)) {
			Transform createTransform = AddListObject (UI_ItemCollectionBook.ListItemType.CategoryBottom, data.reference_id, parent.Find ("Top/SubList/Grid"));

			if (createTransform != null) {
				dicBottomCategory.Add (data.reference_id, createTransform.GetComponent<UI_ItemCollectionBookListItem> ());
			}
		}
	}

	/// <summary>
	/// Fills the item grid with one slot per grade of bottom row tableId. Ids start at startItemIdx
	/// and grow by 1000 for every loop index after 0: with gradeMin 1 and gradeMax 3 the slots get
	/// start, start+1000 and start+2000. With gradeMin 2 the first index is 1, so the first slot
	/// already gets start+1000.
	/// </summary>
	private void SetItemInfoSlot (int tableId, Transform parent)
	{
		TableDataCollectBookItem tableTemp = TableManager.instance.tableDataCollectionBookItem.GetData (tableId);
		Transform createTransform = null;

		if (tableTemp != null) {
			int categoryId = tableTemp.category;
			int subCategoryId = tableId;
			int itemIdx = tableTemp.startItemIdx;
			int usedSlots = 0;

			for (int i = tableTemp.gradeMin - 1; i < tableTemp.gradeMax; i++) {
				if (i != 0) {
					itemIdx += 1000;
				}
				
				// Only rows whose category and own id are both registered in the tree produce
				// slots; otherwise usedSlots stays 0 and every pooled slot is hidden below.
				if (dicTopCategory.ContainsKey(categoryId) && dicBottomCategory.ContainsKey(subCategoryId)) {
					// Existing slots are reused in order from the first; a slot is created only
					// when all existing ones are already in use.
					if (usedSlots >= listItemInfo.Count) {
						createTransform = AddListObject (UI_ItemCollectionBook.ListItemType.ItemList, itemIdx, parent);
						if (createTransform != null) {
							listItemInfo.Add (createTransform.GetComponent<UI_ItemCollectionBookListItem> ());
						}
					} else {
						if (listItemInfo [usedSlots] != null) {
							listItemInfo [usedSlots].gameObject.SetActive (true);
							listItemInfo [usedSlots].InitSlot (UI_ItemCollectionBook.ListItemType.ItemList, itemIdx);
						}
					}
					usedSlots++;
				} 
			}				

			// Slots beyond the current category's grade count are hidden.
			for (int k = usedSlots; k < listItemInfo.Count; k++) {
				if (listItemInfo [k] != null) {
					listItemInfo [k].gameObject.SetActive (false);
				}
			}
			// Flags the grid to lay out its active children on its next update rather than
			// immediately.
			itemScollViewGrid.repositionNow = true;
		}

		// Runs even when the row is missing, scrolling the item list back to its start.
		itemScollViewGrid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
	}

	private Transform AddListObject(UI_ItemCollectionBook.ListItemType type, int id, Transform parent) {
		GameObject createObj = null;
        
		// Top and bottom entries share one prefab; InitSlot later trims it to the matching part.
		if (type == UI_ItemCollectionBook.ListItemType.ItemList) {
			createObj = Object.Instantiate (itemListObj) as GameObject;
		} else if (type == UI_ItemCollectionBook.ListItemType.CategoryTopRoot) {
			createObj = Object.Instantiate (rootObj) as GameObject;
		} else {
			createObj = Object.Instantiate (categoryObj) as GameObject;
		}
			
		if (createObj != null) {
			if (parent != null) {
				createObj.transform.parent = parent;
				// When the parent animates with a TweenScale (the sublist grids), the end of that
				// tween flags the category table for layout so it reflows. Each child added there
				// registers one more such callback.
				if (parent.GetComponent<TweenScale> () != null) {
					parent.GetComponent<TweenScale> ().AddOnFinished (() => {
						categoryScrollViewTable.repositionNow = true;
					});
				}
			}

			// Reset after reparenting so the new entry sits at the parent's origin with unit scale
			// until the table or grid positions it.
			createObj.transform.localPosition = Vector3.zero;
			createObj.transform.localScale = Vector3.one;

			// InitSlot also renames the object to id, which SetTopCategory matches against
			// category values.
			createObj.GetComponent<UI_ItemCollectionBookListItem> ().InitSlot (type, id);
		}


		return createObj == null ? null : createObj.transform;
	}

	/// <summary>
	/// Reads dicRootCategory by key, so curRootCategory must be registered. The Root tween is
	/// played forward only while Root/Grid is active.
	/// </summary>
	private void ClosePlayTweenRootObj() {
		Transform tr = dicRootCategory[curRootCategory].transform;

		if (tr.Find ("Root/Grid") != null && tr.Find ("Root/Grid").gameObject.activeSelf
			&& tr.Find ("Root") != null) {
			tr.Find ("Root").GetComponent<UIPlayTween> ().Play (true);
		}
	}

	/// <summary>
	/// isClose true plays the Top tween only while the sublist grid is active, and false only while
	/// it is inactive; both play it forward.
	/// </summary>
	private void PlayTweenTopObj(bool isClose) {
		Transform tr = dicTopCategory[curTopCategory].transform;

		if (tr.Find ("Top/SubList/Grid") != null) {
			if (isClose) {
				if (tr.Find ("Top/SubList/Grid").gameObject.activeSelf 
					&& tr.Find ("Top") != null) {
					tr.Find ("Top").GetComponent<UIPlayTween> ().Play (true);
				}
			} else {
				if (!tr.Find ("Top/SubList/Grid").gameObject.activeSelf 
					&& tr.Find ("Top") != null) {
					tr.Find ("Top").GetComponent<UIPlayTween> ().Play (true);
				}
			}
		}
	}

	private void SelectRootCategory(int selectNum ) {
		// Clicking the already-selected root skips reselection and only plays that root's tween.
		if (curRootCategory != selectNum) {
			if (dicRootCategory.ContainsKey (curRootCategory)) {
				dicRootCategory [curRootCategory].SetSelectSlot (false);
				ClosePlayTweenRootObj();
			}

            if (dicRootCategory.ContainsKey(selectNum))
            {
                dicRootCategory[selectNum].SetSelectSlot(true);
            }

			curRootCategory = selectNum;
			TableDataCollectBookItem tableTemp = null;

			// Takes the first top entry, in dictionary enumeration order, whose table row's
			// category equals the new root.
			var e = dicTopCategory.GetEnumerator();
			while(e.MoveNext())
			{
				tableTemp = TableManager.instance.tableDataCollectionBookItem.GetData (e.Current.Key);
				if (tableTemp != null) {
					if (curRootCategory == tableTemp.category) {
						break;
					}
				}			
			}

			if (tableTemp != null) {
				SelectTopCategory (tableTemp.reference_id);
			}
		} else {
			ClosePlayTweenRootObj();
		}
	}

	private void SelectTopCategory(int selectNum ) {
		if (curTopCategory != selectNum) {
			if (dicTopCategory.ContainsKey (curTopCategory)) {
				dicTopCategory [curTopCategory].SetSelectSlot (false);
			}

            if (dicTopCategory.ContainsKey(selectNum))
            {
                dicTopCategory[selectNum].SetSelectSlot(true);
            }

			curTopCategory = selectNum;
			TableDataCollectBookItem tableTemp = null;
			// The bottom to select is the row whose id is selectNum + 1; for example, top 200
			// selects the reference_id of row 201. If that row is absent, the bottom selection and
			// the item grid stay as they were.
			tableTemp = TableManager.instance.tableDataCollectionBookItem.GetData (selectNum + 1);

			if (tableTemp != null) {
				SelectBottomCategory (tableTemp.reference_id);
			}
		}
	}

	private void SelectBottomCategory(int selectNum ) {
		if (curBottomCategory != selectNum) {
			if (dicBottomCategory.ContainsKey (curBottomCategory)) {
				dicBottomCategory [curBottomCategory].SetSelectSlot (false);
			}
            if (dicBottomCategory.ContainsKey(selectNum))
            {
                dicBottomCategory[selectNum].SetSelectSlot(true);
            }

			// The grid is filled before curBottomCategory is updated; reselecting the current
			// bottom does nothing.
			SetItemInfoSlot (selectNum, itemScollViewGrid.transform);
			curBottomCategory = selectNum;
		}
	}

	/// <summary>
	/// The popup is shown and its slot filled first; the name, header and stats need the base item
	/// row and keep their previous contents when it is missing.
	/// </summary>
	private void OpenItemPopup(CommonClass.ItemInfo iteminfo) {
		popupItemInfo.gameObject.SetActive (true);
		SetItemPopupItemSlot (iteminfo);

		TableDataBaseItem tableData = TableManager.instance.tableBaseItemInfo.GetData (iteminfo.table_id);
		if (tableData != null) {
			SetItemPopupItemName(tableData);
			SetItemPopupHeadBG (tableData);
			SetItemPopupStatus (iteminfo, tableData);
		}

		// Registers the popup so the support manager can close it through CloseItemInfoPopupEvent.
		SupportManager.instance.OpenUIPopup (UI_POPUP_STATE.ITEM_COLLECTIONBOOK_ITEM_INFO_POPUP, new EventDelegate (CloseItemInfoPopupEvent), null);
	}

	private void SetItemPopupItemSlot(CommonClass.ItemInfo iteminfo) {
		if (popupItemInfo != null) {
			Transform findTransform = popupItemInfo.Find ("Frame/ItemObjectSlot");
			if (findTransform != null) {
				UI_ItemObjectSlot slot = findTransform.GetComponent <UI_ItemObjectSlot> ();
				if (slot != null) {
					slot.SetSlotData (iteminfo, ItemSlotSize.Small);
					slot.SetViewOnly (true);
					slot.SetItemCount (false, 0, ItemSlotSize.Big);
					slot.SetTrade (false);
				}
			}
		}
	}

	private void SetItemPopupItemName(TableDataBaseItem tableData) {
		if (popupItemInfo != null) {
			Transform findTransform = popupItemInfo.Find ("Frame/LB_ItemName");
			if (findTransform != null) {
				// The colour lookup takes grade - 1, while the header sprite below takes grade
				// itself.
				findTransform.GetComponent <UILabel> ().color = GameItem.instance.GetItemGradeColor (tableData.grade - 1);
				findTransform.GetComponent <UILabel> ().text = CommonMethod.GetLocalText (tableData.name_kor);
			}
		}
	}

	private void SetItemPopupHeadBG(TableDataBaseItem tableData) {
		if (popupItemInfo != null) {
			Transform findTransform = popupItemInfo.Find ("Frame/BgGroup/Bg_Head");
			if (findTransform != null) {
				CommonMethod.SetSprite (findTransform.GetComponent <UISprite> (), GameItem.instance.GetItemGradeHeadLineSpriteName (tableData.grade));
			}
		}
	}

	private void SetItemPopupStatus(CommonClass.ItemInfo iteminfo, TableDataBaseItem tableData) {
		if (popupItemInfo != null) {
			Transform findTransform = popupItemInfo.Find ("Frame/Group_EquipInfo/LB_Status");
			if (findTransform != null) {
				TableDataStatusID StatusID = TableManager.instance.tableDataStatusID.GetData (tableData.option_main_type);
				if (StatusID != null) {
					findTransform.GetComponent <UILabel> ().text = CommonMethod.GetLocalText (StatusID.name_kor);
				}
				findTransform = null;
			}

			findTransform = popupItemInfo.Find ("Frame/Group_EquipInfo/LB_StatusNum");
			if (findTransform != null) {
				findTransform.GetComponent <UILabel> ().text = GameItem.instance.GetItemOptionText (tableData.option_main_type, iteminfo.equip_item.MainAbility.Value, false, true);
				findTransform.GetComponent <UILabel> ().AssumeNaturalSize ();
				findTransform = null;
			}

			// Three fixed option rows: row i+1 shows ability i only if the list has that index and
			// its ID is non-zero, otherwise the row's parent is hidden. For example, two abilities
			// with non-zero IDs show rows 1 and 2 and hide row 3.
			for (int i = 0; i < 3; i++) {
				findTransform = popupItemInfo.Find ("Frame/Group_EquipInfo/ItemOption_" + (i + 1).ToString () + "/LB_Option");
				if (findTransform != null) {
					if (i < iteminfo.equip_item.Abilitys.Count 
						&& iteminfo.equip_item.Abilitys [i].ID != 0) {
						findTransform.parent.gameObject.SetActive (true);
						findTransform.GetComponent <UILabel> ().text = GameItem.instance.GetItemOptionText (iteminfo.equip_item.Abilitys [i].ID, iteminfo.equip_item.Abilitys [i].Value, true, true);
						findTransform.GetComponent <UILabel> ().AssumeNaturalSize ();
						findTransform = null;
					} else {
						findTransform.parent.gameObject.SetActive (false);
					}
				}
			}	

			findTransform = popupItemInfo.Find ("Frame/Group_EquipInfo/SetItemOptionGroup");
			if (findTransform != null) {
				findTransform.GetComponent <UI_ItemSetOption> ().InitItemSetOption (iteminfo);
				findTransform = null;
			}
		}
	}

	#region UI Button Event
	/// <summary>
	/// Both close buttons notify the support manager first, then run the same handlers it was given
	/// as delegates.
	/// </summary>
	public void OnClickBack()
	{
		SupportManager.instance.CloseUI (0);
		CloseEvent();
	}

	public void OnClickClostItemPopup()
	{
		SupportManager.instance.CloseUI (0);
		CloseItemInfoPopupEvent();
	}

	/// <summary>
	/// Entry points for UI_ItemCollectionBookListItem.OnClickButton, each passing the clicked
	/// entry's table id.
	/// </summary>
	public void RootListItemClick(int selectNum) {
		SelectRootCategory (selectNum);
	}

	public void TopListItemClick(int selectNum) {
		SelectTopCategory (selectNum);
	}

	public void BottomListItemClick(int selectNum) {
		SelectBottomCategory (selectNum);
	}

	public void ItemInfoListItemClick(int itemIdx) {
		// The clicked slot's id is the item id built in SetItemInfoSlot.
		CommonClass.ItemInfo iteminfo = new CommonClass.ItemInfo (itemIdx);
		if (iteminfo != null) {
			OpenItemPopup (iteminfo);
		}
	}
	#endregion
}
