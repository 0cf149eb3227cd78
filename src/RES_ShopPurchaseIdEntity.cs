/*
 * Maps one purchase table row from a CSPACKET_SHOP_TBL_PURCHASEID packet. It holds an id, a string
 * shop id, a name, and a cash price and purchase code for each of AOS, IOS and ONESTORE.
 */
using System;

[Serializable]
public class RES_ShopPurchaseIdEntity
{
	#region Properties

	// m_nId
	public int tableId
	{
		get; set;
	}
	// contents id
	public string shopId
	{
		get; set;
	}
	// 정보식별텍스트
	public string name
	{
		get; set;
	}
	// AOS 캐쉬
	public double cashAOS
	{
		// Held as double. The packet values are assigned without a cast, so they convert
		// implicitly.
		get; set;
	}
	// IOS 캐쉬
	public double cashIOS
	{
		get; set;
	}
	// AOS 퍼지 코드
	public string puchaseCodeAOS
	{
		get; set;
	}
	// IOS 퍼지 코드
	public string puchaseCodeIOS
	{
		get; set;
	}

	public double cashONESTORE
	{
		get; set;
	}

	public string puchaseCodeONESTORE
	{
		get; set;
	}

	#endregion

	public RES_ShopPurchaseIdEntity()
	{
		tableId = 0;
		shopId = string.Empty;
		name = string.Empty;
		cashAOS = 0d;
		cashIOS = 0d;
		cashONESTORE = 0d;
		puchaseCodeAOS = string.Empty;
		puchaseCodeIOS = string.Empty;
		puchaseCodeONESTORE = string.Empty;
	}

	// constructor
	public RES_ShopPurchaseIdEntity(MMO.CSPACKET_SHOP_TBL_PURCHASEID purchase_id_)
	{
		tableId = (int)purchase_id_.m_nId;
		// shopId is a string, even though the packet member it reads carries an m_n prefix.
		shopId = purchase_id_.m_nShop_ID;
		name = purchase_id_.m_wstrName;
		cashAOS = purchase_id_.m_nCash_AOS;
		cashIOS = purchase_id_.m_nCash_IOS;
		cashONESTORE = purchase_id_.m_nCash_ONESTORE;
		puchaseCodeAOS = purchase_id_.m_sPurchase_Code_AOS;
		puchaseCodeIOS = purchase_id_.m_sPurchase_Code_IOS;
		puchaseCodeONESTORE = purchase_id_.m_sPurchase_Code_ONESTORE;
	}

	/// <summary>
	/// Nulls every string and zeroes the id and prices, while the default constructor uses
	/// string.Empty for the strings.
	/// </summary>
	~RES_ShopPurchaseIdEntity()
	{
		tableId = 0;
        shopId = null;
        name = null;
        cashAOS = 0d;
        cashIOS = 0d;
        cashONESTORE = 0d;
        puchaseCodeAOS = null;
        puchaseCodeIOS = null;
        puchaseCodeONESTORE = null;
	}
}
