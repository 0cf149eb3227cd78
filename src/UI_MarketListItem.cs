/*
 * Fills one row of an auction-market list with data and turns clicks on that row into events. Each
 * row is filled by one of four SetlistItem overloads, taking a category table row, a listing
 * packet, an own-listing packet or a sold-listing packet. Each overload first runs ObjectSetting
 * to bind the child widgets for that row type. It then stores its data and writes the name, icon,
 * grade, count, price, remaining time and currency icon into those widgets. The click handlers
 * later read the stored data and ListType and post EventType_World events whose parameter carries
 * that data or a request built from it. SetNodePath and SetListItemType only store values that
 * ButtonClick forwards.
 */
using MMO;
using UnityEngine;

/// <summary>
/// A row keeps only the data of its latest SetlistItem call. Its widget fields are looked up again
/// on every such call, so they always point into this row's own child hierarchy.
/// </summary>
public class UI_MarketListItem : MonoBehaviour
{

    /// <summary>
    /// Set to true by the own-listing overload when the listing has reached or passed its expiry
    /// time, and false otherwise. IteminfoButtonClick forwards it with the item info, so the
    /// receiver sees the state computed when the row was filled, not when it was clicked.
    /// </summary>
    private bool IsDone;

    /// <summary>
    /// Stored by SetNodePath and passed on unchanged as the Path of the data ButtonClick sends.
    /// This class never reads its components.
    /// </summary>
    Vector4 NODE_PATH;

    /// <summary>
    /// Row type from the most recent SetlistItem call. SubButtonClick acts only for SELL, and
    /// BuyButtonClick acts only for CATEGORY or SEARCH. Before any SetlistItem call it holds the
    /// enum's default value.
    /// </summary>
    private UI_Market.MARKET_LIST_ITEM_TYPE ListType;

    /// <summary>
    /// Category table row kept by the CATEGORY overload. BuyButtonClick hands it on as the category
    /// to search.
    /// </summary>
    private TableDataItemCategory<int> tbData;

    /// <summary>
    /// Listing shown by the SEARCH overload. BuyButtonClick sends it back as the buy request.
    /// </summary>
    private CSPACKET_AUCTION_ITEM_INFO netWorkData;

    /// <summary>
    /// Own listing from the MYITEM overload. It is read by SubButtonClick and IteminfoButtonClick,
    /// and no other overload assigns it.
    /// </summary>
    private CSPACKET_AUCTION_MYITEM_INFO netWorkDataMy;

    /// <summary>
    /// Sold-listing record from the SOLDITEM overload, sent as-is by SoldButtonClick.
    /// </summary>
    private CSPACKET_AUCTION_SOLDITEM_INFO netWorkDataSold;

    /// <summary>
    /// Panel roots found by ObjectSetting. Category and Search sit under the Buy node, while Sell
    /// and Sold sit directly under the row. Each overload makes the panel for its own type visible.
    /// </summary>
    private GameObject Category;

    private GameObject Search;

    private GameObject Sell;

    private GameObject Sold;


    /// <summary>
    /// ItemBG is the sprite on the Item node itself, and ItemIcon is a child of that node. Both are
    /// rebound for every row type.
    /// </summary>
    private UISprite ItemIcon;
    private UISprite ItemBG;
    /// <summary>
    /// The name and info labels are re-pointed by ObjectSetting to the panel of the current type.
    /// After a type change they no longer refer to the earlier panel's labels.
    /// </summary>
    private UILabel ItemName;
    private UILabel ItemInfo;

    /// <summary>
    /// The user, time and price widgets are bound only for the row types that have them. A field
    /// that the current type does not bind keeps its earlier value, or stays null on a fresh row.
    /// </summary>
    private UILabel SellUserTitle;
    private UILabel SellUser;
    private UILabel SellTime;
    private UILabel SellCost;

    /// <summary>
    /// Label of the Buy button, bound only for CATEGORY and SEARCH rows.
    /// </summary>
    private UILabel BtnLabel;
    private UISprite ItemLock;
    private UISprite ItemGrade;
    private UISprite ItemGradeBg;
    private UILabel ItemCount;

    /// <summary>
    /// Button of a SELL row whose sprite, text and label color switch on whether the listing has
    /// expired.
    /// </summary>
    private UIButton SubButton;
    private UILabel SubButtonLabel;


    /// <summary>
    /// Controls of a SOLD row. SoldButton and the Clear image are shown one at a time depending on
    /// the seller and settlement flags.
    /// </summary>
    private GameObject SoldButton;
    private GameObject Clear;
    private UILabel ClearText;
    private UILabel ItemEnchantLabel;

    /// <summary>
    /// Category list-item kind forwarded by ButtonClick. It stays NONE until SetListItemType is
    /// called.
    /// </summary>
    private UI_Market.MARKET_CATEGORY_LIST_ITEM_TYPE Type = UI_Market.MARKET_CATEGORY_LIST_ITEM_TYPE.NONE;

    /// <summary>
    /// Currency icon next to the price. Its sprite comes from the system-variable and wealth-table
    /// lookup shared by the three packet overloads.
    /// </summary>
    private UISprite BuyTypeIcon;


    /// <summary>
    /// Posts the row click with the stored Type and NODE_PATH. The data object is attached to the
    /// event only after CreateEventRegister has returned the event.
    /// </summary>
    public void ButtonClick()
    {
        UI_Market.MarketListItemData m_data = new UI_Market.MarketListItemData();
        m_data.ListItemType = Type;
        m_data.Path = NODE_PATH;
        // The rows' events go to UI_Market under the market's main key (EventType_World), as its other events.
        EventManager.Event ev_e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, EventManager.eEvent.EVENT_MARKET_CATEGORY_LIST_ITEM, EventManager.eEventDisseminate.None);
        ev_e.event_param.param = m_data;
    }

    /// <summary>
    /// Sends the own listing when the row's sub button is pressed. For any ListType other than SELL
    /// the click posts nothing.
    /// </summary>
    public void SubButtonClick()
    {
        if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SELL))
        {
            EventManager.Event ev_e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, EventManager.eEvent.EVENT_MARKET_LIST_ITEM_SUB, EventManager.eEventDisseminate.None);
            ev_e.event_param.param = netWorkDataMy;
        }

    }

    /// <summary>
    /// Sends the sold record whatever the ListType. It therefore carries real data only after the
    /// SOLD overload has filled netWorkDataSold.
    /// </summary>
    public void SoldButtonClick()
    {
        EventManager.Event ev_e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, EventManager.eEvent.EVENT_MARKET_LIST_ITEM_SOLD, EventManager.eEventDisseminate.None);
        ev_e.event_param.param = netWorkDataSold;
    }

    /// <summary>
    /// Builds an item-info request of type MINE from netWorkDataMy. That field is assigned only by
    /// the own-listing overload.
    /// </summary>
    public void IteminfoButtonClick()
    {

        UI_Market.ItemInfoData data = new UI_Market.ItemInfoData();

        // Picks the item form by checking equip first, then skill book. It falls back to the count
        // form when both ids are 0. The SetlistItem overloads instead check the count form first.
        if (!netWorkDataMy.equipItemInfo.nItemId.Equals(0))
        {
            data.ItemInfo = new CommonClass.ItemInfo(netWorkDataMy.equipItemInfo);
        }
        else if (!netWorkDataMy.skillbookItemInfo.nItemId.Equals(0))
        {
            data.ItemInfo = new CommonClass.ItemInfo(netWorkDataMy.skillbookItemInfo);
        }
        else
        {
            data.ItemInfo = new CommonClass.ItemInfo(netWorkDataMy.countItemInfo);
        }
        data.type = UI_Market.ITEM_POPUP_TYPE.MINE;

        // The expiry flag and the whole own-listing packet travel with the item info, so the
        // receiver has both.
        data.IsDone = IsDone;
        data.netDataMy = netWorkDataMy;
        EventManager.Event ev_e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, EventManager.eEvent.EVENT_MARKET_ITEM_INFO, EventManager.eEventDisseminate.None);
        ev_e.event_param.param = data;
    }

    /// <summary>
    /// A CATEGORY row asks for a listing search for its table row, and a SEARCH row requests
    /// purchase of its listing. SELL and SOLD rows post nothing here.
    /// </summary>
    public void BuyButtonClick()
    {
        if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.CATEGORY))
        {
            UI_Market.SearchCategoryData category = new UI_Market.SearchCategoryData();
            category.tbData = tbData;
            // A new category search starts with all grades, sorted lowest price first, on page 1.
            category.grade = UI_Market.ITEM_GRADE.ALL;
            category.sort = UI_Market.SORT_COST_INFO.LOW;
            category.page = 1;


            EventManager.Event ev_e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, EventManager.eEvent.EVENT_MARKET_CATEGORY_ITEM_BUY, EventManager.eEventDisseminate.None);
            ev_e.event_param.param = category;
        }
        else if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SEARCH))
        {
            EventManager.Event ev_e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, EventManager.eEvent.EVENT_MARKET_BUY_ITEM_REQUEST, EventManager.eEventDisseminate.None);
            ev_e.event_param.param = netWorkData;
        }

    }

    /// <summary>
    /// Only stores the value; nothing on the row is redrawn.
    /// </summary>
    public void SetNodePath(Vector4 path)
    {
        NODE_PATH = path;
    }

    public void SetListItemType(UI_Market.MARKET_CATEGORY_LIST_ITEM_TYPE _type)
    {
        Type = _type;
    }

    /// <summary>
    /// Fills a CATEGORY row from a category table row. Unlike the packet overloads, it shows only
    /// the name, description, icon and background, with no price, time, grade or seller.
    /// </summary>
    public void SetlistItem(UI_Market.MARKET_LIST_ITEM_TYPE _type, TableDataItemCategory<int> data)
    {
        tbData = data;
        // ObjectSetting takes the type as its argument, so assigning ListType afterwards gives the
        // same result as the SOLD overload's opposite order.
        ObjectSetting(_type);
        ListType = _type;

        // Panels are switched only when the argument is CATEGORY. Called with another type, this
        // overload fills the widgets but leaves panel visibility as it was.
        if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.CATEGORY))
        {
            Category.SetActive(true);
            Search.SetActive(false);
            Sell.SetActive(false);
            Sold.SetActive(false);
        }

        if (ItemName != null)
        {
            ItemName.text = CommonMethod.GetLocalText(data.Name_Kor);
        }

        if (ItemInfo != null)
        {
            ItemInfo.text = CommonMethod.GetLocalText(data.Item_Desc);
            // Any "[n]" in the localized description is replaced with the localized item name. For
            // example, a description "Use [n] to upgrade" with the name "Stone" reads "Use Stone
            // to upgrade".
            ItemInfo.text = ItemInfo.text.Replace("[n]", CommonMethod.GetLocalText(data.Name_Kor));
        }

        if (ItemIcon != null)
        {
            CommonMethod.SetSprite(ItemIcon, data.Item_Sprite_Name);
        }

        if (ItemBG != null)
        {
            CommonMethod.SetSprite(ItemBG, data.Bg_Sprite_Name);
        }

        if (ItemCount != null)
        {
            // Category rows never show a stack count.
            ItemCount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a SEARCH row from a listing packet. It resolves the item id and picks a table by
    /// product type. It then writes the name, grade, enchant, info, icon, remaining time, currency
    /// icon, seller, price and lock.
    /// </summary>
    public void SetlistItem(UI_Market.MARKET_LIST_ITEM_TYPE _type, CSPACKET_AUCTION_ITEM_INFO data)
    {
        netWorkData = data;
        ObjectSetting(_type);
        ListType = _type;

        // With SEARCH, the Search panel is shown and the other three panels are hidden.
        if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SEARCH))
        {
            Category.SetActive(false);
            Search.SetActive(true);
            Sell.SetActive(false);
            Sold.SetActive(false);
        }
        int productType = 0;
        uint item_id = 0;

        // The packet carries three item forms, checked in the order count, equip, then skill book,
        // and the first with a non-zero id wins. If all three ids are 0, item_id stays 0 and the
        // lookups below run with 0.
        if (!data.countItemInfo.item_id.Equals(0))
        {
            item_id = data.countItemInfo.item_id;
        }
        else if (!data.equipItemInfo.nItemId.Equals(0))
        {
            item_id = data.equipItemInfo.nItemId;
        }
        else if (!data.skillbookItemInfo.nItemId.Equals(0))
        {
            item_id = data.skillbookItemInfo.nItemId;
        }

        // Display values start empty. They stay empty when no product-type branch matches or the
        // table returns null, and in that case the widgets below are written with empty values.
        string name = string.Empty;
        string grade = string.Empty;
        string bg_small = string.Empty;
        string spriteName = string.Empty;
        string info = string.Empty;
        string enbchantLevel = string.Empty;

        // The product type is derived from the item id alone, and it decides which table supplies
        // the display data.
        productType = (int)GameItem.instance.GetItemType_ProductType((int)item_id);

        if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.EQUIP)         // 장비
        {
            var equipItem = TableManager.instance.tableBaseItemInfo.GetData((int)item_id);

            if (equipItem != null)
            {
                name = CommonMethod.GetLocalText(equipItem.name_kor);
                bg_small = equipItem.bg_small;
                spriteName = equipItem.spriteName;
                grade = GetGrade(equipItem.grade);
                // Kept as text so that the later check can compare it with "0".
                enbchantLevel = data.equipItemInfo.enchant_level.ToString();
                TableDataStatusID table = TableManager.instance.tableDataStatusID.GetData(equipItem.option_main_type);
                if (table != null)
                {
                    // For item_type 3, the info line pairs the main option's localized name with
                    // atkDmg_min; other equipment uses option_main_value. The line stays empty
                    // when the status table has no row for option_main_type.
                    if (equipItem.item_type.Equals(3))
                    {
                        info = string.Format("{0} : {1}", CommonMethod.GetLocalText(table.name_kor), equipItem.atkDmg_min);
                    }
                    else
                    {
                        info = string.Format("{0} : {1}", CommonMethod.GetLocalText(table.name_kor), equipItem.option_main_value);
                    }

                }

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(false);
                }
            }
        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.USE)       // 소비
        {
            var countItem = TableManager.instance.tableDataUpgradeItem.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.name_kor);

                bg_small = countItem.sprite_bg_small;
                spriteName = countItem.sprite_fullpath;

                // Non-equipment rows hide the grade, grade background and enchant label that
                // ObjectSetting switched on for SEARCH rows. This happens only when the table row
                // was found.
                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(true);
                    // Counted items show their quantity as "x" followed by item_qty, for example
                    // x25.
                    ItemCount.text = string.Format("x{0}", data.countItemInfo.item_qty);
                }

            }

        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.MATERIAL)  // 재료
        {
            var countItem = TableManager.instance.tableMaterialItem.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.name_kor);

                bg_small = countItem.sprite_name_bg_small;
                spriteName = countItem.spriteName;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(true);
                    ItemCount.text = string.Format("x{0}", data.countItemInfo.item_qty);
                }

            }


        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.SKILL_BOOK)  // 스킬책
        {
            var countItem = TableManager.instance.tableDataSkillSecretBook.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.local_name);

                bg_small = countItem.bg_small;
                spriteName = countItem.icon_name;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    // Skill books show no count, even though their table branch mirrors the
                    // counted items.
                    ItemCount.gameObject.SetActive(false);
                }

            }
        }

        // The name, grade sprite and enchant label are applied after the lookup, and only EQUIP
        // rows touch grade and enchant.
        if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.EQUIP)
        {
            if (ItemName != null)
            {
                ItemName.text = name;
            }

            if (ItemGrade != null)
            {
                ItemGrade.spriteName = grade;
            }

            // Enchant level 0 hides the label. Any other level shows "+" and the number, for
            // example +7.
            if (enbchantLevel.Equals("0"))
            {
                ItemEnchantLabel.gameObject.SetActive(false);
            }
            else
            {
                ItemEnchantLabel.text = "+" + enbchantLevel;
            }
        }
        else
        {
            if (ItemName != null)
            {
                ItemName.text = name;
            }
        }


        // Seconds since the Unix epoch, taken from UtcNow. The expiry field is subtracted from
        // this value directly, so both are treated as epoch seconds.
        System.TimeSpan diff = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
        double timestamp = diff.TotalSeconds;
        // Remaining seconds are truncated to int and split into whole hours and leftover minutes.
        // For example, 5000 gives hour 1 and min 23, 900 gives hour 0 and min 15, and 45 gives 0
        // and 0.
        int remainTime = (int)(data.nExpireDatatime - timestamp);
        int hour = remainTime / 3600;
        int min = (remainTime % 3600) / 60;

        // Hours take priority, so 1h 0m still uses Limit_Time_H. Anything under a minute falls to
        // Limit_Time_S, including expired listings: -4000 gives hour -1 and min -6, and neither is
        // above 0.
        if (hour > 0)
        {
            SellTime.text = CommonMethod.GetLocalText("Limit_Time_H", hour.ToString(), min.ToString());
        }
        else if (min > 0)
        {
            SellTime.text = CommonMethod.GetLocalText("Limit_Time_M", min.ToString());
        }
        else
        {
            SellTime.text = CommonMethod.GetLocalText("Limit_Time_S");
        }
        if (ItemInfo != null)
        {
            ItemInfo.text = info;
        }

        if (ItemIcon != null)
        {
            CommonMethod.SetSprite(ItemIcon, spriteName);
        }

        if (ItemBG != null)
        {
            CommonMethod.SetSprite(ItemBG, bg_small);
        }
        // The value of system variable 5019 is the key into the wealth table for the currency
        // icon. If either row is missing, BuyTypeIcon keeps its current sprite.
        var productType5019 = TableManager.instance.tableDataSystemVariable.GetData(5019);

        if (productType5019 != null)
        {
            var table = TableManager.instance.tableDataWealth.GetData(productType5019.value);

            if (table != null)
            {
				string spriteNm = table.IconImage;

				// GEMA and INVEST_GEMA replace the table's IconImage with fixed atlas sprites, and
				// any other currency keeps IconImage.
				if (productType5019.value == (int)CommonEnums.ePRODUCT_TYPE.GEMA)
				{
					spriteNm = "UI/prefab/ATL_Common/indicator_money_icon_3";
				}
				else if (productType5019.value == (int)CommonEnums.ePRODUCT_TYPE.INVEST_GEMA)
				{
					spriteNm = "UI/prefab/ATL_Common/indicator_money_icon_2";
				}

                CommonMethod.SetSprite(BuyTypeIcon, spriteNm);
            }
        }

        if (SellUser != null)
        {
            SellUser.text = data.wstrNickName;
        }


        if (SellCost != null)
        {
            SellCost.text = CommonMethod.GetCommaText(data.nSellPrice);
        }

        // The lock icon follows the listing's bPassword flag.
        if (data.bPassword)
        {
            ItemLock.gameObject.SetActive(true);
        }
        else
        {
            ItemLock.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Fills a SELL row for one of the player's own listings, showing no seller name. Beyond the
    /// SEARCH display, it switches the sub button between cancel and withdraw depending on expiry,
    /// and records IsDone.
    /// </summary>
    public void SetlistItem(UI_Market.MARKET_LIST_ITEM_TYPE _type, MMO.CSPACKET_AUCTION_MYITEM_INFO data)
    {
        netWorkDataMy = data;
        ObjectSetting(_type);
        ListType = _type;

        if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SELL))
        {
            // Category's parent is the Buy node, so this one call hides both the Category and
            // Search panels.
            Category.transform.parent.gameObject.SetActive(false);
            Sell.SetActive(true);
            Sold.SetActive(false);
        }
        int productType = 0;
        uint item_id = 0;

        // Item id resolution follows the same count, equip, then skill-book order as the SEARCH
        // row.
        if (!data.countItemInfo.item_id.Equals(0))
        {
            item_id = data.countItemInfo.item_id;
        }
        else if (!data.equipItemInfo.nItemId.Equals(0))
        {
            item_id = data.equipItemInfo.nItemId;
        }
        else if (!data.skillbookItemInfo.nItemId.Equals(0))
        {
            item_id = data.skillbookItemInfo.nItemId;
        }

        string name = string.Empty;
        string grade = string.Empty;
        string bg_small = string.Empty;
        string spriteName = string.Empty;
        string info = string.Empty;
        string enbchantLevel = string.Empty;

        productType = (int)(GameItem.instance.GetItemType_ProductType((int)item_id));

        if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.EQUIP)         // 장비
        {
            var equipItem = TableManager.instance.tableBaseItemInfo.GetData((int)item_id);

            if (equipItem != null)
            {
                name = CommonMethod.GetLocalText(equipItem.name_kor);
                bg_small = equipItem.bg_small;
                spriteName = equipItem.spriteName;
                grade = GetGrade(equipItem.grade);
                enbchantLevel = data.equipItemInfo.enchant_level.ToString();
                TableDataStatusID table = TableManager.instance.tableDataStatusID.GetData(equipItem.option_main_type);
                if (table != null)
                {
                    if (equipItem.item_type.Equals(3))
                    {
                        info = string.Format("{0} : {1}", CommonMethod.GetLocalText(table.name_kor), equipItem.atkDmg_min);
                    }
                    else
                    {
                        info = string.Format("{0} : {1}", CommonMethod.GetLocalText(table.name_kor), equipItem.option_main_value);
                    }

                }

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(false);
                }
            }
        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.USE)        // 소비
        {
            var countItem = TableManager.instance.tableDataUpgradeItem.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.name_kor);

                bg_small = countItem.sprite_bg_small;
                spriteName = countItem.sprite_fullpath;

                // ObjectSetting does not touch these widgets for SELL rows, so this overload
                // decides their visibility itself.
                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(true);
                    ItemCount.text = string.Format("x{0}", data.countItemInfo.item_qty);
                }

            }

        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.MATERIAL)  // 재료
        {
            var countItem = TableManager.instance.tableMaterialItem.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.name_kor);

                bg_small = countItem.sprite_name_bg_small;
                spriteName = countItem.spriteName;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(true);
                    ItemCount.text = string.Format("x{0}", data.countItemInfo.item_qty);
                }

            }


        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.SKILL_BOOK)  // 스킬책
        {
            var countItem = TableManager.instance.tableDataSkillSecretBook.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.local_name);

                bg_small = countItem.bg_small;
                spriteName = countItem.icon_name;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(false);
                }

            }
        }

        if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.EQUIP)
        {
            if (ItemName != null)
            {
                ItemName.text = name;
            }

            if (ItemGrade != null)
            {
                ItemGrade.spriteName = grade;
            }

            // As in the SEARCH row, enchant level 0 hides the label and any other level writes "+"
            // and the number.
            if (enbchantLevel.Equals("0"))
            {
                ItemEnchantLabel.gameObject.SetActive(false);
            }
            else
            {
                ItemEnchantLabel.text = "+" + enbchantLevel;
            }

        }
        else
        {
            if (ItemName != null)
            {
                ItemName.text = name;
            }
        }

        if (ItemInfo != null)
        {
            ItemInfo.text = info;
        }

        if (ItemIcon != null)
        {
            CommonMethod.SetSprite(ItemIcon, spriteName);
        }

        if (ItemBG != null)
        {
            CommonMethod.SetSprite(ItemBG, bg_small);
        }

        // Currency icon resolved exactly as in the SEARCH row.
        var productType5019 = TableManager.instance.tableDataSystemVariable.GetData(5019);

        if (productType5019 != null)
        {
            var table = TableManager.instance.tableDataWealth.GetData(productType5019.value);

            if (table != null)
			{
				string spriteNm = table.IconImage;

				if (productType5019.value == (int)CommonEnums.ePRODUCT_TYPE.GEMA)
				{
					spriteNm = "UI/prefab/ATL_Common/indicator_money_icon_3";
				}
				else if (productType5019.value == (int)CommonEnums.ePRODUCT_TYPE.INVEST_GEMA)
				{
					spriteNm = "UI/prefab/ATL_Common/indicator_money_icon_2";
				}


                CommonMethod.SetSprite(BuyTypeIcon, spriteNm);
            }
        }

        if (SellCost != null)
        {
            SellCost.text = CommonMethod.GetCommaText(data.nSellPrice);
        }

        // Same epoch-seconds countdown as the SEARCH row. The hour and minute examples there apply
        // here too.
        System.TimeSpan diff = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
        double timestamp = diff.TotalSeconds;
        int remainTime = (int)(data.nExpireDatatime - timestamp);
        int hour = remainTime / 3600;
        int min = (remainTime % 3600) / 60;

        if (hour > 0)
        {
            SellTime.text = CommonMethod.GetLocalText("Limit_Time_H", hour.ToString(), min.ToString());
        }
        else if (min > 0)
        {
            SellTime.text = CommonMethod.GetLocalText("Limit_Time_M", min.ToString());
        }
        else
        {
            SellTime.text = CommonMethod.GetLocalText("Limit_Time_S");
        }

        // Uses the untruncated difference, so an expiry exactly now (difference 0) already counts
        // as ended. An ended listing gets the withdraw label and sets IsDone, and its time text is
        // overwritten with the failure message.
        if (data.nExpireDatatime - timestamp <= 0)
        {
            SubButton.normalSprite = "btn_regular_02_2";
            SubButtonLabel.text = CommonMethod.GetLocalText("IDS_Trade_Btn_Withdraw");
            // Colors are written as 0 to 255 components divided by 255: (250, 240, 175) when the
            // listing has ended and (255, 195, 185) while it is active.
            SubButtonLabel.color = new Color(250.0f / 255.0f, 240.0f / 255.0f, 175.0f / 255.0f);
            IsDone = true;
            SellTime.text = CommonMethod.GetLocalText("IDS_Trade_Sell_Failure");
        }
        else
        {
            SubButton.normalSprite = "btn_regular_02";
            SubButtonLabel.text = CommonMethod.GetLocalText("IDS_Trade_Btn_Sell_Cancel");
            SubButtonLabel.color = new Color(255.0f / 255.0f, 195.0f / 255.0f, 185.0f / 255.0f);
            IsDone = false;
            // The active case also resets SellTime's color to white.
            SellTime.color = new Color(1.0f, 1.0f, 1.0f);

        }

        if (data.bPassword)
        {
            ItemLock.gameObject.SetActive(true);
        }
        else
        {
            ItemLock.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Fills a SOLD row from a completed sale. The text shown depends on whether the player was the
    /// seller (bMySell) and, if so, whether bSettleup is set.
    /// </summary>
    public void SetlistItem(UI_Market.MARKET_LIST_ITEM_TYPE _type, MMO.CSPACKET_AUCTION_SOLDITEM_INFO data)
    {

        netWorkDataSold = data;
        ListType = _type;
        ObjectSetting(_type);

        if (ListType.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SOLD))
        {
            // Hides the whole Buy node and the Sell panel. It also hides the lock icon, which this
            // overload never turns back on.
            Category.transform.parent.gameObject.SetActive(false);
            Search.SetActive(false);
            Sell.SetActive(false);
            Sold.SetActive(true);

            ItemLock.gameObject.SetActive(false);
        }
        int productType = 0;
        uint item_id = 0;

        if (!data.countItemInfo.item_id.Equals(0))
        {
            item_id = data.countItemInfo.item_id;
        }
        else if (!data.equipItemInfo.nItemId.Equals(0))
        {
            item_id = data.equipItemInfo.nItemId;
        }
        else if (!data.skillbookItemInfo.nItemId.Equals(0))
        {
            item_id = data.skillbookItemInfo.nItemId;
        }

        string name = string.Empty;
        string grade = string.Empty;
        string bg_small = string.Empty;
        string spriteName = string.Empty;
        string info = string.Empty;
        string enbchantLevel = string.Empty;

        // Product type and table selection follow the same rules as the SEARCH row.
        productType = (int)GameItem.instance.GetItemType_ProductType((int)item_id);

        if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.EQUIP)         // 장비
        {
            var equipItem = TableManager.instance.tableBaseItemInfo.GetData((int)item_id);

            if (equipItem != null)
            {
                name = CommonMethod.GetLocalText(equipItem.name_kor);
                bg_small = equipItem.bg_small;
                spriteName = equipItem.spriteName;
                grade = GetGrade(equipItem.grade);
                enbchantLevel = data.equipItemInfo.enchant_level.ToString();
                TableDataStatusID table = TableManager.instance.tableDataStatusID.GetData(equipItem.option_main_type);
                if (table != null)
                {
                    if (equipItem.item_type.Equals(3))
                    {
                        info = string.Format("{0} : {1}", CommonMethod.GetLocalText(table.name_kor), equipItem.atkDmg_min);
                    }
                    else
                    {
                        info = string.Format("{0} : {1}", CommonMethod.GetLocalText(table.name_kor), equipItem.option_main_value);
                    }

                }

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(false);
                }
            }
        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.USE)           // 소비
        {
            var countItem = TableManager.instance.tableDataUpgradeItem.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.name_kor);

                bg_small = countItem.sprite_bg_small;
                spriteName = countItem.sprite_fullpath;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(true);
                    ItemCount.text = string.Format("x{0}", data.countItemInfo.item_qty);
                }

            }

        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.MATERIAL)      // 재료
        {
            var countItem = TableManager.instance.tableMaterialItem.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.name_kor);

                bg_small = countItem.sprite_name_bg_small;
                spriteName = countItem.spriteName;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(true);
                    ItemCount.text = string.Format("x{0}", data.countItemInfo.item_qty);
                }

            }


        }
        else if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.SKILL_BOOK)  // 스킬책
        {
            var countItem = TableManager.instance.tableDataSkillSecretBook.GetData((int)item_id);

            if (countItem != null)
            {

                name = CommonMethod.GetLocalText(countItem.local_name);

                bg_small = countItem.bg_small;
                spriteName = countItem.icon_name;

                ItemGrade.gameObject.SetActive(false);
                ItemGradeBg.gameObject.SetActive(false);
                ItemEnchantLabel.gameObject.SetActive(false);

                if (ItemCount != null)
                {
                    ItemCount.gameObject.SetActive(false);
                }

            }
        }

        if (productType == (int)CommonEnums.eITEM_PRODUCTTYPE.EQUIP)
        {
            if (ItemName != null)
            {
                ItemName.text = name;
            }

            if (ItemGrade != null)
            {
                ItemGrade.spriteName = grade;
            }

            if (enbchantLevel.Equals("0"))
            {
                ItemEnchantLabel.gameObject.SetActive(false);
            }
            else
            {
                ItemEnchantLabel.text = "+" + enbchantLevel;
            }


        }
        else
        {
            if (ItemName != null)
            {
                ItemName.text = name;
            }
        }

        if (ItemInfo != null)
        {
            ItemInfo.text = info;
        }

        if (ItemIcon != null)
        {
            CommonMethod.SetSprite(ItemIcon, spriteName);
        }

        if (ItemBG != null)
        {
            CommonMethod.SetSprite(ItemBG, bg_small);
        }
         
        // Currency icon resolved the same way as in the other two packet overloads.
        var productType5019 = TableManager.instance.tableDataSystemVariable.GetData(5019);

        if (productType5019 != null)
        {
            var table = TableManager.instance.tableDataWealth.GetData(productType5019.value);

            if (table != null)
			{
				string spriteNm = table.IconImage;

				if (productType5019.value == (int)CommonEnums.ePRODUCT_TYPE.GEMA)
				{
					spriteNm = "UI/prefab/ATL_Common/indicator_money_icon_3";
				}
				else if (productType5019.value == (int)CommonEnums.ePRODUCT_TYPE.INVEST_GEMA)
				{
					spriteNm = "UI/prefab/ATL_Common/indicator_money_icon_2";
				}

                CommonMethod.SetSprite(BuyTypeIcon, spriteNm);
            }
        }

        // As seller, the title and name show the buyer. The sold button stays visible until
        // bSettleup is set, after which the Clear image replaces it.
        if (data.bMySell)
        {
            SellTime.text = CommonMethod.GetLocalText("IDS_Trade_Sell_Success");
            SellUserTitle.text = CommonMethod.GetLocalText("SysMsg_Buyer");
            SellUser.text = data.wstrBuyerNickName;
            ClearText.text = CommonMethod.GetLocalText("IDS_Trade_Total_Sell_Charge_Value");

            if (data.bSettleup)
            {
                Clear.gameObject.SetActive(true);
                SoldButton.SetActive(false);
            }
            else
            {
                Clear.gameObject.SetActive(false);
                SoldButton.SetActive(true);
            }

        }
        else
        {
            // As buyer, the row shows the seller's name and is always marked Clear, with the sold
            // button hidden.
            SellTime.text = CommonMethod.GetLocalText("SysMsg_Sell_Complete");
            SellUserTitle.text = CommonMethod.GetLocalText("IDS_Trade_Seller");
            SellUser.text = data.wstrNickName;
            ClearText.text = CommonMethod.GetLocalText("SysMsg_Sell_Complete");
            Clear.gameObject.SetActive(true);
            SoldButton.SetActive(false);
        }

        // ObjectSetting always binds SellCost for SOLD rows, so it is set before this line runs.
        SellCost.text = CommonMethod.GetCommaText(data.nSellPrice);

    }

    /// <summary>
    /// Maps grades 1 to 7 to item_tag_grade_large_01 through item_tag_grade_large_07. Any other
    /// value, including 0, returns an empty string, which the caller writes into ItemGrade
    /// unchanged.
    /// </summary>
    private string GetGrade(int grade)
    {
        string spriteName = string.Empty;

        switch (grade)
        {
            case 1:
                spriteName = "item_tag_grade_large_01";
                break;

            case 2:
                spriteName = "item_tag_grade_large_02";
                break;

            case 3:
                spriteName = "item_tag_grade_large_03";
                break;

            case 4:
                spriteName = "item_tag_grade_large_04";
                break;

            case 5:
                spriteName = "item_tag_grade_large_05";
                break;

            case 6:
                spriteName = "item_tag_grade_large_06";
                break;

            case 7:
                spriteName = "item_tag_grade_large_07";
                break;

        }

        return spriteName;
    }

    /// <summary>
    /// Looks up this row's child widgets by path on every call: first the shared ones, then those
    /// of the given type. Transform.Find returns null for a missing path, and the chained
    /// .gameObject or GetComponent then throws, so the row's hierarchy must contain each path used
    /// for the type.
    /// </summary>
    private void ObjectSetting(UI_Market.MARKET_LIST_ITEM_TYPE type)
    {
        Category = this.transform.Find("Buy/Category").gameObject;
        Search = this.transform.Find("Buy/Search").gameObject;
        Sell = this.transform.Find("Sell").gameObject;
        Sold = this.transform.Find("Sold").gameObject;


        ItemIcon = this.transform.Find("Item/img_ItemIcon").GetComponent<UISprite>();
        ItemBG = this.transform.Find("Item").GetComponent<UISprite>();
        ItemLock = this.transform.Find("Item/img_ItemLock").GetComponent<UISprite>();
        ItemGrade = this.transform.Find("Item/img_ItemGrade").GetComponent<UISprite>();
        ItemGradeBg = this.transform.Find("Item/img_ItemGradeBG").GetComponent<UISprite>();
        ItemCount = this.transform.Find("Item/txt_ItemCount").GetComponent<UILabel>();
        ItemEnchantLabel = this.transform.Find("Item/txt_ItemEnchant").GetComponent<UILabel>();


        // CATEGORY rows label the button with the list-view text. They hide the lock, grade, grade
        // background and enchant label, none of which the category overload fills.
        if (type.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.CATEGORY))
        {
            ItemName = this.transform.Find("Buy/Category/txt_ItemName").GetComponent<UILabel>();
            ItemInfo = this.transform.Find("Buy/Category/txt_ItemInfo").GetComponent<UILabel>();
            BtnLabel = this.transform.Find("Buy/btn_MarketListItem/txt_MarketlisItem").GetComponent<UILabel>();

            BtnLabel.text = CommonMethod.GetLocalText("SysMsg_View_List");
            ItemLock.gameObject.SetActive(false);
            ItemGrade.gameObject.SetActive(false);
            ItemGradeBg.gameObject.SetActive(false);
            ItemEnchantLabel.gameObject.SetActive(false);
        }
        else if (type.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SEARCH))
        {
            ItemName = this.transform.Find("Buy/Search/txt_ItemName").GetComponent<UILabel>();
            ItemInfo = this.transform.Find("Buy/Search/txt_ItemInfo").GetComponent<UILabel>();
            BtnLabel = this.transform.Find("Buy/btn_MarketListItem/txt_MarketlisItem").GetComponent<UILabel>();
            // The buy label is set and then its parent button is hidden, so SEARCH rows do not
            // show this button.
            BtnLabel.text = CommonMethod.GetLocalText("IDS_Trade_Btn_Buy");
            BtnLabel.transform.parent.gameObject.SetActive(false);
            SellUser = this.transform.Find("Buy/Search/txt_UserName").GetComponent<UILabel>();
            SellTime = this.transform.Find("Buy/Search/txt_Time").GetComponent<UILabel>();
            SellCost = this.transform.Find("Buy/Search/txt_Cost").GetComponent<UILabel>();
            BuyTypeIcon = this.transform.Find("Buy/Search/img_BuyType").GetComponent<UISprite>();
            // Lock, grade, grade background and enchant label are switched on here. The SEARCH
            // overload hides them again by item kind, and the lock follows bPassword.
            ItemLock.gameObject.SetActive(true);

            ItemGrade.gameObject.SetActive(true);
            ItemGradeBg.gameObject.SetActive(true);
            ItemEnchantLabel.gameObject.SetActive(true);

            var userNmTitleObj = this.transform.Find("Buy/Search/txt_UserNameTitle");

            if (userNmTitleObj != null)
            {
                userNmTitleObj.GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Trade_Seller");
            }

            // A client-command row decides whether the seller title, seller name and Line1 are
            // shown. They are visible only when its first parameter equals 1, and without the row
            // they keep their current state.
            var tbData = TableManager.instance.tableDataSystemClientCommand.GetData((int)EnumData.SYSTEM_CLIENT_COMMAND_AUCTION_SELLER_NAME);

            if (tbData != null)
            {
                bool isVisible = tbData.listParams[0] == 1 ? true : false;

                userNmTitleObj.gameObject.SetActive(isVisible);
                SellUser.gameObject.SetActive(isVisible);

                if (this.transform.Find("Buy/Search/Line1") != null)
                {
                    this.transform.Find("Buy/Search/Line1").gameObject.SetActive(isVisible);
                }
            }
        }
        else if (type.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SELL))
        {
            ItemName = this.transform.Find("Sell/txt_ItemName").GetComponent<UILabel>();
            ItemInfo = this.transform.Find("Sell/txt_ItemInfo").GetComponent<UILabel>();
            SellTime = this.transform.Find("Sell/txt_Time").GetComponent<UILabel>();
            SellCost = this.transform.Find("Sell/txt_Cost").GetComponent<UILabel>();
            // SubButton is found under the Sell panel, and its label under the button, rather than
            // from the row root.
            SubButton = Sell.transform.Find("btn_SubButton").GetComponent<UIButton>();
            SubButtonLabel = SubButton.transform.Find("txt_SubButton").GetComponent<UILabel>();
            BuyTypeIcon = this.transform.Find("Sell/img_BuyType").GetComponent<UISprite>();

            // The item-info button label is localized only when that node exists, and a missing
            // node is skipped.
            var sellBtnLable = Sell.transform.Find("btn_ItemInfo/txt_ItemInfo");

            if (sellBtnLable != null)
            {
                sellBtnLable.GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Trade_Btn_ItemInfo");
            }

        }
        else if (type.Equals(UI_Market.MARKET_LIST_ITEM_TYPE.SOLD))
        {
            ItemName = this.transform.Find("Sold/txt_ItemName").GetComponent<UILabel>();
            ItemInfo = this.transform.Find("Sold/txt_ItemInfo").GetComponent<UILabel>();
            SellTime = this.transform.Find("Sold/txt_Time").GetComponent<UILabel>();
            SellCost = this.transform.Find("Sold/txt_Cost").GetComponent<UILabel>();
            // SoldButton and Clear are the two alternatives the SOLD overload toggles, and
            // ClearText lives under Clear.
            SoldButton = this.transform.Find("Sold/btn_Sold").gameObject;
            Clear = this.transform.Find("Sold/img_Clear").gameObject;
            ClearText = Clear.transform.Find("txt_Clear").GetComponent<UILabel>();
            SellUserTitle = this.transform.Find("Sold/txt_UserNameTitle").GetComponent<UILabel>();
            SellUser = this.transform.Find("Sold/txt_UserName").GetComponent<UILabel>();
            BuyTypeIcon = this.transform.Find("Sold/img_BuyType").GetComponent<UISprite>();

            // The sold button's label is localized only when its child node exists.
            var lootBtnLable = SoldButton.transform.Find("txt_Sold");

            if (lootBtnLable != null)
            {
                lootBtnLable.GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Trade_Btn_Total");
            }
        }

    }
}
