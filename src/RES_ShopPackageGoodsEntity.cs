/*
 * Holds one package goods row from a CSPACKET_SHOP_TBL_PACKAGEGOODS packet. It covers the id,
 * category and order, name and description, seven goods slots of type, value and count, mileage
 * and wealth prices, two images, the on/off flag, a mission package id, and the sale window. It
 * also holds the tag, purchase id, the repurchase, limitUser and buyType values, reward mail text,
 * purchase limits and needLevel. The packet constructor flattens seven parallel arrays into
 * numbered properties, narrows numbers to int and converts the sale dates from Unix seconds. The
 * default constructor and finalizer skip the purchase-limit group and needLevel.
 */
using System;
using MMO;

[Serializable]
public class RES_ShopPackageGoodsEntity
{
	#region Properties

	// No
	public int id
	{
		get; set;
	}
	// Category
	public int category
	{
		get; set;
	}

	public int packageOrder
	{
		get; set;
	}
	// name
	public string name
	{
		get; set;
	}
	// desc
	public string desc
	{
		get; set;
	}
	// GoodsType1
	public int goodsType1
	{
		get; set;
	}
	// GoodsValue1
	public int goodsValue1
	{
		get; set;
	}
	// GoodsCount1
	public int goodsCount1
	{
		get; set;
	}
	// GoodsType2
	public int goodsType2
	{
		get; set;
	}
	// GoodsValue2
	public int goodsValue2
	{
		get; set;
	}
	// GoodsCount2
	public int goodsCount2
	{
		get; set;
	}
	// GoodsType3
	public int goodsType3
	{
		get; set;
	}
	// GoodsValue3
	public int goodsValue3
	{
		get; set;
	}
	// GoodsCount3
	public int goodsCount3
	{
		get; set;
	}
	// GoodsType4
	public int goodsType4
	{
		get; set;
	}
	// GoodsValue4
	public int goodsValue4
	{
		get; set;
	}
	// GoodsCount4
	public int goodsCount4
	{
		get; set;
	}
	// GoodsType5
	public int goodsType5
	{
		get; set;
	}
	// GoodsValue5
	public int goodsValue5
	{
		get; set;
	}
	// GoodsCount5
	public int goodsCount5
	{
		get; set;
	}
	// GoodsType6
	public int goodsType6
	{
		get; set;
	}
	// GoodsValue6
	public int goodsValue6
	{
		get; set;
	}
	// GoodsCount6
	public int goodsCount6
	{
		get; set;
	}
	// GoodsType7
	public int goodsType7
	{
		get; set;
	}
	// GoodsValue7
	public int goodsValue7
	{
		get; set;
	}
	// GoodsCount7
	public int goodsCount7
	{
		get; set;
	}
	// Mileage
	public int mileage
	{
		get; set;
	}
	// WealthType
	public int wealthType
	{
		get; set;
	}
	// WealthValue
	public int wealthValue
	{
		get; set;
	}

	public string packageImage
	{
		get; set;
	}

	public string bgImage
	{
		get; set;
	}

	public int onOff
	{
		get; set;
	}

	/// <summary>
	/// Copied from m_nMission_Package_Id with an int cast; the default constructor sets 0.
	/// </summary>
	public int missionPackageId
	{
		get; set;
	}
	// start date
	public DateTime startSalesDate
	{
		get; set;
	}
	// end data
	public DateTime endSalesDate
	{
		// The default constructor and the finalizer both use DateTime.MinValue, which lies before
		// any value the packet constructor produces from a non-negative second count.
		get; set;
	}
	// tag
	public int packageTag
	{
		get; set;
	}
	//구매 id 필드 추가
	public int purchaseId
	{
		get; set;
	}
	//구매일  지금으로 부터 
	public int repurchaseType
	{
		get; set;
	}
	//구매 일 단위 
	public int repurchaseDay
	{
		get; set;
	}
	//상입자 구매 가능 유저 레벨
	public int limitUserType
	{
		get; set;
	}
	//상입자 구매 가능 유저 레벨 Date
	public int limitUserDate
	{
		get; set;
	}
	//현재보다 높은 레벨 구매 가능 종류
	public int buyType
	{
		get; set;
	}
	// reward_mail_title
	public string rewardMailTitle
	{
		get; set;
	}
	// reward_mail_desc
	public string rewardMailDesc
	{
		get; set;
	}

	/// <summary>
	/// Held as byte, so the flag from m_nLimitUse ranges from 0 to 255.
	/// </summary>
	public byte m_nLimitUse {		//제한구매 유무		
		get; set;
	}
	public ushort m_nLimitCount {	//제한 구매 수		
		get; set;
	}
	public ushort m_nLimitCountResetTime {	//구매 제한 초기화 시간	
		get; set;
	}
	public string m_strLimitTypeDesc {	//구매제한 단위
		get; set;
	}
	public string m_strLimitValueDesc {	//구매제한 해당 요일 값	
		get; set;
	}
	public ushort needLevel {    //해금 레벨
		get; set;
	}

	#endregion

	/// <summary>
	/// The purchase-limit properties and needLevel are skipped, leaving 0 for the numbers and null
	/// for the two strings.
	/// </summary>
	public RES_ShopPackageGoodsEntity()
	{
		id = 0;
		category = 0;
		packageOrder = 0;
		name = string.Empty;
		desc = string.Empty;
		goodsType1 = 0;
		goodsValue1 = 0;
		goodsCount1 = 0;
		goodsType2 = 0;
		goodsValue2 = 0;
		goodsCount2 = 0;
		goodsType3 = 0;
		goodsValue3 = 0;
		goodsCount3 = 0;
		goodsType4 = 0;
		goodsValue4 = 0;
		goodsCount4 = 0;
		goodsType5 = 0;
		goodsValue5 = 0;
		goodsCount5 = 0;
		goodsType6 = 0;
		goodsValue6 = 0;
		goodsCount6 = 0;
		goodsType7 = 0;
		goodsValue7 = 0;
		goodsCount7 = 0;
		mileage = 0;
		wealthType = 0;
		wealthValue = 0;
		packageImage = string.Empty;
		bgImage = string.Empty;
		onOff = 0;
		missionPackageId = 0;
        startSalesDate = DateTime.MinValue;
        endSalesDate = DateTime.MinValue;
		packageTag = 0;
		purchaseId = 0;
		repurchaseType = 0;
		repurchaseDay = 0;
		limitUserType = 0;
		limitUserDate = 0;
		buyType = 0;
		rewardMailTitle = string.Empty;
		rewardMailDesc = string.Empty;
	}

	public RES_ShopPackageGoodsEntity(CSPACKET_SHOP_TBL_PACKAGEGOODS goodes_)
	{
		id = (int)goodes_.nID;
		category = goodes_.nCategory;
		packageOrder = goodes_.m_nPackage_Order;
		name = goodes_.m_wstrName;
		desc = goodes_.m_wstrDesc;
		// Slot N reads index N-1 of m_nGoods_Type, m_nGoods_Value and m_nGoods_Count, so
		// goodsType4 comes from m_nGoods_Type[3]. Each array needs at least 7 elements, or
		// IndexOutOfRangeException is thrown.
		goodsType1 = (int)goodes_.m_nGoods_Type[0];
		goodsValue1 = (int)goodes_.m_nGoods_Value[0];
		goodsCount1 = (int)goodes_.m_nGoods_Count[0];
		goodsType2 = (int)goodes_.m_nGoods_Type[1];
		goodsValue2 = (int)goodes_.m_nGoods_Value[1];
		goodsCount2 = (int)goodes_.m_nGoods_Count[1];
		goodsType3 = (int)goodes_.m_nGoods_Type[2];
		goodsValue3 = (int)goodes_.m_nGoods_Value[2];
		goodsCount3 = (int)goodes_.m_nGoods_Count[2];
		goodsType4 = (int)goodes_.m_nGoods_Type[3];
		goodsValue4 = (int)goodes_.m_nGoods_Value[3];
		goodsCount4 = (int)goodes_.m_nGoods_Count[3];
		goodsType5 = (int)goodes_.m_nGoods_Type[4];
		goodsValue5 = (int)goodes_.m_nGoods_Value[4];
		goodsCount5 = (int)goodes_.m_nGoods_Count[4];
		goodsType6 = (int)goodes_.m_nGoods_Type[5];
		goodsValue6 = (int)goodes_.m_nGoods_Value[5];
		goodsCount6 = (int)goodes_.m_nGoods_Count[5];
		goodsType7 = (int)goodes_.m_nGoods_Type[6];
		goodsValue7 = (int)goodes_.m_nGoods_Value[6];
		goodsCount7 = (int)goodes_.m_nGoods_Count[6];
		// mileage, wealthType and wealthValue are cast to int in the same way as the goods slots.
		mileage = (int)goodes_.m_nMileage;
		wealthType = (int)goodes_.m_nWealth_Type;
		wealthValue = (int)goodes_.m_nWealth_Value;
		packageImage = goodes_.m_wstrPackageImage;
		// bgImage is read from m_wstrGBImage. Strings are assigned by reference, so a null from
		// the packet stays null.
		bgImage = goodes_.m_wstrGBImage;
		onOff = goodes_.m_nOnOff;
		missionPackageId = (int)goodes_.m_nMission_Package_Id;
		// Seconds since the epoch: 0 yields the epoch, and 604800 yields one week after it.
		startSalesDate = new DateTime(1970, 1, 1).AddSeconds(goodes_.m_nStart_Sales_Date);
        endSalesDate = new DateTime(1970, 1, 1).AddSeconds(goodes_.m_nEnd_Sales_Date);
		// The tag, purchase id and the two limitUser values are cast to int. In the default
		// unchecked context, an integral value past the range of int wraps instead of throwing.
		packageTag = (int)goodes_.m_nPackage_Tag;
		purchaseId = (int)goodes_.m_nPurchase_Id;
		// repurchaseType, repurchaseDay and buyType take the packet values without a cast.
		repurchaseType = goodes_.m_nRepurchaseType;
		repurchaseDay = goodes_.m_nRepurchaseDay;
		limitUserType = (int)goodes_.m_nLimit_User_Type;
		limitUserDate = (int)goodes_.m_nLimit_User_Date;
		buyType = goodes_.m_nBuyType;
		rewardMailTitle = goodes_.m_strReward_Mail_Title;
		rewardMailDesc = goodes_.m_strReward_Mail_Desc;


		m_nLimitUse = goodes_.m_nLimitUse;	//제한구매 유무		
		m_nLimitCount = goodes_.m_nLimitCount;	//제한 구매 수	
		m_nLimitCountResetTime = goodes_.m_nLimitCountResetTime; //구매 제한 초기화 시간		
		m_strLimitTypeDesc = goodes_.m_strLimitTypeDesc; //구매제한 단위
		m_strLimitValueDesc = goodes_.m_strLimitValueDesc;//구매제한 해당 요일 값

		// needLevel is a ushort, holding 0 to 65535 as sent.
		needLevel = goodes_.m_nNeedLevel;
	}

	/// <summary>
	/// Most strings become null, but rewardMailTitle and rewardMailDesc become string.Empty. The
	/// purchase-limit properties and needLevel are not touched.
	/// </summary>
	~RES_ShopPackageGoodsEntity()
	{
		id = 0;
		category = 0;
		packageOrder = 0;
		name = null;
		desc = null;
		goodsType1 = 0;
		goodsValue1 = 0;
		goodsCount1 = 0;
		goodsType2 = 0;
		goodsValue2 = 0;
		goodsCount2 = 0;
		goodsType3 = 0;
		goodsValue3 = 0;
		goodsCount3 = 0;
		goodsType4 = 0;
		goodsValue4 = 0;
		goodsCount4 = 0;
		goodsType5 = 0;
		goodsValue5 = 0;
		goodsCount5 = 0;
		goodsType6 = 0;
		goodsValue6 = 0;
		goodsCount6 = 0;
		goodsType7 = 0;
		goodsValue7 = 0;
		goodsCount7 = 0;
		mileage = 0;
		wealthType = 0;
		wealthValue = 0;
		packageImage = null;
		bgImage = null;
		onOff = 0;
		missionPackageId = 0;
		startSalesDate = DateTime.MinValue;
		endSalesDate = DateTime.MinValue;
		packageTag = 0;
		purchaseId = 0;
		repurchaseType = 0;
		repurchaseDay = 0;
		limitUserType = 0;
		limitUserDate = 0;
		buyType = 0;
		rewardMailTitle = string.Empty;
		rewardMailDesc = string.Empty;
	}
}
