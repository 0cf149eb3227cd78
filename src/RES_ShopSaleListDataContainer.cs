/*
 * Shop sale list built from Receive_Shop_All_Infos. Shop items, package goods, mission packages,
 * purchase ids, free tickets, purchased packages and their missions are each converted into their
 * RES_ entity with ConvertAll. The container also records the shop version and whether the packet
 * reports a new version.
 */
using System;
using System.Collections.Generic;
using MMO;

[Serializable]
public class RES_ShopSaleListDataContainer : RES_BASEEntity
{
    public List<RES_ShopItemEntity> shopItemEntities = new List<RES_ShopItemEntity>();
    public List<RES_ShopPackageGoodsEntity> packageGoodsEntities = new List<RES_ShopPackageGoodsEntity>();
    public List<RES_ShopMissionPackageEntity> missionPackageEntities = new List<RES_ShopMissionPackageEntity>();
    /// <summary>
    /// The constructor does not set eventPopupEntity from the packet, so it stays the empty list
    /// made here.
    /// </summary>
    public List<RES_ShopEventPopupEntity> eventPopupEntity = new List<RES_ShopEventPopupEntity>();
    public List<RES_ShopPurchaseIdEntity> purchaseIdEntity = new List<RES_ShopPurchaseIdEntity>();
    public List<RES_ShopFreeTicketEntity> FreeTicketEntity = new List<RES_ShopFreeTicketEntity>();
    public List<RES_ShopPurchasePackageEntity> purchasePackageEntity = new List<RES_ShopPurchasePackageEntity>();
    public List<RES_ShopPurchasePackageMissionEntity> purchasePackageMissionList = new List<RES_ShopPurchasePackageMissionEntity>();
    public int shopVersion { get; set; }

    /// <summary>
    /// isTrue is true when the packet's nNewVersion is any non-zero value, so 1 or 2 both give true
    /// and 0 gives false.
    /// </summary>
    public bool isTrue
    {
        get;
        set;
    }


    public RES_ShopSaleListDataContainer(Receive_Shop_All_Infos mmo_packet_)
    {
        shopVersion = (int)mmo_packet_.nShopVersion;
        // Each ConvertAll replaces the initializer's empty list with a new list that holds one
        // converted entity per packet entry, in packet order.
        shopItemEntities = mmo_packet_.listShop.ConvertAll<RES_ShopItemEntity>(x => new RES_ShopItemEntity(x));
        isTrue = mmo_packet_.nNewVersion != 0;
        packageGoodsEntities = mmo_packet_.listPackageGoods.ConvertAll<RES_ShopPackageGoodsEntity>(x => new RES_ShopPackageGoodsEntity(x));
        missionPackageEntities = mmo_packet_.listMissionPackage.ConvertAll<RES_ShopMissionPackageEntity>(x => new RES_ShopMissionPackageEntity(x));
        purchaseIdEntity = mmo_packet_.listShopPurchaseID.ConvertAll<RES_ShopPurchaseIdEntity>(x => new RES_ShopPurchaseIdEntity(x));
        FreeTicketEntity = mmo_packet_.listFreeTicket.ConvertAll<RES_ShopFreeTicketEntity>(x => new RES_ShopFreeTicketEntity(x));
        purchasePackageEntity = mmo_packet_.listPurchasePackage.ConvertAll<RES_ShopPurchasePackageEntity>(x => new RES_ShopPurchasePackageEntity(x));
        purchasePackageMissionList = mmo_packet_.listPurchasePackageMission.ConvertAll<RES_ShopPurchasePackageMissionEntity>(x => new RES_ShopPurchasePackageMissionEntity(x));
    }


}
