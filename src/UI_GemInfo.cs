using UnityEngine;

/// <summary>
/// The gem sockets of an equipment item: one UI_GemInfoSlot a socket, numbered 1 to the item's
/// QualityGrade and matched against its Jewels by Extra. A gem picked for the selected socket is
/// shown there as a preview until it is removed again.
/// </summary>
public class UI_GemInfo : MonoBehaviour
{
	UI_GemInfoSlot[] gemSlots;
	CommonClass.ItemInfo itemInfo;
	int selectSlot;

	public void InitGemInfo(CommonClass.ItemInfo _item)
	{
		selectSlot = 0;
		UpdateGemInfo(_item);
	}

	public void UpdateGemInfo(CommonClass.ItemInfo _item)
	{
		itemInfo = _item;
		if (gemSlots == null)
		{
			gemSlots = GetComponentsInChildren<UI_GemInfoSlot>(true);
		}
		for (int i = 0; i < gemSlots.Length; i++)
		{
			gemSlots[i].SetSlotIndex(i + 1);
			gemSlots[i].gameObject.SetActive(i < SocketCount());
			ShowSocket(i + 1);
			gemSlots[i].SelectSlot(selectSlot == i + 1);
		}
	}

	/// <summary>The sockets of the item that hold no gem.</summary>
	public int GetRemainEquipSlot()
	{
		int remain = 0;
		for (int i = 1; i <= SocketCount(); i++)
		{
			if (FindGem(i) == null)
			{
				remain++;
			}
		}
		return remain;
	}

	// True when the selected socket cannot take a gem (none selected, or it holds one): UI_PanelEquipGem.OnClick_EquipGem refuses then.
	public bool GetIsPossibleEuqip()
	{
		return selectSlot <= 0 || FindGem(selectSlot) != null;
	}

	public void SetSelectSlot(int _index, bool _isSelect)
	{
		selectSlot = _isSelect ? _index : 0;
		if (gemSlots == null)
		{
			return;
		}
		for (int i = 0; i < gemSlots.Length; i++)
		{
			gemSlots[i].SelectSlot(selectSlot == i + 1);
		}
	}

	public void AddSelectOption(CommonClass.ItemInfo _gem)
	{
		UI_GemInfoSlot slot = SelectedSlot();
		if (slot == null || _gem == null)
		{
			return;
		}
		slot.InitGemInfoSlot(_gem.table_id);
		slot.SetTextColor(true);
	}

	public void RemoveSelectOption()
	{
		UI_GemInfoSlot slot = SelectedSlot();
		if (slot == null)
		{
			return;
		}
		ShowSocket(selectSlot);
		slot.SetTextColor(false);
	}

	int SocketCount()
	{
		if (itemInfo == null || itemInfo.equip_item == null)
		{
			return 0;
		}
		return (int)itemInfo.equip_item.QualityGrade;
	}

	VInfoInt FindGem(int _socket)
	{
		if (itemInfo == null || itemInfo.equip_item == null || itemInfo.equip_item.Jewels == null)
		{
			return null;
		}
		return itemInfo.equip_item.Jewels.Find(x => x.Extra == _socket);
	}

	void ShowSocket(int _socket)
	{
		VInfoInt gem = FindGem(_socket);
		if (gem != null)
		{
			gemSlots[_socket - 1].InitGemInfoSlot(gem.ID);
		}
		else
		{
			gemSlots[_socket - 1].SetEmpty();
		}
	}

	UI_GemInfoSlot SelectedSlot()
	{
		if (gemSlots == null || selectSlot <= 0 || selectSlot > gemSlots.Length)
		{
			return null;
		}
		return gemSlots[selectSlot - 1];
	}
}
