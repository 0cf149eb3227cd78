/*
 * Shop sale list request with no fields; the response returns sale items, packages, categories and
 * free ticket info.
 */
using System;
using System.Collections.Generic;

public class REQ_SHOP_SALE_LIST : REQ_BASE
{
	public REQ_SHOP_SALE_LIST()
	{
		cmd = WebCmd.REQUEST_SHOP_SALE_LIST;
	}
}

[Serializable]
public class RES_SHOP_SALE_LIST : RES_BASE
{
	public RES_SHOP_SALE_LIST()
	{
		// Only SaleList starts empty; the other three lists are null until assigned.
		SaleList = new List<ShopSaleItem> ();
	}

	public List<ShopSaleItem> SaleList { get; set; }
	public List<ShopSalePackageItem> SalePackageList { get; set; }
	public List<ShopCategoryInfo> CategoryList { get; set; }
	public List<RefillTicket> FreeTicketInfo { get; set; }
}
