/*
 * Holds the shop catalogue received from the server in static state and answers queries about it.
 * Init with a server packet wraps it in a RES_ShopSaleListDataContainer and merges a partial
 * packet into the last full one. It then returns every existing StoreItem to a reuse queue and
 * refills dic_store_item, by category, with entries whose sale window contains the current UTC
 * time, and attaches free-ticket state to them. Later purchase and mission-reward packets patch
 * the stored _packet_result in place, and the package queries read from it, so they need a
 * successful Init first. StoreItem works out its own cost type and free-ticket cooldown, and
 * LimitItem tracks per-item purchase counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class StoreData
{
    #region 변수
    public static int PACKAGE_CATEGORY_INDEX = 1;
    /// <summary>
    /// Sets the length of every StoreItem's goods arrays when the item is constructed. The package
    /// SetData writes indices 0 through 6, so this must stay at least 7.
    /// </summary>
    public static int PACKAGE_GOODS_COUNT = 7;
    /// <summary>
    /// Key in dic_store_item under which mission-package items are stored; SetClickedItem reads
    /// only this list.
    /// </summary>
    public const int MISSION_PACKAGE_CATEGORY_INDEX = 100;
    public const int DP_CATEGORY = 1000;
    public const int NO_DP = 0;

    /// <summary>
    /// Maps category to its visible items. Reinitialising clears the lists but keeps their keys, so
    /// a category seen once stays present with an empty list.
    /// </summary>
    static public Dictionary<int, List<StoreItem>> dic_store_item = new Dictionary<int, List<StoreItem>>();
    static public int version = 0;
    static public string receipt = string.Empty;

    /// <summary>
    /// The last packet whose isTrue was set; packets without it only overwrite its purchase,
    /// mission and free-ticket lists.
    /// </summary>
    static public RES_ShopSaleListDataContainer _packet_result = null;
    /// <summary>
    /// Pool of StoreItem objects. Rebuilds enqueue every listed item here and dequeue them before
    /// allocating new ones.
    /// </summary>
    static public Queue<StoreItem> _que_store_item = new Queue<StoreItem>();

    static public List<PopularItem> lst_popular_item;
    static public List<LimitItem> lst_limit_item;

    static public EventFunction DelPacketResult = null;

    static public StoreItem Clicked_Select_Goods = null;
    #endregion
    #region 함수

    #region Init
    public static bool IsInit()
    {
        // Counts keys, not items, so this stays true after Init() empties the lists.
        return dic_store_item.Count > 0;
    }

    /// <summary>
    /// Resets version, receipt, the stored packet and the delegate, and moves every item into the
    /// pool, leaving empty lists under their keys. The popular and limit lists are not touched.
    /// </summary>
    public static void Init()
    {
        version = 0;
        receipt = string.Empty;
        _packet_result = null;
        DelPacketResult = null;
        foreach (KeyValuePair<int, List<StoreItem>> item in dic_store_item)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                _que_store_item.Enqueue(item.Value[i]);
            }

            item.Value.Clear();
        }
    }
    #endregion

    #region GetPacketInfo
    /// <summary>
    /// Popular items are rebuilt only when the packet reports isTrue; the purchase-limit list is
    /// rebuilt either way.
    /// </summary>
    public static void Init(MMO.Receive_Shop_All_Infos receiveShopAllInfos)
    {
        RES_ShopSaleListDataContainer result = new RES_ShopSaleListDataContainer(receiveShopAllInfos);
        if (Init(result))
        {
            lst_popular_item = receiveShopAllInfos.listPopularItem.ConvertAll(x => { return new PopularItem(x); });

            for (int i = 0; i < lst_popular_item.Count; ++i)
            {
                // Entries with goods get type 5 are removed when nIAPExist is 1. Decrementing i
                // makes the loop re-check the element that shifted into slot i.
                if (lst_popular_item[i].m_nGoodsGetType == 5 && receiveShopAllInfos.nIAPExist == 1)
                {
                    lst_popular_item.RemoveAt(i);
                    --i;
                }
            }
        }

        lst_limit_item = receiveShopAllInfos.listPurchaseLimit.ConvertAll(x => { return new LimitItem(x); });
    }

    /// <summary>
    /// Returns false for null. A true packet replaces _packet_result. A non-true packet copies its
    /// package, mission and free-ticket lists and its flag into the stored packet, and the
    /// catalogue is then rebuilt from the stored packet's entries. With nothing stored, the
    /// non-true packet itself is used. The return value is the isTrue of the packet actually used,
    /// which after a merge is the copied false.
    /// </summary>
    public static bool Init(RES_ShopSaleListDataContainer _result)
    {
        if (_result == null)
        {
            return false;
        }

        if (_result.isTrue)
        {
            _packet_result = _result;
        }
        else if (_packet_result != null && _result != null)
        {
            RES_ShopSaleListDataContainer result = _result;
            _packet_result.purchasePackageEntity = result.purchasePackageEntity;
            _packet_result.purchasePackageMissionList = result.purchasePackageMissionList;
            _packet_result.FreeTicketEntity = result.FreeTicketEntity;
            _packet_result.isTrue = result.isTrue;

            _result = _packet_result;
        }

        // The version comes from whichever packet was chosen above, so after a merge it is the
        // stored packet's version.
        version = _result.shopVersion;

        StoreItem item = null;
        List<StoreItem> lstItems;

        // Every current item goes back to the pool before the rebuild, so items that drop out of
        // the sale window are reused rather than kept.
        foreach (KeyValuePair<int, List<StoreItem>> pair in dic_store_item)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                _que_store_item.Enqueue(pair.Value[i]);
            }

            pair.Value.Clear();
        }

        // One timestamp is used for every window check, so all entries are judged against the same
        // moment.
        double current_dt_time_stamp = CommonMethod.ConvertUtcDataTimeToTimeStamp(DateTime.UtcNow);

        if (_result.shopItemEntities != null)
        {
            for (int i = 0; i < _result.shopItemEntities.Count; ++i)
            {
                double startTime = CommonMethod.ConvertUtcDataTimeToTimeStamp(_result.shopItemEntities[i].StartDay);
                double endTime = CommonMethod.ConvertUtcDataTimeToTimeStamp(_result.shopItemEntities[i].EndDay);

                // The window is inclusive: with start 100 and end 200, now = 200 is kept and now =
                // 201 is skipped.
                if (current_dt_time_stamp < startTime || current_dt_time_stamp > endTime)
                {
                    continue;
                }

                if (!dic_store_item.ContainsKey(_result.shopItemEntities[i].category))
                {
                    lstItems = new List<StoreItem>();
                    dic_store_item.Add(_result.shopItemEntities[i].category, lstItems);
                }
                else
                {
                    lstItems = dic_store_item[_result.shopItemEntities[i].category];
                }

                item = null;
                // A pooled item keeps any field that the SetData overload used below does not
                // assign, such as clicked.
                if (_que_store_item.Count > 0)
                {
                    item = _que_store_item.Dequeue();
                }

                if (item == null)
                {
                    item = new StoreItem();
                }

                item.SetData(_result.shopItemEntities[i]);
                lstItems.Add(item);
            }
        }

        // Package goods use the same inclusive window, taken from their sales dates, and share the
        // pool with shop items.
        if (_result.packageGoodsEntities != null)
        {
            for (int i = 0; i < _result.packageGoodsEntities.Count; ++i)
            {
                double startTime = CommonMethod.ConvertUtcDataTimeToTimeStamp(_result.packageGoodsEntities[i].startSalesDate);
                double endTime = CommonMethod.ConvertUtcDataTimeToTimeStamp(_result.packageGoodsEntities[i].endSalesDate);

                if (current_dt_time_stamp < startTime || current_dt_time_stamp > endTime)
                {
                    continue;
                }

                if (!dic_store_item.ContainsKey(_result.packageGoodsEntities[i].category))
                {
                    lstItems = new List<StoreItem>();
                    dic_store_item.Add(_result.packageGoodsEntities[i].category, lstItems);
                }
                else
                {
                    lstItems = dic_store_item[_result.packageGoodsEntities[i].category];
                }

                item = null;
                if (_que_store_item.Count > 0)
                {
                    item = _que_store_item.Dequeue();
                }

                if (item == null)
                {
                    item = new StoreItem();
                }
                item.SetData(_result.packageGoodsEntities[i]);
                lstItems.Add(item);
            }
        }

        // Each free-ticket record is matched by ticketId to a shop entry's shopId to find its
        // category, and then to the visible item with that id. Tickets whose shop entry is absent,
        // or whose item was filtered out by its window, are skipped.
        if (_result.FreeTicketEntity != null)
        {
            RES_ShopItemEntity ticket;
            StoreItem targetItem;
            for (int i = 0; i < _result.FreeTicketEntity.Count; ++i)
            {
                ticket = _result.shopItemEntities.Find(x => x.shopId == _result.FreeTicketEntity[i].ticketId);
                if (ticket == null)
                {
                    continue;
                }

                if (!dic_store_item.TryGetValue(ticket.category, out lstItems))
                {
                    continue;
                }

                targetItem = lstItems.Find(x => x.id == _result.FreeTicketEntity[i].ticketId);
                if (targetItem == null)
                {
                    continue;
                }

                // Replaces the item's ticket state with a new RefillTicket built from this record.
                targetItem.SetFreeTicket(_result.FreeTicketEntity[i]);
            }
        }

        // The purchase-ID table is reloaded from the chosen packet; the Cash cost and product code
        // lookups in StoreItem read it.
        TableManager.instance.LoadPurchaseID(_result.purchaseIdEntity);

        return _result.isTrue;
    }

    /// <summary>
    /// 보상 완료 했을 때 갱신
    /// </summary>
    public static void Update(MMO.Receive_Shop_Mission_Complete result_)
    {
        // Needs _packet_result from an earlier Init. A missing package is only logged, and the
        // mission is updated only when a mission ID other than 0 is sent.
        RES_ShopPurchasePackageEntity package = _packet_result.purchasePackageEntity.Find(x => x.idx == (long)result_.m_nPackageIdx);
        if (package == null)
        {
            LogMgr.Log(LogEnum.Default, "구매 이력이 없는 패키지가 보상완료 되었습니다.");
        }
        else
        {
            package.Update(result_);
        }

        if (result_.m_nMissionID != 0)
        {
            RES_ShopPurchasePackageMissionEntity mission = _packet_result.purchasePackageMissionList.Find(x => x.missionId == result_.m_nMissionID);
            if (mission != null)
            {
                mission.Update(result_);
            }
        }
    }

    /// <summary>
    /// 상품 구매 했을 때 갱신
    /// </summary>
    public static void Update(MMO.Receive_Shop_Buy result_)
    {
        // Upserts the stored lists: each mission is matched by missionId and each package by idx;
        // it is updated when found and appended otherwise.
        RES_ShopPurchasePackageMissionEntity targetMission = null;
        for (int i = 0; i < result_.listPackageMissions.Count; ++i)
        {
            targetMission = _packet_result.purchasePackageMissionList.Find(x => x.missionId == result_.listPackageMissions[i].nMissonId);
            if (targetMission == null)
            {
                _packet_result.purchasePackageMissionList.Add(new RES_ShopPurchasePackageMissionEntity(result_.listPackageMissions[i]));
            }
            else
            {
                targetMission.Update(result_.listPackageMissions[i]);
            }
        }

        RES_ShopPurchasePackageEntity targetPackage = null;
        for (int i = 0; i < result_.listPackage.Count; ++i)
        {
            targetPackage = _packet_result.purchasePackageEntity.Find(x => x.idx == (long)result_.listPackage[i].nPackageIdx);
            if (targetPackage == null)
            {
                _packet_result.purchasePackageEntity.Add(new RES_ShopPurchasePackageEntity(result_.listPackage[i]));
            }
            else
            {
                targetPackage.Update(result_.listPackage[i]);
            }
        }

    }
    #endregion

    #region GetPackageInfo
    /// <summary>
    /// Uses the first package goods entry with this missionPackageId. The key gets the repurchase
    /// type appended, so type 3 reads "IDS_Shop_Repurchase_3". Returns an empty string when nothing
    /// matches.
    /// </summary>
    public static string GetLabelRepurcahse(int mission_package_id_)
    {
        string return_value = string.Empty;
        RES_ShopPackageGoodsEntity target = _packet_result.packageGoodsEntities.Find(x => x.missionPackageId == mission_package_id_);

        if (target != null)
        {
            return_value = CommonMethod.GetLocalText("IDS_Shop_Repurchase_" + target.repurchaseType);
        }

        return return_value;
    }

    /// <summary>
    /// Same as GetLabelRepurcahse but matches the package goods id instead of the mission package
    /// id.
    /// </summary>
    public static string GetLabelRepurcahseWithPackageID(int package_id_)
    {
        string return_value = string.Empty;
        RES_ShopPackageGoodsEntity target = _packet_result.packageGoodsEntities.Find(x => x.id == package_id_);

        if (target != null)
        {
            return_value = CommonMethod.GetLocalText("IDS_Shop_Repurchase_" + target.repurchaseType);
        }

        return return_value;
    }

    /// <summary>
    /// Builds the label key from buyType for the first entry with this missionPackageId; returns an
    /// empty string when nothing matches.
    /// </summary>
    public static string GetLabelBuyType(int mission_package_id_)
    {
        string return_value = string.Empty;
        RES_ShopPackageGoodsEntity target = _packet_result.packageGoodsEntities.Find(x => x.missionPackageId == mission_package_id_);

        if (target != null)
        {
            return_value = CommonMethod.GetLocalText("IDS_Shop_Buy_Type_" + target.buyType);
        }

        return return_value;
    }

    public static string GetLabelBuyTypeWithPackageID(int package_id_)
    {
        string return_value = string.Empty;
        RES_ShopPackageGoodsEntity target = _packet_result.packageGoodsEntities.Find(x => x.id == package_id_);

        if (target != null)
        {
            return_value = CommonMethod.GetLocalText("IDS_Shop_Buy_Type_" + target.buyType);
        }

        return return_value;
    }

    /// <summary>
    /// Returns false, with a warning, when no package matches, and true when the package was never
    /// bought. A bought package whose getReward is 0 cannot be bought again. Otherwise the
    /// repurchase type decides, measured from completeDate.
    /// </summary>
    public static bool IsEnablePurchase(int mission_package_id_)
    {
        bool return_value = false;
        RES_ShopPackageGoodsEntity _goodes_entity = _packet_result.packageGoodsEntities.Find(x => x.missionPackageId == mission_package_id_);
        if (_goodes_entity == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "요청한 패키지가 없습니다. 미션패키지아이디 : {0}", mission_package_id_);
            return return_value;
        }

        RES_ShopPurchasePackageEntity buy_package = _packet_result.purchasePackageEntity.Find(x => x.packageId == _goodes_entity.id);
        if (buy_package == null)
        {
            return_value = true;
        }
        else
        {
            if (buy_package.getReward == 0)
            {
                return_value = false;
            }
            else
            {
                RES_ShopPackageGoodsEntity goodes_entity = _packet_result.packageGoodsEntities.Find(x => x.missionPackageId == mission_package_id_);
                if (goodes_entity == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "IsEnablePurchase RES_ShopPackageGoodsEntity is null");
                    return return_value;
                }

                DateTime current_time = DateTime.UtcNow;

                // A repurchaseType outside 0 to 4 matches no case and leaves the result false.
                switch ((RepurchaseType)goodes_entity.repurchaseType)
                {
                    case RepurchaseType.Repurchase0: //불가
                        return_value = false;
                        break;
                    case RepurchaseType.Repurchase1: //Daily 1 일마다
                        // Compares only the day of the year: a completion on day 45 and now on day
                        // 46 give true.
                        return_value = buy_package.completeDate.DayOfYear != DateTime.UtcNow.DayOfYear;
                        break;
                    case RepurchaseType.Repurchase2: //Weekly 월요일 0시 00분
                        // True when the year or month differs, or when the hours since completion
                        // reach a threshold. That threshold is DayOfWeek × 24 from Monday to
                        // Saturday, so Wednesday needs 72 hours, and 168 on Sunday.
                        return_value = (buy_package.completeDate.Year != DateTime.UtcNow.Year || buy_package.completeDate.Month != DateTime.UtcNow.Month || (DateTime.UtcNow - buy_package.completeDate).TotalHours >= (DateTime.UtcNow.DayOfWeek != DayOfWeek.Sunday ? ((int)DateTime.UtcNow.DayOfWeek) * 24 : 168));
                        break;
                    case RepurchaseType.Repurchase3: //Monthly 1 월마다
                        // True once the calendar month or year has changed since completion.
                        return_value = buy_package.completeDate.Year != DateTime.UtcNow.Year || buy_package.completeDate.Month != DateTime.UtcNow.Month;
                        break;
                    case RepurchaseType.Repurchase4: //Cool Time 24 * n 시간
                        // A cooldown in whole days: with repurchaseDay 2, purchase reopens 48
                        // hours after completeDate.
                        return_value = (DateTime.UtcNow - buy_package.completeDate).TotalHours >= (24 * goodes_entity.repurchaseDay);
                        break;
                }
            }
        }

        return return_value;
    }

    /// <summary>
    /// Returns EnablePurchase when IsEnablePurchase allows it. Otherwise it returns EnableReceive
    /// only when the reward is not yet taken (getReward &lt;= 0), goodsType1 is -1 and currentCount
    /// has reached maxCount; every other case returns None.
    /// </summary>
    public static PackageState CheckPackageState(int mission_package_id_)
    {
        PackageState result = PackageState.None;

        if (IsEnablePurchase(mission_package_id_))
        {
            result = PackageState.EnablePurchase;
        }
        else
        {
            RES_ShopPackageGoodsEntity _goodes_entity = _packet_result.packageGoodsEntities.Find(x => x.missionPackageId == mission_package_id_);
            RES_ShopPurchasePackageEntity buy_package = _packet_result.purchasePackageEntity.Find(x => x.packageId == _goodes_entity.id);
            if (buy_package == null)
            {
                LogMgr.LogWarning(LogEnum.Default, "CheckPackageState RES_ShopPurchasePackageEntity is null");
            }
            else
            {
                if (buy_package.getReward <= 0 && _goodes_entity.goodsType1 == -1)
                {
                    result = buy_package.currentCount >= buy_package.maxCount ? PackageState.EnableReceive : PackageState.None;
                }
            }
        }

        return result;
    }
    #endregion

    #region SetPackageSelectItems
    /// <summary>
    /// Clears clicked on every mission-package item, then sets it on the item whose
    /// mission_package_id matches. If the category key is missing it returns before informing
    /// SupportManager; if only the item is missing it still passes the id on.
    /// </summary>
    public static void SetClickedItem(RES_ShopMissionPackageEntity clicked_tiem_)
    {
        if (!dic_store_item.ContainsKey(MISSION_PACKAGE_CATEGORY_INDEX))
        {
            LogMgr.LogWarning(LogEnum.Default, "StoreData SetClickedItem MissionPackage is empty, so dont set the clicked mission package item");
            return;
        }

        var select_items = dic_store_item[MISSION_PACKAGE_CATEGORY_INDEX].FindAll(x => x.clicked);
        if (select_items != null)
        {
            for (int i = 0; i < select_items.Count; ++i)
            {
                select_items[i].clicked = false;
            }
        }

        StoreItem clicked_mission_package = dic_store_item[MISSION_PACKAGE_CATEGORY_INDEX].Find(x => x.mission_package_id == clicked_tiem_.missionPackageId);
        if (clicked_mission_package == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "StoreData SetClickedItem is null");
        }
        else
        {
            clicked_mission_package.clicked = true;
        }

        if (SupportManager.instance != null)
        {
            SupportManager.instance.SelectPackageIdSetting(clicked_tiem_.missionPackageId);
        }
    }
    #endregion

    #region GetSomething
    /// <summary>
    /// Collects every item with a purchase_id other than 0, category by category in the
    /// dictionary's enumeration order.
    /// </summary>
    public static List<StoreItem> GetCashList()
    {
        List<StoreItem> return_value = new List<StoreItem>();
        foreach (var data in dic_store_item)
        {
            return_value.InsertRange(return_value.Count, data.Value.FindAll(x => x.purchase_id != 0));
        }

        return return_value;
    }
    #endregion

    #region Check

    /// <summary>
    /// True as soon as any category holds an item whose current cost type is Ticket.
    /// </summary>
    public static bool IsTicketItems()
    {
        foreach (var ticketItems in dic_store_item)
        {
            if (IsTicketItems(ticketItems.Key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Refreshes each item's cooldown before reading its cost type, and stops at the first ticket
    /// item, so later items in the list are not refreshed.
    /// </summary>
    public static bool IsTicketItems(int category_)
    {
        List<StoreItem> items;
        if (dic_store_item.TryGetValue(category_, out items))
        {
            for (int i = 0; i < items.Count; ++i)
            {
                items[i].UpdateTicketTime();

                if (items[i].GetCostType() == CostType.Ticket)
                {
                    return true;
                }
            }
        }
        return false;
    }

    #endregion

    #region 패킷 갱신

    /// <summary>
    /// Returns 0 when no limit list is loaded or the id has no entry; otherwise the stored bought
    /// count.
    /// </summary>
    public static int LimitValue(int id_)
    {
        if (lst_limit_item == null)
        {
            return 0;
        }

        LimitItem limit_item = lst_limit_item.Find(x => x.m_nID == id_);
        if (limit_item == null)
        {
            return 0;
        }

        return limit_item.m_nBuyQty;
    }

    /// <summary>
    /// Consumes a free ticket when the item was bought with one. For items with m_nLimitUse 1 it
    /// creates a limit entry if missing and then updates the bought count by calendar day.
    /// </summary>
    public static void UpdateAfterBuyItem(StoreItem item_)
    {
        item_.ResetFreeTicketAfterBuyItem();

        if (item_.m_nLimitUse == 1)
        {
            LimitItem target = lst_limit_item.Find(x => x.m_nID == item_.id);
            if (target == null)
            {
                target = new LimitItem(item_);
                lst_limit_item.Add(target);
            }

            // Dates are cut to midnight so the reset compares calendar days, not 24-hour spans.
            DateTime lastbuy_date = new DateTime(target.m_nLastBuyDate.Year, target.m_nLastBuyDate.Month, target.m_nLastBuyDate.Day);
            DateTime currenttime_date = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
            // The stored date is overwritten only after the old one has been captured above.
            target.m_nLastBuyDate = DateTime.UtcNow;

            // With reset time 1, a purchase yesterday restarts the count at 1, while another
            // purchase today raises it by one. A new entry has a 0-day gap, so it starts at 1 only
            // when the reset time is 0.
            target.m_nBuyQty = (currenttime_date - lastbuy_date).Days >= item_.m_nLimitCountResetTime ? (ushort)1 : (ushort)(target.m_nBuyQty + 1);
        }
    }

    /// <summary>
    /// Sets the bought count to 0 when the shop id has an entry; otherwise does nothing.
    /// </summary>
    public static void ResetLimitItemBuyQuantity(int shopId)
    {
        LimitItem _limit_item = lst_limit_item.Find(x => x.m_nID == shopId);
        if (_limit_item != null)
        {
            _limit_item.m_nBuyQty = 0;
        }
    }
    #endregion

    #endregion

    #region 클래스
    /// <summary>
    /// One catalogue entry, filled by SetData from either a shop item or a package entity and
    /// reused through the pool between rebuilds.
    /// </summary>
    public class StoreItem
    {
        #region 변수
        public int id;
        public int category;
        public string title;
        public string icon;
        public string icon_bg;
        public string desc = string.Empty;
        public DateTime start_day;
        public int cost_id;
        public int cost;
        public int sale_cost;
        public int ticket_id;
        public int ticket_count;
        public float aos_cash;
        public float ios_cash;
        public int free_ticket_count;
        public int free_ticket_cool_time;
        public int free_ticket_reset_time;
        public string purchase_code_aos;
        public string purchase_code_ios;
        public int mileage = 0;
        public int tag = 0;
        public int play_open_scene;
        public ShopType shop_type;

        public enum SaleType
        {
            Normal,
            Sale,
            Free,
            Ticket,
            Cash,
            Mission
        }
        public SaleType sale_type;

        /// <summary>
        /// Allocated once per object, so changing PACKAGE_GOODS_COUNT later affects only items
        /// created afterwards.
        /// </summary>
        public int[] goodsType = new int[StoreData.PACKAGE_GOODS_COUNT];
        public int[] goodsValue = new int[StoreData.PACKAGE_GOODS_COUNT];
        public int[] goodsCount = new int[StoreData.PACKAGE_GOODS_COUNT];

        public RefillTicket free_ticket_info;
        /// <summary>
        /// Seconds left on the free-ticket cooldown; negative once it has passed. Set by
        /// UpdateTicketTime.
        /// </summary>
        public double remained_cool_time;
        /// <summary>
        /// Normally 0. UpdateTicketTime stores a negative remainder here when a cooldown ends and
        /// skips further updates while it stays negative, until ResetUI or the shop SetData zero
        /// it.
        /// </summary>
        public double prev_cool_time;
        public FreeTicketUIUpdate reset_ui;

        public int purchase_id;
        public int mission_package_id;

        public bool clicked;

        public int choice_group_id;
        public int category_id;
        public int product_type;
        public int product_id;
        public int product_amount;

        public byte m_nLimitUse;                   // Limit 사용 여부
        public ushort m_nLimitCount;               // Limit 구매 한정 수량
        public ushort m_nLimitCountResetTime;      // Limit 구매기간 reset 시간
        public string m_strLimitTypeDesc;          // Limit 유형 구분 설명
        public string m_strLimitValueDesc;         // Limit 유형 값  설명

        public ushort needLevel = 0;           //필요한 레벨
        public int onOff = 0;                  //판매여부( 0:판매중지, 1:판매) 
        #endregion

        #region 함수

        #region SetData
        /// <summary>
        /// Copies a plain shop entry and leaves the package goods slots empty.
        /// </summary>
        public void SetData(RES_ShopItemEntity shop_item_entity_)
        {
            this.id = shop_item_entity_.shopId;
            this.category = shop_item_entity_.category;
            this.title = shop_item_entity_.goodsName;
            this.desc = shop_item_entity_.goodsDesc;
            this.icon = shop_item_entity_.goodsImage;
            this.icon_bg = "UI/prefab/ATL_Common/Frame_Bg_04";
            this.start_day = shop_item_entity_.StartDay;
            this.cost_id = shop_item_entity_.wealthType;
            this.cost = shop_item_entity_.wealthValue;
            this.sale_cost = shop_item_entity_.saleCost;
            this.ticket_id = shop_item_entity_.materialItemId;
            this.ticket_count = shop_item_entity_.materialItemCount;
            this.free_ticket_count = shop_item_entity_.freeCount;
            this.free_ticket_cool_time = shop_item_entity_.freeCoolTime;
            this.free_ticket_reset_time = shop_item_entity_.freeResetTime;
            this.tag = shop_item_entity_.goodsTag;
            this.play_open_scene = shop_item_entity_.playOpenScene;
            this.mileage = shop_item_entity_.mileage;
            this.shop_type = ShopType.NORMAL;
            this.free_ticket_info = null;
            this.prev_cool_time = 0;
            this.reset_ui = FreeTicketUIUpdate.RemainedTimeAndUI;

            // Free tickets take precedence over a sale price: freeCount 0 with saleCost 500 gives
            // Sale, while freeCount 1 gives Free whatever the sale cost.
            if (this.free_ticket_count > 0)
            {
                this.sale_type = SaleType.Free;
            }
            else if (this.sale_cost > 0)
            {
                this.sale_type = SaleType.Sale;
            }
            else
            {
                this.sale_type = SaleType.Normal;
            }

            // Clears all goods slots, so a pooled item that last held a package shows no goods.
            for (int i = 0; i < PACKAGE_GOODS_COUNT; ++i)
            {
                this.goodsCount[i] = 0;
                this.goodsType[i] = 0;
                this.goodsValue[i] = 0;
            }

            this.purchase_id = shop_item_entity_.purchaseId;
            this.choice_group_id = shop_item_entity_.choiceGroupId;
            this.category_id = shop_item_entity_.categoryId;
            this.product_type = shop_item_entity_.productItemType;
            this.product_id = shop_item_entity_.sellItemId;
            this.product_amount = shop_item_entity_.sellItemCount;

            this.m_nLimitUse = shop_item_entity_.m_nLimitUse;
            this.m_nLimitCount = shop_item_entity_.m_nLimitCount;
            this.m_nLimitCountResetTime = shop_item_entity_.m_nLimitCountResetTime;
            this.m_strLimitTypeDesc = shop_item_entity_.m_strLimitTypeDesc;
            this.m_strLimitValueDesc = shop_item_entity_.m_strLimitValueDesc;
            this.onOff = shop_item_entity_.onOff;
        }

        /// <summary>
        /// Copies a package entry with no sale price or free tickets and fills all seven goods
        /// slots.
        /// </summary>
        public void SetData(RES_ShopPackageGoodsEntity shop_package_goods_entity_)
        {
            this.id = shop_package_goods_entity_.id;
            this.category = shop_package_goods_entity_.category;
            this.title = shop_package_goods_entity_.name;
            this.desc = shop_package_goods_entity_.desc;
            this.icon = shop_package_goods_entity_.bgImage;
            this.icon_bg = "UI/prefab/ATL_Common/Frame_Bg_04";
            this.sale_cost = 0;
            this.cost = shop_package_goods_entity_.wealthValue;
            this.cost_id = shop_package_goods_entity_.wealthType;
            this.free_ticket_count = 0;
            this.free_ticket_cool_time = 0;
            this.free_ticket_reset_time = 0;
            this.play_open_scene = 0;
            this.shop_type = ShopType.PACKAGE;
            this.sale_type = SaleType.Normal;
            this.mileage = shop_package_goods_entity_.mileage;
            this.tag = shop_package_goods_entity_.packageTag;
            this.free_ticket_info = null;

            this.goodsType[0] = shop_package_goods_entity_.goodsType1;
            this.goodsValue[0] = shop_package_goods_entity_.goodsValue1;
            this.goodsCount[0] = shop_package_goods_entity_.goodsCount1;

            this.goodsType[1] = shop_package_goods_entity_.goodsType2;
            this.goodsValue[1] = shop_package_goods_entity_.goodsValue2;
            this.goodsCount[1] = shop_package_goods_entity_.goodsCount2;

            this.goodsType[2] = shop_package_goods_entity_.goodsType3;
            this.goodsValue[2] = shop_package_goods_entity_.goodsValue3;
            this.goodsCount[2] = shop_package_goods_entity_.goodsCount3;

            this.goodsType[3] = shop_package_goods_entity_.goodsType4;
            this.goodsValue[3] = shop_package_goods_entity_.goodsValue4;
            this.goodsCount[3] = shop_package_goods_entity_.goodsCount4;

            this.goodsType[4] = shop_package_goods_entity_.goodsType5;
            this.goodsValue[4] = shop_package_goods_entity_.goodsValue5;
            this.goodsCount[4] = shop_package_goods_entity_.goodsCount5;

            this.goodsType[5] = shop_package_goods_entity_.goodsType6;
            this.goodsValue[5] = shop_package_goods_entity_.goodsValue6;
            this.goodsCount[5] = shop_package_goods_entity_.goodsCount6;

            this.goodsType[6] = shop_package_goods_entity_.goodsType7;
            this.goodsValue[6] = shop_package_goods_entity_.goodsValue7;
            this.goodsCount[6] = shop_package_goods_entity_.goodsCount7;

            this.purchase_id = shop_package_goods_entity_.purchaseId;
            this.mission_package_id = shop_package_goods_entity_.missionPackageId;

            this.m_nLimitUse = shop_package_goods_entity_.m_nLimitUse;
            this.m_nLimitCount = shop_package_goods_entity_.m_nLimitCount;
            this.m_nLimitCountResetTime = shop_package_goods_entity_.m_nLimitCountResetTime;
            this.m_strLimitTypeDesc = shop_package_goods_entity_.m_strLimitTypeDesc;
            this.m_strLimitValueDesc = shop_package_goods_entity_.m_strLimitValueDesc;
            this.needLevel = shop_package_goods_entity_.needLevel;
            this.onOff = shop_package_goods_entity_.onOff;
        }
        #endregion

        #region Value
        /// <summary>
        /// Normal returns the material count when a material item is required, else the sale cost
        /// for Sale items, else the base cost. Ticket returns 0. Cash returns the table's Cash_Aos,
        /// or 0 without a table row.
        /// </summary>
        public int GetCostValue()
        {
            int retVal = 0;

            switch (GetCostType())
            {
                case CostType.Normal:
                    if (this.ticket_id != 0)
                    {
                        retVal = this.ticket_count;
                    }
                    else if (this.sale_type == SaleType.Sale)
                    {
                        retVal = this.sale_cost;
                    }
                    else
                    {
                        retVal = this.cost;
                    }
                    break;
                case CostType.Ticket:
                    break;
                case CostType.Cash:
                    TableDataPurchaseID data = TableManager.instance.tableDataPurchaseID.GetData(this.purchase_id);
                    if (data != null)
                    {
                        retVal = data.Cash_Aos;
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Same as GetCostValue except that a Ticket item reports its base cost instead of 0.
        /// </summary>
        public int GetRetryCostValue()
        {
            int retVal = 0;

            switch (GetCostType())
            {
                case CostType.Normal:
                case CostType.Cash:
                    retVal = GetCostValue();
                    break;
                case CostType.Ticket:
                    retVal = this.cost;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the AOS purchase code from the purchase table, or an empty string when the table
        /// has no row for purchase_id.
        /// </summary>
        public string GetProductID()
        {
            string retVal = string.Empty;
            TableDataPurchaseID data = TableManager.instance.tableDataPurchaseID.GetData(this.purchase_id);
            if (data != null)
            {
                retVal = data.Purchase_Code_AOS;
            }

            return retVal;
        }
        #endregion

        #region Check
        /// <summary>
        /// A purchase_id other than 0 always means Cash. With free tickets and no use recorded the
        /// result is Ticket. Otherwise, with all tickets used or a cooldown running, it is Normal;
        /// else Ticket. Example: 3 free tickets, 1 used, no cooldown gives Ticket; 3 used gives
        /// Normal.
        /// </summary>
        public StoreData.CostType GetCostType()
        {
            if (purchase_id != 0)
            {
                return StoreData.CostType.Cash;
            }

            if (this.free_ticket_count != 0)
            {
                if (this.free_ticket_info == null)
                {
                    return StoreData.CostType.Ticket;
                }
                else
                {
                    if (this.free_ticket_count - this.free_ticket_info.Value == 0)
                    {
                        return StoreData.CostType.Normal;
                    }

                    if (this.remained_cool_time > 0)
                    {
                        return StoreData.CostType.Normal;
                    }

                    return StoreData.CostType.Ticket;
                }
            }
            else
            {
                return StoreData.CostType.Normal;
            }
        }

        public int GetTag()
        {
            return this.tag;
        }

        /// <summary>
        /// Does nothing unless the purchase used a free ticket. On first use it adds a ticket
        /// record to the stored packet's FreeTicketEntity list, so the next rebuild restores it to
        /// this item.
        /// </summary>
        public void ResetFreeTicketAfterBuyItem()
        {
            if (this.free_ticket_count == 0 || GetCostType() != CostType.Ticket)
            {
                return;
            }

            if (this.free_ticket_info == null)
            {
                var data = new RES_ShopFreeTicketEntity();
                data.charIdx = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().guid;
                data.ticketId = this.id;
                StoreData._packet_result.FreeTicketEntity.Add(data);
                SetFreeTicket(data);
            }

            // Marks a use now, which restarts the cooldown measured in UpdateTicketTime.
            this.free_ticket_info.LastUseTime = DateTime.UtcNow;
            this.free_ticket_info.Value++;
            // Zeroing this lets UpdateTicketTime run again even if an earlier cooldown left it
            // negative.
            this.prev_cool_time = 0;
            UpdateTicketTime();
            ResetUI();

            if (UI_Shortcut_MMO.instance != null)
            {
                // The store shortcut dot stays on while any ticket item exists; otherwise it
                // follows the mission-package dot.
                if (StoreData.IsTicketItems())
                {
                    UI_Shortcut_MMO.instance.SetDirty_Store(true);
                }
                else
                {
                    UI_Shortcut_MMO.instance.SetDirty_Store(SupportManager.instance.GetMissionPackageDotInfo());
                }
            }
        }

        /// <summary>
        /// Forces the next refresh to redraw both the remaining time and the rest of the item UI.
        /// </summary>
        public void ResetUI()
        {
            this.prev_cool_time = 0;
            this.reset_ui = FreeTicketUIUpdate.RemainedTimeAndUI;
        }

        /// <summary>
        /// Returns the pending redraw level that UpdateTicketTime and ResetUI set.
        /// </summary>
        public FreeTicketUIUpdate IsResetUI()
        {
            return this.reset_ui;
        }

        /// <summary>
        /// Clears the pending redraw request back to NoUpdate.
        /// </summary>
        public void ResetingUI()
        {
            this.reset_ui = FreeTicketUIUpdate.NoUpdate;
        }

        /// <summary>
        /// Each call replaces the ticket state with a new object built from the given record.
        /// </summary>
        public void SetFreeTicket(RES_ShopFreeTicketEntity info_)
        {
            free_ticket_info = new RefillTicket();
            free_ticket_info.ID = info_.ticketId;
            free_ticket_info.Value = info_.ticketValue;
            free_ticket_info.LastUseTime = info_.useTime;
        }

        public bool IsFreeTicketInfo()
        {
            return free_ticket_info != null;
        }

        /// <summary>
        /// False when no ticket state exists; true when the used count equals free_ticket_count.
        /// </summary>
        public bool IsEmptyTicket()
        {
            if (free_ticket_info == null)
            {
                return false;
            }

            return free_ticket_info.Value == free_ticket_count;
        }

        /// <summary>
        /// Uses the reset time when all tickets are used and the cool time otherwise, both in
        /// minutes. Example: cool time 10, last use 4 minutes ago gives 600 − 240 = 360 seconds
        /// left.
        /// </summary>
        public void UpdateTicketTime()
        {
            if (free_ticket_info == null || this.prev_cool_time < 0)
            {
                return;
            }

            double cool_time = 0;
            if (IsEmptyTicket())
            {
                cool_time = free_ticket_reset_time;
            }
            else
            {
                cool_time = free_ticket_cool_time;
            }
            cool_time *= 60;

            TimeSpan timer = DateTime.UtcNow - free_ticket_info.LastUseTime;

            this.remained_cool_time = cool_time - timer.TotalSeconds;
            if (this.remained_cool_time > 0)
            {
                // Relies on the enum order NoUpdate < OnlyRemainedTime < RemainedTimeAndUI, so a
                // pending full redraw is not lowered to a time-only one.
                this.reset_ui = this.reset_ui > FreeTicketUIUpdate.OnlyRemainedTime ? this.reset_ui : FreeTicketUIUpdate.OnlyRemainedTime;
                return;
            }

            // Storing a negative remainder here makes later calls return early until ResetUI or
            // the shop SetData zero it; an exact 0 does not stop them.
            this.prev_cool_time = this.remained_cool_time;
            this.reset_ui = FreeTicketUIUpdate.RemainedTimeAndUI;

            // After the reset wait, dropping the ticket state makes GetCostType report Ticket with
            // the full count again. After an ordinary cooldown the used count is kept.
            if (IsEmptyTicket())
            {
                free_ticket_info = null;
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// A single free ticket shows only the label. Otherwise the label is followed by
        /// remaining/total: 3 tickets with 1 used give "(2/3)".
        /// </summary>
        public string RemainedTicketCountToString()
        {
            if (this.free_ticket_count == 1)
            {
                return CommonMethod.GetLocalText("IDS_SingleIndun_FreeCoin");
            }

            return CommonMethod.GetLocalText("IDS_SingleIndun_FreeCoin") + "(" + (this.free_ticket_count - (free_ticket_info != null ? free_ticket_info.Value : 0)) + "/" + this.free_ticket_count + ")";
        }

        /// <summary>
        /// Returns " " without ticket state or time left. Example: 90061 seconds split into 1 s, 1
        /// min, 1 hour and 1 day, so the day branch shows days and hours.
        /// </summary>
        public string RemainedTicketTimeToString()
        {
            if (this.free_ticket_info == null || this.remained_cool_time <= 0)
            {
                return " ";
            }

            int total_seconds = (int)this.remained_cool_time;

            int seconds = total_seconds % 60;
            total_seconds /= 60;

            int min = total_seconds % 60;
            total_seconds /= 60;

            int hour = total_seconds % 24;
            total_seconds /= 24;

            int day = total_seconds;

            string result = " ";
            if (day > 0)
            {
                result = day + CommonMethod.GetLocalText("IDS_Guild_Main_Day") + hour + CommonMethod.GetLocalText("IDS_Shop_Buy_Type_");
            }
            else if (hour > 0)
            {
                result = hour + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineHour") + min + CommonMethod.GetLocalText("SysMsg_Minute_To_Free");
            }
            else
            {
                result = min + CommonMethod.GetLocalText("IDS_Status_Min") + seconds + CommonMethod.GetLocalText("SysMsg_Second_To_Free");
            }

            return result;
        }
        #endregion
        #endregion
    }

    public class PopularItem
    {
        public uint m_nId;
        public ushort m_nGoodsGetType;
        public uint m_nGoodsID;   // ShopTable.item_enhance 아이템강화석(가챠), 

        // ShopTable.buff 버프(공명의 축제 성수)
        // ShopTable.repurchase 리필박스
        // SkillTable.skill_Lv 스킬
        // ShopTable.item_random 아이템(보물상자)
        // ShopTable.item_socket 아이템(빈악세서리)
        // ShopTable.item_choice 아이템(선택)
        public string m_wstrImage;

        /// <summary>
        /// Copies the packet's id, goods get type, goods id and image path as they are.
        /// </summary>
        public PopularItem(MMO.CSPACKET_SHOP_TBL_POPULARITEM mmo_)
        {
            m_nId = mmo_.m_nId;
            m_nGoodsGetType = mmo_.m_nGoodsGetType;
            m_nGoodsID = mmo_.m_nGoodsID;
            m_wstrImage = mmo_.m_wstrImage;
        }
    }

    /// <summary>
    /// Per shop item purchase count within the limit window, keyed by shop id.
    /// </summary>
    public class LimitItem
    {
        public int m_nID;         // shopId

        public ushort m_nBuyQty;     // 사용자 구매 수
        public ushort m_nBuyMaxQty;  // 구매가능 수량

        public DateTime m_nLastBuyDate; // 구매 일자

        /// <summary>
        /// Built on first limited purchase: no purchases yet, the maximum taken from m_nLimitCount,
        /// and the last purchase date set to now.
        /// </summary>
        public LimitItem(StoreItem item_)
        {
            m_nID = item_.id;
            m_nBuyQty = 0;
            m_nBuyMaxQty = item_.m_nLimitCount;
            m_nLastBuyDate = DateTime.UtcNow;
        }

        public LimitItem(MMO.CSPACKET_SHOP_PURCHASE_LIMIT mmo_)
        {
            m_nID = (int)mmo_.m_nID;
            m_nBuyQty = mmo_.m_nBuyQty;
            m_nBuyMaxQty = mmo_.m_nBuyMaxQty;
            // The packet sends the last purchase as seconds since 1970-01-01. The result has
            // unspecified DateTime kind and is compared by day with UtcNow in UpdateAfterBuyItem.
            m_nLastBuyDate = new DateTime(1970, 1, 1).AddSeconds(mmo_.m_nLastBuyDate);
        }
    }

    /// <summary>
    /// Result of CheckPackageState.
    /// </summary>
    public enum PackageState
    {
        EnablePurchase,
        EnableReceive,
        None
    }

    /// <summary>
    /// Indexed by the integer repurchaseType in IsEnablePurchase, so the declaration order must
    /// match values 0 to 4.
    /// </summary>
    public enum RepurchaseType
    {
        Repurchase0,
        Repurchase1,
        Repurchase2,
        Repurchase3,
        Repurchase4
    }

    public enum MissionType
    {
        Type1 = 1,//패키지 구매
        Type2 = 2,//스킬 포인트까지 투자
        Type3 = 3,//명예포인트 투자
        Type4 = 4,//공명포인트 투자
        Type5 = 5,//태초 기원석 투자
        Type6 = 6,//장비강화 20 달성
        Type7 = 7,//룬강화 달성(최초 무기 1회 장착)
    }

    /// <summary>
    /// Starts at 1, so a default-valued field (0) matches none of these members.
    /// </summary>
    public enum CostType
    {
        Normal = 1,
        Ticket,
        Cash
    }

    /// <summary>
    /// Declaration order is compared in UpdateTicketTime; reordering it changes which redraw
    /// request wins.
    /// </summary>
    public enum FreeTicketUIUpdate
    {
        NoUpdate,
        OnlyRemainedTime,
        RemainedTimeAndUI
    }

    public enum StoreTabType { Normal = 1, Mission = 2 }                    // UI_StoreManager.StoreState.NormalStore / MissionStore
    public enum StoreItemGroup { Normal = NO_DP, Mission = MISSION_PACKAGE_CATEGORY_INDEX }   // keys of dic_store_item
    public enum ShopCategoryType { DECO = 4 }
    #endregion
}
