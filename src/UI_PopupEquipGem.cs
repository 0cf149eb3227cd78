/*
 * Shows an equip-gem popup for one item, passing it to the status panel, to the gem panel, and to
 * the base class's SetInfoData. The equip queries and slot selection go to gemInfo; when it is
 * unset, they return false or 0.
 */
using UnityEngine;

public class UI_PopupEquipGem : UI_PoupItemBase
{
	#region Member Valuable
	public UI_ItemStatusInfo statusInfo;
	public UI_GemInfo gemInfo;
	#endregion

	#region Unity life cycle
	void Start()
	{
	}

	void Update()
	{

	}
	#endregion

	#region instance function
	/// <summary>
	/// Use on first open; UpdatePopup refreshes the same parts but calls UpdateGemInfo instead of
	/// InitGemInfo.
	/// </summary>
	public void InitPopup(CommonClass.ItemInfo item)
	{
		SetInfoData(item);
		statusInfo.InitItemStatusInfo(item);

		if (gemInfo != null)
		{
			gemInfo.InitGemInfo(item);
		}
	}

	public void UpdatePopup(CommonClass.ItemInfo _item)
	{
		SetInfoData(_item);
		statusInfo.InitItemStatusInfo(_item);

		if (gemInfo != null)
		{
			gemInfo.UpdateGemInfo(_item);
		}
	}

	public bool GetIsPossibleEuqip()
	{
		bool bResult = false;

		if (gemInfo != null)
		{
			bResult = gemInfo.GetIsPossibleEuqip();
		}

		return bResult;
	}

	public int GetRemainEquipSlot()
	{
		int nResult = 0;

		if (gemInfo != null)
		{
			nResult = gemInfo.GetRemainEquipSlot();
		}

		return nResult;
	}

	public void SetSelectSlot(int _index, bool _isSelect)
	{
		if (gemInfo != null)
		{
			gemInfo.SetSelectSlot(_index, _isSelect);
		}
	}
	#endregion
}
