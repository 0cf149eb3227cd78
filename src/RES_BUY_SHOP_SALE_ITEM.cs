/*
 * Pairs a shop purchase request, naming a sale type, sale ID, purchase type and receipt, with a
 * response returning gold, crystal and cash values, mileage, and the bought items and equipment.
 */
using System;
using System.Collections.Generic;

public class REQ_BUY_SHOP_SALE_ITEM : REQ_BASE
{
	public REQ_BUY_SHOP_SALE_ITEM()
	{

	}

	public int ShopSaleType { get; set; }
	public int ShopSaleID { get; set; }
	public int PucharseType { get; set; }
	public string PucharseReceipt { get; set; }
}

[Serializable]
public class RES_BUY_SHOP_SALE_ITEM : RES_BASE
{
	public RES_BUY_SHOP_SALE_ITEM()
	{
		// Both lists start empty rather than null, so a fresh response can be iterated without a
		// null check.
		BuyItem = new List<BaseItem> ();
		BuyEquip = new List<BaseEquipItem> ();
	}

	public int ShopSaleID { get; set; }
	public long Gold { get; set; }
	public long Crystal { get; set; }
	public long Cash { get; set; }
	public int Mileage { get; set; }
	public List<BaseItem> BuyItem { get; set; }
	public List<BaseEquipItem> BuyEquip { get; set; }
}
