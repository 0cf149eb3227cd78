/*
 * Runs the combine (upgrade) panel for a max-level item. OpenPopup clears the previous selection,
 * shows the group and calls InitCombine. InitCombine fills popup_Combine and a UI_InvenScroll with
 * the candidates from SortListData and uses SetSlotData to draw each slot. Material choices come
 * in through the ChangeCombineMaterial methods and are mirrored to popup_Combine.
 * OnClick_CombineItem checks level, soul stones, materials and gold, then sends the upgrade
 * request.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;

public class UI_PanelCombine : MonoBehaviour {

	private GameObject group_combine;
	/// <summary>
	/// Not looked up in InitObjectLink. Open and close do nothing while it is unassigned.
	/// </summary>
	public UI_PopupCombine popup_Combine;
	private UILabel lb_no_items;

	private UI_InvenScroll scroll_item;

	private CommonClass.ItemInfo ItemInfo;

	/// <summary>
	/// Materials and the chosen soul stone, replaced as a whole by the ChangeCombineMaterial
	/// methods. OnClick_CombineItem reads materialItemInfo.
	/// </summary>
	public List<CommonClass.ItemInfo> materialItemInfo = new List<CommonClass.ItemInfo>();
	public CommonClass.ItemInfo meterialSoulStone = new CommonClass.ItemInfo();


	private void Awake ( )
	{
		InitObjectLink();
	}
	
	public void OpenPopup(CommonClass.ItemInfo item)
	{
		if(popup_Combine != null)
		{
			// Selections are cleared before InitCombine, so marks from an earlier use do not carry
			// over.
			ClearSlotCheck();
			group_combine.SetActive(true);
			InitCombine(item);
		}
	}

	public void ClosePopup ( )
	{
		if(popup_Combine != null)
		{
			group_combine.SetActive(false);
		}
	}

	public void InitCombine( CommonClass.ItemInfo item)
	{
		this.ItemInfo = item;
		popup_Combine.InitPopup(item);
		// 슬롯을 설정합니다.

		scroll_item.SetInvenScroll ( SortListData () , UI_CharManagement.instance.CurTap , ItemSlotSize.Big , SetSlotData );

		// Shows the empty-list label only when the scroll received no candidates.
		if (lb_no_items != null) {
			if (scroll_item.GetItemListCount () > 0) {
				lb_no_items.gameObject.SetActive (false);
			} else {
				lb_no_items.gameObject.SetActive (true);
			}
		}
	}

	public void UpdateCombine( CommonClass.ItemInfo item)
	{
		SortListData ();

		this.ItemInfo = item;
		popup_Combine.InitPopup(this.ItemInfo);

		scroll_item.UpdateScroll ( SortListData() , INVEN_SCROLL_UPDATE_TYPE.RESET ); 

		if (lb_no_items != null) {
			if (scroll_item.GetItemListCount () > 0) {
				lb_no_items.gameObject.SetActive (false);
			} else {
				lb_no_items.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Per-slot callback for the scroll. It draws the item large and marks it when
	/// UI_CharManagement's multi-selection contains it.
	/// </summary>
	public void SetSlotData( CommonClass.ItemInfo itemInfo ,UI_ItemObjectSlot slot )
	{
		slot.SettingSlot(CHAR_MANAGEMENT_TAB.COMBINE);
		slot.SetSlotData(itemInfo, ItemSlotSize.Big);
		bool blnTemp = UI_CharManagement.instance.listMultiSelectedItems.Contains ( itemInfo );
		slot.ShowSelectMark(blnTemp);			
	}



	/// <summary>
	/// Builds the candidate list: owned sub-stones sorted by grade come first. Then come items of
	/// the base item's category, leaving out the base item itself and any equipped item. Example:
	/// stones S1 and S2 and same-category items A (base), B (equipped) and C give [S1, S2, C].
	/// </summary>
	public List<CommonClass.ItemInfo> SortListData()
	{
		List<CommonClass.ItemInfo> ret = new List<CommonClass.ItemInfo>();

		List<CommonClass.ItemInfo> saveSoulData = GameItem.instance.GetFindItems_Kind(ItemKind.UPGRADE_SUB_STONE, true );

		if(saveSoulData != null)
		{
			if( saveSoulData.Count > 0 )
			{
				// Stones are sorted using the category of the first stone found.
				saveSoulData = UI_CharManagement.instance.ExecuteSort(saveSoulData[0].item_category, ItemSortType.GRADE, saveSoulData);
				for(int i=0; i<saveSoulData.Count; i++)
				{
					if(saveSoulData[i] == null)
						continue;
					ret.Add(saveSoulData[i]);
				}
			}
		}

		//	받침대 사용무기 저장

		TableDataBaseItem baseItemData = TableManager.instance.tableBaseItemInfo.GetData( ItemInfo.table_id );
		// 받침대의 카테고리에 따라 리스트 정리

		List<CommonClass.ItemInfo> totalCharData = UI_CharManagement.instance.SortListData( baseItemData.item_category );

		// 카테고리에 안에서 재료가 될수있는 아이템을 넣습니다
		for(int i=0; i<totalCharData.Count; i++)
		{ 
			if(totalCharData[i].unique_id == ItemInfo.unique_id)
			{
				continue;
			}
			// A slot number of -1 means the item is not equipped. Equipped items are not offered
			// as material.
			int temp = GameItem.instance.GetEquipItem_SlotNum(totalCharData[i].unique_id);
			if(temp != -1)
			{
				continue;
			}

			ret.Add(totalCharData[i]);

		}	
		return ret;
	}

	public void ClearSelect()
	{
		if(scroll_item != null)
			scroll_item.ClearSelect();
	}

	public void ChangeCombineMaterialSoulStone( CommonClass.ItemInfo _info)
	{
		meterialSoulStone = _info;
		if(popup_Combine != null)
		{
			popup_Combine.ChangeMaterialSoulStone(_info);
		}
	}

	public void ChangeCombineMaterialItem( List<CommonClass.ItemInfo> _materials)
	{
		materialItemInfo = _materials;
		if(popup_Combine != null)
		{
			popup_Combine.ChangeMaterialItem(_materials);
		}
	}

	private void InitObjectLink ( )
	{
		group_combine = transform.Find("Group_Combine").gameObject;
		lb_no_items = transform.Find("Group_Combine/lb_no_items").GetComponent<UILabel>();

		// The scroll component is added and initialised only once per panel.
		if ( scroll_item == null ) {
			scroll_item = gameObject.AddComponent<UI_InvenScroll> ();
			scroll_item.InitInvenScroll ( transform.Find ( "Group_Combine/Scroll_EquipItem/Scroll View_EquipItem" ).gameObject );
		}
	}

	/// <summary>
	/// Clears the scroll's selection, UI_CharManagement's multi-selection and the stored materials
	/// together.
	/// </summary>
	private void ClearSlotCheck()
	{
		ClearSelect ();
		UI_CharManagement.instance.ClearMultiSelectItem ();
		materialItemInfo.Clear();
	}

	public void OnClick_OpenPopupUpgradeSoulstone()
	{
	}

	public void OnClick_CombineItem()
	{
		// The base item is taken from UI_CharManagement.SelectedItem, not from the ItemInfo passed
		// to InitCombine.
		CommonClass.ItemInfo baseItem = UI_CharManagement.instance.SelectedItem;
		// An equipped material, a missing table row or a base below max level ends the method with
		// no message.
		for(int i=0; i<materialItemInfo.Count; i++)
		{
			bool equpCheck = NetworkData.UserInfo.instance.FindIsEquipItem(materialItemInfo[i].unique_id);
			if(equpCheck == true)
			{
				return;
			}
		}

		TableDataBaseItem table_base = TableManager.instance.tableBaseItemInfo.GetData(baseItem.table_id);

		if(table_base == null)
			return;

		if(baseItem.level < table_base.maxlv)
			return;

		TableDataItemLevelUpInfo table_levelup = TableManager.instance.tableDataItemLevelUpInfo.GetData(baseItem.table_id);

		if(table_levelup == null)
			return;

		// Counts the soul stones named by the level-up row. If there are fewer than its required
		// value, a tooltip is shown.
		int soulStoneCount = GameItem.instance.GetItemAmount_UniqueID(table_levelup.upgrade_stone_id);
		if(soulStoneCount < table_levelup.upgrade_stone_value)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_NotEnoughMat"));
			return;
		}

		int subStoneTableId = 0;

		List<long> subItemList = new List<long>();

		// A material missing from the inventory aborts. Equipment of a different category is
		// skipped. With several sub-stones, the last one's table id is sent.
		for(int i=0; i<materialItemInfo.Count; i++)
		{
			CommonClass.ItemInfo gameItem = GameItem.instance.GetInventoryItem(materialItemInfo[i].unique_id);
			if(gameItem == null)
			{
				return;
			}

			if(materialItemInfo[i].item_type == ProductType.Equip)
			{
				if(baseItem.item_category != materialItemInfo[i].item_category)
					continue;

				long tempId = materialItemInfo[i].unique_id;

				subItemList.Add(tempId);
			}
			else if(materialItemInfo[i].item_kind == ItemKind.UPGRADE_SUB_STONE)
			{
				subStoneTableId = materialItemInfo[i].table_id;
			}
		}

		WealthType tempWelth = WealthType.Gold;
		long nowGoods = NetworkData.UserInfo.instance.GetGoods(tempWelth);

		// The gold cost is checked only after the materials have been sorted into the request
		// lists.
		if(nowGoods < table_levelup.upgrade_goldCost)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
			return;
		}


		if (NetworkManager.instance.UseNetwork == false)
		{
			LogMgr.Log(LogEnum.Default, "No Network");
			return;
		}
		else
		{
			int targetSlot_index = UI_CharManagement.instance.select_quick_equip;
			if(WorldMap_PacketManager.instance != null)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_Upgrade(WorldMap_CM_Protocol.CM_INVEN_EQUIP_UPGRADE, baseItem.unique_id, subStoneTableId, subItemList));
			}
		}

		// The tutorial advances once the request has been sent.
		if(TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
	}

}
