using System.Collections.Generic;

// 패키지
[System.Serializable]
public class ShopSalePackageItem
{
    /// <summary>
    /// PackageGoods starts as an empty list so reward items can be added at once.
    /// </summary>
    public ShopSalePackageItem()
    {
        PackageGoods = new List<BaseItem>();
    }

    /// <summary>
    /// Copy constructor. Each BaseItem is copied through its copy constructor, so changing an item
    /// in the new package does not change the source. A null source list becomes an empty one here.
    /// </summary>
    public ShopSalePackageItem(ShopSalePackageItem data)
    {
        ID = data.ID;
        Category = data.Category;
        PackageOrder = data.PackageOrder;
        PurchaseCodeAOS = data.PurchaseCodeAOS;
        PurchaseCodeIOS = data.PurchaseCodeIOS;
        LimitCount = data.LimitCount;
        Name = data.Name;
        Desc = data.Desc;
        LimitMinLv = data.LimitMinLv;
        LimitMaxLv = data.LimitMaxLv;
        ProvideType = data.ProvideType;
        ProvideValue1 = data.ProvideValue1;
        ProvideValue2 = data.ProvideValue2;

        PackageGoods = new List<BaseItem>();
        if (data.PackageGoods != null)
        {
            data.PackageGoods.ForEach((ele) =>
            {
                PackageGoods.Add(new BaseItem(ele));
            });
        }

        Mileage = data.Mileage;
        PuchaseType = data.PuchaseType;
        PuchaseValue = data.PuchaseValue;
        CashAos = data.CashAos;
        CashIos = data.CashIos;
        BgImage = data.BgImage;
    }

    public int ID { get; set; }					// 판매상품 고유번호

    public int Category { get; set; }					// 판매상품 카테고리(어디 탭에 속해있는지)

    /// <summary>
    /// Higher values sort first, according to the field's comment.
    /// </summary>
    public int PackageOrder { get; set; }			// 판매상품 정렬값(높을수록 우선시)

    public string PurchaseCodeAOS { get; set; }                // AOS 마켓 등록 코드
    public string PurchaseCodeIOS { get; set; }                // IOS 마켓 등록 코드

    public int LimitCount { get; set; }                // 구매 최대 가능 횟수

    public string Name { get; set; }                // 판매상품명

    public string Desc { get; set; }                // 판매상품 설명

    public int LimitMinLv { get; set; }                // 최소 구매가능 캐릭터 레벨

    public int LimitMaxLv { get; set; }                // 최대 구매가능 캐릭터 레벨

    public int ProvideType { get; set; }            // 대상자 NEW, ACTIVE 구분값

    /// <summary>
    /// ProvideValue1 and ProvideValue2 form the min and max pair for the target group chosen by
    /// ProvideType.
    /// </summary>
    public int ProvideValue1 { get; set; }        // min
    public int ProvideValue2 { get; set; }        // max

    public List<BaseItem> PackageGoods { get; set; }     // 보상 아이템 정보

    public int Mileage { get; set; }                // 마일리지 포인트
    public int PuchaseType { get; set; }            // 구매에 필요한 재료 타입
    public int PuchaseValue { get; set; }        // 구매에 필요한 재료 값

    public float CashAos { get; set; }                // AOS 판매 캐쉬 통화가
    public float CashIos { get; set; }                // IOS 판매 캐쉬 통화가

    public string BgImage { get; set; }            // 이미지명
}
