/*
 * Displays one store entry in the second tab's grid and handles its buy button. SetScrollItem
 * binds a StoreData.StoreItem and chooses which cost, limit, tag, mileage and description widgets
 * to show. That choice depends on the sale type (Normal, Sale or Free), the shop type (NORMAL or
 * PACKAGE) and the cost type. For Free items, Update advances the item every frame, and
 * CheckResetUI redraws the timer and cost row when the item reports a change. A click on a cash
 * item goes through a server reserve request and then a platform purchase; any other cost type
 * posts a UI event that carries the item.
 */
using System.Collections;
using UnityEngine;

public class UI_StoreScrollViewItemType2 : UI_ScrollItem
{
    /// <summary>
    /// Looks up child widgets by relative path under this transform. Every widget below is fetched
    /// through it using one of the path constants.
    /// </summary>
    NGUIContainer ui_container;

    const string LB_TITLE = "LabelStoreItemName";
    const string SPT_ITEM_ICON = "SpriteIcon";
    const string SPT_ITEM_ICON_BG = "SpriteFrame";
    const string LB_PACKAGE_NORMAL_COST = "CostNormal/LabelCost";
    const string SPT_PACKAGE_NORMAL_COST = "CostNormal/SpriteCost";
    const string LB_REMAINED_TIME = "LabelRemainedTime";
    /// <summary>
    /// Same path as SPT_ITEM_ICON_BG, so the buy button sits on the icon frame object. That is why
    /// SetScrollItem sets the button's normalSprite to the background sprite, and why the purchase
    /// coroutine disables that frame while a request is pending.
    /// </summary>
    const string BT_BUY_BUTTON = "SpriteFrame";
    const string LB_BUY_BUTTON = "Buy/Label";
    const string LB_SHOP_NORMAL_COST = "Buy/LabelCost";
    const string LB_SHOP_NORMAL_LIMIT = "Buy/LabelLimit";
    const string SPT_SHOP_NORMAL_COST = "Buy/SpriteCost";
    const string LB_DESC = "LabelDesc";
    const string SPT_TAG_SALE = "SpriteTagSale";
    const string SPT_TAG_HOT = "SpriteTagHot";
    const string SPT_TAG_LIMIT = "SpriteTagLimit";
    const string SPT_MILEAGE = "SpriteMileage";
    const string LB_MILEAGE = "LabelMileage";

    delegate void VoidVoidDelegate();
    VoidVoidDelegate CoroutineTicket;
    /// <summary>
    /// Set by SetScrollItem. Update and the start of the click handler read it without a null
    /// check, so both rely on a StoreItem having been bound first.
    /// </summary>
    StoreData.StoreItem item;

    void Awake()
    {
        // Each named child is requested once here, before any item is bound. The buy click is
        // wired to CreateEventClickedBuyItem; the other calls discard their result.
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_TITLE);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG);
        ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST);
        ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST);
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME);
        ui_container.GetNGUI<UIButton>(BT_BUY_BUTTON).onClick.Add(new EventDelegate(CreateEventClickedBuyItem));
        ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON);
        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST);
        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT);
        ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST);
        ui_container.GetNGUI<UILabel>(LB_DESC);
        ui_container.GetNGUI<UISprite>(SPT_TAG_SALE);
        ui_container.GetNGUI<UISprite>(SPT_TAG_HOT);
        ui_container.GetNGUI<UISprite>(SPT_TAG_LIMIT);
        ui_container.GetNGUI<UISprite>(SPT_MILEAGE);
        ui_container.GetNGUI<UILabel>(LB_MILEAGE);
    }

    void Update()
    {
        // Runs every frame, but only Free items do any work.
        FreeTicketUpdate();
    }

    /// <summary>
    /// Advances the free ticket's timer on the item, then lets CheckResetUI redraw whatever the
    /// item says has changed.
    /// </summary>
    void FreeTicketUpdate()
    {
        if (item.sale_type == StoreData.StoreItem.SaleType.Free)
        {
            item.UpdateTicketTime();
            CheckResetUI();
        }
    }

    void CheckResetUI()
    {
        // IsResetUI says how much of the row to redraw. OnlyRemainedTime rewrites only the timer
        // text; RemainedTimeAndUI also rebuilds the cost row. Any other value changes no widget.
        switch (item.IsResetUI())
        {
            case StoreData.FreeTicketUIUpdate.OnlyRemainedTime:
                {
                    ResetingFreeUIRemainedTime();
                }
                break;
            case StoreData.FreeTicketUIUpdate.RemainedTimeAndUI:
                {
                    ResetingFreeUICostType();
                    ResetingFreeUIRemainedTime();

                    // CoroutineTicket is set to FreeTicketUpdate when the item gains free ticket
                    // info and cleared when it loses it. SetScrollItem also clears it on each
                    // bind.
                    if (CoroutineTicket == null)
                    {
                        if (item.IsFreeTicketInfo())
                        {
                            CoroutineTicket = FreeTicketUpdate;
                        }
                    }
                    else
                    {
                        if (item.IsFreeTicketInfo() == false)
                        {
                            CoroutineTicket = null;
                        }
                    }
                }
                break;
        }

        // Runs after every check, including when neither case matched.
        item.ResetingUI();
    }

    /// <summary>
    /// Rebuilds a free item's cost row. A non-Ticket cost shows the wealth icon and amount and
    /// hides the buy label. A Ticket cost hides both and shows the remaining ticket count on the
    /// buy label.
    /// </summary>
    void ResetingFreeUICostType()
    {
        if (item.GetCostType() != StoreData.CostType.Ticket)
        {
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(true);
            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(false);

            TableDataWealth wealth = TableManager.instance.tableDataWealth.GetData(item.cost_id);

            // If cost_id is not in the wealth table, the sprite keeps its previous image, but the
            // amount and layout are still set.
            if (wealth != null)
            {
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), wealth.IconImage);
            }

            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = CommonMethod.GetCommaText(item.GetCostValue());

            // Centers the icon and amount as one row around x = 0, keeping each widget's y.
            // Example: an icon 40 wide and an amount 100 wide give a total of 140. start_pos = -70
            // + 20 = -50, so the icon spans -70..-30, and end_pos = -50 + 70 = 20 becomes the
            // amount's x.
            float total_width = ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).width;
            float start_pos = -(total_width * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width * 0.5f;
            float end_pos = start_pos + total_width * 0.5f;

            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(start_pos, ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition.y, 0f);
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(end_pos, ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition.y, 0f);
        }
        else
        {
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(false);
            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);
            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(true);

            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).text = item.RemainedTicketCountToString();
        }
    }

    void ResetingFreeUIRemainedTime()
    {
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME).text = item.RemainedTicketTimeToString();
    }


    public override void SetScrollItem(object info_)
    {
        // A non-StoreItem sets item to null and returns before any widget is touched.
        item = info_ as StoreData.StoreItem;

        if (item == null)
            return;

        // Cleared on every bind; CheckResetUI may set it again for a Free item.
        CoroutineTicket = null;

        // The localized title gets product_amount filled in as its argument.
        ui_container.GetNGUI<UILabel>(LB_TITLE).text = CommonMethod.GetLocalText(item.title, item.product_amount.ToString());

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON), item.icon);

        UISpriteData sprite_data = ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).GetAtlasSprite();

        // With no atlas sprite only the icon's sizing is skipped; the rest of the entry is still
        // set for this item.
        if (sprite_data == null)
        {
            LogMgr.Log(LogEnum.SetStoreItem, "SetStoreItem UISpriteData is null, icon path : " + item.icon);
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).width = sprite_data.width;
            ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).height = sprite_data.height;
        }

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG), item.icon_bg);

        // The button on the frame object takes the sprite name that GetPathSpriteName extracts
        // from the icon_bg path.
        ui_container.GetNGUI<UIButton>(SPT_ITEM_ICON_BG).normalSprite = CommonMethod.GetPathSpriteName(item.icon_bg);

        // At most one tag shows. GetTag() 1 shows SPT_TAG_SALE, 2 shows SPT_TAG_HOT and 3 shows
        // SPT_TAG_LIMIT; any other value hides all three.
        ui_container.GetNGUI<UISprite>(SPT_TAG_SALE).gameObject.SetActive(item.GetTag() == 1);
        ui_container.GetNGUI<UISprite>(SPT_TAG_HOT).gameObject.SetActive(item.GetTag() == 2);
        ui_container.GetNGUI<UISprite>(SPT_TAG_LIMIT).gameObject.SetActive(item.GetTag() == 3);

        // Package cost widgets show only for a Normal sale in a PACKAGE shop, and the
        // remaining-time label only for Free sales. The mileage label text is always written; only
        // its sprite is hidden for zero mileage.
        ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).gameObject.SetActive(item.sale_type == StoreData.StoreItem.SaleType.Normal && item.shop_type == ShopType.PACKAGE);
        ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).gameObject.SetActive(item.sale_type == StoreData.StoreItem.SaleType.Normal && item.shop_type == ShopType.PACKAGE);
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME).gameObject.SetActive(item.sale_type == StoreData.StoreItem.SaleType.Free);
        ui_container.GetNGUI<UISprite>(SPT_MILEAGE).gameObject.SetActive(item.mileage != 0);
        ui_container.GetNGUI<UILabel>(LB_MILEAGE).text = "+" + CommonMethod.GetCommaText(item.mileage);
        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).color = Color.white;

        // Normal and Sale items share this path and Free items take the branch further down. Any
        // other sale type sets nothing beyond the widgets above.
        if (item.sale_type == StoreData.StoreItem.SaleType.Normal || item.sale_type == StoreData.StoreItem.SaleType.Sale)
        {
            if (item.shop_type == ShopType.NORMAL)
            {
                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);

                // If product_id is a material item, its name is passed into the localized
                // description; otherwise the description is used without arguments.
                TableDataMaterialItem materialTable = TableManager.instance.tableMaterialItem.GetData(item.product_id);
                if (materialTable != null)
                {
                    ui_container.GetNGUI<UILabel>(LB_DESC).text 
                        = CommonMethod.GetLocalText(item.desc, GameItem.instance.GetItemName(ProductType.MaterialItem, item.product_id));
                }
                else
                {
                    ui_container.GetNGUI<UILabel>(LB_DESC).text
                        = CommonMethod.GetLocalText(item.desc);
                }

                // A Normal cost shows an icon: the material item's sprite when ticket_id is
                // nonzero, otherwise the wealth icon for cost_id. If the chosen lookup fails, the
                // icon's active state and image are left as they were.
                switch (item.GetCostType())
                {
                    case StoreData.CostType.Normal:
                        {
                            if (item.ticket_id != 0)
                            {
                                TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(item.ticket_id);

                                if (data != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), data.spriteName);
                                }
                            }
                            else
                            {
                                TableDataWealth wealth = TableManager.instance.tableDataWealth.GetData(item.cost_id);

                                if (wealth != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), wealth.IconImage);
                                }
                            }

                            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = CommonMethod.GetCommaText(item.GetCostValue());

                            float total_width = ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).width;
                            float start_pos = -(total_width * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width * 0.5f;
                            float end_pos = start_pos + total_width * 0.5f;

                            // With a purchase limit, the cost row moves up and the limit line
                            // moves down by the same offset. Example: a cost label 30 high gives
                            // offsetY = 16.5, so the row sits at y = 16.5 and the limit line at y
                            // = -16.5. Without a limit, the row sits at y = 0 and the limit line
                            // is hidden.
                            if (item.m_nLimitUse == 1)
                            {
                                float offsetY = ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).height * 0.55f;

                                ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(start_pos, offsetY, 0f);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(end_pos, offsetY, 0f);

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(true);
                                // The limit line is the localized limit type, a space, then the
                                // localized value text filled with m_nLimitCount and
                                // StoreData.LimitValue(item.id), in that order.
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).text = CommonMethod.GetLocalText(item.m_strLimitTypeDesc) + " " +
                                    CommonMethod.GetLocalText(item.m_strLimitValueDesc, item.m_nLimitCount.ToString(), StoreData.LimitValue(item.id).ToString());
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).transform.localPosition = new Vector3(0f, -offsetY, 0f);
                            }
                            else
                            {
                                ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(start_pos, 0f, 0f);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(end_pos, 0f, 0f);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(false);
                            }
                        }
                        break;
                    case StoreData.CostType.Cash:
                        {
                            // Cash prices have no icon. The amount is prefixed with the nation
                            // cash code and centered on its own at x = 0.
                            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);
                            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = GameOption.instance.GetNationCashCode() + CommonMethod.GetCommaText(item.GetCostValue());

                            if (item.m_nLimitUse == 1)
                            {
                                float offsetY = ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).height * 0.55f;

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(0f, offsetY, 0f);

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(true);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).text = CommonMethod.GetLocalText(item.m_strLimitTypeDesc) + " " +
                                    CommonMethod.GetLocalText(item.m_strLimitValueDesc, item.m_nLimitCount.ToString(), StoreData.LimitValue(item.id).ToString());
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).transform.localPosition = new Vector3(0f, -offsetY, 0f);
                            }
                            else
                            {
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(0f, 0f, 0f);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(false);
                            }
                        }
                        break;
                }

                // The buy label is hidden for every NORMAL shop item, so only the cost row shows
                // the price.
                ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(false);
            }
            else if (item.shop_type == ShopType.PACKAGE)
            {
                // Package items hide the description and the NORMAL-shop cost row and use the
                // package cost widgets, which were already made visible above for Normal sales.
                ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(false);
                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(false);
                ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);

                switch (item.GetCostType())
                {
                    case StoreData.CostType.Normal:
                        {
                            TableDataWealth wealth = TableManager.instance.tableDataWealth.GetData(item.cost_id);

                            if (wealth != null)
                            {
                                ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).gameObject.SetActive(true);

                                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST), wealth.IconImage);
                            }

                            ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).text = CommonMethod.GetCommaText(item.GetCostValue());

                            // Same centering as the NORMAL row, keeping each package widget's
                            // current y.
                            float total_width = ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).width;
                            float start_pos = -(total_width * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).width * 0.5f;
                            float end_pos = start_pos + total_width * 0.5f;

                            ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).transform.localPosition = new Vector3(start_pos, ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).transform.localPosition.y, 0f);
                            ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).transform.localPosition = new Vector3(end_pos, ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).transform.localPosition.y, 0f);
                        }
                        break;
                    case StoreData.CostType.Cash:
                        break;
                }
            }
        }
        else if (item.sale_type == StoreData.StoreItem.SaleType.Free)
        {
            // Free items get their timer and cost row from CheckResetUI. Running it once here sets
            // them at bind time, not only after the next Update.
            item.ResetUI();
            CheckResetUI();

            ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc);
        }
    }

    /// <summary>
    /// Starts a cash purchase: disables the frame button and sends an in-app reserve request with
    /// the Purchase_Code_AOS code for purchase_id. When the server replies, the handler passes the
    /// order id, product id and this item to QuickSDKEventHandler.BuyProduct. Nothing happens if
    /// purchase_id is not in the table.
    /// </summary>
    IEnumerator OnCashPurchaseClicked()
    {
        TableDataPurchaseID purchaseTable = TableManager.instance.tableDataPurchaseID.GetData(item.purchase_id);
        if (purchaseTable != null)
        {
            ui_container.GetNGUI<UIButton>(SPT_ITEM_ICON_BG).isEnabled = false;

            MMO.MarketType marketType = MMO.MarketType.QuickSDKStore;
            string productId = purchaseTable.Purchase_Code_AOS;

            LogMgr.Log(LogEnum.Default, "CM_SHOP_INAPP_RESERVE " + marketType + " " + productId);
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Shop_InApp_Reserve(MMO.WorldMap_CM_Protocol.CM_SHOP_INAPP_RESERVE, (byte)marketType, productId));
            // The reply handler is registered under the SM_SHOP_INAPP_RESERVE name. A reply that
            // is not a Receive_Shop_InApp_Reserve is ignored.
            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE.ToString(),
                                                 (result) =>
                                                 {
                                                     MMO.Receive_Shop_InApp_Reserve receiveData = result as MMO.Receive_Shop_InApp_Reserve;
                                                     if (receiveData != null)
                                                     {
                                                         LogMgr.Log(LogEnum.Default, "SM_SHOP_INAPP_RESERVE " + receiveData.result.wstrProductID + " " + receiveData.result.wstrOrderID);
                                                         QuickSDKEventHandler.instance.BuyProduct(receiveData.result.wstrOrderID, receiveData.result.wstrProductID, item);
                                                     }
                                                 });

            // The button is re-enabled after half a second, whether or not the reply has arrived.
            yield return new WaitForSeconds(0.5f);

            ui_container.GetNGUI<UIButton>(SPT_ITEM_ICON_BG).isEnabled = true;
        }
    }

    /// <summary>
    /// Buy click handler. Cash items go to the purchase coroutine unless a limit-purchase event
    /// blocks them. Other cost types post a UI event with the item as its parameter and advance a
    /// running tutorial.
    /// </summary>
    public void CreateEventClickedBuyItem()
    {
        if (item.GetCostType() == StoreData.CostType.Cash)
        {
            // With no SupportManager instance, a cash click does nothing.
            if (SupportManager.instance != null)
            {
                SupportManager.SpecialEventBuffType eventBuffType = SupportManager.SpecialEventBuffType.NONE;
                //이벤트 상점 패키지 구매수량 초기
                int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
                TableDataWorldBuffSpecial tableData = TableManager.instance.tableDataWorldBuffSpecial.GetData(buffID);
                if(tableData!=null)
                {
                    bool isSpecialEvent = false;
                    if(tableData.buffType == (int)SUPPORT_SPEICAL_EVENT_TYPE.LIMIT_PURCHASE)
                    {
                        isSpecialEvent = true;
                    }
                    // The purchase is replaced by the event popup only when all of these hold: the
                    // active buff's type is LIMIT_PURCHASE, the item uses a limit, and
                    // LimitValue(id) is at or above m_nLimitCount. Example: a limit count of 3
                    // with LimitValue 3 shows the popup, while LimitValue 2 goes on to buy.
                    if(isSpecialEvent && item!=null && item.m_nLimitUse == 1 && StoreData.LimitValue(item.id)>= item.m_nLimitCount)
                    {
                        eventBuffType = SupportManager.SpecialEventBuffType.PURCHASELIMIT_INIT;
                    }
                }
                
                if(eventBuffType == SupportManager.SpecialEventBuffType.NONE)
                    StartCoroutine(OnCashPurchaseClicked());
                else
                {
                    UI_StoreManager.instance.ShowShopEventPopup(eventBuffType);
                }
            }
        }
        else
        {
            // The item travels as event_param.param of a UI_IO_EVENT registered toward
            // SYSTEM_EVENT.
            EventManager.instance.CreateEventRegister((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.SYSTEM_EVENT, EventManager.eEventDisseminate.None).event_param.param = item;

            if (TutorialManager.instance.IsTutorial())
                TutorialManager.instance.TouchTutorialNextStep();
        }
    }
}
