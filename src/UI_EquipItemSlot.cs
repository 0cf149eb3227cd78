using UnityEngine;

/// <summary>
/// One equipment slot of a character's equipment view: it keeps the item equipped there and shows
/// it through the item slot under it (empty when there is none).
/// </summary>
public class UI_EquipItemSlot : MonoBehaviour
{
	public CommonClass.ItemInfo itemInfo;
	// Set by the costume shop on the slots that show its try-on items.
	public bool IsCostumeShopCheck;

	public void SetSlot(CommonClass.ItemInfo _item)
	{
		itemInfo = _item;
		UI_ItemObjectSlot slot = GetComponentInChildren<UI_ItemObjectSlot>(true);
		if (slot == null)
		{
			return;
		}
		if (_item == null)
		{
			slot.SetEmptySlot();
		}
		else
		{
			slot.SetSlotData(_item);
		}
	}

	/// <summary>The managed character's worn equipment (UI_CharEquip): a worn piece is touched to open its popup (take off,
	/// enchant ...); an empty slot is shown only.</summary>
	public void SetSlot_LeaderChar(CommonClass.ItemInfo _item)
	{
		SetSlot(_item);
		UI_ItemObjectSlot slot = GetComponentInChildren<UI_ItemObjectSlot>(true);
		if (slot != null)
		{
			slot.SetViewOnly(_item == null);
		}
	}

	public void SetChecker(bool _isShow)
	{
		UI_ItemObjectSlot slot = GetComponentInChildren<UI_ItemObjectSlot>(true);
		if (slot != null)
		{
			slot.ShowSelectMark(_isShow);
		}
	}
}
