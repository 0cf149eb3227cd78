// 일반 상품
[System.Serializable]
public class ShopSaleItem
{
	/// <summary>
	/// Leaves every field at its default, so both purchase codes and every text field are null
	/// until set.
	/// </summary>
	public ShopSaleItem()
	{
	}

	/// <summary>
	/// Copy constructor for a sale item. Every field is a value type or a string, so the copy
	/// shares no mutable state with data. Throws if data is null.
	/// </summary>
	public ShopSaleItem(ShopSaleItem data)
	{
		ID = data.ID;
		PurchaseCodeAOS = data.PurchaseCodeAOS;
		PurchaseCodeIOS = data.PurchaseCodeIOS;
		Category = data.Category;
		GoodsOrder = data.GoodsOrder;
		StartDate = data.StartDate;
		EndDate = data.EndDate;
		GoodStatusType = data.GoodStatusType;
		GoodsTag = data.GoodsTag;
		GoodsName = data.GoodsName;
		GoodsDesc = data.GoodsDesc;
		GoodsType = data.GoodsType;
		GoodsValue = data.GoodsValue;
		GoodsCount = data.GoodsCount;
		Mileage = data.Mileage;
		FreeResetTime = data.FreeResetTime;
		FreeCount = data.FreeCount;
		FreeCoolTime = data.FreeCoolTime;
		WealthType = data.WealthType;
		WealthValue = data.WealthValue;
		MaterialID = data.MaterialID;
		MaterialValue = data.MaterialValue;
		SaleCost = data.SaleCost;
		CashAos = data.CashAos;
		CashIos = data.CashIos;
		GoodsImage = data.GoodsImage;
		OpenScene = data.OpenScene;
	}

	public int ID { get; set; }					// 상품 고유번호

	public string PurchaseCodeAOS { get; set; }						// AOS 스토어 고유번호

	public string PurchaseCodeIOS { get; set; }						// IOS 스토어 고유번호

	public int Category { get; set; }					// 판매상품 카테고리 구분값

	public int GoodsOrder { get; set; }						// 판매상품 순서

	/// <summary>
	/// StartDate and EndDate are stored as int, not DateTime, so their unit and format come from
	/// the server.
	/// </summary>
	public int StartDate { get; set; }						// 판매 시작시간

	public int EndDate { get; set; }						// 판매 종료시간

	public int GoodStatusType { get; set; }						// 판매상품 상태

	public int GoodsTag { get; set; }						// 판매상품 태그

	public string GoodsName { get; set; }				// 판매상품이름

	public string GoodsDesc { get; set; }				// 판매상품 상세설명

	public int GoodsType { get; set; }			// 판매 상품 타입

	public int GoodsValue { get; set; }			// 판매 상품 타입의 제공값

	public int GoodsCount { get; set; }		// 판매 상품 타입의 제공 갯수값

	public int Mileage { get; set; }		// 판매 상품 마일리지 제공값

	public int FreeResetTime { get; set; }				// 무료사용 초기화시간

	public int FreeCount { get; set; }					// 무료사용 최대 가능 횟수

	public int FreeCoolTime { get; set; }				// 무료사용 후 대기시간

	public int WealthType { get; set; }					// 구매에 사용되는 재화 타입
	public int WealthValue { get; set; }			// 구매에 필요한 재화 값

	public int MaterialID { get; set; }					// 구매에 필요한 재료 아이템 ID
	public int MaterialValue { get; set; }			// 구매에 필요한 재료 아이템 갯수

	public int SaleCost { get; set; }					// 판매 상품 할인가
	/// <summary>
	/// Cash prices are float, so a value such as 0.99 may not be exact; round before showing or
	/// comparing it.
	/// </summary>
	public float CashAos { get; set; }						// AOS 판매 캐쉬 통화가
	public float CashIos { get; set; }						// IOS 판매 캐쉬 통화가

	public string GoodsImage { get; set; }						// 해당 상점카테고리 이미지

	public int OpenScene { get; set; }
}
