/*
 * Holds one reward entry; the empty constructor builds a placeholder with itemType -1 and isView
 * false for missing reward data.
 */
using UnityEngine;

[System.Serializable]
public class ResultItemData						// 보상 Data 없을 시 예외처리용으로 파만듬
{
	public int						itemType;
	public bool						isView;
	public CommonClass.ItemInfo		item_info;
	
	public ResultItemData(CommonClass.ItemInfo item_info_)
	{
		item_info				= item_info_;
		itemType				= (int)item_info.item_type;
	}

	public ResultItemData()
	{
		itemType				= -1;
		isView					= false;
	}
}
