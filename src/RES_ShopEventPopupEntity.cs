/*
 * Describes one shop event popup: its table id, type, display order, and the popupImg and
 * moveDepth strings, starting as zeros and empty strings.
 */
using System;


[Serializable]
public class RES_ShopEventPopupEntity
{
	#region Properties

	// no
	public int tableId
	{
		get; set;
	}
	// type
	public int type
	{
		get; set;
	}
	// Num
	public int order
	{
		get; set;
	}

	public string popupImg
	{
		get; set;
	}

	public string moveDepth
	{
		get; set;
	}
	
	#endregion
	
	public RES_ShopEventPopupEntity()
	{
		tableId = 0;
		type = 0;
		order = 0;
		popupImg = string.Empty;
		moveDepth = string.Empty;
	}
	
	~RES_ShopEventPopupEntity()
	{
		tableId = 0;
		type = 0;
		order = 0;
		popupImg = null;
		moveDepth = null;
	}
}
