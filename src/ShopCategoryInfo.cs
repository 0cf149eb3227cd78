/// <summary>
/// Shop banner entry. Its comments describe it as an event banner that points to a category and a
/// sale item.
/// </summary>
[System.Serializable]
public class ShopCategoryInfo
{
    public ShopCategoryInfo() { }
    /// <summary>
    /// Copy constructor. All fields are ints or strings, so nothing is shared with data.
    /// </summary>
    public ShopCategoryInfo(ShopCategoryInfo data)
    {
        ID = data.ID;
        Name = data.Name;
        Order = data.Order;
        BannerImg = data.BannerImg;
        CategoryID = data.CategoryID;
        GoodID = data.GoodID;
        OnOff = data.OnOff;
        WealthType = data.WealthType;
    }

    public int ID { get; set; }             // 이벤트 배너 아이디

    public string Name { get; set; }       // 이벤트 배너 명

    public int Order { get; set; }          // 이벤트 배너 순서값

    public string BannerImg { get; set; }         // 배너이미지

    public int CategoryID { get; set; }     // 상품 카테고리

    public int GoodID { get; set; }        // 판매 상품 아이디

    /// <summary>
    /// On/off state kept as an int rather than a bool.
    /// </summary>
    public int OnOff { get; set; }      // 배너 온오프 상태

    public int WealthType { get; set; }
}
