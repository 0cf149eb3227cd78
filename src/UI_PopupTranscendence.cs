/*
 * Drives a popup that prepares one equipment item for one of three transcendence kinds (option,
 * gem socket or enchant) and shows its slots, cost and success rate, and whether the action button
 * is enabled. InitPopup stores the item and kind, then fills labels, cost, rate, slot group, item
 * info and material slot, and sets the button state. ChangeMaterialItemSlot is the entry point for
 * later material picks: it replaces listMaterialItem, then recomputes the rate and button state
 * from it. OnClick_Transcendence reads the same material list and the globally selected item,
 * checks for a matching equipment material and enough currency, then sends an enchant request or a
 * general transcendence request.
 */
using System;
using System.Collections.Generic;
using MMO;
using UnityEngine;

public class UI_PopupTranscendence : MonoBehaviour
{
	/// <summary>
	/// Resolved by path in InitObjectLink; SetButton toggles its enabled flag together with
	/// img_dimmed.
	/// </summary>
	private UIButton btn_Transcendence;

	public UILabel lb_TitleName;

	public UILabel lb_RateInfoTitle;

	public UILabel lb_RateSubInfo;

	public UILabel lb_Transcendence_CostInfo;

	public UILabel lb_Rate;

	public UILabel lb_Cost;

	public UILabel lb_NoneSlot;

	public UILabel lb_AddRateTitle;

	public UILabel lb_TranscendenceItemTitle;

	public UILabel[] lb_AddItemTitle;

	public UI_ItemStatusInfo mainItemInfo;

	public UI_TranscendenceItemInfo materialItemSlot;

	private Transform OptionGroup;

	private Transform GemSocketGroup;

	private GameObject img_dimmed;

	/// <summary>
	/// Set by InitPopup before SetInitLabel, which switches on it, so the order of those two lines
	/// matters.
	/// </summary>
	private Transcendence_Type currentType;

	private CommonClass.ItemInfo mainItem;

	/// <summary>
	/// Filled in InitObjectLink in the order the ItemOption_N children are found; InitSlotGroup
	/// maps list index j to random ability j.
	/// </summary>
	private List<UI_SlotItemChangeOption> listItemOption = new List<UI_SlotItemChangeOption>();

	private List<GameObject> listGemSocket = new List<GameObject>();

	/// <summary>
	/// Replaced wholesale by ChangeMaterialItemSlot; SetButton and OnClick_Transcendence both read
	/// it.
	/// </summary>
	private List<CommonClass.ItemInfo> listMaterialItem = new List<CommonClass.ItemInfo>();

	/// <summary>
	/// Percentage from 0 to 100, recomputed from scratch on every SetRate call.
	/// </summary>
	private float rate;

	private void Awake()
	{
		InitObjectLink();
	}

	/// <summary>
	/// Runs from Awake, so the option and socket lists are built once, before InitPopup uses them.
	/// </summary>
	private void InitObjectLink()
	{
		Transform transform = null;
		OptionGroup = mainItemInfo.transform.Find("OptionGroup");
		GemSocketGroup = mainItemInfo.transform.Find("GemSocketGroup");
		int childCount = OptionGroup.childCount;
		// Probes names ItemOption_0 up to ItemOption_(childCount-1); a missing name is skipped, so
		// later slots shift down one list index.
		for (int i = 0; i < childCount; i++)
		{
			transform = OptionGroup.Find("ItemOption_" + i);
			if (transform != null)
			{
				listItemOption.Add(transform.GetComponent<UI_SlotItemChangeOption>());
			}
			transform = null;
		}
		childCount = GemSocketGroup.childCount;
		for (int i = 0; i < childCount; i++)
		{
			transform = GemSocketGroup.Find("GemSocket_" + i);
			if (transform != null)
			{
				listGemSocket.Add(transform.gameObject);
			}
			transform = null;
		}
		transform = base.transform.Find("Frame/Btn_Transcendence");
		if (transform != null)
		{
			btn_Transcendence = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Frame/Btn_Transcendence/Btn_Image/img_dimmed");
		if (transform != null)
		{
			img_dimmed = transform.gameObject;
			transform = null;
		}
	}

	/// <summary>
	/// The cost and rate shown here start from no materials; the material slot is then reset from
	/// the main item.
	/// </summary>
	public void InitPopup(Transcendence_Type type, CommonClass.ItemInfo item)
	{
		mainItem = item;
		currentType = type;
		SetInitLabel();
		int costVariableId = 0;
		// Cost row: enchant uses one fixed system variable, the others pick by grade 5, 6 or 7;
		// any other grade leaves costVariableId at 0 and the cost label keeps its previous text.
		if (type == Transcendence_Type.ENCHANT)
		{
			costVariableId = 5009;
		}
		else
		{
			switch (item.grade)
			{
			case 5:
				costVariableId = 5007;
				break;
			case 6:
				costVariableId = 5006;
				break;
			case 7:
				costVariableId = 5005;
				break;
			}
		}
		TableDataSystemVariable costVariable = TableManager.instance.tableDataSystemVariable.GetData(costVariableId);
		if (costVariable != null)
		{
			lb_Cost.text = CommonMethod.GetCommaText(costVariable.value);
		}
		SetRate();
		InitSlotGroup();
		mainItemInfo.InitItemStatusInfo(mainItem);
		UpdateMaterialItemSlot();
		SetButton();
	}

	/// <summary>
	/// Common titles are set first; the enchant case then overwrites the second add-item title and
	/// hides the third row.
	/// </summary>
	public void SetInitLabel()
	{
		lb_TranscendenceItemTitle.text = CommonMethod.GetLocalText("IDS_Transcendence_Item");
		lb_AddItemTitle[0].text = CommonMethod.GetLocalText("IDS_Transcendence_Material");
		lb_AddItemTitle[1].text = CommonMethod.GetLocalText("IDS_Transcendence_RateItem");
		lb_AddItemTitle[2].text = CommonMethod.GetLocalText("IDS_Transcendence_ProtectItem");
		lb_AddRateTitle.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_UpgradeOptionProb");
		switch (currentType)
		{
		case Transcendence_Type.OPTION:
			lb_TitleName.text = CommonMethod.GetLocalText("IDS_Transcendence_Button2");
			lb_RateInfoTitle.text = CommonMethod.GetLocalText("IDS_Transcendence_Rate1");
			lb_Transcendence_CostInfo.text = CommonMethod.GetLocalText("IDS_Transcendence_Cost1");
			// Keeps the localized text from the first "/n" marker onward.
			lb_RateSubInfo.text = CommonMethod.GetLocalText("IDS_Transcendence_Rate_Desc1").Substring(CommonMethod.GetLocalText("IDS_Transcendence_Rate_Desc1").IndexOf("/n"));
			lb_AddItemTitle[2].transform.parent.gameObject.SetActive(value: true);
			break;
		case Transcendence_Type.GEMSOCKET:
			lb_TitleName.text = CommonMethod.GetLocalText("IDS_Transcendence_Button3");
			lb_RateInfoTitle.text = CommonMethod.GetLocalText("IDS_Transcendence_Rate2");
			lb_Transcendence_CostInfo.text = CommonMethod.GetLocalText("IDS_Transcendence_Cost2");
			lb_RateSubInfo.text = CommonMethod.GetLocalText("IDS_Transcendence_Rate_Desc2").Substring(CommonMethod.GetLocalText("IDS_Transcendence_Rate_Desc2").IndexOf("/n"));
			lb_AddItemTitle[2].transform.parent.gameObject.SetActive(value: true);
			break;
		case Transcendence_Type.ENCHANT:
			lb_TitleName.text = CommonMethod.GetLocalText("IDS_Restore_Title");
			lb_RateInfoTitle.text = CommonMethod.GetLocalText("IDS_Restore_Title_Rate");
			lb_Transcendence_CostInfo.text = CommonMethod.GetLocalText("IDS_Restore_Button");
			// The [n1] placeholder is filled with the value of system variable 5011.
			lb_RateSubInfo.text = CommonMethod.GetLocalText("IDS_Restore_Rate_Message").Replace("[n1]", TableManager.instance.tableDataSystemVariable.GetData(5011).value.ToString());
			lb_AddItemTitle[1].text = CommonMethod.GetLocalText("IDS_Scroll_Title_Enchant");
			lb_AddItemTitle[2].transform.parent.gameObject.SetActive(value: false);
			break;
		}
	}

	/// <summary>
	/// Both groups and the empty-slot label are hidden first, so only one of them shows when the
	/// switch ends; the enchant kind leaves all three hidden.
	/// </summary>
	public void InitSlotGroup()
	{
		BaseEquipItem equip_item = mainItem.equip_item;
		OptionGroup.gameObject.SetActive(value: false);
		GemSocketGroup.gameObject.SetActive(value: false);
		lb_NoneSlot.gameObject.SetActive(value: false);
		switch (currentType)
		{
		case Transcendence_Type.OPTION:
			if (equip_item.RandomAbility.Count == 0)
			{
				lb_NoneSlot.gameObject.SetActive(value: true);
				lb_NoneSlot.text = CommonMethod.GetLocalText("IDS_IDS_Transcendence_Option_Empty");
				break;
			}
			OptionGroup.gameObject.SetActive(value: true);
			// Abilities beyond the number of prebuilt slots are not shown; surplus slots are
			// hidden.
			for (int j = 0; j < listItemOption.Count; j++)
			{
				if (j < equip_item.RandomAbility.Count)
				{
					listItemOption[j].gameObject.SetActive(value: true);
					listItemOption[j].InitSlot(j, equip_item.RandomAbility[j]);
				}
				else
				{
					listItemOption[j].gameObject.SetActive(value: false);
				}
			}
			break;
		case Transcendence_Type.GEMSOCKET:
			if (equip_item.QualityGrade == 0)
			{
				lb_NoneSlot.gameObject.SetActive(value: true);
				lb_NoneSlot.text = CommonMethod.GetLocalText("IDS_IDS_Transcendence_Soket_Empty");
				break;
			}
			GemSocketGroup.gameObject.SetActive(value: true);
			// The first QualityGrade socket objects are shown; for example, QualityGrade 2 with
			// four sockets shows sockets 0 and 1.
			for (int i = 0; i < listGemSocket.Count; i++)
			{
				if (i < equip_item.QualityGrade)
				{
					listGemSocket[i].SetActive(value: true);
				}
				else
				{
					listGemSocket[i].SetActive(value: false);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Starts enabled and clears the flag on each failed check: item grade or level below the base
	/// table's minimums, or currency below the cost.
	/// </summary>
	private void SetButton()
	{
		bool isEnabled = true;
		if (mainItem == null)
		{
			isEnabled = false;
		}
		if (TableManager.instance.tableBaseItemInfo.GetData(mainItem.table_id) == null)
		{
			isEnabled = false;
		}
		if (mainItem.grade < TableManager.instance.tableBaseItemInfo.GetData(mainItem.table_id).grade)
		{
			isEnabled = false;
		}
		if (TableManager.instance.tableBaseItemInfo.GetData(mainItem.table_id) == null)
		{
			isEnabled = false;
		}
		if (mainItem.level < TableManager.instance.tableBaseItemInfo.GetData(mainItem.table_id).transcendence_level)
		{
			isEnabled = false;
		}
		int wealthTypeVariableId = 0;
		int costVariableId = 0;
		if (currentType == Transcendence_Type.ENCHANT)
		{
			wealthTypeVariableId = 5008;
			costVariableId = 5009;
		}
		else
		{
			wealthTypeVariableId = 5004;
			switch (mainItem.grade)
			{
			case 5:
				costVariableId = 5007;
				break;
			case 6:
				costVariableId = 5006;
				break;
			case 7:
				costVariableId = 5005;
				break;
			}
		}
		TableDataSystemVariable wealthTypeVariable = TableManager.instance.tableDataSystemVariable.GetData(wealthTypeVariableId);
		TableDataSystemVariable costVariable = TableManager.instance.tableDataSystemVariable.GetData(costVariableId);
		// The system variable's value is cast to WealthType to choose which currency to compare
		// with the cost.
		if (wealthTypeVariable != null && costVariable != null && NetworkData.UserInfo.instance.GetGoods((WealthType)wealthTypeVariable.value) < costVariable.value)
		{
			isEnabled = false;
		}
		// For enchant, the earlier checks are overridden: the button is enabled only when at least
		// two materials are chosen and one has the table id stored in system variable 5013.
		if (currentType == Transcendence_Type.ENCHANT)
		{
			isEnabled = false;
			for (int i = 0; i < listMaterialItem.Count; i++)
			{
				TableDataSystemVariable enchantScrollVariable = TableManager.instance.tableDataSystemVariable.GetData(5013);
				if (listMaterialItem.Count >= 2 && listMaterialItem[i].table_id == enchantScrollVariable.value)
				{
					isEnabled = true;
					break;
				}
			}
		}
		btn_Transcendence.enabled = isEnabled;
		img_dimmed.SetActive(!isEnabled);
	}

	/// <summary>
	/// Sums raw rate points where 10000 means 100%; rate scrolls add their plus_enchant_rate,
	/// enchant scrolls add system variable 5012, protect scrolls add nothing, and other materials
	/// add their transcendence_rate except in enchant mode.
	/// </summary>
	private void SetRate(List<CommonClass.ItemInfo> addItems = null)
	{
		rate = 0f;
		CommonClass.ItemInfo selectedItem = UI_CharManagement.instance.SelectedItem;
		if (selectedItem != null)
		{
			TableManager.instance.tableBaseItemInfo.GetData(selectedItem.table_id);
		}
		if (addItems != null)
		{
			for (int i = 0; i < addItems.Count; i++)
			{
				if (addItems[i].item_kind == ItemKind.TRANSCENDENCE_RATE_SCROLL)
				{
					TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(addItems[i].table_id);
					rate += (float)data.plus_enchant_rate;
					continue;
				}
				if (addItems[i].item_kind == ItemKind.TRANSCENDENCE_PROTECT_SCROLL)
				{
					continue;
				}
				if (addItems[i].item_kind == ItemKind.TRANSCENDENCE_ENCHANT_SCROLL)
				{
					TableDataSystemVariable scrollRateVariable = TableManager.instance.tableDataSystemVariable.GetData(5012);
					rate += scrollRateVariable.value;
				}
				else if (currentType != Transcendence_Type.ENCHANT)
				{
					rate += (float)TableManager.instance.tableBaseItemInfo.GetData(addItems[i].table_id).transcendence_rate;
				}
			}
		}
		// Worked example: a rate scroll of 1500 and a material of 3000 give 4500 / 10000 * 100 =
		// 45, shown as "45.00%"; any sum above 10000 is capped at 100%.
		rate = rate / 10000f * 100f;
		if (rate > 100f)
		{
			rate = 100f;
		}
		lb_Rate.text = rate.ToString("N2") + "%";
	}

	private void UpdateMaterialItemSlot()
	{
		materialItemSlot.InitSlotData(mainItem);
	}

	public void ChangeMaterialItemSlot(List<CommonClass.ItemInfo> selectInfo)
	{
		listMaterialItem = selectInfo;
		if (materialItemSlot != null)
		{
			materialItemSlot.SetSlotData(selectInfo);
		}
		SetRate(selectInfo);
		SetButton();
	}

	/// <summary>
	/// Uses UI_CharManagement's selected item, not mainItem, for the category match, cost grade and
	/// request ids.
	/// </summary>
	public void OnClick_Transcendence()
	{
		CommonClass.ItemInfo selectedItem = UI_CharManagement.instance.SelectedItem;
		CommonClass.ItemInfo itemInfo = null;
		int rateItem = 0;
		int protectItem = 0;
		// The last equipment material whose category matches the selected item is chosen; scrolls
		// only set the 0/1 flags sent with the general request.
		for (int i = 0; i < listMaterialItem.Count; i++)
		{
			if (listMaterialItem[i].item_type == ProductType.Equip && selectedItem.item_category == listMaterialItem[i].item_category)
			{
				itemInfo = listMaterialItem[i];
			}
			else if (listMaterialItem[i].item_kind == ItemKind.TRANSCENDENCE_RATE_SCROLL)
			{
				rateItem = 1;
			}
			else if (listMaterialItem[i].item_kind == ItemKind.TRANSCENDENCE_PROTECT_SCROLL)
			{
				protectItem = 1;
			}
		}
		if (itemInfo == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ComposeNoSelect"));
			return;
		}
		int costVariableId = 0;
		if (currentType == Transcendence_Type.ENCHANT)
		{
			costVariableId = 5009;
		}
		else
		{
			switch (selectedItem.grade)
			{
			case 5:
				costVariableId = 5007;
				break;
			case 6:
				costVariableId = 5006;
				break;
			case 7:
				costVariableId = 5005;
				break;
			}
		}
		// The currency type is read from 5004, or from 5008 for enchant, as in SetButton.
		TableDataSystemVariable wealthTypeVariable = TableManager.instance.tableDataSystemVariable.GetData((currentType == Transcendence_Type.ENCHANT) ? 5008 : 5004);
		TableDataSystemVariable costVariable = TableManager.instance.tableDataSystemVariable.GetData(costVariableId);
		if (wealthTypeVariable != null && costVariable != null && NetworkData.UserInfo.instance.GetGoods((WealthType)wealthTypeVariable.value) < costVariable.value)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
		}
		else
		{
			// The request kind comes from the transcendence panel's own type, not from
			// currentType.
			Transcendence_Type transcendenceType = UI_CharManagement.instance.panel_transcendence.transcendenceType;
			if (transcendenceType == Transcendence_Type.ENCHANT)
			{
				// For enchant, the first material replaces the chosen one when it is matching
				// equipment.
				if (listMaterialItem[0].item_type == ProductType.Equip && selectedItem.item_category == listMaterialItem[0].item_category)
				{
					itemInfo = listMaterialItem[0];
				}
				WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Item_Transcend_Enchant(WorldMap_CM_Protocol.CM_INVEN_ITEM_TRANSCEND_ENCHANT, selectedItem.unique_id, itemInfo.unique_id));
			}
			else
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Item_Transcend(WorldMap_CM_Protocol.CM_INVEN_ITEM_TRANSCEND, (int)transcendenceType, selectedItem.unique_id, rateItem, protectItem, itemInfo.unique_id));
			}
		}
	}
}
