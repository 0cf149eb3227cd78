/*
 * Runs the character equipment panel. It fills the slot widgets from a quick-equip item list,
 * rebuilds the 3D model parts and the weapon enchant effect, and shows the name, level, name
 * background, stat-point notice and up to four attribute rows. InitSlotData does the full setup
 * and forces the equipment view; UpdateCharEquipData repeats most of it for a given quick-equip
 * index. Item kinds 100–103 are remapped to slot indices 8–11 before indexing arrEquipSlots, so
 * that array must follow EQUIP_SLOT_TYPE order with at least 12 entries. The set-change and
 * costume-visibility taps only send requests, while UpdateShowCostume applies a visibility change
 * locally.
 */
#define ENABLE_LOGS2

using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;

public class UI_CharEquip : MonoBehaviour
{
	/// <summary>
	/// Indexed by EQUIP_SLOT_TYPE value. Entries 0–7 are equipment slots and 8–11 are costume
	/// slots, and EquipUIViewSetting shows one half and hides the other.
	/// </summary>
	public UI_EquipItemSlot[] arrEquipSlots;
	public UILabel lb_Name;
	public UILabel lb_Level;

    public UISprite img_namebg;
	public UISprite icon_new;
	/// <summary>
	/// These three arrays are parallel: row i uses icon i, name i and grade i, and AttributeSetting
	/// fills at most four rows.
	/// </summary>
	public UISprite[] attributeIcon = new UISprite[4];
	public UILabel[] attributeName = new UILabel[4];
	public UILabel[] attributeGrade = new UILabel[4];

	public GameObject attribute;
	public UI_InvenTap quick_equip_tap;

	// Item Slot Index (Same Table Slot Index)
	private enum EQUIP_SLOT_TYPE
	{	
		HEAD,
		ARMOR,
		CLOAK,
		WEAPON,
		RING,
		NECKLACE,
		BOOTS,
		HANDS,
		/// <summary>
		/// EquipUIViewSetting uses this value as the boundary: lower indices belong to the
		/// equipment view, this one and above to the costume view.
		/// </summary>
		HEAD_COSTUME,
		ARMOR_COSTUME,
		CLOAK_COSTUME,
		WEAPON_COSTUME,

		/// <summary>
		/// Slot count (12), used as the loop bound when switching views.
		/// </summary>
		MAX
	}
    
    private enum EQUIP_SLOT_VIEW_TYPE
    {
		EQUIP,
        COSTUME,

        MAX
    }

	/// <summary>
	/// Set by the OnTouch_SetTab_N handlers and sent by ClickedConfirm_SetChange. This is separate
	/// from UI_CharManagement.instance.select_quick_equip, which is what loads the slots.
	/// </summary>
	public int select_quick_equip { get; set; }

	public UISprite CostumeBtn;
	public UILabel CostumeBtnLabel;
	/// <summary>
	/// Index 0–3 is the costume slot number that the OnClick_ShowCostume_* handlers send: head,
	/// armor, cloak, weapon.
	/// </summary>
	public GameObject[] costumeViewChecker = new GameObject[4];

	/// <summary>
	/// Starts as MAX, so the toggle in CostumeButtonClick only alternates once InitSlotData has set
	/// it to EQUIP.
	/// </summary>
	private EQUIP_SLOT_VIEW_TYPE view_type = EQUIP_SLOT_VIEW_TYPE.MAX;

	/// <summary>
	/// Saved when the costume view opens and used to reselect the same inventory tab when the
	/// equipment view returns.
	/// </summary>
	public ItemCategory beforInvenTab = ItemCategory.ARMS;

	/// <summary>
	/// Lets InitObjectLink run only once, whether Awake or InitSlotData reaches it first.
	/// </summary>
	private bool isInit = false;

	void Awake()
	{
		if(!isInit)
			InitObjectLink();
	}

	/// <summary>
	/// Binds attribute to the child named AttributeStatus. If that child is missing, the value set
	/// in the inspector is kept.
	/// </summary>
	private void InitObjectLink()
	{
		Transform trans = null;

		trans = transform.Find("AttributeStatus");
		if(trans != null)
		{
			attribute = trans.gameObject;
			trans = null;
		}

		isInit = true;
	}		

	public void InitSlotData()
	{
		if(!isInit)
			InitObjectLink();

		int char_id = UI_CharManagement.instance.curCharId;
		int cur_quick_index = UI_CharManagement.instance.select_quick_equip;
        int jobStep = CommonMethod.GetLocalPlayerJobStep();

		// Slots and the model are refreshed before the labels. The quick-equip index comes from
		// UI_CharManagement, not from this class's select_quick_equip.
		UpdateEquipItems(cur_quick_index);

		SetName(char_id, jobStep);
		SetLeval();
        SetNameBg(char_id);
		SetNewMark();

		InitQuickEquipTab();

		// Syncs the four costume checkers with the visibility flags stored on the character.
		SetViewChecker(0, NetworkData.UserInfo.instance.Character.GetCostumeView(0));
		SetViewChecker(1, NetworkData.UserInfo.instance.Character.GetCostumeView(1));
		SetViewChecker(2, NetworkData.UserInfo.instance.Character.GetCostumeView(2));
		SetViewChecker(3, NetworkData.UserInfo.instance.Character.GetCostumeView(3));

		// The state and the layout are reset together, so the next CostumeButtonClick switches to
		// the costume view.
		view_type = EQUIP_SLOT_VIEW_TYPE.EQUIP;
		EquipUIViewSetting(EQUIP_SLOT_VIEW_TYPE.EQUIP);
	}

	public void InitQuickEquipTab()
	{
		if(quick_equip_tap != null)
		{
			int quick_index = UI_CharManagement.instance.select_quick_equip;

			quick_equip_tap.InitTab("Btn_Frame_02", "Btn_Frame_off");
			UpdateQuickEquipTab(quick_index);
		}
	}

	/// <summary>
	/// Same refresh as InitSlotData, but it uses the given quick-equip index and leaves the costume
	/// checkers and the current view as they are.
	/// </summary>
	public void UpdateCharEquipData(int _quick_index)
	{
		int char_id = UI_CharManagement.instance.curCharId;      // CHANGE CHAR
        int cur_quick_index = _quick_index;			            // CHANGE ITEM (EQUIP LIST)
        int jobStep = CommonMethod.GetLocalPlayerJobStep();

		UpdateEquipItems(cur_quick_index);

		SetName(char_id, jobStep);
		SetLeval();
		SetNameBg(char_id);
		SetNewMark();

		InitQuickEquipTab();
	}

	/// <summary>
	/// The slots come from the requested quick-equip list, but the model always uses
	/// GetCurrentCharEquipInfo. Previewing set 2 therefore fills the slots with set 2 items while
	/// the mesh shows the current equipment.
	/// </summary>
	public void UpdateEquipItems(int _quick_index)
	{
		List< CommonClass.ItemInfo > quickItemList = GameItem.instance.GetQuickEquipList(_quick_index);

		UpdatePartData(quickItemList);
		UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
	}

	public void UpdateEquipItems(List< CommonClass.ItemInfo > _listIitems)
	{
		UpdatePartData(_listIitems);
		UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
	}

	public void UpdateQuickEquipTab(int _quick_index)
	{
		// Tabs are zero-based and quick-equip indices start at 1, so quick index 1 selects tab 0.
		if(quick_equip_tap != null)
			quick_equip_tap.SetInvenTab(_quick_index - 1);
	}

	public void SetNewMark()
	{
		if(icon_new != null && SupportManager.instance != null)
		{
			icon_new.gameObject.SetActive(SupportManager.instance.GetNoticeStatPoint());
		}
	}
	
	/// <summary>
	/// _slot must be 0–3 because it indexes costumeViewChecker. The flag is stored first so that
	/// UpdateMesh builds the parts with the new visibility.
	/// </summary>
	public void UpdateShowCostume(int _slot, bool _isShow)
	{
		NetworkData.UserInfo.instance.Character.SetCostumeView(_slot, _isShow);
		costumeViewChecker[_slot].SetActive(_isShow);
		
		if(NetworkData.UserInfo.instance.Character != null)
			UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
	}

	/// <summary>
	/// Kinds 100–103 map to slots 8–11 (for example 103 → 11), and any other kind is used as the
	/// slot index directly. A kind outside 0–11 that is not remapped would index past the array.
	/// </summary>
	public void SetSlotData(int type, CommonClass.ItemInfo item)
	{
		//반지
		if(type == 103)
			type = 11;
		//귀걸이
		else if(type == 101)
			type = 9;
		//망토
		else if(type == 100)
			type = 8;
		//슬롯용 장신구
		else if(type == 102)
			type = 10;

		arrEquipSlots[type].SetSlot(item);
	}
	
	/// <summary>
	/// Unlike the getters below, this does not remap, so type must already be a slot index.
	/// </summary>
	public GameObject GetEquipSlot(int type)
	{
		return arrEquipSlots[type].gameObject;
	}
	
	/// <summary>
	/// Every slot is cleared first, so a slot with no matching item in the list ends up empty
	/// rather than keeping its old item.
	/// </summary>
	public void UpdatePartData(List<CommonClass.ItemInfo> _listEquip)
	{
		for (int i = 0 ; i < arrEquipSlots.Length ; i++)
		{
			arrEquipSlots[i].SetSlot_LeaderChar(null);
		}

		for (int i = 0 ; i < _listEquip.Count ; i++)
		{
			// Same kind-to-slot remap as SetSlotData.
			int iIndex = (int)_listEquip[i].item_kind;
			
			//반지
			if(iIndex == 103)
				iIndex = 11;
			//귀걸이
			else if(iIndex == 101)
				iIndex = 9;
			//망토
			else if(iIndex == 100)
				iIndex = 8;
			//슬롯용 장신구
			else if(iIndex == 102)
				iIndex = 10;

			arrEquipSlots[iIndex].SetSlot_LeaderChar(_listEquip[i]);
		}
	}

	/// <summary>
	/// Does nothing when no character model exists. Otherwise it swaps the model parts, then shows
	/// or hides the enchant effect according to the enchant level of item 3 in the character's
	/// current equip set.
	/// </summary>
	public void UpdateMesh(uint[] _itemIDs)
	{
		GameObject character = UI_CharManagement.instance.curCharModel;
		if (character == null) return;
		PlayerParts parts = character.GetComponent<PlayerParts>();
		if (parts != null)
		{
			parts.ChangeParts(_itemIDs);

			CommonClass.ItemInfo WID =GameItem.instance.GetQuickEquipItemData(NetworkData.UserInfo.instance.Character.EquipNum, 3);

			// The effect starts at enchant level 10: level 9 hides it, level 10 shows it.
			if(WID != null && WID.equip_item.enchant_level >= 10)
			{
				// The effect object is fetched once and cached on UI_CharManagement, so later
				// calls reuse it instead of fetching again.
				if(null == UI_CharManagement.instance.EnChantNode)
				{
					UI_CharManagement.instance.EnChantNode = EffectManager.instance.Fetch(CommonMethod.GetEnchantType(NetworkData.UserInfo.instance.data.LeaderCharater),new Vector3(0, 0, 0), Quaternion.identity, false);
				}

				if(null != UI_CharManagement.instance.EnChantNode )
				{
					// The effect is attached under this prop bone. SetEnchantEff also receives the
					// enchant level.
					Transform ParentTr = character.transform.Find("root_bone/Bip001/Bip001 Prop1");
					NetworkData.UserInfo.instance.SetEnchantEff(ParentTr, UI_CharManagement.instance.EnChantNode, WID.equip_item.enchant_level);
				}
			}
			else
			{
				// The cached effect is only deactivated, so a later call with level 10 or more can
				// reuse it.
				if(null != UI_CharManagement.instance.EnChantNode)
				{
					UI_CharManagement.instance.EnChantNode.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Returns 0 when the remapped slot holds no item.
	/// </summary>
	public long GetEquipUniqueID(int type)
	{
		//반지
		if(type == 103)
			type = 11;
		//귀걸이
		else if(type == 101)
			type = 9;
		//망토
		else if(type == 100)
			type = 8;
		//슬롯용 장신구
		else if(type == 102)
			type = 10;

		if (arrEquipSlots[type].itemInfo != null)
			return arrEquipSlots[type].itemInfo.unique_id;
		return 0;
	}
	
	/// <summary>
	/// Returns 0 when the remapped slot holds no item.
	/// </summary>
	public int GetEquipTableID(int type)
	{
		//반지
		if(type == 103)
			type = 11;
		//귀걸이
		else if(type == 101)
			type = 9;
		//망토
		else if(type == 100)
			type = 8;
		//슬롯용 장신구
		else if(type == 102)
			type = 10;

		if (arrEquipSlots[type].itemInfo != null)
			return arrEquipSlots[type].itemInfo.table_id;
		return 0;
	}
	
	/// <summary>
	/// Returns null when the remapped slot holds no item.
	/// </summary>
	public CommonClass.ItemInfo GetEquipItemInfo(int type)
	{
		//반지
		if(type == 103)
			type = 11;
		//귀걸이
		else if(type == 101)
			type = 9;
		//망토
		else if(type == 100)
			type = 8;
		//슬롯용 장신구
		else if(type == 102)
			type = 10;

		return arrEquipSlots[type].itemInfo;
	}

	/// <summary>
	/// If the job-step table has no row for this character and step, the label keeps its previous
	/// text.
	/// </summary>
	void SetName(int _char_id, int _jobStep)
	{
		TableDataJobStep<int> jobStepData = TableManager.instance.tableDataJobStep.GetData(_char_id, _jobStep);
		if(jobStepData != null)
		{
			lb_Name.text = CommonMethod.GetLocalText(jobStepData.stepName);
		}
	}

    /// <summary>
    /// Only these four character ids have a background sprite. For any other id bgName stays empty
    /// and the current sprite is left unchanged.
    /// </summary>
    void SetNameBg(int _id)
    {
        string bgName = string.Empty;

        switch (_id)
        {
            case 10101001:
                bgName = "info_character_01";
                break;

            case 10102001:
                bgName = "info_character_02";
                break;

            case 10103001:
                bgName = "info_character_03";
                break;

            case 10104001:
                bgName = "info_character_04";
                break;
        }

        if (img_namebg && bgName != string.Empty)
            img_namebg.spriteName = bgName;
    }

	void SetLeval()
	{
		int level = NetworkData.UserInfo.instance.Character.Level;

		if(lb_Level != null)
		{
			// For example, level 35 is shown as "35.".
			lb_Level.text = level.ToString() + ".";
		}
	}

	/// <summary>
	/// Passes the flag to the checker's slot component when it has one, and always shows or hides
	/// the checker object itself.
	/// </summary>
	void SetViewChecker(int _index, bool _isShow)
	{
		UI_EquipItemSlot checker = costumeViewChecker[_index].GetComponent<UI_EquipItemSlot>();
		if(checker != null)
		{
			checker.SetChecker(_isShow);
		}
		costumeViewChecker[_index].SetActive(_isShow);
	}

	/// <summary>
	/// Hides all four rows, sorts the character's attributes by Point from high to low, and fills
	/// rows in order with attributes whose Rate is above zero, stopping at four.
	/// </summary>
	public void AttributeSetting()
	{
		for(int i = 0 ; i < 4 ; i++)
		{
			if(attributeIcon[i].transform.parent)
				attributeIcon[i].transform.parent.gameObject.SetActive(false);
		}

		if(NetworkData.UserInfo.instance != null)
		{
			int iCount = 0;

			StatusData status = NetworkData.UserInfo.instance.GetCurrentCharacterStatusData();

			if(status != null)
			{
				List<AttributeData> list = new List<AttributeData>();
				list = status.GetAttributeList(ref list);


				// Compare puts the larger Point first.
				list.Sort(Compare);
				for(int i = 0 ; i < list.Count ; i++)
				{
					// Attributes with zero Rate are skipped without using up a row. For Points
					// [700 with rate 0, 500, 300], row 0 shows 500 and row 1 shows 300.
					if(list[i].Rate > 0.0f)
					{
						if(attributeIcon[iCount] != null)
						{
							CommonMethod.SetSprite(attributeIcon[iCount], GetAttributeIcon(list[i].ID));
							if(attributeIcon[iCount].transform.parent)
								attributeIcon[iCount].transform.parent.gameObject.SetActive(true);
						}

						if(attributeName[iCount] != null)
						{
							attributeName[iCount].text = list[i].StatusName;
							SetAttributeNameColor(attributeName[iCount], list[i].ID);
						}

						if(attributeGrade[iCount] != null)
						{
							attributeGrade[iCount].text = list[i].Grade;
							SetAttributeGradeColor(attributeGrade[iCount], (int)list[i].Point);
						}
						
						++iCount;
					}

					if(iCount >= 4)
						break;
				}
			}
		}
	}

	/// <summary>
	/// Ids not listed here get the default tint.
	/// </summary>
	void SetAttributeNameColor(UILabel _uiLabel, int id)
	{
		switch(id)
		{
		case 3201: case 3211://HP
			_uiLabel.color = new Color(1.00f, 0.36862746f, 0.36862746f);
			break;

		case 3202: case 3212://PHYSICAL
			_uiLabel.color = new Color(0.47843137f, 0.85882354f, 1.00f);
			break;

		case 3203: case 3213://MAGIC
			_uiLabel.color = new Color(1.00f, 0.8862745f, 0.5803922f);
			break;

		default:
			_uiLabel.color = new Color(0.8117647f, 0.7647059f, 0.9019608f);
			break;
		}
	}

	/// <summary>
	/// Points of 640 or more get the gradient: 640 is gradient, 639 is flat gray.
	/// </summary>
	void SetAttributeGradeColor(UILabel _uiLabel, int point)
	{
		if(640 <= point)
		{
			 _uiLabel.applyGradient = true;
			_uiLabel.color = new Color(1.00f, 1.00f, 1.00f);
			_uiLabel.gradientTop = new Color(1.00f, 0.93333334f, 0.6313726f);
			_uiLabel.gradientBottom = new Color(0.9098039f, 0.7019608f, 0.34509805f);
		}
		else
		{
			_uiLabel.applyGradient = false;
			_uiLabel.color = new Color(0.8235294f, 0.8235294f, 0.8235294f);
		}
	}

	/// <summary>
	/// Returns -1 when a has more Point than b, otherwise 1, including for equal points.
	/// </summary>
	int Compare(AttributeData a, AttributeData b)
	{
		if(a.Point > b.Point)
			return -1;
		return 1;
	}

	/// <summary>
	/// Only the listed ids look up an icon in the attribute table. Other ids, or a missing table
	/// row, give an empty sprite name.
	/// </summary>
	string GetAttributeIcon(int id)
	{
		string name = string.Empty;

		switch(id)
		{
		case 3221: case 3222: case 3223: case 3224: //hp init
		case 3231: case 3232: case 3233: case 3234: //atk init
		
		case 3201: case 3202: case 3203: //Result 공격력
		case 3211: case 3212: case 3213: //Result Hp
		
			TableDataAttribute data = TableManager.instance.tableDataAttribute.GetData(id);
			if(data != null)
			{
				name = data.icon;
			}
			break;
		}

		return name;
	}

	/// <summary>
	/// Requests a switch to the set chosen by the last OnTouch_SetTab_N tap.
	/// </summary>
	public void ClickedConfirm_SetChange()
	{
		if(WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_EquipItem_Set_Change(WorldMap_CM_Protocol.CM_EQUIPITEM_SET_CHANGE, select_quick_equip));
		}
	}

	/// <summary>
	/// Set 1 has no quest check. The popup's confirm button calls ClickedConfirm_SetChange.
	/// </summary>
	public void OnTouch_SetTab_1()
	{
		int set_index = 1;
		select_quick_equip = set_index;

		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Item_SetChangeDesc", new string[]{select_quick_equip.ToString()}), CommonMethod.GetLocalText("IDS_Item_SetChangeTitle"), ClickedConfirm_SetChange, null, null);
	}

	public void OnTouch_SetTab_2()
	{
		// Outside the tutorial, sets 2–6 are locked until quest 11023 exists and its reward is
		// claimed. During the tutorial this check is skipped.
		if(TutorialManager.instance.IsTutorial() == false)
		{
			QuestNodeInfo quest = QuestGuideManager.instance.FindQuest_ID(11023);
			if(quest == null)
			{
				LogMgr.Log(LogEnum.Default, "Error");
				return;
			}
			
			if(quest._qinfo.Reward == false)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}

		int set_index = 2;
		select_quick_equip = set_index;
		
		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Item_SetChangeDesc", new string[]{select_quick_equip.ToString()}), CommonMethod.GetLocalText("IDS_Item_SetChangeTitle"), ClickedConfirm_SetChange, null, null);
	}

	/// <summary>
	/// Same quest check as OnTouch_SetTab_2, here for set 3.
	/// </summary>
	public void OnTouch_SetTab_3()
	{
		if(TutorialManager.instance.IsTutorial() == false)
		{
			QuestNodeInfo quest = QuestGuideManager.instance.FindQuest_ID(11023);
			if(quest == null)
			{
				LogMgr.Log(LogEnum.Default, "Error");
				return;
			}
			
			if(quest._qinfo.Reward == false)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}

		int set_index = 3;
		select_quick_equip = set_index;
		
		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Item_SetChangeDesc", new string[]{select_quick_equip.ToString()}), CommonMethod.GetLocalText("IDS_Item_SetChangeTitle"), ClickedConfirm_SetChange, null, null);
	}

	/// <summary>
	/// Same quest check as OnTouch_SetTab_2, here for set 4.
	/// </summary>
	public void OnTouch_SetTab_4()
	{
		if(TutorialManager.instance.IsTutorial() == false)
		{
			QuestNodeInfo quest = QuestGuideManager.instance.FindQuest_ID(11023);
			if(quest == null)
			{
				LogMgr.Log(LogEnum.Default, "Error");
				return;
			}
			
			if(quest._qinfo.Reward == false)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}

		int set_index = 4;
		select_quick_equip = set_index;
		
		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Item_SetChangeDesc", new string[]{select_quick_equip.ToString()}), CommonMethod.GetLocalText("IDS_Item_SetChangeTitle"), ClickedConfirm_SetChange, null, null);
	}

	/// <summary>
	/// Same quest check as OnTouch_SetTab_2, here for set 5.
	/// </summary>
	public void OnTouch_SetTab_5()
	{
		if(TutorialManager.instance.IsTutorial() == false)
		{
			QuestNodeInfo quest = QuestGuideManager.instance.FindQuest_ID(11023);
			if(quest == null)
			{
				LogMgr.Log(LogEnum.Default, "Error");
				return;
			}
			
			if(quest._qinfo.Reward == false)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}
		
		int set_index = 5;
		select_quick_equip = set_index;
		
		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Item_SetChangeDesc", new string[]{select_quick_equip.ToString()}), CommonMethod.GetLocalText("IDS_Item_SetChangeTitle"), ClickedConfirm_SetChange, null, null);
	}

	/// <summary>
	/// Same quest check as OnTouch_SetTab_2, here for set 6.
	/// </summary>
	public void OnTouch_SetTab_6()
	{
		if(TutorialManager.instance.IsTutorial() == false)
		{
			QuestNodeInfo quest = QuestGuideManager.instance.FindQuest_ID(11023);
			if(quest == null)
			{
				LogMgr.Log(LogEnum.Default, "Error");
				return;
			}
			
			if(quest._qinfo.Reward == false)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}


		int set_index = 6;
		select_quick_equip = set_index;

		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Item_SetChangeDesc", new string[]{select_quick_equip.ToString()}), CommonMethod.GetLocalText("IDS_Item_SetChangeTitle"), ClickedConfirm_SetChange, null, null);
	}

	/// <summary>
	/// Works only when a head costume is set (nonzero). It asks the server to flip the stored flag
	/// and changes nothing locally.
	/// </summary>
	public void OnClick_ShowCostume_Haed()
	{
		if(NetworkData.UserInfo.instance.Character.GetCostume(0) != 0)
		{
			bool isShow = NetworkData.UserInfo.instance.Character.GetCostumeView(0);
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Costume_Setting_Change(WorldMap_CM_Protocol.CM_INVEN_COSTUME_SETTING_CHANGE, 0, !isShow));
		}
	}
	
	public void OnClick_ShowCostume_Armor()
	{
		if(NetworkData.UserInfo.instance.Character.GetCostume(1) != 0)
		{
			bool isShow = NetworkData.UserInfo.instance.Character.GetCostumeView(1);
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Costume_Setting_Change(WorldMap_CM_Protocol.CM_INVEN_COSTUME_SETTING_CHANGE, 1, !isShow));
		}
	}
	
	public void OnClick_ShowCostume_Cloak()
	{
		if(NetworkData.UserInfo.instance.Character.GetCostume(2) != 0)
		{
			bool isShow = NetworkData.UserInfo.instance.Character.GetCostumeView(2);
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Costume_Setting_Change(WorldMap_CM_Protocol.CM_INVEN_COSTUME_SETTING_CHANGE, 2, !isShow));
		}
	}
	
	public void OnClick_ShowCostume_Weapon()
	{
		if(NetworkData.UserInfo.instance.Character.GetCostume(3) != 0)
		{
			bool isShow = NetworkData.UserInfo.instance.Character.GetCostumeView(3);
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Costume_Setting_Change(WorldMap_CM_Protocol.CM_INVEN_COSTUME_SETTING_CHANGE, 3, !isShow));
		}
	}

	/// <summary>
	/// EQUIP shows slots 0–7, hides 8–11 and labels the button for costumes. Any other value does
	/// the reverse and labels the button for armor.
	/// </summary>
	private void EquipUIViewSetting(EQUIP_SLOT_VIEW_TYPE _type)
	{
		bool bupdate = true;

		if(_type.Equals(EQUIP_SLOT_VIEW_TYPE.EQUIP))
		{
			CostumeBtn.spriteName = "Btn_Costume_01";
			CostumeBtnLabel.text = CommonMethod.GetLocalText("IDS_costume");
			bupdate = true;
		}
		else
		{
			CostumeBtn.spriteName = "Btn_Inven_01";
			CostumeBtnLabel.text = CommonMethod.GetLocalText("IDS_System_Button_Armor");
			bupdate = false;
		}

		for(int i=0; i<(int)EQUIP_SLOT_TYPE.MAX; ++i)
		{
			if(i < (int)EQUIP_SLOT_TYPE.HEAD_COSTUME)
			{
				arrEquipSlots[i].gameObject.SetActive(bupdate);
			}
			else
			{
				arrEquipSlots[i].gameObject.SetActive(!bupdate);
			}
		}
	}

	/// <summary>
	/// Flips between the equipment and costume views and keeps the inventory tabs in sync. It then
	/// reloads the slots from the matching quick-equip list and rebuilds the model.
	/// </summary>
	public void CostumeButtonClick()
	{
		int quick_equip = 0;

		if(view_type.Equals(EQUIP_SLOT_VIEW_TYPE.EQUIP))
		{
			view_type = EQUIP_SLOT_VIEW_TYPE.COSTUME;
		}
		else if(view_type.Equals(EQUIP_SLOT_VIEW_TYPE.COSTUME))
		{
			view_type = EQUIP_SLOT_VIEW_TYPE.EQUIP;
		}

		EquipUIViewSetting(view_type);
		// The view is passed as 0 (EQUIP) or 1 (COSTUME).
		UI_CharManagement.instance.invenPanel.invenTap.TabUIViewSetting((int)view_type);

		if(view_type.Equals(EQUIP_SLOT_VIEW_TYPE.EQUIP))
		{
			quick_equip = UI_CharManagement.instance.select_quick_equip;

			if(beforInvenTab.Equals(ItemCategory.ARMS))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_WeaponTab();
			}
			else if(beforInvenTab.Equals(ItemCategory.PROTECTOR))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_ArmorTab();
			}
			else if(beforInvenTab.Equals(ItemCategory.ACCESSORY))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_AccessoryTab();
			}
			else if(beforInvenTab.Equals(ItemCategory.GEM))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_GemTab();
			}
			else if(beforInvenTab.Equals(ItemCategory.STONE))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_StoneTab();
			}
			else if(beforInvenTab.Equals(ItemCategory.CONSUM))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_ConsumTab();
			}
			else if(beforInvenTab.Equals(ItemCategory.ETC))
			{
				UI_CharManagement.instance.invenPanel.OnTouch_EtcTab();
			}

			if(attribute != null)
			{
				attribute.SetActive(true);
			}

			quick_equip_tap.gameObject.SetActive(true);
		}
		else if(view_type.Equals(EQUIP_SLOT_VIEW_TYPE.COSTUME))
		{
			beforInvenTab = UI_CharManagement.instance.invenPanel.curInvenTab;
			// Costume slots load from UI_CharManagement's static costume quick-equip index, not
			// the player's selected set.
			quick_equip = UI_CharManagement.costume_quick_equip;

			UI_CharManagement.instance.invenPanel.OnTouch_CostumeWeaponTab();

			SetViewChecker(0, NetworkData.UserInfo.instance.Character.GetCostumeView(0));
			SetViewChecker(1, NetworkData.UserInfo.instance.Character.GetCostumeView(1));
			SetViewChecker(2, NetworkData.UserInfo.instance.Character.GetCostumeView(2));
			SetViewChecker(3, NetworkData.UserInfo.instance.Character.GetCostumeView(3));

			if(attribute != null)
			{
				attribute.SetActive(false);
			}

			// A visible flag left on a slot with no costume is switched off. For example, if
			// costume 2 is 0 but its view flag is true, a false request is sent for slot 2.
			for(int i=0; i<4; ++i)
			{
				if(NetworkData.UserInfo.instance.Character.GetCostume(i) == 0)
				{
					if(NetworkData.UserInfo.instance.Character.GetCostumeView(i))
					{
						WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Costume_Setting_Change(WorldMap_CM_Protocol.CM_INVEN_COSTUME_SETTING_CHANGE, i, false));
					}
				}
			}

			quick_equip_tap.gameObject.SetActive(false);
		}

		// quick_equip is still 0 if view_type was neither EQUIP nor COSTUME.
		List<CommonClass.ItemInfo> itemList = GameItem.instance.GetQuickEquipList(quick_equip);
		UpdatePartData(itemList);

		if(NetworkData.UserInfo.instance.Character != null)
			UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
	}

}
