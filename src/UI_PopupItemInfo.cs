/*
 * Drives an item detail popup: it finds its child widgets by hierarchy path, fills the status,
 * random-option, gem and set-option sections for one item, and picks which action buttons are
 * shown and enabled from the popup type and whether the item is a costume. Button handlers either
 * pass the item to UI_CharManagement and switch it to a tab, or send a request packet through
 * WorldMap_PacketManager. Equip and take-off record a sendType on UI_CharManagement, and
 * NetworkComplete later dispatches on that type to refresh the inventory, close popups and update
 * the lobby character. InitObjectLink must run before any widget field is read; Awake,
 * OpenPopupInfo and InitPopup each run it while isInit is false.
 */
using MMO;
using UnityEngine;

public class UI_PopupItemInfo : UI_PoupItemBase
{
	private delegate void ClosePopup();

	private delegate void OpenPopup();

	private GameObject obj_group = null;

	private UI_ItemStatusInfo statusInfo = null;

	private UI_ItemRandomOption randomOptionInfo = null;

	private UI_ItemSetOption setOptionInfo = null;

	private UI_GemInfo gemInfo = null;

	private GameObject equipMark = null;

	private UIButton btnEquip = null;

	private UIButton btnTakeOff = null;

	private UIButton btnClose = null;

	private UIButton btnReinforce_Inven = null;

	private UIButton btnReinforce_Equip = null;

	private UIButton btnCombine_Inven = null;

	private UIButton btnCombine_Equip = null;

	private UIButton btnChangeRandOption = null;

	private GameObject obj_dimmed_changeRandOption = null;

	private UIButton btnEquipGem = null;

	private GameObject obj_dimmed_equipGem = null;

	private UIButton btnEnchant = null;

	private GameObject obj_dimmed_combine_inven = null;

	private GameObject obj_dimmed_combine_equip = null;

	private GameObject obj_dimmed_item_equip = null;

	private UIButton btnTranscendence_Equip = null;

	private UIButton btnTranscendence_Inven = null;

	private GameObject obj_dimmed_transcendence_equip = null;

	private GameObject obj_dimmed_transcendence_inven = null;

	private UIButton btnLockItem = null;

	private GameObject obj_dimmed_lock_item = null;

	private UILabel labelLockItem = null;

	private UISprite spriteLockItem = null;

	private UIButton btnDisassembleItem = null;

	private GameObject obj_dimmed_disassemble_item = null;

	private UILabel labelDisassembleItem = null;

	private UISprite spriteDisassembleItem = null;

	/// <summary>
	/// Set by SetItemPopupInfoData on every InitPopup. MARKET blocks share, gem, random-option,
	/// enchant, lock and disassemble actions, and most handlers copy this value into
	/// UI_CharManagement.detailPopupState.
	/// </summary>
	public eITEM_POPUP_TYPE popupType = eITEM_POPUP_TYPE.NONE;

	/// <summary>
	/// True when the item's level has reached its table maxlv (see ChangeCombineBtn). In SetButtons
	/// it decides whether the combine button replaces the reinforce button. Costumes always reset
	/// it to false.
	/// </summary>
	private bool IsCombine = false;

	/// <summary>
	/// Set only at the end of InitObjectLink, so the hierarchy lookups happen once per instance
	/// whichever entry point runs first.
	/// </summary>
	private bool isInit = false;

	/// <summary>
	/// Unity calls Awake when the object is first activated, so the widgets are usually linked
	/// before any public call arrives.
	/// </summary>
	private void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}

	/// <summary>
	/// If the Group_ItemInfo child was not found, the method does nothing, not even InitPopup. The
	/// group is activated before its contents are filled.
	/// </summary>
	public void OpenPopupInfo(CommonClass.ItemInfo item, eITEM_POPUP_TYPE type_)
	{
		if (!isInit)
		{
			InitObjectLink();
		}
		if (null != obj_group)
		{
			obj_group.SetActive(value: true);
			InitPopup(item, type_);
		}
	}

	public void ClosePopupInfo()
	{
		if (null != obj_group)
		{
			obj_group.SetActive(value: false);
		}
	}

	/// <summary>
	/// Fills every section and then the buttons. It may also be called directly, without
	/// OpenPopupInfo, to refresh an already open popup for another item.
	/// </summary>
	public void InitPopup(CommonClass.ItemInfo item, eITEM_POPUP_TYPE type_)
	{
		if (!isInit)
		{
			InitObjectLink();
		}
		// SetInfoData is called first. The button helpers below read the inherited itemInfo and
		// partType rather than the item argument.
		SetInfoData(item);
		SetItemPopupInfoData(item, type_);
		if (null != statusInfo)
		{
			statusInfo.InitItemStatusInfo(item);
			// Uses popupType, which SetItemPopupInfoData has just set to type_. A market popup
			// never shows added stat values.
			if (popupType.Equals(eITEM_POPUP_TYPE.MARKET))
			{
				statusInfo.SetAddValue(false);
			}
			else if (type_ == eITEM_POPUP_TYPE.SELECT && UI_CharManagement.instance.detailPopupState == eITEM_POPUP_TYPE.COMPARE)
			{
				if (item.equip_job == UI_CharManagement.instance.curCharId)
				{
					statusInfo.SetAddValue(true);
				}
				else
				{
					statusInfo.SetAddValue(false);
				}
			}
			else
			{
				statusInfo.SetAddValue(false);
			}
		}
		// Costumes hide the random-option and gem sections. Because this popup instance is reused,
		// the else branch turns them back on for ordinary items.
		if (item.isCostume)
		{
			if (null != randomOptionInfo)
			{
				randomOptionInfo.gameObject.SetActive(value: false);
			}
			if (null != gemInfo)
			{
				gemInfo.gameObject.SetActive(value: false);
			}
		}
		else
		{
			if (null != randomOptionInfo)
			{
				randomOptionInfo.gameObject.SetActive(value: true);
				randomOptionInfo.InitItemRandomStatusInfo(item.equip_item);
			}
			if (null != gemInfo)
			{
				gemInfo.gameObject.SetActive(value: true);
				gemInfo.InitGemInfo(item);
			}
		}
		// The set-option section is shown for costumes and ordinary items alike.
		if (null != setOptionInfo)
		{
			setOptionInfo.gameObject.SetActive(value: true);
			setOptionInfo.InitItemSetOption(item);
		}
		SetButtons(type_, item.isCostume);
	}

	/// <summary>
	/// EQUIP and COMPARE show the equipped mark. Every other type, including SELECT and MARKET,
	/// hides it.
	/// </summary>
	public void SetItemPopupInfoData(CommonClass.ItemInfo item, eITEM_POPUP_TYPE type_)
	{
		popupType = type_;
		switch (type_)
		{
		case eITEM_POPUP_TYPE.EQUIP:
		case eITEM_POPUP_TYPE.COMPARE:
			SetEquipMark(isEquip: true);
			break;
		default:
			SetEquipMark(isEquip: false);
			break;
		}
	}

	private void SetEquipMark(bool isEquip)
	{
		equipMark.SetActive(isEquip);
	}

	/// <summary>
	/// Returns true only when the base item row exists and the level is at or above maxlv. For
	/// example, with maxlv 30, level 30 gives true, level 29 gives false, and a missing table row
	/// gives false.
	/// </summary>
	private bool ChangeCombineBtn()
	{
		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
		if (data == null)
		{
			return false;
		}
		if (itemInfo.level >= data.maxlv)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Has two passes, one for costumes and one for ordinary items. Each switch case sets every
	/// enhancement button explicitly. A type that matches no case, such as MARKET, leaves the
	/// visibility from the previous opening, while the enable and dim helpers above each switch
	/// still run.
	/// </summary>
	private void SetButtons(eITEM_POPUP_TYPE type_, bool _isCostume)
	{
		if (_isCostume)
		{
			// Costumes never combine, reinforce, enchant or transcend, so the option and gem
			// buttons are hidden if they are currently active.
			IsCombine = false;
			if (btnChangeRandOption.gameObject.activeSelf)
			{
				btnChangeRandOption.gameObject.SetActive(value: false);
			}
			if (btnEquipGem.gameObject.activeSelf)
			{
				btnEquipGem.gameObject.SetActive(value: false);
			}
			// The equip, lock and disassemble state is computed for costumes too.
			// SetDimmed_DisassembleItem also decides whether the disassemble button is visible at
			// all.
			SetDimmed_ItemEquip();
			SetDimmed_LockItem();
			SetDimmed_DisassembleItem();
			switch (type_)
			{
			// In a SELECT costume popup only equip, close and lock are shown; every reinforce,
			// combine, transcendence and enchant button is hidden.
			case eITEM_POPUP_TYPE.SELECT:
				btnEquip.gameObject.SetActive(value: true);
				btnReinforce_Equip.gameObject.SetActive(value: false);
				btnCombine_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
				btnTakeOff.gameObject.SetActive(value: false);
				btnClose.gameObject.SetActive(value: true);
				btnEnchant.gameObject.SetActive(value: false);
				btnReinforce_Inven.gameObject.SetActive(value: false);
				btnCombine_Inven.gameObject.SetActive(value: false);
				btnTranscendence_Inven.gameObject.SetActive(value: false);
				btnLockItem.gameObject.SetActive(value: true);
				break;
			case eITEM_POPUP_TYPE.EQUIP:
				btnEquip.gameObject.SetActive(value: false);
				btnReinforce_Inven.gameObject.SetActive(value: false);
				btnCombine_Inven.gameObject.SetActive(value: false);
				btnTranscendence_Inven.gameObject.SetActive(value: false);
				btnTakeOff.gameObject.SetActive(value: true);
				btnClose.gameObject.SetActive(value: true);
				btnEnchant.gameObject.SetActive(value: false);
				btnReinforce_Equip.gameObject.SetActive(value: false);
				btnCombine_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
				btnLockItem.gameObject.SetActive(value: true);
				break;
			// NONE and COMPARE show take-off but hide close and, for costumes, the lock button.
			case eITEM_POPUP_TYPE.NONE:
			case eITEM_POPUP_TYPE.COMPARE:
				btnEquip.gameObject.SetActive(value: false);
				btnReinforce_Inven.gameObject.SetActive(value: false);
				btnCombine_Inven.gameObject.SetActive(value: false);
				btnTranscendence_Inven.gameObject.SetActive(value: false);
				btnTakeOff.gameObject.SetActive(value: true);
				btnClose.gameObject.SetActive(value: false);
				btnEnchant.gameObject.SetActive(value: false);
				btnReinforce_Equip.gameObject.SetActive(value: false);
				btnCombine_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
				btnLockItem.gameObject.SetActive(value: false);
				break;
			}
			return;
		}
		// For ordinary items, IsCombine is computed before the switch because each case branches
		// on it.
		IsCombine = ChangeCombineBtn();
		// Turns back on the option and gem buttons that an earlier costume opening may have
		// hidden. Their enabled and dimmed state is set by the two calls that follow.
		if (null != btnChangeRandOption && !btnChangeRandOption.gameObject.activeSelf)
		{
			btnChangeRandOption.gameObject.SetActive(value: true);
		}
		if (null != btnEquipGem && !btnEquipGem.gameObject.activeSelf)
		{
			btnEquipGem.gameObject.SetActive(value: true);
		}
		SetChangeOptionButton();
		SetEquipGemButton();
		SetDimmed_ItemEquip();
		SetDimmed_LockItem();
		SetDimmed_DisassembleItem();
		switch (type_)
		{
		case eITEM_POPUP_TYPE.SELECT:
			btnEquip.gameObject.SetActive(value: true);
			btnReinforce_Equip.gameObject.SetActive(value: false);
			btnCombine_Equip.gameObject.SetActive(value: false);
			btnTakeOff.gameObject.SetActive(value: false);
			btnClose.gameObject.SetActive(value: true);
			btnEnchant.gameObject.SetActive(value: true);
			btnTranscendence_Equip.gameObject.SetActive(value: false);
			btnLockItem.gameObject.SetActive(value: true);
			// SELECT uses the _Inven button variants. At max level, combine replaces reinforce and
			// may then be dimmed when no upgrade path exists.
			if (IsCombine)
			{
				btnReinforce_Inven.gameObject.SetActive(value: false);
				btnTranscendence_Inven.gameObject.SetActive(value: false);
				btnCombine_Inven.gameObject.SetActive(value: true);
				SetDimmed_CombineInven();
			}
			else
			{
				btnReinforce_Inven.gameObject.SetActive(value: true);
				btnCombine_Inven.gameObject.SetActive(value: false);
				btnTranscendence_Inven.gameObject.SetActive(value: false);
			}
			// Items of grade 5 or above also show transcendence. This runs after the branch above,
			// so it re-activates the button that branch may have just hidden.
			if (CheckTranscendenceItem())
			{
				btnTranscendence_Inven.gameObject.SetActive(value: true);
				SetDimmed_TranscendenceInven();
			}
			break;
		// EQUIP uses the _Equip button variants and shows take-off instead of equip.
		case eITEM_POPUP_TYPE.EQUIP:
			btnEquip.gameObject.SetActive(value: false);
			btnReinforce_Inven.gameObject.SetActive(value: false);
			btnCombine_Inven.gameObject.SetActive(value: false);
			btnTakeOff.gameObject.SetActive(value: true);
			btnClose.gameObject.SetActive(value: true);
			btnEnchant.gameObject.SetActive(value: true);
			btnTranscendence_Inven.gameObject.SetActive(value: false);
			btnLockItem.gameObject.SetActive(value: true);
			if (IsCombine)
			{
				btnReinforce_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
				btnCombine_Equip.gameObject.SetActive(value: true);
				SetDimmed_CombineEquip();
			}
			else
			{
				btnReinforce_Equip.gameObject.SetActive(value: true);
				btnCombine_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
			}
			if (CheckTranscendenceItem())
			{
				btnTranscendence_Equip.gameObject.SetActive(value: true);
				SetDimmed_TranscendenceEquip();
			}
			break;
		// NONE and COMPARE mirror EQUIP except that the close button is hidden.
		case eITEM_POPUP_TYPE.NONE:
		case eITEM_POPUP_TYPE.COMPARE:
			btnEquip.gameObject.SetActive(value: false);
			btnReinforce_Inven.gameObject.SetActive(value: false);
			btnCombine_Inven.gameObject.SetActive(value: false);
			btnTakeOff.gameObject.SetActive(value: true);
			btnClose.gameObject.SetActive(value: false);
			btnEnchant.gameObject.SetActive(value: true);
			btnTranscendence_Inven.gameObject.SetActive(value: false);
			btnLockItem.gameObject.SetActive(value: true);
			if (IsCombine)
			{
				btnReinforce_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
				btnCombine_Equip.gameObject.SetActive(value: true);
				SetDimmed_CombineEquip();
			}
			else
			{
				btnReinforce_Equip.gameObject.SetActive(value: true);
				btnCombine_Equip.gameObject.SetActive(value: false);
				btnTranscendence_Equip.gameObject.SetActive(value: false);
			}
			if (CheckTranscendenceItem())
			{
				btnTranscendence_Equip.gameObject.SetActive(value: true);
				SetDimmed_TranscendenceEquip();
			}
			break;
		}
	}

	public void LockItem()
	{
	}

	/// <summary>
	/// detailPopupState and sendType are recorded before the network check, so NetworkComplete can
	/// later route the result to EquipItem_Complete. Costumes use the fixed costume quick-equip
	/// slot instead of the selected one. The tutorial step advances before the packet is sent.
	/// </summary>
	public void EquipItem()
	{
		UI_CharManagement.instance.detailPopupState = popupType;
		UI_CharManagement.instance.sendType = eINVEN_PACKET_SEND_TYPE.EQUIP;
		if (!NetworkManager.instance.UseNetwork)
		{
			LogMgr.Log(LogEnum.Default, "No Network");
			return;
		}
		if (TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
		int quickEquip = UI_CharManagement.instance.select_quick_equip;
		if (itemInfo.isCostume)
		{
			quickEquip = UI_CharManagement.costume_quick_equip;
		}
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Equip_Equip(WorldMap_CM_Protocol.CM_INVEN_EQUIP_EQUIP, quickEquip, (int)partType, itemInfo.unique_id));
		}
	}

	/// <summary>
	/// Outside the tutorial, take-off requires quest 11023 to be found and its reward flag set.
	/// Otherwise it logs an error or shows a tooltip and stops before any state is recorded. The
	/// packet carries the slot and part type but no item id.
	/// </summary>
	public void TakeOffItem()
	{
		if (!TutorialManager.instance.IsTutorial())
		{
			QuestNodeInfo questNodeInfo = QuestGuideManager.instance.FindQuest_ID(11023);
			if (questNodeInfo == null)
			{
				LogMgr.Log(LogEnum.Default, "Error");
				return;
			}
			if (!questNodeInfo._qinfo.Reward)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}
		UI_CharManagement.instance.detailPopupState = popupType;
		UI_CharManagement.instance.sendType = eINVEN_PACKET_SEND_TYPE.TAKEOFF;
		if (!NetworkManager.instance.UseNetwork)
		{
			LogMgr.Log(LogEnum.Default, "No Network");
			return;
		}
		int quickEquip = UI_CharManagement.instance.select_quick_equip;
		if (itemInfo.isCostume)
		{
			quickEquip = UI_CharManagement.costume_quick_equip;
		}
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_EquipItem_UnEquip(WorldMap_CM_Protocol.CM_EQUIPITEM_UNEQUIP, quickEquip, (int)partType));
		}
	}

	/// <summary>
	/// Hands the item to the management screen and switches to the reinforce tab. The tutorial
	/// advances after the tab opens.
	/// </summary>
	public void OnClick_ReinforceItem()
	{
		UI_CharManagement.instance.detailPopupState = popupType;
		UI_CharManagement.instance.SelectedItem = itemInfo;
		UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.REINFORCE, true);
		if (TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
	}

	/// <summary>
	/// Missing base or level-up rows return silently. Combining is refused with a tooltip when the
	/// item is at maxlv and has no upgrade_id. For example, maxlv 30, level 30 and upgrade_id 0 are
	/// refused, while upgrade_id 5 opens the combine tab.
	/// </summary>
	public void OnClick_CombineItem()
	{
		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
		if (data == null)
		{
			return;
		}
		TableDataItemLevelUpInfo levelUpInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(itemInfo.table_id);
		if (levelUpInfo == null)
		{
			return;
		}
		if (itemInfo.level >= data.maxlv && levelUpInfo.upgrade_id <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachGradeLimit"));
			return;
		}
		UI_CharManagement.instance.detailPopupState = popupType;
		UI_CharManagement.instance.SelectedItem = itemInfo;
		UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.COMBINE, true);
		if (TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
	}

	/// <summary>
	/// Market popups cannot share. ShareItem is passed as one of the two button callbacks and the
	/// other is null, so the share packet is sent only from that one button.
	/// </summary>
	public void OnClick_ShareItem()
	{
		if (popupType.Equals(eITEM_POPUP_TYPE.MARKET))
		{
			return;
		}
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Chat_Equip_Information"), CommonMethod.GetLocalText("IDS_Chat_Equip_Information_Notic"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), CommonMethod.GetLocalText("IDS_System_Button_Accept"), null, ShareItem, eTitlePopupTwoBtn_Type.DEFAULT);
	}

	private void ShareItem()
	{
		WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Share_ItemInfo(WorldMap_CM_Protocol.CM_INVEN_SHARE_ITEMINFO, itemInfo.unique_id));
	}

	/// <summary>
	/// Items with QualityGrade 0 or below have no gem slots, which matches the dimming in
	/// SetEquipGemButton, so the click is ignored.
	/// </summary>
	public void OnClick_EquipGem()
	{
		if (!popupType.Equals(eITEM_POPUP_TYPE.MARKET))
		{
			if (itemInfo.equip_item.QualityGrade <= 0)
			{
				return;
			}
			UI_CharManagement.instance.detailPopupState = popupType;
			UI_CharManagement.instance.SelectedItem = itemInfo;
			UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.EQUIPGEM, true);
		}
	}

	/// <summary>
	/// Opens the change-option panel only when the item has at least one random ability and the
	/// management screen and its panel exist.
	/// </summary>
	public void OnClick_ChangeRandomOption()
	{
		if (!popupType.Equals(eITEM_POPUP_TYPE.MARKET) && itemInfo.equip_item.RandomAbility != null && itemInfo.equip_item.RandomAbility.Count > 0 && !(UI_CharManagement.instance == null) && UI_CharManagement.instance.panel_itemChangeOption != null)
		{
			UI_CharManagement.instance.panel_itemChangeOption.OpenChangeOption(itemInfo.unique_id, itemInfo.table_id, itemInfo.equip_item.RandomAbility, popupType);
		}
	}

	/// <summary>
	/// When no packet manager is present, it shows the enchant-fail tooltip instead of opening the
	/// tab.
	/// </summary>
	public void OnClick_EnchantItem()
	{
		if (!popupType.Equals(eITEM_POPUP_TYPE.MARKET))
		{
			if (WorldMap_PacketManager.instance == null)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SingleDungeon_EnchantFail"));
				return;
			}
			UI_CharManagement.instance.detailPopupState = popupType;
			UI_CharManagement.instance.SelectedItem = itemInfo;
			UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT, true);
			if (TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}
	}

	/// <summary>
	/// Unlike the other tab handlers, this one has no market or tutorial check.
	/// </summary>
	public void OnClick_SelectTranscendence()
	{
		UI_CharManagement.instance.detailPopupState = popupType;
		UI_CharManagement.instance.SelectedItem = itemInfo;
		UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.TRANSCENDENCE, true);
	}

	/// <summary>
	/// Matches on equip_item.ID, not unique_id. Any non-zero isLock byte counts as locked. The
	/// status section is rebuilt so it reflects the new lock state, and a locked item's label shows
	/// the unlock text.
	/// </summary>
	public void RefreshLockState(long itemGuid, byte isLock)
	{
		if (itemInfo != null && itemGuid == itemInfo.equip_item.ID)
		{
			itemInfo.isLock = false;
			if (isLock != 0)
			{
				itemInfo.isLock = true;
			}
			statusInfo.InitItemStatusInfo(itemInfo);
			if (labelLockItem != null)
			{
				if (itemInfo.isLock)
				{
					labelLockItem.text = CommonMethod.GetLocalText("IDS_Restore_UnButton");
				}
				else
				{
					labelLockItem.text = CommonMethod.GetLocalText("IDS_Button_Lock");
				}
			}
		}
	}

	/// <summary>
	/// Requests the opposite of the current lock state. itemInfo.isLock itself changes in
	/// RefreshLockState, not here.
	/// </summary>
	public void OnClick_LockItem()
	{
		if (!popupType.Equals(eITEM_POPUP_TYPE.MARKET))
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_ItemLock(WorldMap_CM_Protocol.CM_INVEN_EQUIP_ITEMLOCK, (ulong)itemInfo.equip_item.ID, !itemInfo.isLock));
		}
	}

	private void SendDisassembleItem()
	{
		WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_Disassemble(WorldMap_CM_Protocol.CM_INVEN_EQUIP_DISASSEMBLE, itemInfo.equip_item.ID));
	}

	/// <summary>
	/// Disassembly needs an unlocked, unequipped item and more than 10 free inventory slots. For
	/// example, with a max of 100 and 90 items held, 10 slots are free and the request is refused;
	/// with 89 held it is allowed. Without a GameItem instance, freeSlots stays 0 and the request
	/// is refused.
	/// </summary>
	public void OnClick_DisassembleItem()
	{
		if (popupType.Equals(eITEM_POPUP_TYPE.MARKET) || itemInfo == null)
		{
			return;
		}
		int freeSlots = 0;
		if (null != GameItem.instance)
		{
			freeSlots = GameItem.instance.GetMaxInvenSize() - GameItem.instance.GetCurInvenItemAmount();
		}
		bool canDisassemble = false;
		if (!itemInfo.isLock && !itemInfo.isEquip && freeSlots > 10)
		{
			canDisassemble = true;
		}
		if (canDisassemble)
		{
			// The [N1] and [N2] placeholders become the table's minimum and maximum disassemble
			// counts. If the row is missing, the text keeps the placeholders.
			string descText = CommonMethod.GetLocalText("IDS_Disassemble_Desc");
			TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
			if (data != null)
			{
				descText = descText.Replace("[N1]", data.disassemble_count_min.ToString());
				descText = descText.Replace("[N2]", data.disassemble_count_max.ToString());
			}
			// SendDisassembleItem is passed as the first callback, next to the SysMsg_Yes label.
			// The other callback is null.
			CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Disassemble_Item"), descText, CommonMethod.GetLocalText("SysMsg_Yes"), CommonMethod.GetLocalText("SysMsg_No"), SendDisassembleItem, null, eTitlePopupTwoBtn_Type.DEFAULT);
		}
		else
		{
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Disassemble_Error"), CommonMethod.GetLocalText("IDS_Disassemble_Item"), false, null, null, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
		}
	}

	/// <summary>
	/// Each child is looked up by a fixed path under this transform. A child that is not found
	/// leaves its field null, which most later helpers check for. lbName and bgGrade are inherited
	/// and are looked up only when still unset.
	/// </summary>
	protected void InitObjectLink()
	{
		Transform transform = null;
		if (lbName == null)
		{
			transform = base.transform.Find("Group_ItemInfo/Frame/LB_ItemName");
			if (transform != null)
			{
				lbName = transform.GetComponent<UILabel>();
				transform = null;
			}
		}
		if (bgGrade == null)
		{
			transform = base.transform.Find("Group_ItemInfo/Frame/BgGroup/Bg_Head");
			if (transform != null)
			{
				bgGrade = transform.GetComponent<UISprite>();
				transform = null;
			}
		}
		transform = base.transform.Find("Group_ItemInfo");
		if (transform != null)
		{
			obj_group = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/StatusGroup");
		if (transform != null)
		{
			statusInfo = transform.GetComponent<UI_ItemStatusInfo>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/RandomGroup");
		if (transform != null)
		{
			randomOptionInfo = transform.GetComponent<UI_ItemRandomOption>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/SetItemGroup");
		if (transform != null)
		{
			setOptionInfo = transform.GetComponent<UI_ItemSetOption>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/GemInfo");
		if (transform != null)
		{
			gemInfo = transform.GetComponent<UI_GemInfo>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/EquipMark");
		if (transform != null)
		{
			equipMark = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_ChangeOption/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_changeRandOption = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Equip");
		if (transform != null)
		{
			btnEquip = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_TakeOff");
		if (transform != null)
		{
			btnTakeOff = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/Btn_Close");
		if (transform != null)
		{
			btnClose = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Reinforce_Inven");
		if (transform != null)
		{
			btnReinforce_Inven = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Reinforce_Equip");
		if (transform != null)
		{
			btnReinforce_Equip = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Combine_Inven");
		if (transform != null)
		{
			btnCombine_Inven = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Combine_Equip");
		if (transform != null)
		{
			btnCombine_Equip = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_ChangeOption");
		if (transform != null)
		{
			btnChangeRandOption = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Enchant_Inven");
		if (transform != null)
		{
			btnEnchant = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_EquipGem");
		if (transform != null)
		{
			btnEquipGem = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_EquipGem/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_equipGem = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Combine_Inven/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_combine_inven = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Combine_Equip/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_combine_equip = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Equip/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_item_equip = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Transcendence_Inven");
		if (transform != null)
		{
			btnTranscendence_Inven = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Transcendence_Inven/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_transcendence_inven = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Transcendence_Equip");
		if (transform != null)
		{
			btnTranscendence_Equip = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_Transcendence_Equip/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_transcendence_equip = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_LockItem");
		if (transform != null)
		{
			btnLockItem = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_LockItem/Btn_Image/LB_LockItem");
		if (transform != null)
		{
			labelLockItem = transform.GetComponent<UILabel>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_LockItem/Btn_Image/Background");
		if (transform != null)
		{
			spriteLockItem = transform.GetComponent<UISprite>();
			transform = null;
			if (spriteLockItem != null)
			{
				// The lock and disassemble backgrounds get their frame sprites here at link time
				// and again each time their EnableButton helper runs.
				CommonMethod.SetSprite(spriteLockItem, "UI/prefab/ATL_Common1/Btn_Frame_05");
			}
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_LockItem/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_lock_item = transform.gameObject;
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_DisassembleItem");
		if (transform != null)
		{
			btnDisassembleItem = transform.GetComponent<UIButton>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_DisassembleItem/Btn_Image/LB_DisassembleItem");
		if (transform != null)
		{
			labelDisassembleItem = transform.GetComponent<UILabel>();
			transform = null;
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_DisassembleItem/Btn_Image/Background");
		if (transform != null)
		{
			spriteDisassembleItem = transform.GetComponent<UISprite>();
			transform = null;
			if (spriteDisassembleItem != null)
			{
				CommonMethod.SetSprite(spriteDisassembleItem, "UI/prefab/ATL_Common1/Btn_Frame_06");
			}
		}
		transform = base.transform.Find("Group_ItemInfo/Frame/BottomBtnGroup/Btn_DisassembleItem/Btn_Image/img_dimmed");
		if (transform != null)
		{
			obj_dimmed_disassemble_item = transform.gameObject;
			transform = null;
		}
		isInit = true;
	}

	/// <summary>
	/// The option button is enabled only when the item has at least one random ability. A null or
	/// empty list disables it.
	/// </summary>
	private void SetChangeOptionButton()
	{
		bool isEnable = true;
		if (itemInfo.equip_item.RandomAbility == null || itemInfo.equip_item.RandomAbility.Count <= 0)
		{
			isEnable = false;
		}
		EnableButton_ChangeOption(isEnable);
	}

	/// <summary>
	/// Same pattern as the other EnableButton helpers: the normal sprite (Btn_Frame_02 when
	/// enabled, Btn_Frame_01 when disabled), UIButton.isEnabled, and a dim overlay whose active
	/// state is the inverse.
	/// </summary>
	private void EnableButton_ChangeOption(bool _isEnable)
	{
		if (_isEnable)
		{
			if (null != btnChangeRandOption)
			{
				btnChangeRandOption.normalSprite = "Btn_Frame_02";
			}
		}
		else if (null != btnChangeRandOption)
		{
			btnChangeRandOption.normalSprite = "Btn_Frame_01";
		}
		if (null != btnChangeRandOption)
		{
			btnChangeRandOption.isEnabled = _isEnable;
		}
		if (null != obj_dimmed_changeRandOption)
		{
			obj_dimmed_changeRandOption.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// The gem button is enabled only for QualityGrade 1 or above, the same rule OnClick_EquipGem
	/// enforces.
	/// </summary>
	private void SetEquipGemButton()
	{
		bool isEnable = true;
		int qualityGrade = itemInfo.equip_item.QualityGrade;
		if (qualityGrade <= 0)
		{
			isEnable = false;
		}
		EnableButton_EquipGem(isEnable);
	}

	private void EnableButton_EquipGem(bool _isEnable)
	{
		if (_isEnable)
		{
			if (null != btnEquipGem)
			{
				btnEquipGem.normalSprite = "Btn_Frame_02";
			}
		}
		else if (null != btnEquipGem)
		{
			btnEquipGem.normalSprite = "Btn_Frame_01";
		}
		if (null != btnEquipGem)
		{
			btnEquipGem.isEnabled = _isEnable;
		}
		if (null != obj_dimmed_equipGem)
		{
			obj_dimmed_equipGem.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// The button stays enabled unless the item is at max level and its level-up row has upgrade_id
	/// 0 or below. For example, level 30 with maxlv 30 and upgrade_id 0 is dimmed, while level 25
	/// is enabled whatever the upgrade_id. Missing rows leave it enabled.
	/// </summary>
	private void SetDimmed_CombineInven()
	{
		bool isEnable = true;
		if (itemInfo == null)
		{
			EnableButton_CombineEquip(false);
			return;
		}
		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
		if (data != null && itemInfo.level >= data.maxlv)
		{
			TableDataItemLevelUpInfo levelUpInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(itemInfo.table_id);
			if (levelUpInfo != null && levelUpInfo.upgrade_id <= 0)
			{
				isEnable = false;
			}
		}
		EnableButton_CombineInven(isEnable);
	}

	private void EnableButton_CombineInven(bool _isEnable)
	{
		if (_isEnable)
		{
			if (null != btnCombine_Inven)
			{
				btnCombine_Inven.normalSprite = "Btn_Frame_04";
			}
		}
		else if (null != btnCombine_Inven)
		{
			btnCombine_Inven.normalSprite = "Btn_Frame_01";
		}
		if (null != btnCombine_Inven)
		{
			btnCombine_Inven.isEnabled = _isEnable;
		}
		if (null != obj_dimmed_combine_inven)
		{
			obj_dimmed_combine_inven.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// Same rule as SetDimmed_CombineInven, applied to the equip-side button, and it also returns
	/// the resulting enabled state.
	/// </summary>
	private bool SetDimmed_CombineEquip()
	{
		bool isEnable = true;
		if (itemInfo == null)
		{
			EnableButton_CombineEquip(false);
			return false;
		}
		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
		if (data != null && itemInfo.level >= data.maxlv)
		{
			TableDataItemLevelUpInfo levelUpInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(itemInfo.table_id);
			if (levelUpInfo != null && levelUpInfo.upgrade_id <= 0)
			{
				isEnable = false;
			}
		}
		EnableButton_CombineEquip(isEnable);
		return isEnable;
	}

	private void EnableButton_CombineEquip(bool _isEnable)
	{
		if (_isEnable)
		{
			if (null != btnCombine_Equip)
			{
				btnCombine_Equip.normalSprite = "Btn_Frame_04";
			}
		}
		else if (null != btnCombine_Equip)
		{
			btnCombine_Equip.normalSprite = "Btn_Frame_01";
		}
		if (null != btnCombine_Equip)
		{
			btnCombine_Equip.isEnabled = _isEnable;
		}
		if (null != obj_dimmed_combine_equip)
		{
			obj_dimmed_combine_equip.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// Equip is enabled only when the item's equip_job equals the current character id on the
	/// management screen.
	/// </summary>
	private void SetDimmed_ItemEquip()
	{
		bool isEnable = true;
		if (itemInfo == null)
		{
			EnableButton_ItemEquip(false);
			return;
		}
		if (itemInfo.equip_job != UI_CharManagement.instance.curCharId)
		{
			isEnable = false;
		}
		EnableButton_ItemEquip(isEnable);
	}

	private void EnableButton_ItemEquip(bool _isEnable)
	{
		if (_isEnable)
		{
			if (null != btnEquip)
			{
				btnEquip.normalSprite = "Btn_Frame_03";
			}
		}
		else if (null != btnEquip)
		{
			btnEquip.normalSprite = "Btn_Frame_01";
		}
		if (null != btnEquip)
		{
			btnEquip.isEnabled = _isEnable;
		}
		if (null != obj_dimmed_item_equip)
		{
			obj_dimmed_item_equip.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// Enabled whenever itemInfo is present. The label text is refreshed from isLock on each
	/// opening.
	/// </summary>
	private void SetDimmed_LockItem()
	{
		bool isEnable = true;
		if (itemInfo == null)
		{
			isEnable = false;
		}
		EnableButton_LockItem(isEnable);
	}

	/// <summary>
	/// Unlike the option and gem helpers, this keeps one sprite and changes only the label, enabled
	/// flag and overlay.
	/// </summary>
	private void EnableButton_LockItem(bool isEnable)
	{
		if (spriteLockItem != null)
		{
			CommonMethod.SetSprite(spriteLockItem, "UI/prefab/ATL_Common1/Btn_Frame_05");
		}
		if (labelLockItem != null)
		{
			if (itemInfo.isLock)
			{
				labelLockItem.text = CommonMethod.GetLocalText("IDS_Restore_UnButton");
			}
			else
			{
				labelLockItem.text = CommonMethod.GetLocalText("IDS_Button_Lock");
			}
		}
		if (btnLockItem != null)
		{
			btnLockItem.isEnabled = isEnable;
		}
		if (obj_dimmed_lock_item != null)
		{
			obj_dimmed_lock_item.SetActive(!isEnable);
		}
	}

	/// <summary>
	/// The button starts disabled and is enabled only when the base item row exists and its
	/// disassemble_item is non-zero.
	/// </summary>
	private void SetDimmed_DisassembleItem()
	{
		bool isEnable = false;
		if (itemInfo != null)
		{
			TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
			if (data != null && data.disassemble_item != 0)
			{
				isEnable = true;
			}
		}
		EnableButton_DisassembleItem(isEnable);
	}

	/// <summary>
	/// Besides enabling, this sets the button's own GameObject active, so items that cannot be
	/// disassembled hide the button entirely rather than dimming it.
	/// </summary>
	private void EnableButton_DisassembleItem(bool isEnable)
	{
		if (spriteDisassembleItem != null)
		{
			CommonMethod.SetSprite(spriteDisassembleItem, "UI/prefab/ATL_Common1/Btn_Frame_06");
		}
		if (labelDisassembleItem != null)
		{
			labelDisassembleItem.text = CommonMethod.GetLocalText("IDS_Disassemble_Item");
		}
		if (btnDisassembleItem != null)
		{
			btnDisassembleItem.gameObject.SetActive(isEnable);
			btnDisassembleItem.isEnabled = isEnable;
		}
		if (obj_dimmed_disassemble_item != null)
		{
			obj_dimmed_disassemble_item.SetActive(!isEnable);
		}
	}

	/// <summary>
	/// Transcendence is disabled when the item is fully developed, meaning random options at
	/// ITEM_RANDOM_OPTION_MAX, QualityGrade at least 4 and enchant at the table maximum. It is also
	/// disabled when the level is below transcendence_level. For example, level 40 with
	/// transcendence_level 50 is dimmed even if not fully developed.
	/// </summary>
	private void SetDimmed_TranscendenceEquip()
	{
		bool isEnable = true;
		if (itemInfo == null)
		{
			EnableButton_TranscendenceEquip(false);
			return;
		}
		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
		if (data != null)
		{
			if (itemInfo.equip_item.RandomAbility.Count >= UI_CharManagement.ITEM_RANDOM_OPTION_MAX && itemInfo.equip_item.QualityGrade >= 4 && itemInfo.equip_item.enchant_level >= data.enchant_max_level)
			{
				isEnable = false;
			}
			if (itemInfo.level < data.transcendence_level)
			{
				isEnable = false;
			}
		}
		EnableButton_TranscendenceEquip(isEnable);
	}

	private void EnableButton_TranscendenceEquip(bool isEnable)
	{
		if (btnTranscendence_Equip != null)
		{
			btnTranscendence_Equip.isEnabled = isEnable;
		}
		if (obj_dimmed_transcendence_equip != null)
		{
			obj_dimmed_transcendence_equip.SetActive(!isEnable);
		}
	}

	/// <summary>
	/// Same rule as SetDimmed_TranscendenceEquip, applied to the inventory-side button.
	/// </summary>
	private void SetDimmed_TranscendenceInven()
	{
		bool isEnable = true;
		if (itemInfo == null)
		{
			EnableButton_TranscendenceInven(false);
			return;
		}
		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
		if (data != null)
		{
			if (itemInfo.equip_item.RandomAbility.Count >= UI_CharManagement.ITEM_RANDOM_OPTION_MAX && itemInfo.equip_item.QualityGrade >= 4 && itemInfo.equip_item.enchant_level >= data.enchant_max_level)
			{
				isEnable = false;
			}
			if (itemInfo.level < data.transcendence_level)
			{
				isEnable = false;
			}
		}
		EnableButton_TranscendenceInven(isEnable);
	}

	private void EnableButton_TranscendenceInven(bool _isEnable)
	{
		if (btnTranscendence_Inven != null)
		{
			btnTranscendence_Inven.isEnabled = _isEnable;
		}
		if (obj_dimmed_transcendence_inven != null)
		{
			obj_dimmed_transcendence_inven.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// Only grade 5 and above qualify; a null itemInfo gives false. This only controls visibility,
	/// while the SetDimmed_Transcendence helpers decide whether the button is enabled.
	/// </summary>
	private bool CheckTranscendenceItem()
	{
		if (itemInfo == null)
		{
			return false;
		}
		if (itemInfo.grade < 5)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Routes a server reply by the send type stored earlier. Types other than EQUIP, TAKEOFF and
	/// CHANGE_RANDOMOPTION are ignored.
	/// </summary>
	public void NetworkComplete(eINVEN_PACKET_SEND_TYPE type)
	{
		switch (type)
		{
		case eINVEN_PACKET_SEND_TYPE.EQUIP:
			EquipItem_Complete();
			break;
		case eINVEN_PACKET_SEND_TYPE.TAKEOFF:
			TakeOff_Complete();
			break;
		case eINVEN_PACKET_SEND_TYPE.CHANGE_RANDOMOPTION:
			ChangeRandomOption_Complete();
			break;
		}
	}

	/// <summary>
	/// Refreshes the inventory and closes both popups. The lobby character model is updated only
	/// when the loaded scene is PRIVATELOBBY.
	/// </summary>
	public void EquipItem_Complete()
	{
		UI_CharManagement.instance.invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);
		UI_CharManagement.instance.CloseSelectPopup();
		UI_CharManagement.instance.CloseEquipPopup();
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
			if (Lobby.instance != null)
			{
				Lobby.instance.ChangeCharacterPart((int)partType, itemInfo.equip_item);
			}
			break;
		}
	}

	/// <summary>
	/// An item built from a fresh BaseEquipItem fills the emptied slot. The local itemInfo hides
	/// the inherited field, so the lobby also receives this empty item's equip_item for the part.
	/// </summary>
	public void TakeOff_Complete()
	{
		BaseEquipItem baseItem = new BaseEquipItem();
		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(baseItem);
		UI_CharManagement.instance.equipPanel.SetSlotData((int)partType, itemInfo);
		UI_CharManagement.instance.invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);
		UI_CharManagement.instance.CloseEquipPopup();
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
			if (Lobby.instance != null)
			{
				Lobby.instance.ChangeCharacterPart((int)partType, itemInfo.equip_item);
			}
			break;
		}
	}

	/// <summary>
	/// Reloads the item after its options change. It looks in the equipped items first and falls
	/// back to the inventory, using the inherited this.itemInfo only for the unique id.
	/// </summary>
	public void ChangeRandomOption_Complete()
	{
		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo();
		CommonClass.ItemInfo equipItem_Id = NetworkData.UserInfo.instance.GetEquipItem_Id(this.itemInfo.unique_id);
		if (equipItem_Id != null)
		{
			itemInfo = NetworkData.UserInfo.instance.GetEquipItem_Id(this.itemInfo.unique_id);
		}
		else
		{
			itemInfo = GameItem.instance.GetInventoryItem(this.itemInfo.unique_id);
		}
		if (itemInfo != null)
		{
			// A new ItemInfo is built from the found one before SetInfoData. The random-option
			// section and the open change-option panel are then refreshed from the found item's
			// abilities.
			SetInfoData(new CommonClass.ItemInfo(itemInfo));
			randomOptionInfo.InitItemRandomStatusInfo(itemInfo.equip_item);
			if (itemInfo != null && null != UI_CharManagement.instance && null != UI_CharManagement.instance.panel_itemChangeOption)
			{
				UI_CharManagement.instance.panel_itemChangeOption.UpdateOptionData(itemInfo.equip_item.RandomAbility);
			}
		}
	}
}
