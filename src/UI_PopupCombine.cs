/*
 * Shows a combine popup for one main item: its name, status, materials, gold cost, option success
 * rate, and whether the combine button can be pressed. InitPopup stores the main item, and
 * ChangeMaterialSoulStone and ChangeMaterialItem reuse it later, so InitPopup must be called
 * first. Each success-rate refresh reads UI_CharManagement.listMultiSelectedItems as the
 * materials. It also rewrites the sub-stone label as a side effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PopupCombine : MonoBehaviour
{
	#region Member Valuable
	public UI_ItemStatusInfo mainItemInfo;
	public UI_CombineItemInfo materialInfo;

	public UILabel lbItemName;
	public UILabel lbCombineCostText;
	public UILabel lb_optionSuccessRate;

	public UIButton btn_combine;
	public GameObject obj_dimmed_combine;

	private UILabel lb_subStone_option;

	/// <summary>
	/// Lets Awake skip the child lookups once InitObjectLink has run.
	/// </summary>
	private bool isInit = false;
	CommonClass.ItemInfo mainSelectItem;
	#endregion

	#region Unity life cycle
	private void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}
	#endregion

	#region instance function
	/// <summary>
	/// Reads the base item row without a null check, so item.table_id must exist in
	/// tableBaseItemInfo.
	/// </summary>
	public void InitPopup(CommonClass.ItemInfo item)
	{
		mainSelectItem = item;

		TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(item.table_id);

		if (lbItemName)
		{
			lbItemName.text = CommonMethod.GetLocalText(data.name_kor);
		}

		mainItemInfo.InitItemStatusInfo(item);
		UpdateMaterialSlot(item);
		SetCombineCostText();
		SetOptionSuccesssText(mainSelectItem, UI_CharManagement.instance.listMultiSelectedItems);
		SetCombineButton();
	}

	public void UpdateMaterialSlot(CommonClass.ItemInfo item)
	{
		if (materialInfo != null)
			materialInfo.InitInfoData(item);
	}

	public void ChangeMaterialSoulStone(CommonClass.ItemInfo _info)
	{
		if (materialInfo != null)
		{
			materialInfo.SetMaterialSoulStone(_info);
		}

		SetOptionSuccesssText(mainSelectItem, UI_CharManagement.instance.listMultiSelectedItems);
		SetCombineButton();
	}

	/// <summary>
	/// Refreshes only the success rate; unlike ChangeMaterialSoulStone, it leaves the combine
	/// button as it was.
	/// </summary>
	public void ChangeMaterialItem(List<CommonClass.ItemInfo> _selectInfo)
	{
		if (materialInfo != null)
		{
			materialInfo.SetAddMaterialItem(_selectInfo);
		}

		SetOptionSuccesssText(mainSelectItem, UI_CharManagement.instance.listMultiSelectedItems);
	}

	public void SetCombineCostText()
	{
		TableDataItemLevelUpInfo upgradeSuccessInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(mainSelectItem.table_id);
		if (lbCombineCostText != null && upgradeSuccessInfo != null)
		{
			lbCombineCostText.text = CommonMethod.GetCommaText(upgradeSuccessInfo.upgrade_goldCost);
		}
	}

	public void SetSubStoneOptionText(string _message)
	{
		if (lb_subStone_option != null)
		{
			lb_subStone_option.text = _message;
		}
	}

	/// <summary>
	/// Each lookup is optional; when a path is missing, the field keeps whatever value it already
	/// had.
	/// </summary>
	private void InitObjectLink()
	{
		Transform tf = null;
		tf = transform.Find("Frame/Btn_Combine");
		if (tf != null)
		{
			btn_combine = tf.GetComponent<UIButton>();
			tf = null;
		}

		tf = transform.Find("Frame/Btn_Combine/Btn_Image/img_dimmed");
		if (tf != null)
		{
			obj_dimmed_combine = tf.gameObject;
			tf = null;
		}

		tf = transform.Find("Frame/CombineInfoGroup/LB_Text");
		if (tf != null)
		{
			lb_subStone_option = tf.GetComponent<UILabel>();
			tf = null;
		}

		isInit = true;
	}

	/// <summary>
	/// The button is enabled only when a level-up row exists and the owned count of
	/// upgrade_stone_id is at least upgrade_stone_value.
	/// </summary>
	private void SetCombineButton()
	{
		bool isSuccess = true;

		TableDataItemLevelUpInfo upgradeInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(mainSelectItem.table_id);

		if (upgradeInfo != null)
		{
			int nHaveCount = GameItem.instance.GetItemAmount_UniqueID(upgradeInfo.upgrade_stone_id);

			if (nHaveCount < upgradeInfo.upgrade_stone_value)
			{
				isSuccess = false;
			}
		}
		else
		{
			isSuccess = false;
		}

		EnableButton_Combine(isSuccess);
	}

	/// <summary>
	/// Enabled uses sprite Btn_Frame_02 and hides the dim overlay; disabled uses Btn_Frame_01 and
	/// shows it.
	/// </summary>
	private void EnableButton_Combine(bool _isEnable)
	{
		if (_isEnable)
		{
			if (btn_combine != null)
			{
				btn_combine.normalSprite = "Btn_Frame_02";
			}
		}
		else
		{
			if (btn_combine != null)
			{
				btn_combine.normalSprite = "Btn_Frame_01";
			}
		}

		if (btn_combine != null)
		{
			btn_combine.isEnabled = _isEnable;
		}

		if (obj_dimmed_combine != null)
		{
			obj_dimmed_combine.SetActive(!_isEnable);
		}
	}

	/// <summary>
	/// Materials of the main item's category add their level-up addRate to optionPoint; any other
	/// material adds its option_rate to materialRate. With base 3000, material 1000, revision_rate
	/// 5000 and optionPoint 200, the revision is 5000*0.0001*200 = 100, and the result is
	/// (3000+1000+100)*0.01 = 41, capped at 100.
	/// </summary>
	private float GetOptionSuccessRate(CommonClass.ItemInfo _mainItem, List<CommonClass.ItemInfo> _addItems)
	{
		string substone_option = string.Empty;

		float fBaseRate = 0;
		float optionPoint = 0;
		float revisionRate = 0;
		float materialRate = 0;

		if (_mainItem == null)
		{
			return fBaseRate;
		}

		TableDataItemLevelUpInfo data = TableManager.instance.tableDataItemLevelUpInfo.GetData(_mainItem.table_id);
		if (data != null)
		{
			fBaseRate = data.base_success_rate;
		}

		if (_addItems != null)
		{
			for (int i = 0; i < _addItems.Count; ++i)
			{
				if (_addItems[i].item_category == _mainItem.item_category)
				{
					TableDataBaseItem itemData = TableManager.instance.tableBaseItemInfo.GetData(_addItems[i].table_id);
					if (itemData == null)
					{
						continue;
					}
					TableDataLevelUpExpItem levelupData = TableManager.instance.tableDataLevelUpExpItem.GetData(itemData.exp_id + _addItems[i].level);
					if (levelupData == null)
					{
						continue;
					}
					optionPoint += levelupData.addRate;
				}
				else
				{
					TableDataUpgradeItem itemData = TableManager.instance.tableDataUpgradeItem.GetData(_addItems[i].table_id);
					if (itemData == null)
					{
						continue;
					}
					// Once materialRate is positive, each later sub-stone overwrites the text, so
					// the label describes the last one in the list.
					materialRate += itemData.option_rate;

					if (materialRate > 0)
					{
						TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(itemData.option_type);

						if (statusData != null)
						{
							substone_option = CommonMethod.GetLocalText("IDS_Stone_OptionStone", CommonMethod.GetLocalText(statusData.name_kor), itemData.option_value.ToString());
						}
						else
						{
							substone_option = CommonMethod.GetLocalText("IDS_Stone_RateStone", CommonMethod.GetLocalText(itemData.name_kor));
						}
					}
				}
			}
		}

		if (data != null)
		{
			revisionRate = data.revision_rate * 0.0001f * optionPoint;
		}

		// Fallback when no sub-stone set a text: one message if same-category materials added a
		// revision, another if nothing did.
		if (string.IsNullOrEmpty(substone_option))
		{
			if (revisionRate > 0)
			{
				substone_option = CommonMethod.GetLocalText("IDS_Stone_Equip");
			}
			else
			{
				substone_option = CommonMethod.GetLocalText("IDS_Stone_NotItem");
			}
		}

		SetSubStoneOptionText(substone_option);
		float option_ratio = (fBaseRate + materialRate + revisionRate) * 0.01f;

		if (option_ratio > 100)
		{
			option_ratio = 100;
		}

		return option_ratio;
	}

	/// <summary>
	/// Colour bands: above 0 and below 50 is orange-red, 50 up to 100 is orange, 100 and over gets
	/// a gold gradient, and 0 or less is grey. The text is the rate with two decimals plus "%".
	/// </summary>
	private void SetOptionSuccesssText(CommonClass.ItemInfo _mainItem, List<CommonClass.ItemInfo> _addItems)
	{
		float fSuccessRatio = GetOptionSuccessRate(_mainItem, _addItems);

		if (fSuccessRatio > 0 && fSuccessRatio < 50)
		{
			lb_optionSuccessRate.applyGradient = false;
			lb_optionSuccessRate.color = new Color(255 / 255f, 90 / 255f, 0 / 255f);
		}
		else if (fSuccessRatio >= 50 && fSuccessRatio < 100)
		{
			lb_optionSuccessRate.applyGradient = false;
			lb_optionSuccessRate.color = new Color(255 / 255f, 168 / 255f, 0 / 255f);
		}
		else if (fSuccessRatio >= 100)
		{
			lb_optionSuccessRate.applyGradient = true;
			lb_optionSuccessRate.gradientTop = new Color(255 / 255f, 239 / 255f, 162 / 255f);
			lb_optionSuccessRate.gradientBottom = new Color(230 / 255f, 175 / 255f, 84 / 255f);
			lb_optionSuccessRate.color = Color.white;
		}
		else
		{
			lb_optionSuccessRate.applyGradient = false;
			lb_optionSuccessRate.color = new Color(218 / 255f, 218 / 255f, 218 / 255f);
		}

		if (lb_optionSuccessRate != null)
		{
			lb_optionSuccessRate.text = fSuccessRatio.ToString("N2") + "%";
		}
	}
	#endregion
}
