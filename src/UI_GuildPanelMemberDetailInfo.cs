/*
 * Shows one guild member's details: name, level, combat power and equipped items. Awake finds the
 * labels and the equip slots by path. Start registers for GUILD_USER_DATA and for the Member
 * display mode, and EventSetPanel fills everything from the CharacterStatus carried in the event
 * param.
 */
using UnityEngine;

public class UI_GuildPanelMemberDetailInfo : MonoBehaviour 
{
	UILabel label_nick_name;
	UILabel label_level;
	UILabel label_combatpower;

	/// <summary>
	/// One slot per equip type, sized by EQUIP_ITEM.TYPE.MAX. Each slot is stored at its type's
	/// index, so Equip entries can be placed by their EquipType directly.
	/// </summary>
	UI_EquipItemSlot[] arr_item_slot = new UI_EquipItemSlot[(int)EQUIP_ITEM.TYPE.MAX];

	//~Constructor~ 
	public UI_GuildPanelMemberDetailInfo()
	{
		
	}

	void Awake()
	{
		arr_item_slot[(int)EQUIP_ITEM.TYPE.WEAPON] = transform.Find("SpriteFrame/EquipSlot_Weapon").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.HEAD] = transform.Find("SpriteFrame/EquipSlot_Head").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.ARMOR] = transform.Find("SpriteFrame/EquipSlot_Armor").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.CLOAK] = transform.Find("SpriteFrame/EquipSlot_Cloak").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.NECK_LACE] = transform.Find("SpriteFrame/EquipSlot_Necklace").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.RING] = transform.Find("SpriteFrame/EquipSlot_Ring").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.CLOVE] = transform.Find("SpriteFrame/EquipSlot_Hands").GetComponent<UI_EquipItemSlot>();
		arr_item_slot[(int)EQUIP_ITEM.TYPE.PANTUFLE] = transform.Find("SpriteFrame/EquipSlot_Boots").GetComponent<UI_EquipItemSlot>();

		label_nick_name = transform.Find("SpriteFrame/LabelName").GetComponent<UILabel>();
		label_level = transform.Find("SpriteFrame/SpriteLevelCha/LabelLevel").GetComponent<UILabel>();
		label_combatpower = transform.Find("SpriteFrame/SpriteCombatpower/LabelCombatPower").GetComponent<UILabel>();
	}
	
	//~Start~ 
	void Start()
	{
		EventManager.EventObject event_object = null;
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_USER_DATA, gameObject);
		// Keyed on the UP mouse event type of the member row; the handler fills the panel from the
		// character passed with it.
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildScrollItemGuildMember.MouseEventType.UP, new EventManager.EventFunc(EventSetPanel), true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.AI_MODE, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Member, new EventManager.EventFunc(EventRefreshMemberDetail), true);//show
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Member, new EventManager.EventFunc(EventRefresNoMemberDetail), false);//hide

	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//Function...
	void SetActive(bool active_)
	{
		gameObject.SetActive(active_);
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//Create Event...
	public void CreateEventClickedCloseButton()
	{
		// Builds and registers the close event in one call, with no param data.
		EventManager.instance.CreateEventRegister((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_CLOSE_MEMBER_DETAIL_PANEL, EventManager.eEventDisseminate.None);
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//Event...
	void EventRefreshMemberDetail(EventManager.EventParam event_param_)
	{
		SetActive(true);
	}

	void EventRefresNoMemberDetail(EventManager.EventParam event_param_)
	{
		SetActive(false);
	}

	void EventSetPanel(EventManager.EventParam event_param_)
	{
		// Expects an EventParamShowGuildMember whose param is a CharacterStatus. The nickname
		// comes from the event param, not from the status.
		UI_GuildManager.EventParamShowGuildMember info = event_param_ as UI_GuildManager.EventParamShowGuildMember;
		CharacterStatus char_info = info.param as CharacterStatus;
		string nickName = info.nick_name;

		if(label_nick_name)
			label_nick_name.text = nickName;

		if (label_level)
			label_level.text = (char_info.Level < 10 ? "0" : string.Empty) + char_info.Level.ToString() + ".";

		if (label_combatpower)
			label_combatpower.text = char_info.TotalPower.ToString();

		// Clears every slot first, so a slot with no matching entry in Equip shows empty instead
		// of the previous member's item.
		for (int i = 0; i < arr_item_slot.Length; i++)
			arr_item_slot[i].SetSlot(null);

		for (int i = 0; i < char_info.Equip.Count; i++)
			arr_item_slot[char_info.Equip[i].EquipType].SetSlot(new CommonClass.ItemInfo(char_info.Equip[i]));
	}
}
