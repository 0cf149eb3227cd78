/*
 * Shows a gem or soulstone combine popup whose references are set in the inspector. InitPopup sets
 * the category texts and resets to the empty state; UpdatePopup and ChangeUpgradeCostItem then
 * show or hide the item and material views for a chosen item.
 */
using UnityEngine;

public class UI_PopupUpgradeGem : UI_PoupItemBase
{
	public UI_UpgradeMainInfo mainInfo;

	public UI_UpgradeMaterial subInfo;

	public GameObject noneMainInfo;

	public UILabel lb_MainDescText;

	public UILabel lb_BtnTypeText;

	private ItemCategory pageType;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// pageType is stored first because ShowSubInfo passes it to the material view.
	/// </summary>
	public void InitPopup(ItemCategory type)
	{
		pageType = type;
		SetInfoData_Default();
		if (type == ItemCategory.GEM)
		{
			lbName.text = CommonMethod.GetLocalText("IDS_Inventory_MenuTitle_CombineGem");
			lb_MainDescText.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty1");
			lb_BtnTypeText.text = CommonMethod.GetLocalText("IDS_Inventory_Button_CombineGem");
		}
		else if (type == ItemCategory.STONE)
		{
			lbName.text = CommonMethod.GetLocalText("IDS_Inventory_MenuTitle_CombineSoulstone");
			lb_MainDescText.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineStoneEmpty1");
			lb_BtnTypeText.text = CommonMethod.GetLocalText("IDS_Inventory_Button_CombineSoulstone");
		}
		// The popup always opens with no item selected.
		ShowMainInfo(null);
		ShowSubInfo(null);
	}

	public void UpdatePopup(CommonClass.ItemInfo item)
	{
		ShowMainInfo(item);
		ShowSubInfo(item);
	}

	public void ShowMainInfo(CommonClass.ItemInfo item)
	{
		if (item != null)
		{
			if (mainInfo != null)
			{
				mainInfo.gameObject.SetActive(value: true);
				mainInfo.InitUpgradeInfo(item);
			}
			if (noneMainInfo != null)
			{
				noneMainInfo.SetActive(value: false);
			}
		}
		else
		{
			if (mainInfo != null)
			{
				mainInfo.gameObject.SetActive(value: false);
			}
			if (noneMainInfo != null)
			{
				noneMainInfo.SetActive(value: true);
			}
		}
	}

	public void ShowSubInfo(CommonClass.ItemInfo item)
	{
		subInfo.ClearSlider();
		if (subInfo != null)
		{
			subInfo.InitUpgradeInfo(pageType, item);
		}
	}

	/// <summary>
	/// Deselecting passes null, which shows the placeholder instead of item details.
	/// </summary>
	public void ChangeUpgradeCostItem(bool isSelected, CommonClass.ItemInfo selectInfo)
	{
		if (isSelected)
		{
			UpdatePopup(selectInfo);
		}
		else
		{
			UpdatePopup(null);
		}
	}
}
