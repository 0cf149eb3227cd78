/*
 * Runs the gem-socket panel for one piece of equipment. It finds its child UI objects by path and
 * fills an inventory scroll with gems from UI_CharManagement's sorter. It then picks the first
 * empty socket and keeps the equip, change and remove buttons in step with the chosen socket and
 * the chosen gem. InitEquipGem resets everything when the panel opens, while UpdateEquipGem
 * refreshes it after a change and keeps the gem selection when it can. Selection is shared with
 * UI_CharManagement: SelectedItem, and the first multi-select entry, which is the chosen gem.
 * Mount and unmount requests go through WorldMap_PacketManager, and isSendGemPacket blocks repeat
 * sends until the next init or update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelEquipGem : MonoBehaviour
{
	/// <summary>
	/// Awake sets this only while it is still null, so the first instance to wake keeps the static
	/// reference.
	/// </summary>
	public static UI_PanelEquipGem instance;

	private GameObject group_equipGem;

	public UI_PopupEquipGem popup_equipGem;

	public UIButton btn_equip_gem;

	public GameObject obj_dimmed_equip_gem;

	public UIButton btn_change_gem;

	public GameObject obj_dimmed_change_gem;

	public UIButton btn_remove_gem;

	public GameObject obj_dimmed_remove_gem;

	private UILabel lb_no_items;

	/// <summary>
	/// InitObjectLink sets this true at its end; Awake and InitEquipGem check it so the path
	/// lookups run once per instance.
	/// </summary>
	private bool isInit;

	private UI_InvenScroll scroll_item;

	/// <summary>
	/// The equipment being edited; entries in its equip_item.Jewels are matched to 1-based sockets
	/// by their Extra value.
	/// </summary>
	private CommonClass.ItemInfo ItemInfo;

	public List<int> listItemIds = new List<int>();

	private ItemSlotSize curSlotSize = ItemSlotSize.Big;

	/// <summary>
	/// InitEquipGem sets this to null; SelectGemEquipSlot and UpdateEquipGem reapply gem options to
	/// the info view only while it is non-null.
	/// </summary>
	public CommonClass.ItemInfo selectOptionInfo;

	/// <summary>
	/// 1-based socket index. It is -1 right after init (no socket chosen) and 0 when no free socket
	/// was found; any value of 0 or less keeps equip and remove disabled.
	/// </summary>
	public int select_gem_slot
	{
		get;
		set;
	}

	/// <summary>
	/// Set true just before a mount or unmount request is sent. OnClick_EquipGem, ChangeGem_OK and
	/// RemoveGem_OK return early while it is true; InitEquipGem and UpdateEquipGem set it back to
	/// false.
	/// </summary>
	public bool isSendGemPacket
	{
		get;
		set;
	}

	private void Awake()
	{
		if (UI_PanelEquipGem.instance == null)
		{
			UI_PanelEquipGem.instance = this;
		}
		if (!isInit)
		{
			InitObjectLink();
		}
	}

	/// <summary>
	/// Does nothing unless InitObjectLink found Group_EquipGem.
	/// </summary>
	public void OpenPopup(CommonClass.ItemInfo item)
	{
		if (group_equipGem != null)
		{
			group_equipGem.SetActive(true);
			InitEquipGem(item);
		}
	}

	public void ClosePopup()
	{
		if (group_equipGem != null)
		{
			ClearSlotCheck();
			group_equipGem.SetActive(false);
		}
	}

	/// <summary>
	/// ItemInfo must be set before SelectGemEquipSlot runs, because that method and the button
	/// setters read its Jewels.
	/// </summary>
	public void InitEquipGem(CommonClass.ItemInfo item)
	{
		if (!isInit)
		{
			InitObjectLink();
		}
		isSendGemPacket = false;
		select_gem_slot = -1;
		ItemInfo = item;
		popup_equipGem.InitPopup(item);
		if (scroll_item != null)
		{
			// Each visible slot is drawn by SetSlotData, which sets the selection mark from the
			// first multi-selected gem.
			scroll_item.SetInvenScroll(SortListData(), UI_CharManagement.instance.CurTap, curSlotSize, (UpdateScrollItemFunc)delegate(CommonClass.ItemInfo slotItem, UI_ItemObjectSlot slot)
			{
				SetSlotData(slotItem, slot);
			});
		}
		if (lb_no_items != null)
		{
			if (scroll_item.GetItemListCount() > 0)
			{
				lb_no_items.gameObject.SetActive(false);
			}
			else
			{
				lb_no_items.gameObject.SetActive(true);
			}
		}
		ClearSlotCheck();
		selectOptionInfo = null;
		if (popup_equipGem.gemInfo != null)
		{
			popup_equipGem.gemInfo.RemoveSelectOption();
		}
		int freeSocket = 0;
		if (scroll_item.GetItemListCount() > 0)
		{
			// Sockets are numbered 1 to QualityGrade and matched against Jewels by Extra. The
			// first free socket is chosen; for example, with grade 3 and gems in sockets 1 and 3,
			// freeSocket becomes 2. If no gems are owned or every socket is full, freeSocket stays 0.
			for (int i = 0; i < item.equip_item.QualityGrade; i++)
			{
				VInfoInt vInfoInt = item.equip_item.Jewels.Find((VInfoInt x) => x.Extra == i + 1);
				if (vInfoInt == null)
				{
					freeSocket = i + 1;
					break;
				}
			}
		}
		if (freeSocket > 0)
		{
			// SelectGemEquipSlot does nothing when the index equals select_gem_slot. Because
			// select_gem_slot was reset to -1 above, every call here refreshes the buttons.
			SelectGemEquipSlot(freeSocket, true);
		}
		else
		{
			SelectGemEquipSlot(freeSocket, false);
			// With no gems owned or no free socket, any gem picked earlier is dropped so nothing
			// stays queued for equipping.
			UI_CharManagement.instance.ClearMultiSelectItem();
		}
	}

	/// <summary>
	/// A non-null argument replaces the edited item. The socket search then runs against ItemInfo,
	/// and the gem selection is kept only if it is still in the sorted list.
	/// </summary>
	public void UpdateEquipGem(CommonClass.ItemInfo selectItemInfo)
	{
		if (selectItemInfo == null)
		{
			InitEquipGem(selectItemInfo);
		}
		else
		{
			ItemInfo = selectItemInfo;
		}
		isSendGemPacket = false;
		List<CommonClass.ItemInfo> list = SortListData();
		popup_equipGem.UpdatePopup(selectItemInfo);
		if (lb_no_items != null)
		{
			if (list.Count > 0)
			{
				lb_no_items.gameObject.SetActive(false);
			}
			else
			{
				lb_no_items.gameObject.SetActive(true);
			}
		}
		int freeSocket = 0;
		if (list.Count > 0)
		{
			// This is the same first-free-socket search as in InitEquipGem, but against the field,
			// so it uses the last edited item.
			for (int i = 0; i < ItemInfo.equip_item.QualityGrade; i++)
			{
				VInfoInt vInfoInt = ItemInfo.equip_item.Jewels.Find((VInfoInt x) => x.Extra == i + 1);
				if (vInfoInt == null)
				{
					freeSocket = i + 1;
					break;
				}
			}
		}
		if (freeSocket > 0)
		{
			SelectGemEquipSlot(freeSocket, true);
			if (selectItemInfo != null)
			{
				// A jewel count below quality_grade means at least one socket is empty, so a gem
				// may stay selected.
				if (selectItemInfo.equip_item.Jewels.Count < selectItemInfo.quality_grade)
				{
					if (list.Count > 0)
					{
						// The earlier gem stays selected if its table_id is still in the list;
						// otherwise the first listed gem is selected. For example, with list ids
						// 10 and 20 and a previous selection of 30, the item with id 10 becomes
						// selected.
						bool isOwned = false;
						CommonClass.ItemInfo multiSelectItem = UI_CharManagement.instance.GetMultiSelectItem(0);
						if (multiSelectItem != null)
						{
							for (int j = 0; j < list.Count; j++)
							{
								if (list[j].table_id == multiSelectItem.table_id)
								{
									isOwned = true;
									break;
								}
							}
						}
						if (!isOwned)
						{
							UI_CharManagement.instance.ClearMultiSelectItem();
							UI_CharManagement.instance.AddMultiSelectItem(list[0]);
						}
					}
					else
					{
						UI_CharManagement.instance.ClearMultiSelectItem();
					}
				}
				else
				{
					UI_CharManagement.instance.ClearMultiSelectItem();
				}
			}
			else
			{
				UI_CharManagement.instance.ClearMultiSelectItem();
			}
		}
		else
		{
			SelectGemEquipSlot(freeSocket, false);
			UI_CharManagement.instance.ClearMultiSelectItem();
		}
		if (selectOptionInfo != null)
		{
			// Re-adds the current first multi-selected gem to the info view, not selectOptionInfo
			// itself.
			popup_equipGem.gemInfo.AddSelectOption(UI_CharManagement.instance.GetMultiSelectItem(0));
		}
		// The scroll is reset after the selection is settled, so SetSlotData draws marks for the
		// new choice.
		scroll_item.UpdateScroll(list, INVEN_SCROLL_UPDATE_TYPE.RESET);
	}

	public void ClearSlotCheck()
	{
		ClearSelect();
	}

	public List<CommonClass.ItemInfo> SortListData()
	{
		// The returned list feeds both the scroll contents and the free-socket checks.
		return UI_CharManagement.instance.SortListData(4);
	}

	public void SetSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
	{
		slot.SettingSlot(CHAR_MANAGEMENT_TAB.EQUIPGEM);
		slot.SetSlotData(itemInfo, curSlotSize);
		if (UI_CharManagement.instance.SelectedItem == itemInfo)
		{
			slot.ShowSelectMark(true);
		}
		else
		{
			slot.ShowSelectMark(false);
		}
		// This check decides the final mark and overrides the SelectedItem result above. Because
		// matching is by table_id, every listed stack of the same gem type is marked.
		CommonClass.ItemInfo multiSelectItem = UI_CharManagement.instance.GetMultiSelectItem(0);
		if (multiSelectItem != null)
		{
			if (itemInfo.table_id == multiSelectItem.table_id)
			{
				slot.ShowSelectMark(true);
			}
			else
			{
				slot.ShowSelectMark(false);
			}
		}
		else
		{
			slot.ShowSelectMark(false);
		}
	}

	public void ChangeEquipGemInfo(bool isSelected, CommonClass.ItemInfo selectInfo)
	{
		// Picking a gem before any socket is chosen (0 or -1) clears the pick and shows a notice
		// instead.
		if (select_gem_slot <= 0)
		{
			UI_CharManagement.instance.ClearMultiSelectItem();
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Equipjewel_notice"));
		}
		else
		{
			if (isSelected)
			{
				popup_equipGem.gemInfo.AddSelectOption(selectInfo);
			}
			else
			{
				popup_equipGem.gemInfo.RemoveSelectOption();
			}
			SetEquipGemButton();
		}
	}

	public void ClearSelect()
	{
		if (scroll_item != null)
		{
			scroll_item.ClearSelect();
		}
	}

	/// <summary>
	/// Every lookup uses a fixed child path under this object. Group_EquipGem and
	/// Group_EquipGem/Scroll View must exist, because their results are used without a null check;
	/// a missing child on any other path leaves that field as it was.
	/// </summary>
	private void InitObjectLink()
	{
		Transform transform = null;
		group_equipGem = base.transform.Find("Group_EquipGem").gameObject;
		transform = base.transform.Find("Group_EquipGem/Btn_Group/Btn_EquipGem");
		if (transform != null)
		{
			btn_equip_gem = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_EquipGem/Btn_Group/Btn_EquipGem/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_equip_gem = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_EquipGem/Btn_Group/Btn_ChangeGem");
		if (transform != null)
		{
			btn_change_gem = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_EquipGem/Btn_Group/Btn_ChangeGem/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_change_gem = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_EquipGem/Popup_EquipGem/Frame/Btn_RemoveGem");
		if (transform != null)
		{
			btn_remove_gem = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_EquipGem/Popup_EquipGem/Frame/Btn_RemoveGem/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_remove_gem = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_EquipGem/lb_no_items");
		if (transform != null)
		{
			lb_no_items = transform.GetComponent<UILabel>();
			transform = null;
		}
		// The scroll component is added only when none is linked yet, so this object never gets a
		// second UI_InvenScroll.
		if (scroll_item == null)
		{
			scroll_item = base.gameObject.AddComponent<UI_InvenScroll>();
			scroll_item.InitInvenScroll(base.transform.Find("Group_EquipGem/Scroll View").gameObject);
		}
		transform = base.transform.Find("Group_EquipGem/icon_option_title/LB_option_title");
		if (transform != null)
		{
			UILabel label = transform.GetComponent<UILabel>();
			label.text = CommonMethod.GetLocalText("IDS_Inventory_Subtitle_GemOption");
			transform = null;
		}
		isInit = true;
	}

	/// <summary>
	/// Does nothing when _index already equals select_gem_slot. Otherwise the popup's selection is
	/// changed before select_gem_slot is updated; the info view and both button states are then
	/// rebuilt from ItemInfo.
	/// </summary>
	public void SelectGemEquipSlot(int _index, bool _isSelect)
	{
		if (select_gem_slot != _index)
		{
			if (popup_equipGem != null)
			{
				popup_equipGem.SetSelectSlot(_index, _isSelect);
			}
			select_gem_slot = _index;
			if (popup_equipGem != null)
			{
				popup_equipGem.gemInfo.UpdateGemInfo(ItemInfo);
			}
			if (selectOptionInfo != null)
			{
				popup_equipGem.gemInfo.AddSelectOption(selectOptionInfo);
			}
			SetEquipGemButton();
			SetRemoveGemButton();
		}
	}

	/// <summary>
	/// Filled socket and chosen gem: the change button is shown and enabled. Empty socket and
	/// chosen gem: the equip button is shown and enabled. Any other case, including an empty gem
	/// list or a socket of 0 or less, shows a disabled equip button.
	/// </summary>
	private void SetEquipGemButton()
	{
		if (scroll_item.GetItemListCount() > 0)
		{
			if (select_gem_slot > 0)
			{
				VInfoInt vInfoInt = ItemInfo.equip_item.Jewels.Find((VInfoInt x) => x.Extra == select_gem_slot);
				CommonClass.ItemInfo multiSelectItem = UI_CharManagement.instance.GetMultiSelectItem(0);
				if (vInfoInt != null && multiSelectItem != null)
				{
					if (btn_change_gem != null)
					{
						btn_change_gem.gameObject.SetActive(true);
					}
					EnableButton_Change(true);
					if (btn_equip_gem != null)
					{
						btn_equip_gem.gameObject.SetActive(false);
					}
				}
				else if (vInfoInt == null && multiSelectItem != null)
				{
					if (btn_change_gem != null)
					{
						btn_change_gem.gameObject.SetActive(false);
					}
					if (btn_equip_gem != null)
					{
						btn_equip_gem.gameObject.SetActive(true);
					}
					EnableButton_Equip(true);
				}
				else
				{
					if (btn_change_gem != null)
					{
						btn_change_gem.gameObject.SetActive(false);
					}
					if (btn_equip_gem != null)
					{
						btn_equip_gem.gameObject.SetActive(true);
					}
					EnableButton_Equip(false);
				}
			}
			else
			{
				if (btn_change_gem != null)
				{
					btn_change_gem.gameObject.SetActive(false);
				}
				if (btn_equip_gem != null)
				{
					btn_equip_gem.gameObject.SetActive(true);
				}
				EnableButton_Equip(false);
			}
		}
		else
		{
			if (btn_change_gem != null)
			{
				btn_change_gem.gameObject.SetActive(false);
			}
			if (btn_equip_gem != null)
			{
				btn_equip_gem.gameObject.SetActive(true);
			}
			EnableButton_Equip(false);
		}
	}

	/// <summary>
	/// Enabled uses Btn_Frame_02 and hides the dimmed overlay; disabled uses Btn_Frame_01 and shows
	/// it.
	/// </summary>
	private void EnableButton_Equip(bool _isEnable)
	{
		if (_isEnable)
		{
			if (btn_equip_gem != null)
			{
				btn_equip_gem.normalSprite = "Btn_Frame_02";
			}
		}
		else if (btn_equip_gem != null)
		{
			btn_equip_gem.normalSprite = "Btn_Frame_01";
		}
		if (btn_equip_gem != null)
		{
			btn_equip_gem.isEnabled = _isEnable;
		}
		if (obj_dimmed_equip_gem != null)
		{
			obj_dimmed_equip_gem.SetActive(!_isEnable);
		}
	}

	private void EnableButton_Change(bool _isEnable)
	{
		if (_isEnable)
		{
			if (btn_change_gem != null)
			{
				btn_change_gem.normalSprite = "Btn_Frame_02";
			}
		}
		else if (btn_change_gem != null)
		{
			btn_change_gem.normalSprite = "Btn_Frame_01";
		}
		if (btn_change_gem != null)
		{
			btn_change_gem.isEnabled = _isEnable;
		}
		if (obj_dimmed_change_gem != null)
		{
			obj_dimmed_change_gem.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// Remove is enabled only when a socket above 0 is chosen and a jewel has Extra equal to it.
	/// </summary>
	private void SetRemoveGemButton()
	{
		bool isEnable = true;
		if (select_gem_slot > 0)
		{
			VInfoInt vInfoInt = ItemInfo.equip_item.Jewels.Find((VInfoInt x) => x.Extra == select_gem_slot);
			if (vInfoInt != null)
			{
				isEnable = true;
			}
			else
			{
				isEnable = false;
			}
		}
		else
		{
			isEnable = false;
		}
		EnableButton_RemoveGem(isEnable);
	}

	/// <summary>
	/// Same pattern as the other button setters, but the enabled sprite is Btn_Frame_03.
	/// </summary>
	private void EnableButton_RemoveGem(bool _isEnable)
	{
		if (_isEnable)
		{
			if (btn_remove_gem != null)
			{
				btn_remove_gem.normalSprite = "Btn_Frame_03";
			}
		}
		else if (btn_remove_gem != null)
		{
			btn_remove_gem.normalSprite = "Btn_Frame_01";
		}
		if (btn_remove_gem != null)
		{
			btn_remove_gem.isEnabled = _isEnable;
		}
		if (obj_dimmed_remove_gem != null)
		{
			obj_dimmed_remove_gem.SetActive(!_isEnable);
		}
	}

	public void OnClick_OpenPopupUpgradeGem()
	{
	}

	/// <summary>
	/// Checks run in this order: no pending send, an equipment selected, a gem chosen, a slot
	/// remaining, a positive owned amount for the gem's unique_id, GetIsPossibleEuqip false, and
	/// network on. Only then is a mount request sent with the equipment's unique_id,
	/// select_gem_slot and the gem's table_id.
	/// </summary>
	public void OnClick_EquipGem()
	{
		if (isSendGemPacket)
		{
			return;
		}
		CommonClass.ItemInfo selectedItem = UI_CharManagement.instance.SelectedItem;
		if (UI_CharManagement.instance.SelectedItem == null)
		{
			return;
		}
		CommonClass.ItemInfo multiSelectItem = UI_CharManagement.instance.GetMultiSelectItem(0);
		if (multiSelectItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty2"));
		}
		else
		{
			int remainEquipSlot = popup_equipGem.GetRemainEquipSlot();
			// The popup must report at least one remaining slot; 0 or less shows the no-slot
			// tooltip.
			if (remainEquipSlot - 1 < 0)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_NoSlotLeft"));
				return;
			}
			int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(multiSelectItem.unique_id);
			if (itemAmount_UniqueID <= 0)
			{
				return;
			}
			bool isPossibleEuqip = popup_equipGem.GetIsPossibleEuqip();
			// A true result here is handled as no slot left and shows the same tooltip as above.
			if (isPossibleEuqip)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_NoSlotLeft"));
			}
			else
			{
				if (!NetworkManager.instance.UseNetwork)
				{
					LogMgr.Log(LogEnum.Default, "No Network");
					return;
				}
				int select_quick_equip = UI_CharManagement.instance.select_quick_equip;
				if (WorldMap_PacketManager.instance != null)
				{
					// The flag is set before SendPacket, so further clicks are ignored until the
					// panel is updated.
					isSendGemPacket = true;
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Equip_Jewel_Mount(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_JEWEL_MOUNT, selectedItem.unique_id, select_gem_slot, multiSelectItem.table_id));
				}
			}
		}
	}

	/// <summary>
	/// This handler checks only the selection and the owned count, then asks for confirmation; the
	/// pending-send check happens in ChangeGem_OK.
	/// </summary>
	public void OnClick_ChangeGem()
	{
		if (UI_CharManagement.instance.SelectedItem == null)
		{
			return;
		}
		CommonClass.ItemInfo multiSelectItem = UI_CharManagement.instance.GetMultiSelectItem(0);
		if (multiSelectItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty2"));
		}
		else
		{
			int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(multiSelectItem.unique_id);
			if (itemAmount_UniqueID <= 0)
			{
				return;
			}
			string messageText = CommonMethod.GetLocalText("IDS_System_Message_Jewel04");
			string titleText = CommonMethod.GetLocalText("IDS_System_Message_Jewel03");
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(messageText, titleText, ChangeGem_OK, null, null);
		}
	}

	public void ChangeGem_OK()
	{
		if (!isSendGemPacket)
		{
			if (UI_CharManagement.instance.SelectedItem == null)
			{
				return;
			}
			CommonClass.ItemInfo multiSelectItem = UI_CharManagement.instance.GetMultiSelectItem(0);
			if (multiSelectItem == null)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty2"));
				return;
			}
			int select_quick_equip = UI_CharManagement.instance.select_quick_equip;
			if (WorldMap_PacketManager.instance != null)
			{
				isSendGemPacket = true;
				// A change uses the same mount request as equip, aimed at the already filled
				// select_gem_slot.
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Equip_Jewel_Mount(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_JEWEL_MOUNT, UI_CharManagement.instance.SelectedItem.unique_id, select_gem_slot, multiSelectItem.table_id));
			}
		}
	}

	/// <summary>
	/// The confirmation opens if the item has any jewel at all, whichever socket is chosen;
	/// SetRemoveGemButton is what limits the button to filled sockets.
	/// </summary>
	public void OnClick_RemoveGem()
	{
		if (ItemInfo == null || ItemInfo.equip_item == null || ItemInfo.equip_item.Jewels == null)
		{
			return;
		}
		if (ItemInfo.equip_item.Jewels.Count > 0)
		{
			string messageText = CommonMethod.GetLocalText("IDS_System_Message_Jewel02");
			string titleText = CommonMethod.GetLocalText("IDS_System_Message_Jewel01");
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(messageText, titleText, RemoveGem_OK, RemoveGem_Cancel, null);
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SocketEmpty"));
		}
	}

	public void RemoveGem_OK()
	{
		if (isSendGemPacket)
		{
			return;
		}
		CommonClass.ItemInfo selectedItem = UI_CharManagement.instance.SelectedItem;
		if (!NetworkManager.instance.UseNetwork)
		{
			LogMgr.Log(LogEnum.Default, "No Network");
			return;
		}
		int select_quick_equip = UI_CharManagement.instance.select_quick_equip;
		if (WorldMap_PacketManager.instance != null)
		{
			isSendGemPacket = true;
			int count = selectedItem.equip_item.Jewels.Count;
			// The unmount request takes the equipment id from UI_CharManagement.SelectedItem
			// rather than ItemInfo, plus the currently chosen socket.
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Equip_Jewel_UnMount(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_JEWEL_UNMOUNT, selectedItem.unique_id, select_gem_slot));
		}
	}

	public void RemoveGem_Cancel()
	{
	}
}
