/*
 * Client-side record of one purchased shop package and its progress, built from either of two shop
 * packets. Both packet constructors turn Unix-second timestamps into DateTime by adding them to
 * 1970-01-01, so 86400 becomes 1970-01-02. The Update overloads refresh only the progress fields
 * currentCount, getReward and completeDate. They leave the identity fields and buyDate untouched.
 */
using System;
using MMO;

[System.Serializable]
public class RES_ShopPurchasePackageEntity
{
    public RES_ShopPurchasePackageEntity()
    {
        idx             = 0;
        charIdx         = 0;
        packageId       = 0;
        maxCount        = 0;
        currentCount    = 0;
        getReward       = 0;
        buyDate         = default(DateTime);
        // Epoch, the same value a packet with completeDate 0 yields; buyDate above is
        // DateTime.MinValue instead.
        completeDate    = DateTime.Parse("1970-01-01 00:00:00");
    }

    /// <summary>
    /// This packet carries no character index, so charIdx keeps its default of 0.
    /// </summary>
    public RES_ShopPurchasePackageEntity(  CSPACKET_SHOP_PURCHASEPACKAGE purchase_package_ )
    {
        idx             = (long)purchase_package_.nPackageIdx;
        packageId       = (int)purchase_package_.nPackageId;
        maxCount        = purchase_package_.nMaxValue;
        currentCount    = purchase_package_.nCurValue;
        getReward       = purchase_package_.nIsGetReward;
        // AddSeconds throws ArgumentOutOfRangeException if the seconds push the date past
        // DateTime.MaxValue.
        buyDate         = new DateTime( 1970, 1, 1 ).AddSeconds( purchase_package_.nBuyDate );
        completeDate    = new DateTime( 1970, 1, 1 ).AddSeconds( purchase_package_.nCompleteDate );
    }

    public RES_ShopPurchasePackageEntity(  CSPACKET_SHOPPACKAGEINFO info_ )
    {
        idx             = (long)info_.nPackageIdx;
        // Unlike the other packet, this one supplies the owning character index.
        charIdx         = (long)info_.nCharIdx;
        packageId       = (int)info_.nPackageId;
        maxCount        = info_.nMaxValue;
        currentCount    = info_.nCurValue;
        getReward       = info_.nIsGetReward;
        buyDate         = new DateTime( 1970, 1, 1 ).AddSeconds( info_.nBuyDate );
        completeDate    = new DateTime( 1970, 1, 1 ).AddSeconds( info_.nCompleteDate );
    }

    public long     idx             { get; set; }
    public long     charIdx         { get; set; }
    public int      packageId       { get; set; }
    public int      maxCount        { get; set; }
    public int      currentCount    { get; set; }
    public int      getReward       { get; set; }
    public DateTime buyDate         { get; set; }
    public DateTime completeDate    { get; set; }

    ~RES_ShopPurchasePackageEntity()
    {
        idx             = 0;
        charIdx         = 0;
        packageId       = 0;
        maxCount        = 0;
        currentCount    = 0;
        getReward       = 0;
        buyDate         = default(DateTime);
        completeDate    = DateTime.Parse("1970-01-01 00:00:00");
    }

    public void Update( RES_ShopPurchasePackageEntity entity_ )
    {
        currentCount    = entity_.currentCount;
        getReward       = entity_.getReward;
        completeDate    = entity_.completeDate;
    }

    /// <summary>
    /// Reads the package fields of a mission-complete result; the mission entity reads its own
    /// fields from the same reply.
    /// </summary>
    public void Update( Receive_Shop_Mission_Complete result_ )
    {
        currentCount    = result_.m_nPackageCurValue;
        getReward       = result_.m_nPackageIsGetReward;
        completeDate    = new DateTime( 1970, 1, 1 ).AddSeconds( result_.m_nPackageCompleteDate );
    }

    public void Update( CSPACKET_SHOPPACKAGEINFO result_ )
    {
        currentCount    = result_.nCurValue;
        getReward       = result_.nIsGetReward;
        completeDate    = new DateTime( 1970, 1, 1 ).AddSeconds( result_.nCompleteDate );
    }
}
