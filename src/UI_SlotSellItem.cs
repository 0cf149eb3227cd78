/*
 * Drives a toggle slot in the bulk-sell and reinforce screens that filters items by part, grade,
 * sale or experience type. It shows how many items of its category match. When toggled, it adds or
 * removes its type and index as a condition on whichever of the two panels is open. Selection
 * lives in isSelected and is applied again on enable and in UpdateSlot, and only part slots change
 * their icon and name styling with selection.
 */
using UnityEngine;


public class UI_SlotSellItem : MonoBehaviour
{
	private UISprite img_icon;
	private UILabel lb_name;
	private GameObject obj_select;
	private UILabel lb_count;

	private bool isInit = false;
	public bool isSelected = false;

	ItemCategory category;
	SellPage_SlotType slotType;
	int index = 0;


	void Awake() {
		if(isInit == false)
			InitObjectLink();
	}


	/// <summary>
	/// Applies the stored selection again whenever the slot is re-enabled, so the highlight matches
	/// isSelected.
	/// </summary>
	void OnEnable() {
		SetSelect(isSelected);
	}


	public void InitSlot(ItemCategory _tab, SellPage_SlotType _type, int _index) {
		if(isInit == false)
			InitObjectLink();


		// A new init always starts unselected.
		SetSelect(false);

		category = _tab;
		index = _index;
		slotType = _type;

		// Only part slots look up an icon and a name label; for other types these stay null and
		// SetStateImage does nothing.
		if(_type == SellPage_SlotType.ITEM_PARTS) {
			if(img_icon == null)
				img_icon = transform.Find("Background/icon_equip_type").GetComponent<UISprite>();

			if(lb_name == null)
				lb_name = transform.Find("lb_equipType_text").GetComponent<UILabel>();
		}

		SetCount(category, slotType, index);
	}


	public void UpdateSlot() {
		SetSelect(isSelected);
		SetCount(category, slotType, index);
	}


	public void SetSelect(bool _isSelect) {
		if(obj_select != null)
			obj_select.SetActive(_isSelect);

		isSelected = _isSelect;

		SetStateImage(_isSelect);
	}


	public bool GetSelect() {
		return isSelected;
	}


	void InitObjectLink() {
		obj_select = transform.Find("img_select").gameObject;
		lb_count = transform.Find("Background/lb_count").GetComponent<UILabel>();
	}


	void SetStateImage(bool _isSelect) {
		if(slotType == SellPage_SlotType.ITEM_PARTS) {
			if(_isSelect) {
				if(img_icon != null) {
					img_icon.color = new Color(1f, 1f, 1f);
				}
				if(lb_name != null) {
					lb_name.applyGradient = true;
					{
						lb_name.gradientTop = new Color(255f/255f, 238f/255f, 161f/255f);
						lb_name.gradientBottom = new Color(232f/255f, 179f/255f, 88f/255f);
					}
					lb_name.color = new Color(1f, 1f, 1f);
				}
			}
			else {
				if(img_icon != null) {
					img_icon.color = new Color(0.67f, 0.67f, 0.67f);
				}
				if(lb_name != null) {
					lb_name.applyGradient = false;

					lb_name.color = new Color(181f/255f, 181f/255f, 181f/255f);
				}
			}
		
		}
	}


	void SetCount(ItemCategory _tab, SellPage_SlotType _type, int _index) {
		int count = 0;

		if(_type == SellPage_SlotType.ITEM_PARTS) {
			// For part slots the index is cast to ItemKind.
			count = GameItem.instance.GetItemCount((int)_tab, (ItemKind)_index, true, true);
		}
		else if(_type == SellPage_SlotType.ITEM_GRADE) {
			// Grade slots are zero-based while grades start at 1, so index 0 counts grade 1 items.
			count = GameItem.instance.GetItemCount((int)_tab, _index+1, true, true);
		}
		else if(_type == SellPage_SlotType.ITEM_SALE) {
			count = GameItem.instance.GetItemCount((int)_tab, ItemVariety.SELL, true, true);
		}
		else if(_type == SellPage_SlotType.ITEM_EXP) {
			count = GameItem.instance.GetItemCount((int)_tab, ItemVariety.LEVLE, true, true);
		}

		// While the reinforce panel is open, the item selected there is left out of the count. For
		// example, 5 grade-3 items in the same category with a grade-3 item selected shows 4.
		if(UI_CharManagement.instance.reinforcePanel.transform.GetChild(0).gameObject.activeSelf == true
			&& UI_CharManagement.instance.SelectedItem.item_category == _tab 
			&& count > 0) {
			if(_type == SellPage_SlotType.ITEM_PARTS
				&& (int)UI_CharManagement.instance.SelectedItem.item_kind == _index) {
				count--;
			}
			else if(_type == SellPage_SlotType.ITEM_GRADE
				&& UI_CharManagement.instance.SelectedItem.grade == _index+1) {
				count--;
			}
		}


		if(lb_count != null)
			lb_count.text = count.ToString();
	}


	public void OnClick_Select() {
		// The toggle happens first, so isSelected already holds the new state below.
		SetSelect(!isSelected);


		// The sell panel is checked before the reinforce panel, so if both first children are
		// active, only the sell panel gets the condition.
		if(UI_CharManagement.instance != null) {
			// 다량 아이템 판매 패널인지
			if(UI_CharManagement.instance.panel_SellItem.transform.GetChild(0).gameObject.activeSelf == true) {
				if(isSelected)
					UI_CharManagement.instance.panel_SellItem.SetSellTypeCondition(slotType, index);
				else
					UI_CharManagement.instance.panel_SellItem.RemoveSellTypeCondition(slotType, index);
				
			}
			// 강화 패널인지
			else if(UI_CharManagement.instance.reinforcePanel.transform.GetChild(0).gameObject.activeSelf == true) {
				if(isSelected)
					UI_CharManagement.instance.reinforcePanel.SetSellTypeCondition(slotType, index);
				else
					UI_CharManagement.instance.reinforcePanel.RemoveSellTypeCondition(slotType, index);
			}
		}
	}
}
