/*
 * Holds one row of the shop table as sent in a CSPACKET_SHOP_TBL_SHOP packet. It covers the id,
 * category and order, the sale window, names and descriptions, the item sold and its count, costs
 * in mileage, wealth and materials, the free-claim counters and the purchase limits. The packet
 * constructor copies each field, narrowing numbers to int and turning the start and end days from
 * Unix seconds into DateTime. It then logs the shop and purchase ids. The default constructor and
 * the finalizer cover only the properties up to onOff.
 */
using System;


[Serializable]
public class RES_ShopItemEntity
{
	#region Properties

	// no
	public int shopId
	{
		get; set;
	}
	// Category
	public int category
	{
		get; set;
	}
	// Num
	public int goodsOder
	{
		get; set;
	}
	// StartDay
	public DateTime StartDay
	{
		get; set;
	}
	// EndDay
	public DateTime EndDay
	{
		get; set;
	}
	// GoodsTag
	public int goodsTag
	{
		get; set;
	}
	// goods name
	public string goodsName
	{
		get; set;
	}
	// goos name string
	public string goodsStringName
	{
		get; set;
	}
	// goods description
	public string goodsDesc
	{
		get; set;
	}
	// goods description string
	public string goodsStringDesc
	{
		get; set;
	}
	// product type
	public int productItemType
	{
		get; set;
	}
	// Sale Item Idx
	public int sellItemId
	{
		get; set;
	}
	// Sale Item Count
	public int sellItemCount
	{
		get; set;
	}
	// Mileage
	public int mileage
	{
		get; set;
	}
	// 리셋 시간
	public int freeResetTime
	{
		get; set;
	}
	// Free check Count
	public int freeCount
	{
		get; set;
	}
	// Free Cool time
	public int freeCoolTime
	{
		get; set;
	}

	// 필요재화 소지 아이템 ID
	public int materialItemId
	{
		get; set;
	}
	// 	필요 재화  소지 아이템 갯수
	public int materialItemCount
	{
		get; set;
	}
	// fize & krw
	public int wealthType
	{
		get; set;
	}
	// value of fize & krw
	public int wealthValue
	{
		get; set;
	}
	// Sale Cost
	public int saleCost
	{
		get; set;
	}
	// Image
	public string goodsImage
	{
		get; set;
	}
	// 오픈 시 재생 씬
	public int playOpenScene
	{
		get; set;
	}
	//contents id
	public int purchaseId
	{
		get; set;
	}

	public int onOff
	{
		get; set;
	}
	// 선택상자 구분자
	public int choiceGroupId
	{
		get; set;
	}

	public int categoryId
	{
		get; set;
	}
	//제한구매 유무
	public byte m_nLimitUse
	{
		get; set;
	}
	//제한 구매 수
	public ushort m_nLimitCount
	{
		// Held as ushort, so the limit count ranges from 0 to 65535.
		get; set;
	}
	//구매 제한 초기화 시간
	public ushort m_nLimitCountResetTime
	{
		get; set;
	}
	//구매제한 단위
	public string m_strLimitTypeDesc
	{
		get; set;
	}
	//구매제한 해당 요일 값
	public string m_strLimitValueDesc
	{
		get; set;
	}
	#endregion

	/// <summary>
	/// choiceGroupId, categoryId and the purchase-limit properties are not assigned here, so they
	/// keep 0, or null for the two strings.
	/// </summary>
	public RES_ShopItemEntity()
	{
		shopId = 0;
		category = 0;
		goodsOder = 0;
		StartDay = DateTime.MinValue;
		EndDay = DateTime.MinValue;
		goodsTag = 0;
		goodsName = string.Empty;
		goodsStringName = string.Empty;
		goodsDesc = string.Empty;
		goodsStringDesc = string.Empty;
		productItemType = 0;
		sellItemId = 0;
		sellItemCount = 0;
		mileage = 0;
		freeResetTime = 0;
		freeCount = 0;
		freeCoolTime = 0;
		materialItemId = 0;
		materialItemCount = 0;
		wealthType = 0;
		wealthValue = 0;
		saleCost = 0;
		goodsImage = string.Empty;
		playOpenScene = 0;
		purchaseId = 0;
		onOff = 0;
	}

	// constructor
	public RES_ShopItemEntity(MMO.CSPACKET_SHOP_TBL_SHOP shop_)
	{
		shopId = (int)shop_.nID;
		category = shop_.nCategory;
		goodsOder = shop_.nGoods_Order;
		// nStartDay and nEndDay are seconds since the epoch. 86400 gives one day after it, and 0
		// gives the epoch itself, which is later than the DateTime.MinValue of the default
		// constructor.
		StartDay = new DateTime(1970, 1, 1).AddSeconds(shop_.nStartDay);
        EndDay = new DateTime(1970, 1, 1).AddSeconds(shop_.nEndDay);
		goodsTag = shop_.nGoods_Tag;
		// Strings are assigned directly, so a null in the packet stays null here, unlike the
		// string.Empty of the default constructor.
		goodsName = shop_.m_strGoodsName;
		goodsStringName = shop_.m_strGoodsStringName;
		goodsDesc = shop_.m_strGoodsDesc;
		goodsStringDesc = shop_.m_strGoodsStringDesc;
		productItemType = shop_.nProduct_ItemType;
		// In C#'s default unchecked context, a cast from a wider integral type wraps instead of
		// throwing when the value exceeds the range of int.
		sellItemId = (int)shop_.nSell_Item_Id;
		sellItemCount = (int)shop_.nSell_Item_Count;
		mileage = (int)shop_.nMileage;
		freeResetTime = (int)shop_.m_nFree_ResetTime;
		freeCount = shop_.m_nFree_Count;
		freeCoolTime = shop_.m_nFree_CoolTime;
		materialItemId = (int)shop_.m_nMaterialItem_ID;
		materialItemCount = shop_.m_nMaterialItem_Count;
		wealthType = (int)shop_.m_nWealth_Type;
		wealthValue = (int)shop_.m_nWealth_Value;
		saleCost = shop_.m_nSale_Cost;
		goodsImage = shop_.m_strGoodsImage;
		playOpenScene = shop_.m_nPlayOpenScene;
		purchaseId = shop_.m_nPurchase_Id;
		onOff = shop_.m_nOnOff;
		choiceGroupId = shop_.m_nChoiceGroupID;
		categoryId = shop_.m_nCategoryID;

		purchaseId = shop_.m_nPurchase_Id;
		m_nLimitUse = shop_.m_nLimitUse;
		m_nLimitCount = shop_.m_nLimitCount;
		m_nLimitCountResetTime = shop_.m_nLimitCountResetTime;
		m_strLimitTypeDesc = shop_.m_strLimitTypeDesc;
		m_strLimitValueDesc = shop_.m_strLimitValueDesc;

		// Writes one log line per constructed item through LogMgr, for example "RES_ShopItemEntity
		// shopId : 12, purchaseId : 3".
		LogMgr.Log(LogEnum.Default, "RES_ShopItemEntity shopId : " + shopId + ", purchaseId : " + purchaseId);
	}

	~RES_ShopItemEntity()
	{
		shopId = 0;
		category = 0;
		goodsOder = 0;
		StartDay = DateTime.MinValue;
		EndDay = DateTime.MinValue;
		goodsTag = 0;
		goodsName = null;
		goodsStringName = null;
		goodsDesc = null;
		goodsStringDesc = null;
		productItemType = 0;
		sellItemId = 0;
		sellItemCount = 0;
		mileage = 0;
		freeResetTime = 0;
		freeCount = 0;
		freeCoolTime = 0;
		materialItemId = 0;
		materialItemCount = 0;
		wealthType = 0;
		wealthValue = 0;
		saleCost = 0;
		goodsImage = null;
		playOpenScene = 0;
		purchaseId = 0;
		onOff = 0;
	}
}
