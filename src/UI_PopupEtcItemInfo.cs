/*
 * Shows a detail popup for material, secret-book, upgrade and other item types, and wires its
 * sell, equip, unequip and use buttons to actions. InitPopup is the entry point: it resolves the
 * UI children once through InitObjectLink and fills the shared item slot. It then fills the
 * description from the table for the item's type, sets the equip mark, and only then decides which
 * buttons show and whether they are enabled. Quest-scroll materials also get a quest objective and
 * a row of reward slots from SetQuestInfo and SetQuestRewardItem, which reuse slot objects across
 * openings. The click handlers read the itemInfo field set by InitPopup. They send requests
 * through WorldMap_PacketManager or route to other screens through SupportManager, and some
 * actions are gated behind tutorial quests.
 */
#define ENABLE_LOGS2
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using MMO;

public class UI_PopupEtcItemInfo : UI_PoupItemBase
{
	/// <summary>
	/// Root of the popup, found as Group_EtcItemInfo; OpenPopup and ClosePopup do nothing while it
	/// is null, and every other looked-up child sits under it.
	/// </summary>
	private GameObject group_popup;
	/// <summary>
	/// Created once in InitObjectLink under Item_Parent and refilled with the current item on every
	/// InitPopup.
	/// </summary>
	private UI_ItemObjectSlot itemSlot;

	private UILabel lb_desc;	// 아이템설명
	private UILabel lb_make_desc;	// 제작 설명. etc_make_localize 속성.

	/// <summary>
	/// Public, but InitObjectLink overwrites it whenever Group_EtcItemInfo/Frame/EquipMark exists.
	/// </summary>
	public GameObject equipMark;

	private UIButton btn_sell_small;
	private UIButton btn_sell_big;
	private UIButton btn_equip;
	private UIButton btn_unEquip;
	private UIButton btn_use;

	/// <summary>
	/// Overlays shown over the use and equip buttons while they are disabled; EnableButton_Use and
	/// EnableButton_Equip toggle them.
	/// </summary>
	private GameObject obj_dimmed_use;
    private GameObject obj_dimmed_equip;

	private UILabel lb_btn_use;

	// 퀘스트 관련 UI

	private GameObject obj_quest_info;
	/// <summary>
	/// Parent of the reward slots; SetQuestRewardItem moves it onto one of the two pivots below,
	/// depending on whether the slot count is odd or even.
	/// </summary>
	private GameObject obj_quest_reward;
	private GameObject obj_reward_pivot_odd;
	private GameObject obj_reward_pivot_even;
	private UILabel lb_quest_desc;


	/// <summary>
	/// Written only by SetEquipMark and read by SetButtons to choose between the equip and unequip
	/// buttons, so SetEquipMark has to run first.
	/// </summary>
	private bool isEquip = false;

	/// <summary>
	/// Set at the end of InitObjectLink, so the lookups, the slot creation and the even-pivot shift
	/// happen once, whether Awake or InitPopup gets there first.
	/// </summary>
	private bool isInit = false;

	/// <summary>
	/// Reward slot objects kept across openings; the list only grows, and surplus slots are hidden
	/// rather than destroyed.
	/// </summary>
	private List<GameObject> list_reward_items = new List<GameObject>();
	/// <summary>
	/// Half of this, 50, is added once to the even pivot's x in InitObjectLink.
	/// </summary>
	int reward_interval = 100;

	/// <summary>
	/// Holder for one quest reward passed to SetQuestRewardItem; entries with type 1 may have their
	/// id rewritten there before display.
	/// </summary>
	public class RewardInfo
	{
		public RewardInfo()
		{
			type = 0;
			id = 0;
			count = 0;
		}

		public RewardInfo( int _type, int _id, int _count )
		{
			type = _type;
			id = _id;
			count = _count;
		}

		public int type { get; set; }
		public int id { get; set; }
		public int count { get; set; }
	}

	/// <summary>
	/// Resolves child references on wake; InitPopup repeats the guarded call in case it runs before
	/// Awake has, for example while the object is inactive.
	/// </summary>
	void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}


	// public 함수들~~~~
	/*
		사용 스크립트 -> UI_CharManagement.cs
	*/
	public void OpenPopup(CommonClass.ItemInfo _item)
	{
		// Activating the group first matters: SetButtons only sets up the use and equip buttons
		// when they are active in the hierarchy.
		if (group_popup != null)
		{
			group_popup.SetActive(true);

			InitPopup(_item);
		}
	}

	public void ClosePopup()
	{
		if (group_popup != null)
		{
			// The click handlers all read itemInfo, so they depend on InitPopup having run since
			// the last close.
			itemInfo = null;
			group_popup.SetActive(false);
		}
	}
	// ~public 함수들


	// 초기 함수들~~~~
	public void InitPopup(CommonClass.ItemInfo _item)
	{
		if (!isInit)
		{
			InitObjectLink();
		}

		// Stored before anything else because the table lookups below, SetEnableEquipButton,
		// SetEnableUseButton and every click handler read itemInfo rather than _item.
		itemInfo = _item;

		SetInfoData(_item);

		if ( itemSlot )
		{
			itemSlot.SetSlotData( _item, ItemSlotSize.Small );
			itemSlot.SetViewOnly(true);
		}

		// 기본은 비활성화로 하고 시작한다.
		if (lb_make_desc != null)
		{
			// Hidden up front so a crafting note from a previously shown item does not linger;
			// only the material branch turns it back on.
			lb_make_desc.gameObject.SetActive(false);
		}

		// Every branch sets the description, the quest panel and the equip mark, so all three are
		// reset for each item; types other than the three named get no description.
		if (_item.item_type == ProductType.MaterialItem)
		{
			var materialData = TableManager.instance.tableMaterialItem.GetData( itemInfo.table_id );

			if( materialData == null )
			{
				if( lb_desc != null )
					lb_desc.gameObject.SetActive(false);
			}

			// Quest Scrool Item이라면, 퀘스트 리워드 UI를 Active
			if ( materialData.type == 10 || materialData.type == 11)
			{
				if( obj_quest_info != null )
				{
					obj_quest_info.SetActive(true);
				}

				// For quest scrolls, SetQuestInfo puts the quest objective into lb_desc and the
				// item's own description into lb_quest_desc, the reverse of the plain material
				// case below.
				SetQuestInfo(itemInfo.table_id);
			}
			else
			{
				// The plain description is looked up by the material's reference_id, not by its
				// table id.
				string itemDesc = GameItem.instance.GetItemDesc(materialData.reference_id);
				SetDesc(itemDesc);

				if (obj_quest_info != null)
				{
					obj_quest_info.SetActive(false);
				}
			}
			//착용 표시는 마켓에선 안보이게 한다.
			bool bMark = false;
			// The market view never shows the mark; elsewhere only types 15 to 17 ask UserInfo
			// whether this table id is equipped as a potion, and every other material shows no
			// mark.
			if ( !SupportManager.instance.IsMarket)
			{
				if (materialData.type == 15 || materialData.type == 16 || materialData.type == 17) // 아이템 분류 (포션(hp : 15, 마나 : 16, 기력 : 17))
				{
					bMark = NetworkData.UserInfo.instance.GetEquipPotion(itemInfo.table_id);
				}
			}
			// Also sets isEquip, which SetButtons reads at the end of this method.
			SetEquipMark(bMark);

			if (lb_make_desc != null)
			{
				// The crafting note appears only when make_local resolves to non-empty text.
				string make_desc = CommonMethod.GetLocalText(materialData.make_local);
				if (!string.IsNullOrEmpty(make_desc))
				{
					lb_make_desc.gameObject.SetActive(true);
					lb_make_desc.text = make_desc;
				}
			}
		}
		else if (_item.item_type == ProductType.SecretBook)
		{
			// Secret books and upgrade items show only their localized description and are never
			// marked as equipped; a missing table row hides the description.
			var skillSecretData = TableManager.instance.tableDataSkillSecretBook.GetData(itemInfo.table_id);
			if (skillSecretData != null)
			{
				var desc = CommonMethod.GetLocalText(skillSecretData.item_desc);
				SetDesc(desc);
			}
			else
			{
				if (lb_desc != null)
					lb_desc.gameObject.SetActive(false);
			}

			SetEquipMark(false);

			if (obj_quest_info != null)
			{
				obj_quest_info.SetActive(false);
			}
		}
		else if (_item.item_type == ProductType.UpgradeItem)
		{
			var upgradeData = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
			if (upgradeData != null)
			{
				var desc = CommonMethod.GetLocalText(upgradeData.item_desc);
				SetDesc(desc);
			}
			else
			{
				if (lb_desc != null)
					lb_desc.gameObject.SetActive(false);
			}

			if (obj_quest_info != null)
			{
				obj_quest_info.SetActive(false);
			}

			SetEquipMark(false);
		}
		else
		{
			if (lb_desc != null)
				lb_desc.gameObject.SetActive(false);

			if (obj_quest_info != null)
			{
				obj_quest_info.SetActive(false);
			}

			SetEquipMark(false);
		}

		// Runs last so it sees the isEquip value written by SetEquipMark in whichever branch ran.
		SetButtons(_item.item_type, partType);
	}
	// ~초기 함수들



	private void InitObjectLink()
	{
		// Every child is found by a fixed path under this transform, and a missing child leaves
		// its field null.
		Transform tmp = null;

		tmp = transform.Find("Group_EtcItemInfo");
		if (tmp != null)
		{
			group_popup = tmp.gameObject;
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/LB_ItemDesc");
		if (tmp != null)
		{
			lb_desc = tmp.GetComponent<UILabel>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/LB_MakeDesc");
		if (tmp != null)
		{
			lb_make_desc = tmp.GetComponent<UILabel>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Sell_Small");
		if (tmp != null)
		{
			btn_sell_small = tmp.GetComponent<UIButton>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Sell_Big");
		if (tmp != null)
		{
			btn_sell_big = tmp.GetComponent<UIButton>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Equip");
		if (tmp != null)
		{
			btn_equip = tmp.GetComponent<UIButton>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_UnEquip");
		if (tmp != null)
		{
			btn_unEquip = tmp.GetComponent<UIButton>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Use");
		if (tmp != null)
		{
			btn_use = tmp.GetComponent<UIButton>();
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Use/Btn_Image/img_dimmed");
		if (tmp != null)
		{
			obj_dimmed_use = tmp.gameObject;
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Equip/Btn_Image/img_dimmed");
		if (tmp != null)
		{
			obj_dimmed_equip = tmp.gameObject;
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Use/Btn_Image/LB_btn");
		if (tmp != null)
		{
			lb_btn_use = tmp.GetComponent<UILabel>();
		}
		tmp = transform.Find("Group_EtcItemInfo/Frame/EquipMark");
		if (tmp != null)
		{
			equipMark = tmp.gameObject;
		}
		// 퀘스트 스크롤 관련 UI
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/Group_QuestInfo");
		if (tmp != null)
		{
			obj_quest_info = tmp.gameObject;
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/Group_QuestInfo/Group_Reward");
		if ( tmp != null )
		{
			obj_quest_reward = tmp.gameObject;
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/Group_QuestInfo/Root_Pivot_odd_num");
		if ( tmp != null )
		{
			obj_reward_pivot_odd = tmp.gameObject;
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/Group_QuestInfo/Root_Pivot_even_num");
		if (tmp != null)
		{
			obj_reward_pivot_even = tmp.gameObject;
			// Shifted right by half the 100-unit slot step so an even number of slots ends up
			// centred. For example, two slots sit at 0 and -100, and the +50 pivot puts them at
			// -50 and +50 around the original pivot. Because of isInit this shift is applied only
			// once.
			obj_reward_pivot_even.transform.localPosition = new Vector3(obj_reward_pivot_even.transform.localPosition.x + (reward_interval / 2), obj_reward_pivot_even.transform.localPosition.y, obj_reward_pivot_even.transform.localPosition.z);
		}
		tmp = null;
		tmp = transform.Find("Group_EtcItemInfo/Frame/Group_QuestInfo/LB_QuestDesc");
		if (tmp != null)
		{
			lb_quest_desc = tmp.GetComponent<UILabel>();
		}

		// 아이템 슬롯
		var item_parent = transform.Find("Group_EtcItemInfo/Frame/Item_Parent").gameObject;
		// The slot is built once and parented under Item_Parent with an identity local transform,
		// so it sits at the parent's origin at the parent's scale.
		if ( itemSlot == null )
		{
			itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			itemSlot.gameObject.SetActive(true);
			if( item_parent != null)
			{
				itemSlot.gameObject.transform.parent = item_parent.transform;
			}
			itemSlot.gameObject.transform.localPosition = Vector3.zero;
			itemSlot.gameObject.transform.localRotation = Quaternion.identity;
			itemSlot.gameObject.transform.localScale = Vector3.one;
		}

		isInit = true;
	}

	// 초기화
	private void SetDesc(string _desc)
	{
		// Re-shows the label as well, since several InitPopup branches hide it when there is no
		// description.
		if (lb_desc != null)
		{
			if (!lb_desc.gameObject.activeSelf)
			{
				lb_desc.gameObject.SetActive(true);
			}

			lb_desc.text = _desc;
		}
	}

	/// <summary>
	/// Passing false both hides the mark and makes SetButtons show the equip button rather than
	/// unequip.
	/// </summary>
	private void SetEquipMark( bool _isEquip )
	{
		isEquip = _isEquip;
		if (equipMark != null)
		{
			equipMark.SetActive(_isEquip);
		}
	}
						  
	/// <summary>
	/// Potions and talismans get sell-small plus equip or unequip, chosen by isEquip. The use-type
	/// kinds get sell-small plus use. Every other material kind and every non-material type get
	/// only sell-big.
	/// </summary>
	private void SetButtons( ProductType _product_type, ItemKind _kind_type)
	{
		if ( _product_type == ProductType.MaterialItem )
		{
			switch ( _kind_type )
			{
				// 포션, 주문서
				case ItemKind.POTION_DOT:
				case ItemKind.POTION_INSTANT:
				case ItemKind.TALISMAN:
					{
						if (btn_sell_small != null)
						{
							btn_sell_small.gameObject.SetActive(true);
						}
						if (btn_sell_big != null)
						{
							btn_sell_big.gameObject.SetActive(false);
						}
						if (btn_equip != null)
						{
							btn_equip.gameObject.SetActive(!isEquip);
						}
						if (btn_unEquip != null)
						{
							btn_unEquip.gameObject.SetActive(isEquip);
						}
						if (btn_use != null)
						{
							btn_use.gameObject.SetActive(false);
						}
					}
					break;

				// 퀘스트 스크롤
				case ItemKind.Q_SCROLL:
				case ItemKind.Q_SCROLL_PARTY:

				// 재료
				case ItemKind.MATERIAL:

				// 기타, 연구일지
				case ItemKind.JOURNAL:

				// 버프주문서
				case ItemKind.REWARD_BUFF:
				case ItemKind.STELE_RAIDSLATE:
				case ItemKind.TICKET_RAIDSLATE:
				case ItemKind.GUILD_POINT_ITEM:
					{
						if (btn_sell_small != null)
						{
							btn_sell_small.gameObject.SetActive(true);
						}
						if (btn_sell_big != null)
						{
							btn_sell_big.gameObject.SetActive(false);
						}
						if (btn_equip != null)
						{
							btn_equip.gameObject.SetActive(false);
						}
						if (btn_unEquip != null)
						{
							btn_unEquip.gameObject.SetActive(false);
						}
						if (btn_use != null)
						{
							btn_use.gameObject.SetActive(true);
						}
					}
					break;

				default:
					{
						if (btn_sell_small != null)
						{
							btn_sell_small.gameObject.SetActive(false);
						}
						if (btn_sell_big != null)
						{
							btn_sell_big.gameObject.SetActive(true);
						}
						if (btn_equip != null)
						{
							btn_equip.gameObject.SetActive(false);
						}
						if (btn_unEquip != null)
						{
							btn_unEquip.gameObject.SetActive(false);
						}
						if (btn_use != null)
						{
							btn_use.gameObject.SetActive(false);
						}
					}
					break;
			}
		}
		else
		{
			if (btn_sell_small != null)
			{
				btn_sell_small.gameObject.SetActive(false);
			}
			if (btn_sell_big != null)
			{
				btn_sell_big.gameObject.SetActive(true);
			}
			if (btn_equip != null)
			{
				btn_equip.gameObject.SetActive(false);
			}
			if (btn_unEquip != null)
			{
				btn_unEquip.gameObject.SetActive(false);
			}
			if (btn_use != null)
			{
				btn_use.gameObject.SetActive(false);
			}
		}

		// Label and enable state are set only for a button that ended up visible.
		// activeInHierarchy is also false while Group_EtcItemInfo is inactive, so InitPopup on a
		// hidden popup leaves the previous label and state.
		if (btn_use != null)
		{
			if (btn_use.gameObject.activeInHierarchy)
			{
				// 버튼 라벨 & 활성화 설정
				SetUseButtonLabel(_product_type, _kind_type);
				SetEnableUseButton(_kind_type);
			}
		}

		if (btn_equip != null)
		{
			if (btn_equip.gameObject.activeInHierarchy)
			{
				SetEnableEquipButton(_product_type);
			}
		}
	}

	/// <summary>
	/// 장착 버튼 활성화 비활성화 설정
	/// </summary>
	private void SetEnableEquipButton(ProductType _product_type)
	{
		// Only materials are checked: the button is disabled when the table row is missing or the
		// player's level is below limit_lv, e.g. level 9 against limit_lv 10. Every other product
		// type stays enabled.
		bool isEnableButton = true;

		switch (_product_type)
		{
			case ProductType.MaterialItem:	// 장착 가능 여부 검사는 ItemKind.POTION_DOT, ItemKind.POTION_INSTANT, ItemKind.TALISMAN에만 있음. default 활성화 상태.
				// 레벨 체크
				if (isEnableButton)
				{
					// 아이템 레벨과 레벨 체크
					TableDataMaterialItem materialItemData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
					if (materialItemData != null )
					{
						if (NetworkData.UserInfo.instance.GetLevel() < materialItemData.limit_lv)
						{
							isEnableButton = false;
						}
					}
					else
					{
						isEnableButton = false;
					}
				}

				break;
		}

		EnableButton_Equip(isEnableButton);
	}

    /// <summary>
    /// 사용 버튼 활성화 비활성화 설정 (해금 레벨 및 아이템 레벨 체크)
    /// </summary>
	private void SetEnableUseButton(ItemKind _kind_type)
	{
		// JOURNAL and MATERIAL are disabled when UI main category 10 or 13 is missing or its
		// unlockLevel is above the player's level, and MATERIAL also needs the item's limit_lv to
		// be reached. Every other kind, including quest scrolls and buffs, stays enabled.
		bool isEnableButton = true;

		TableDataUIMainCategory uiMainCategoryData = null;

		switch (_kind_type)
		{
			case ItemKind.JOURNAL:
				uiMainCategoryData = TableManager.instance.tableDataUIMainCategory.GetData(10);
				if (uiMainCategoryData != null) // 연구일지 - 수집품관리
				{
					// 해금 조건 만족 체크
					if (uiMainCategoryData.unlockLevel > NetworkData.UserInfo.instance.GetLevel())
					{
						isEnableButton = false;
					}
				}
				else
				{
					isEnableButton = false;
				}
				break;

			case ItemKind.MATERIAL:
				uiMainCategoryData = TableManager.instance.tableDataUIMainCategory.GetData(13);
				if (uiMainCategoryData != null) // 재료 - 제작
				{
					// 해금 조건 만족 체크
					if (uiMainCategoryData.unlockLevel > NetworkData.UserInfo.instance.GetLevel())
					{
						isEnableButton = false;
					}
				}
				else
				{
					isEnableButton = false;
				}

				// Equality passes: a player at level 20 with limit_lv 20 keeps the button enabled.
				if (isEnableButton)
				{
					// 아이템 레벨과 레벨 체크
					TableDataMaterialItem materialItemData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
					if (materialItemData != null)
					{
						if (materialItemData.limit_lv > NetworkData.UserInfo.instance.GetLevel())
						{
							isEnableButton = false;
						}
					}
					else
					{
						isEnableButton = false;
					}
				}
				break;
		}

		EnableButton_Use(isEnableButton);
	}

	// 버튼의 라벨 설정
	/// <summary>
	/// 기타아이템 상세정보창의 사용버튼 라벨을 설정해줍니다.
	/// </summary>
	private void SetUseButtonLabel(ProductType _product_type, ItemKind _kind_type)
	{
		// The kinds grouped here match the branches of OnClick_UseItem, so each label sits on the
		// action that will run.
		if (lb_btn_use != null)
		{
			if (_product_type == ProductType.MaterialItem)
			{
				switch (_kind_type)
				{
					// 연구일지
					case ItemKind.JOURNAL:
						{
							lb_btn_use.text = CommonMethod.GetLocalText("IDS_Button_JournalMove");
						}
						break;

					// 제작 재료.
					case ItemKind.TICKET_RAIDSLATE:
					case ItemKind.MATERIAL:
						{
							lb_btn_use.text = CommonMethod.GetLocalText("IDS_Button_MakeItemMove");
						}
						break;

					case ItemKind.STELE_RAIDSLATE:
						{
							lb_btn_use.text = CommonMethod.GetLocalText("IDS_Party_Teleport_Btn");
						}
						break;

					default:
						{
							lb_btn_use.text = CommonMethod.GetLocalText("IDS_Inventory_Use");
						}
						break;
				}
			}
			else
			{
				lb_btn_use.text = CommonMethod.GetLocalText("IDS_Inventory_Use");
			}
		}
	}

	/// <summary>
	/// Reaches the quest scroll row through the material row's questID. If either row is missing it
	/// returns before touching the description or rewards, leaving whatever the previous item set.
	/// </summary>
	private void SetQuestInfo( int _item_id )
	{
		var materialItemData = TableManager.instance.tableMaterialItem.GetData(_item_id);
		if (materialItemData == null)
		{
			return;
		}

		var questScrollData = TableManager.instance.tableDataQuestScroll.GetData( materialItemData.questID );
		if( questScrollData == null )
		{
			return;
		}

		if ( obj_quest_info != null && !obj_quest_info.activeSelf )
		{
			obj_quest_info.SetActive(true);
		}

		var questDesc = CommonMethod.GetQuestLocalText(questScrollData.localize_description);
		// Progress is always shown from 0, as the objective text followed by " 0/" and the
		// formatted count_condition.
		questDesc = questDesc + " 0/" + CommonMethod.GetCommaText( questScrollData.count_condition );

		SetDesc(questDesc);

		if (lb_quest_desc != null)
		{
			lb_quest_desc.text = GameItem.instance.GetItemDesc(materialItemData.reference_id);
		}

		// Experience and gold are always listed with type 0, so they skip the id conversion in
		// SetQuestRewardItem. A third reward is added only for a positive reward1_id, giving two
		// or three slots.
		var rewardList = new List<RewardInfo>();

		rewardList.Add(new RewardInfo(0, 50000006, questScrollData.rewardExp));	// 경험치
		rewardList.Add(new RewardInfo(0, 50000001, questScrollData.rewardGold));	// 골드

		if ( questScrollData.reward1_id > 0)
		{
			rewardList.Add(new RewardInfo( questScrollData.reward1_type, questScrollData.reward1_id, questScrollData.reward1_conunt));
		}
		SetQuestRewardItem( rewardList );
	}

	/// <summary>
	/// Grows the slot pool and lays it out only when the pool size differs from the reward count.
	/// It then shows the first _info.Count slots and fills each one. A null or empty list returns
	/// and leaves the old slots as they were.
	/// </summary>
	private void SetQuestRewardItem( List<RewardInfo> _info )
	{
		if ( _info == null || _info.Count == 0)
		{
			return;
		}

		// 보상 아이템 갯수와 슬롯 갯수 체크
		if ( _info.Count != list_reward_items.Count)
		{
			if ( _info.Count > list_reward_items.Count)
			{
				// Only the shortfall is instantiated, e.g. three rewards with two pooled slots
				// adds one.
				int _max = _info.Count - list_reward_items.Count;

				for ( int i = 0; i < _max; i++)
				{
					GameObject obj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/Reward_slot_FX", false)) as GameObject;
					if ( obj == null )
					{
						continue;
					}
					obj.transform.parent = obj_quest_reward.transform;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
					// The new slot takes this popup's layer, and the same layer's name is passed
					// to initUI below.
					obj.layer = this.gameObject.layer;

					list_reward_items.Add( obj );
				}
			}

			// 슬롯 위치 설정
			int side = 1;
			for ( int i = 0; i < list_reward_items.Count; i++)
			{
				if ( list_reward_items[i] == null )
				{
					continue;
				}

				if ( (i) % 2 == 0)	// 짝수의 경우,
				{
					side = 1;
				}
				else
				{
					side = -1;
				}

				// Integer division fans the slots out from the centre: i=0 gives 0, i=1 gives
				// -100, i=2 gives 100, i=3 gives -200.
				float xPos = side * ( (i + 1) / 2 ) * 100;

				list_reward_items[i].transform.localPosition = new Vector3( xPos, 0, 0);
			}

			// 피벗 변경
			if ( obj_quest_reward != null )
			{
				// An odd count is symmetric around 0 and uses the odd pivot. An even count relies
				// on the even pivot's +50 shift from InitObjectLink to centre it.
				if ( list_reward_items.Count % 2 == 0)
				{
					obj_quest_reward.transform.localPosition = obj_reward_pivot_even.transform.localPosition;
				}
				else
				{
					obj_quest_reward.transform.localPosition = obj_reward_pivot_odd.transform.localPosition;
				}
			}
		}

		// 보상 아이템 슬롯 활성화
		for ( int i = 0; i < list_reward_items.Count; i++)
		{
			// Slots beyond the reward count are hidden rather than removed, so a later opening
			// with more rewards can reuse them.
			if ( i >= _info.Count )
			{
				list_reward_items[i].SetActive(false);
			}
			else
			{
				list_reward_items[i].SetActive(true);
			}
		}

		// 보상 정보 설정
		for ( int i = 0; i < _info.Count; i++)
		{
			var script = list_reward_items[i].GetComponent<UI_Quest_RewardSlot>();
			if ( script == null )
			{
				continue;
			}

			int changeType = _info[i].type;
			switch( changeType )
			{
				// 기본 재화 아이템인 경우, 아이템 ID가 변경되었는지 확인합니다.
				case 1:
					{
						// 기본 재화 아이템 ID 변경에 대한 처리.
						int convert_id = GlobalUtil.Convert_BaseInfoItem(_info[i].id.ToString());
						// A result of -1 keeps the original id; any other result replaces it in
						// the caller's RewardInfo, which is changed in place.
						if (convert_id != -1)
						{
							// 변경된 아이템 ID 부여
							_info[i].id = convert_id;
						}
					}
					break;
			}
			// The icon path is looked up after any conversion, so it matches the id passed to
			// initUI.
			script.initUI(_info[i].id, _info[i].type, _info[i].count, GameItem.instance.GetIconSpritePath(_info[i].type, _info[i].id), -1, false, LayerMask.LayerToName( this.gameObject.layer ) );
		}
	}

	// ~초기화

	// 장착 버튼 활성화 관련 함수
	public void EnableButton_Equip( bool _isEnable )
	{
		// When disabled, the frame sprite switches, clicks are blocked through isEnabled and the
		// dimmed overlay appears; enabling reverses all three.
		if (_isEnable)
		{
			if (btn_equip != null)
			{
                btn_equip.normalSprite = "Btn_Frame_02";
            }
        }
		else
		{
			if (btn_equip != null)
            {
                btn_equip.normalSprite = "Btn_Frame_01";
            }
        }

		if (btn_equip != null)
		{
			btn_equip.isEnabled = _isEnable;
		}

		if (obj_dimmed_equip != null)
		{
			obj_dimmed_equip.SetActive(!_isEnable);
		}
	}

	// 사용 버튼 활성화 관련 함수
	public void EnableButton_Use(bool _isEnable)
	{
		// Same three steps as EnableButton_Equip, applied to the use button and its overlay.
		if (_isEnable)
		{
			if (btn_use != null)
			{
                btn_use.normalSprite = "Btn_Frame_02";
            }
        }
		else
		{
			if (btn_use != null)
            {
                btn_use.normalSprite = "Btn_Frame_01";
			}
        }

		if (btn_use != null)
		{
			btn_use.isEnabled = _isEnable;
		}

		if (obj_dimmed_use != null)
		{
			obj_dimmed_use.SetActive(!_isEnable);
		}
	}
	// ~장착 버튼 활성화 관련 함수



	// 버튼 이벤트~~~~

	// 창 닫기.
	public void OnClick_Close()
	{
		// Closing goes through UI_CharManagement and only while it is in inventory mode; otherwise
		// the click does nothing.
		if (UI_CharManagement.instance != null)
		{
			if (UI_CharManagement.instance.IsInventory)
			{
				UI_CharManagement.instance.CloseEtcItemPopup();
			}
		}
    }

	// 판매 버튼.
	public void OnClick_Sell()
	{
		// Materials whose Sell_Type is 1 get a tooltip instead of the sell dialog. Other
		// materials, materials without a table row and non-material items all go straight to
		// OpenSellCostItem.
		if (UI_CharManagement.instance != null)
		{
			if (itemInfo.item_type == ProductType.MaterialItem)
			{
				TableDataMaterialItem data_mat = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
				if (data_mat != null)
				{
					if (data_mat.Sell_Type.Equals(1))
					{
						CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_ITEM_SELL_NOT"));
						return;
					}
				}
			}
			UI_CharManagement.instance.OpenSellCostItem(itemInfo.item_category, itemInfo);
		}
	}

	// 포션 및 주문서 장착 버튼.
	public void OnClick_Equip()
	{
		// Outside the tutorial, potions need quest 11010 and talismans need quest 11008 to be
		// found with Reward set. The tutorial step advances only inside the tutorial, where those
		// checks are skipped, so their early returns never skip it.
		if (WorldMap_PacketManager.instance != null)
		{
			// Any kind other than potion or talisman leaves the slot type at 0.
			int type = 0;

			if (itemInfo.item_kind == ItemKind.POTION_DOT
				|| itemInfo.item_kind == ItemKind.POTION_INSTANT)
			{
				// 사용 가능여부 체크 : 튜토리얼 기간이 아니라면, 11010에 해당하는 퀘스트가 완료 상태여햐 한다.
				if ( !TutorialManager.instance.IsTutorial() )
				{
					QuestNodeInfo qInfo = QuestGuideManager.instance.FindQuest_ID(11010);
					// A null quest is logged and the equip stops there.
					if ( qInfo == null )
					{
						LogMgr.Log(LogEnum.Default, "Error");
						return;
					}

					// 서버 통신이 완료되지 않은 상태.
					if (!qInfo._qinfo.Reward)
					{
						CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
						return;
					}
				}

				// Reached only after the quest checks pass, or during the tutorial.
				type = (int)CommonClass.QuickSlot.potion_slot;
			}
			else if (itemInfo.item_kind == ItemKind.TALISMAN)
			{
				// 사용 가능여부 체크 : 튜토리얼 기간이 아니라면, 11008에 해당하는 퀘스트가 완료 상태여햐 한다.
				if (!TutorialManager.instance.IsTutorial())
				{
					QuestNodeInfo qInfo = QuestGuideManager.instance.FindQuest_ID(11008);
					if (qInfo == null)
					{
						LogMgr.Log(LogEnum.Default, "Error");
						return;
					}

					// 서버 통신이 완료되지 않은 상태.
					if (!qInfo._qinfo.Reward)
					{
						CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
						return;
					}
				}

				type = (int)CommonClass.QuickSlot.talisman_slot;
			}

			Request_QuickSlot_Change packet = null;

			// The field protocol is the default; the lobby protocol wins whenever a WorldMapLobby
			// instance exists, even if a field manager is also present.
			WorldMap_CM_Protocol proto = WorldMap_CM_Protocol.FIELD_CM_HERO_QUICKSLOTCHANGE;

			if (WorldMapLobby.instance != null)
			{
				proto = WorldMap_CM_Protocol.LOBBY_CM_HERO_QUICKSLOTCHANGE;
			}
			else if (WorldMap_FieldManager.instance != null)
			{
				proto = WorldMap_CM_Protocol.FIELD_CM_HERO_QUICKSLOTCHANGE;
			}

			packet = new Request_QuickSlot_Change(proto, type, itemInfo.table_id);


			WorldMap_PacketManager.instance.SendPacket(packet);
		}

		if (TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
	}

	// 포션 및 주문서 해제 버튼
	public void OnClick_UnEquip()
	{
		// Sends the same quick-slot request as equipping, but with item id 0 for the potion or
		// talisman slot, and with no quest checks.
		if (WorldMap_PacketManager.instance != null)
		{
			int type = 0;

			if (itemInfo.item_kind == ItemKind.POTION_DOT
				|| itemInfo.item_kind == ItemKind.POTION_INSTANT)
			{
				type = (int)CommonClass.QuickSlot.potion_slot;
			}
			else if (itemInfo.item_kind == ItemKind.TALISMAN)
			{
				type = (int)CommonClass.QuickSlot.talisman_slot;
			}

			Request_QuickSlot_Change packet = null;

			WorldMap_CM_Protocol proto = WorldMap_CM_Protocol.FIELD_CM_HERO_QUICKSLOTCHANGE;

			if (WorldMapLobby.instance != null)
			{
				proto = WorldMap_CM_Protocol.LOBBY_CM_HERO_QUICKSLOTCHANGE;
			}
			else if (WorldMap_FieldManager.instance != null)
			{
				proto = WorldMap_CM_Protocol.FIELD_CM_HERO_QUICKSLOTCHANGE;
			}

			packet = new Request_QuickSlot_Change(proto, type, 0);


			WorldMap_PacketManager.instance.SendPacket(packet);
		}

		if (TutorialManager.instance != null)
		{
			if (TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}
	}

	// 도움주문서, 재료, 연구일지 사용 버튼
	public void OnClick_UseItem()
	{
		// The tutorial step advances first, before any check below can return.
		if (TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
		if( itemInfo.item_kind == ItemKind.Q_SCROLL_PARTY || itemInfo.item_kind == ItemKind.Q_SCROLL )
		{
			// 사용 가능여부 체크 : 튜토리얼 기간이 아니라면, 11012에 해당하는 퀘스트가 완료 상태여햐 한다.
			if (!TutorialManager.instance.IsTutorial())
			{
				QuestNodeInfo qInfo = QuestGuideManager.instance.FindQuest_ID(11012);
				if (qInfo == null)
				{
					LogMgr.Log(LogEnum.Default, "Error");
					return;
				}

				// 서버 통신이 완료되지 않은 상태.
				if (!qInfo._qinfo.Reward)
				{
					CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
					return;
				}
			}

			// Q_SCROLL_PARTY타입의 사용 규칙을 변경. 
			switch (GlobalUtil.GetApplicationLoaded_SceneType())
			{
				// 퀘스트 스크롤을 사용할 수 없는 명단 목록.
				case E_SceneType.PRIVATELOBBY:
				case E_SceneType.ADEVENTURE:
				case E_SceneType.SEALSTONE:
				case E_SceneType.PERFORM:
				case E_SceneType.INFERNO:
				case E_SceneType.MUTU:
					// These scenes, and any scene not listed, send no use request.
					break;
				// Lobby-like scenes use the lobby protocol and the field uses the field protocol;
				// both ask to use one of this table id.
				case E_SceneType.LOBBY:
				case E_SceneType.GUILDLOBBY:
				case E_SceneType.BASE:
				case E_SceneType.GUILD:
					{
						// 로비
						WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.LOBBY_CM_ITEM_USE, (uint)itemInfo.table_id, 1));
					}
					break;
				case E_SceneType.FIELD:
					{
						// 필드
						WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.FIELD_CM_ITEM_USE, (uint)itemInfo.table_id, 1));
					}
					break;
			}

			// 퀘스트 도우미 주문서 사용시, 사운드 출력
			// MISSION START 사운드 출력
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGE_START));
		}
		// 연구일지
		else if (itemInfo.item_kind == ItemKind.JOURNAL)
		{
			// 연구일지는 해당 Tag로 이동시켜주기
			TableDataMaterialItem materialData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
			// The collection opens on the page given by JopId1, which is set after CloseUIAll and
			// before CollectionBookOpen; a missing row only closes UI 0.
			if (materialData != null)
			{
				SupportManager.instance.CloseUIAll();
				SupportManager.instance.CollectionBookLink = materialData.JopId1;
				SupportManager.instance.CollectionBookOpen();
			}
			else
			{
				SupportManager.instance.CloseUI(0);
			}
		}
		else if ((itemInfo.item_kind == ItemKind.MATERIAL) || (itemInfo.item_kind == ItemKind.TICKET_RAIDSLATE))
		{
			// 재료는 해당 okey나 제작 다이얼로그로 이동시켜주기
			TableDataMaterialItem materialData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
			// Fatory_Type 0 opens crafting on the leader character's tab, 1 opens a warp popup for
			// JopId4, and any other value does nothing.
			if (materialData != null)
			{
				// 제작 창으로 이동.
				if (materialData.Fatory_Type.Equals(0))
				{
					SupportManager.instance.CloseUIAll();

					int open_tab_id = 0;

					// A leader id that matches none of the four cases opens tab 0.
					switch (NetworkData.UserInfo.instance.data.LeaderCharater)
					{
						// 검성
						case 10101001:
							open_tab_id = materialData.JopId1;
							break;

						// 마검사
						case 10102001:
							open_tab_id = materialData.JopId2;
							break;

						// 마법사
						case 10103001:
							open_tab_id = materialData.JopId3;
							break;

						// 격투가
						case 10104001:
							open_tab_id = materialData.JopId4;
							break;
					}

					SupportManager.instance.MakeItemLinkId = open_tab_id;
					SupportManager.instance.OpenMakeItem(0);
				}
				else if (materialData.Fatory_Type.Equals(1))
				{
					SupportManager.instance.OpenWarpMovePopup(CommonMethod.GetLocalText(materialData.Specal_Materia_Localize), materialData.JopId4);
				}
			}
			else
			{
				SupportManager.instance.CloseUI(0);
			}

		}
		else if (itemInfo.item_kind == ItemKind.STELE_RAIDSLATE)
		{
			// Confirmation popup whose confirm action is WarpMove; 57001001 is the same item id
			// whose amount WarpMove checks before moving.
			CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Quest_DirectMove"), 1, 57001001, CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove"), WarpMove, null, UI_Common.CostType.MATERIALITEM, false);
		}
		else
		{
			// Reward buffs first check whether a buff of the same group is already active on the
			// local player; other kinds fall straight through to the count-use request.
			if (itemInfo.item_kind == ItemKind.REWARD_BUFF)
			{
				// 해당 보상 버프가 인게임 내에서 활성화 중인지 확인
				bool isInGameState = false;

				// Only the field and lobby-like scenes can detect an overlap; in any other scene
				// isInGameState stays false. A missing material or world buff row returns without
				// sending anything.
				switch (GlobalUtil.GetApplicationLoaded_SceneType())
				{
					case E_SceneType.FIELD:
						{
							var materialData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
							if (materialData == null)
							{
								return;
							}

							var worldBuffData = TableManager.instance.tableDataWorldBuff.GetData( materialData.consum_statusID );
							if( worldBuffData == null )
							{
								return;
							}

							// 중복 상태 확인.
							var player = WorldMap_FieldManager.instance.GetLocalPlayerController();
							if (player != null)
							{
								isInGameState = player.buffState.CheckGroupBuffID(worldBuffData.reference_id, worldBuffData.groupID);
							}
						}
						break;

					case E_SceneType.LOBBY:
					case E_SceneType.GUILDLOBBY:
					case E_SceneType.BASE:
					case E_SceneType.GUILD:
						{
							var materialData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
							if (materialData == null)
							{
								return;
							}

							var worldBuffData = TableManager.instance.tableDataWorldBuff.GetData(materialData.consum_statusID);
							if (worldBuffData == null)
							{
								return;
							}

							// 중복 상태 확인.
							var localController = WorldMapLobby.instance.GetLocalPlayerController();
							if (localController != null)
							{
								isInGameState = localController.CheckGroupBuffID(worldBuffData.reference_id, worldBuffData.groupID);
							}
						}
						break;
				}

				// On overlap, the request moves to the popup's button, which runs
				// SendInvenCountUsePacket; the return keeps the request below from also being sent
				// now.
				if (isInGameState == true)
				{
					// 중복 적용이 일어날 경우, 경고 창을 친다.
					var Desc = CommonMethod.GetLocalText("IDS_RewardBuff_Overlap_Desc");
					var Title = CommonMethod.GetLocalText("IDS_RewardBuff_Overlap_Title");
					CommonMethod.CreateEventOpenTitlePopup_OneBtn(Desc, Title, SendInvenCountUsePacket);
					return;
				}
				else
				{
					var materialData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
					if (materialData == null)
					{
						return;
					}

					// Same guild check, notice and sound as SendInvenCountUsePacket, done inline
					// before falling through to the shared request below.
					if ( UseItemException( materialData.consum_statusID ) )
					{
						CommonMethod.CreateEventOpenSystemNotice( CommonMethod.GetLocalText( "IDS_Guild_Buff_Item_Use_Error" ) );
						return;
					}

					CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_RewardBuff_UseEffect", new string[] { CommonMethod.GetLocalText(materialData.name_kor) } ) );

					// 버프 효과음 적용.
					if ((materialData.consum_statusID >= 2007 && materialData.consum_statusID <= 2010) || (materialData.consum_statusID >= 300 && materialData.consum_statusID <= 420))
					{
						SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_SHOP_BUY));
					}
				}
			}

			// 시간제한이 없는 상황.
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_Use(WorldMap_CM_Protocol.CM_INVEN_COUNT_USE, itemInfo.table_id));
		}

		// ~도움주문서, 재료, 연구일지 사용 버튼
	}

	/// <summary>
	/// Runs when the overlap popup's button is pressed, and it reads itemInfo at that moment. It
	/// repeats the table lookup and guild check, then shows the notice, plays the sound for the
	/// listed status ids and sends the count-use request.
	/// </summary>
	private void SendInvenCountUsePacket()
	{
		var materialItemData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
		if (materialItemData == null)
		{
			return;
		}

		if (UseItemException( materialItemData.consum_statusID))
		{
			CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Guild_Buff_Item_Use_Error"));
			return;
		}

		CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_RewardBuff_UseEffect", new string[] { CommonMethod.GetLocalText(materialItemData.name_kor) }));

		// 버프 효과음 적용.
		if ( ( materialItemData.consum_statusID >= 2007 && materialItemData.consum_statusID <= 2010 ) || ( materialItemData.consum_statusID >= 300 && materialItemData.consum_statusID <= 420 ) )
		{
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_SHOP_BUY));
		}

		WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_Use(WorldMap_CM_Protocol.CM_INVEN_COUNT_USE, itemInfo.table_id));
	}

	/// <summary>
	/// Returns true to block a use; only status 60007 is ever blocked, and only when GuildData
	/// reports no guild.
	/// </summary>
	private bool UseItemException( int _id )
	{
		if (_id == 60007)	// 길드 버프
		{
			return (!GuildData.IsGuild());
		}

		return false;
	}

	/// <summary>
	/// Runs after the stele confirmation and needs at least one of item 57001001. It then requests
	/// a direct move to the material's MovePortal, with the field or lobby protocol chosen by
	/// scene. In any other scene no move is sent, but the quest and UI steps below still run.
	/// </summary>
	private void WarpMove()
	{
		int have = GameItem.instance.GetItemAmount_UniqueID(57001001);
		if (have < 1)
		{
			var Desc = CommonMethod.GetLocalText("IDS_System_TeleportFail");
			CommonMethod.CreateEventOpenTooltip(Desc);
			return;
		}
		//긴급 이동석 필드사용
		var materialItemData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);

		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.FIELD:
				{
					// 마을로 돌아가기 패킷
					WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE, materialItemData.MovePortal));
					break;
				}

			case E_SceneType.PRIVATELOBBY:
			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
				{
					// 마을로 돌아가기 패킷
					WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE, materialItemData.MovePortal));
				}
				break;
		}

		// With a current quest, the guide is told to auto-start it after the warp; with -1,
		// navigation is stopped instead.
		if ( NetworkData.UserInfo.instance.GetCurrentQuestID() != -1)
		{
			QuestGuideManager.instance.SetQuestWarpAfter_AutoStart(true, NetworkData.UserInfo.instance.GetCurrentQuestID());
		}
		else
		{
			QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1, false, true);
		}
		SupportManager.instance.CloseUIAll();
	}
}
