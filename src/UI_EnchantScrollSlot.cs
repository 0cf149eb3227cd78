using UnityEngine;

/// <summary>
/// A material slot of the enchant panel. The main material is always used; the other scrolls are
/// locked (not used) until the player picks them, which needs one in the inventory and no lock
/// from the panel (SetSelectLock, when the scroll can't change the result).
/// </summary>
public class UI_EnchantScrollSlot : MonoBehaviour
{
	public int item_id;
	public bool isLock;

	int item_count;
	bool isMain;
	bool isSelectLock;
	UI_PanelEnchantItem panel;

	public void SetSlot(int _item_id, int _count, bool _isMain, UI_PanelEnchantItem _panel)
	{
		item_id = _item_id;
		item_count = _count;
		isMain = _isMain;
		panel = _panel;
		isLock = !_isMain;
	}

	public void SetSelectLock(bool _isLock)
	{
		isSelectLock = _isLock;
		if (_isLock && !isMain)
		{
			isLock = true;
		}
	}

	// NGUI sends OnClick to the clicked slot.
	void OnClick()
	{
		if (isMain || isSelectLock || (isLock && item_count <= 0))
		{
			return;
		}
		isLock = !isLock;
		if (panel != null)
		{
			panel.CalculateEnchantRate();
		}
	}
}
