/*
 * Client-side record of one mission inside a purchased shop package, filled from either of two
 * shop packets and refreshed by Update. Timestamps arrive as Unix seconds and are added to
 * 1970-01-01, so 3600 becomes 1970-01-01 01:00. Each Update overload overwrites only missionValue,
 * isComplete and updateDate. It leaves packageIdx and missionId as they were first set.
 */
using System;
using MMO;

[System.Serializable]
public class RES_ShopPurchasePackageMissionEntity
{
    public enum COMPLETE { NOT_RECEIVED = 1 }  // isComplete: 1 and up once the mission is done

    public RES_ShopPurchasePackageMissionEntity()
    {
        packageIdx      = 0;
        charIdx         = 0;
        missionId       = 0;
        missionValue    = 0;
        isComplete      = 0;
        // A fresh entity uses DateTime.MinValue, while a packet with updateDate 0 yields the 1970
        // epoch instead.
        updateDate      = DateTime.MinValue;
    }

    /// <summary>
    /// Neither packet constructor sets charIdx, so it stays 0 unless assigned later.
    /// </summary>
    public RES_ShopPurchasePackageMissionEntity(  CSPACKET_SHOP_PURCHASEPACKAGEMISSION purchase_package_mission_ )
    {
        packageIdx      = (long)purchase_package_mission_.nPackageIdx;
        missionId       = (int)purchase_package_mission_.nMissonId;
        missionValue    = (int)purchase_package_mission_.nMissionValue;
        // Copied unchanged; the enum above names the value 1.
        isComplete      = purchase_package_mission_.nIsComplete;
        updateDate      = new DateTime( 1970, 1, 1 ).AddSeconds( purchase_package_mission_.nUpdateDate );
    }

    public RES_ShopPurchasePackageMissionEntity(  CSPACKET_SHOPMISSIONINFO info_ )
    {
        packageIdx      = (long)info_.nPackageIdx;
        missionId       = (int)info_.nMissonId;
        missionValue    = (int)info_.nMissionValue;
        isComplete      = info_.nIsComplete;
        updateDate      = new DateTime( 1970, 1, 1 ).AddSeconds( info_.nUpdateDate );
    }

    public long     packageIdx      { get; set; }
    public long     charIdx         { get; set; }
    public int      missionId       { get; set; }
    public int      missionValue    { get; set; }
    public short    isComplete      { get; set; }
    public DateTime updateDate      { get; set; }

    ~RES_ShopPurchasePackageMissionEntity()
    {
        packageIdx      = 0;
        charIdx         = 0;
        missionId       = 0;
        missionValue    = 0;
        isComplete      = 0;
        updateDate      = DateTime.MinValue;
    }

    public void Update( RES_ShopPurchasePackageMissionEntity entity_ )
    {
        missionValue    = entity_.missionValue;
        isComplete      = entity_.isComplete;
        updateDate      = entity_.updateDate;
    }

    /// <summary>
    /// Shares its input type with the package entity's Update, so one completion reply can refresh
    /// both records.
    /// </summary>
    public void Update( Receive_Shop_Mission_Complete result_ )
    {
        missionValue    = (int)result_.m_nMissionValue;
        isComplete      = result_.m_nMissionIsComplete;
        updateDate      = new DateTime( 1970, 1, 1 ).AddSeconds( result_.m_nMissionUpdateDate );
    }

    public void Update( CSPACKET_SHOPMISSIONINFO result_ )
    {
        missionValue    = (int)result_.nMissionValue;
        isComplete      = result_.nIsComplete;
        updateDate      = new DateTime( 1970, 1, 1 ).AddSeconds( result_.nUpdateDate );
    }
}
