/*
 * Draws one store entry in a scrolling shop list and handles its buy click. SetScrollItem binds a
 * StoreData.StoreItem and sets the title, icon, sale tags, description and price area. For free
 * items, Update keeps the countdown and ticket UI current through FreeTicketUpdate and
 * CheckResetUI. A click first registers a UI_STORE event carrying the item. Cash items then either
 * show a purchase-limit popup or start OnCashPurchaseClicked, which reserves the purchase with the
 * server and passes the reply to the QuickSDK purchase handler. Ticket items notify the tutorial
 * instead.
 */
using UnityEngine;
using System.Collections;

public class UI_StoreScrollViewItemType1 : UI_ScrollItem
{

    /// <summary>
    /// Created in Awake from this transform; every later widget lookup in this class goes through
    /// it by the child paths below.
    /// </summary>
    private NGUIContainer ui_container;
    #region member variable
	private const string LB_TITLE 				= "LabelStoreItemName";
    private const string SPT_ITEM_ICON          = "SpriteIcon";
    private const string SPT_ITEM_ICON_BG       = "SpriteFrame";
    private const string LB_PACKAGE_NORMAL_COST = "CostNormal/LabelCost";
    private const string SPT_PACKAGE_NORMAL_COST= "CostNormal/SpriteCost";
    private const string LB_REMAINED_TIME       = "LabelRemainedTime";
    /// <summary>
    /// The same path as SPT_ITEM_ICON_BG, so the icon frame sprite is also the buy button.
    /// SetScrollItem sets its normalSprite from the item's frame image, and OnCashPurchaseClicked
    /// disables it by the literal "SpriteFrame".
    /// </summary>
    private const string BT_BUY_BUTTON			= "SpriteFrame";
	private const string LB_BUY_BUTTON 			= "BuyButton/Label";
	private const string LB_SHOP_NORMAL_COST	= "BuyButton/LabelCost";
	private const string LB_SHOP_NORMAL_LIMIT = "BuyButton/LabelLimit";
	private const string SPT_SHOP_NORMAL_COST	= "BuyButton/SpriteCost";
	private const string LB_DESC				= "LabelDesc";
	private const string SPT_TAG_SALE			= "SpriteTagSale";
	private const string SPT_TAG_HOT			= "SpriteTagHot";
	private const string SPT_TAG_LIMIT			= "SpriteTagLimit";
	private const string SPT_MILEAGE 			= "SpriteMileage";
	private const string LB_MILEAGE 			= "LabelMileage";
    private const string SPT_NOTICE             = "SpriteNotice";
    /// <summary>
    /// Set to FreeTicketUpdate when a full free-ticket redraw finds ticket info, and cleared when a
    /// later full redraw finds none. SetScrollItem sets it back to null on every successful bind.
    /// </summary>
    private VoidVoidDelegate CoroutineTicket;
    #endregion member variable
    
    /// <summary>
    /// The entry currently shown; replaced on each SetScrollItem and read by the per-frame update
    /// and the click handler.
    /// </summary>
    private StoreData.StoreItem     item;

    #region Unity Engine
    /// <summary>
    /// Looks up every child widget path through the container. Only the button lookup keeps its
    /// result, adding CreateEventClickedBuyItem to its onClick list once for the life of this
    /// component.
    /// </summary>
    void Awake()
    {
        ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UILabel>(UI_StoreScrollViewItemType1.LB_TITLE);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG);
        ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST);
        ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST);
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME);
        ui_container.GetNGUI<UIButton>(BT_BUY_BUTTON).onClick.Add(new EventDelegate(CreateEventClickedBuyItem));
		ui_container.GetNGUI<UILabel>(UI_StoreScrollViewItemType1.LB_BUY_BUTTON);
		ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST);
		ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT);
		ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST);
		ui_container.GetNGUI<UILabel>(LB_DESC);
		ui_container.GetNGUI<UISprite>(SPT_TAG_SALE);
		ui_container.GetNGUI<UISprite>(SPT_TAG_HOT);
		ui_container.GetNGUI<UISprite>(SPT_MILEAGE);
        ui_container.GetNGUI<UISprite>(SPT_TAG_LIMIT);
		ui_container.GetNGUI<UILabel>(LB_MILEAGE);
        ui_container.GetNGUI<UISprite>(SPT_NOTICE);
    }


    void Update()
    {
        // Runs every frame, but does any work only when the bound item is a free-sale item.
        FreeTicketUpdate();
    }
    #endregion Unity Engine

    private void FreeTicketUpdate()
    {
        // Normal and Sale items are drawn once in SetScrollItem and are not refreshed here.
        if (item.sale_type == StoreData.StoreItem.SaleType.Free)
        {
            // The item's ticket time is refreshed before CheckResetUI asks it what changed, so the
            // redraw decision uses the current time.
            item.UpdateTicketTime();
            CheckResetUI();
        }
    }

    private void CheckResetUI()
    {
        // The item decides how much must be redrawn. OnlyRemainedTime rewrites just the countdown
        // text. RemainedTimeAndUI also rebuilds the price or ticket area. Any other value redraws
        // nothing.
        switch(item.IsResetUI())
        {
            case StoreData.FreeTicketUIUpdate.OnlyRemainedTime:
                {
                    ResetingFreeUIRemainedTime();
                }
                break;
            case StoreData.FreeTicketUIUpdate.RemainedTimeAndUI:
                {
                    // The cost area is rebuilt before the countdown text. Both read the item state
                    // that was just updated.
                    ResetingFreeUICostType();
                    ResetingFreeUIRemainedTime();
                    if(CoroutineTicket == null)
                    {
                        if (item.IsFreeTicketInfo())
                        {
                            CoroutineTicket = FreeTicketUpdate;
                        }
                    }
                    else
                    {
                        if(!item.IsFreeTicketInfo())
                        {
                            CoroutineTicket = null;
                        }
                    }
                }
                break;
        }
        // Called after every branch, including values the switch does not handle.
        item.ResetingUI();
    }

    private void ResetingFreeUICostType()
    {
        // The cost sprite is hidden first. Only the non-ticket branch below turns it back on, so a
        // ticket-cost item never keeps a stale currency icon.
        ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);
        if (item.GetCostType() != StoreData.CostType.Ticket)
        {
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(true);
            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(false);
            // If the cost id is not in the wealth table, the sprite keeps its previous image, but
            // the cost text and layout are still applied.
            TableDataWealth cost_table = TableManager.instance.tableDataWealth.GetData(item.cost_id);
            if (cost_table != null)
            {
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), cost_table.IconImage);
            }
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = CommonMethod.GetCommaText(item.cost);

            // Centres the icon and amount as one row. With a 40-wide sprite and a 60-wide label,
            // the total is 100, the sprite x is -50+20 = -30, and the label x is -30+50 = 20. The
            // label x always works out to half the sprite width.
            float sprite_label_width = ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).width;
            float sprite_pos_x = -(sprite_label_width * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width * 0.5f;
            float label_pos_x = sprite_pos_x + (sprite_label_width * 0.5f);

            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition =
            new Vector3(sprite_pos_x, ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition.y, 0);

            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition =
            new Vector3(label_pos_x, ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition.y, 0);

            ui_container.GetNGUI<UISprite>(SPT_NOTICE).gameObject.SetActive(false);
        }
        else
        {
            // Ticket cost: the price and limit labels are hidden, and the button label shows the
            // remaining ticket count together with the notice sprite.
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(false);
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(false);
            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(true);

            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).text = item.RemainedTicketCountToString();
            ui_container.GetNGUI<UISprite>(SPT_NOTICE).gameObject.SetActive(true);
        }
    }

    private void ResetingFreeUIRemainedTime()
    {
        // Only the text is changed here; whether this label is visible at all is decided in
        // SetScrollItem from the sale type.
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME).text = item.RemainedTicketTimeToString();
    }

    public override void SetScrollItem(object info_)
    {
        // Anything that is not a StoreItem, including null, returns before any widget is touched,
        // so the row keeps whatever the previous bind drew.
        item = info_ as StoreData.StoreItem;

        if (item == null)
            return;
        // Ticket time is brought up to date before any free-item text is built later in this
        // method.
        item.UpdateTicketTime();

        CoroutineTicket = null;

        // The item's product amount is passed as the argument to its localized title.
        ui_container.GetNGUI<UILabel>(LB_TITLE).text = CommonMethod.GetLocalText(item.title, item.product_amount.ToString());
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON), item.icon);
        // Atlas data for the newly set icon, used to size the sprite to the icon's native width
        // and height.
        var icon_sprite_data = ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).GetAtlasSprite();

        // If the icon name is missing from the atlas, only the icon's sizing is skipped; the tags,
        // prices and limits are still set for this item.
        if (icon_sprite_data == null)
        {
            LogMgr.Log(LogEnum.SetStoreItem, "SetStoreItem UISpriteData is null, icon path : " + item.icon);
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).width = icon_sprite_data.width;
            ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).height = icon_sprite_data.height;
        }

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG), item.icon_bg);
        // The frame doubles as the buy button, so its normal state sprite must match the frame
        // image. Otherwise the button's own state handling would draw a different sprite.
        ui_container.GetNGUI<UIButton>(SPT_ITEM_ICON_BG).normalSprite = CommonMethod.GetPathSpriteName(item.icon_bg);

        // Tag 1 shows the sale tag, 2 the hot tag and 3 the limit tag. Any other value hides all
        // three.
        ui_container.GetNGUI<UISprite>(SPT_TAG_SALE).gameObject.SetActive(item.GetTag() == 1);
        ui_container.GetNGUI<UISprite>(SPT_TAG_HOT).gameObject.SetActive(item.GetTag() == 2);
        ui_container.GetNGUI<UISprite>(SPT_TAG_LIMIT).gameObject.SetActive(item.GetTag() == 3);
        ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).gameObject.SetActive(false);
        ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).gameObject.SetActive(false);
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME).gameObject.SetActive(item.sale_type == StoreData.StoreItem.SaleType.Free);
        // The mileage sprite is hidden for 0, but the label text is set either way. For example,
        // 1500 becomes "+" followed by the comma-formatted 1500.
        ui_container.GetNGUI<UISprite>(SPT_MILEAGE).gameObject.SetActive(item.mileage == 0 ? false : true);
        ui_container.GetNGUI<UILabel>(LB_MILEAGE).text = "+" + CommonMethod.GetCommaText(item.mileage);
        ui_container.GetNGUI<UISprite>(SPT_NOTICE).gameObject.SetActive(item.GetCostType() == StoreData.CostType.Ticket);

        // Restored to white on every bind; nothing else in this class changes it.
        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).color = Color.white;
        if (item.sale_type == StoreData.StoreItem.SaleType.Normal || item.sale_type == StoreData.StoreItem.SaleType.Sale)
        {
            // Normal or Sale items of any other shop type skip the price block entirely, so their
            // cost, description and buy-button widgets keep their earlier state.
            if (item.shop_type == ShopType.NORMAL || item.shop_type == ShopType.PACKAGE)
            {
                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);
                // When the product id is found in the material item table, that item's name fills
                // the description's placeholder. Otherwise the description is used with no
                // argument.
                var tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item.product_id);
                if (tableMaterialItem != null)
                    ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc, GameItem.instance.GetItemName(ProductType.MaterialItem, item.product_id));
                else
                    ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc);

                switch (item.GetCostType())
                {
                    case StoreData.CostType.Normal:
                        {
                            // A nonzero ticket id means the price is paid in a material item, so
                            // that item's sprite is the cost icon. Otherwise the icon comes from
                            // the wealth table by cost id. Either lookup only ever turns the
                            // sprite on, so a failed lookup leaves its visibility as it was.
                            if (item.ticket_id != 0)
                            {
                                var dataMaterialItem = TableManager.instance.tableMaterialItem.GetData(item.ticket_id);
                                if (dataMaterialItem != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), dataMaterialItem.spriteName);
                                }
                            }
                            else
                            {
                                var cost_table = TableManager.instance.tableDataWealth.GetData(item.cost_id);
                                if (cost_table != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), cost_table.IconImage);
                                }
                            }

                            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = CommonMethod.GetCommaText(item.GetCostValue());

                            // Same centring as in ResetingFreeUICostType. The label is read after
                            // its text has been set, and the sprite width is used even if the
                            // sprite is hidden.
                            var spriteWidth = ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width;
                            var labelWidth = ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).width;
                            var sprite_label_width = spriteWidth + labelWidth;
                            var sprite_pos_x = -(sprite_label_width * 0.5f) + (spriteWidth * 0.5f);
                            var label_pos_x = sprite_pos_x + (sprite_label_width * 0.5f);

                            // A limited item splits the area into two rows. The price row moves up
                            // and the limit text moves down by 0.55 times the cost label height; a
                            // 30-high label gives +16.5 and -16.5.
                            if (1 == item.m_nLimitUse)
                            {
                                float fHeight = ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).height * 0.55f;
                                ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(sprite_pos_x, fHeight, 0);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(label_pos_x, fHeight, 0);

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(true);
                                // The limit text is the localized type description, a space, then
                                // the value description filled with the item's limit count and
                                // StoreData.LimitValue for this id.
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).text = CommonMethod.GetLocalText(item.m_strLimitTypeDesc) + " " + CommonMethod.GetLocalText(item.m_strLimitValueDesc, item.m_nLimitCount.ToString(), StoreData.LimitValue(item.id).ToString());
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).transform.localPosition = new Vector3(0, -fHeight, 0);
                            }
                            else
                            {
                                // Without a limit, the price row is centred vertically and the
                                // limit label is hidden.
                                ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(sprite_pos_x, 0, 0);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(label_pos_x, 0, 0);

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(false);
                            }
                        }
                        break;
                    case StoreData.CostType.Cash:
                        {
                            // Cash prices have no currency icon. The amount is prefixed with the
                            // nation cash code and centred at x = 0.
                            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);
                            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = GameOption.instance.GetNationCashCode() + CommonMethod.GetCommaText(item.GetCostValue());

                            if (1 == item.m_nLimitUse)
                            {
                                float fHeight = ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).height * 0.55f;

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(0, fHeight, 0);

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(true);
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).text = CommonMethod.GetLocalText(item.m_strLimitTypeDesc) + " " + CommonMethod.GetLocalText(item.m_strLimitValueDesc, item.m_nLimitCount.ToString(), StoreData.LimitValue(item.id).ToString());
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).transform.localPosition = new Vector3(0, -fHeight, 0);
                            }
                            else
                            {
                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(0, 0, 0);

                                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(false);
                            }
                        }
                        break;
                }
                // For Normal and Sale items the button label is always hidden, including cost
                // types that neither case handles.
                ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(false);
            }
        }
        else if(item.sale_type == StoreData.StoreItem.SaleType.Free)
        {
            // The item's UI state is reset and CheckResetUI runs right away, so the free row's
            // cost area and countdown are drawn during the bind rather than on the next Update.
            item.ResetUI();
            CheckResetUI();
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_LIMIT).gameObject.SetActive(false);
            ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc);
        }
    }

    IEnumerator OnCashPurchaseClicked()
    {
        // If no purchase table row matches the item's purchase id, the coroutine ends without
        // disabling the button or sending anything.
        TableDataPurchaseID purchaseTable = TableManager.instance.tableDataPurchaseID.GetData(item.purchase_id);
        if (purchaseTable != null)
        {
            ui_container.GetNGUI<UIButton>("SpriteFrame").isEnabled = false;
            // The value assigned here is overwritten before use. The reserve request always
            // carries QuickSDKStore and the AOS purchase code.
            MMO.MarketType marketType = MMO.MarketType.GooglePlayStore;
            string productId = purchaseTable.Purchase_Code_AOS;

            marketType = MMO.MarketType.QuickSDKStore;
            LogMgr.Log(LogEnum.Default, "CM_SHOP_INAPP_RESERVE " + marketType + " " + productId);
            // The reserve request is sent before the reply callback is registered on the next
            // statement.
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Shop_InApp_Reserve(MMO.WorldMap_CM_Protocol.CM_SHOP_INAPP_RESERVE, (byte)marketType, productId));

            StoreData.StoreItem reservedItem = item;
            // The reply callback is registered under the reply protocol's name string.
            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE.ToString(),
                (result) =>
                {
                    MMO.Receive_Shop_InApp_Reserve data = result as MMO.Receive_Shop_InApp_Reserve;
                    if (data != null)
                    {
                        LogMgr.Log(LogEnum.Default, "SM_SHOP_INAPP_RESERVE " + data.result.wstrProductID + " " + data.result.wstrOrderID);

                        // The item captured here is the one shown when the callback was
                        // registered, even if SetScrollItem rebinds this row before the reply
                        // arrives.
                        QuickSDKEventHandler.instance.BuyProduct(data.result.wstrOrderID, data.result.wstrProductID, reservedItem);
                    }
                }, null);

            // The button is re-enabled after a fixed 0.5 seconds, independent of when or whether
            // the reserve reply arrives.
            yield return new WaitForSeconds(0.5f);
            ui_container.GetNGUI<UIButton>("SpriteFrame").isEnabled = true;
        }
    }

    /// <summary>
    /// Added to the buy button's onClick in Awake. The store event is registered with the current
    /// item on every click, before the cost-type branches, so it fires even when no purchase
    /// follows.
    /// </summary>
    public void CreateEventClickedBuyItem()
    {
        EventManager.Event evt = EventManager.instance.CreateEvent(EventBaseCategory.InGameUI,
            (int)EventSubType.UI_STORE, EventManager.eEventDisseminate.None);

        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        evt.event_param.param = item;
        
        EventManager.instance.RegisterEvent(evt);

        if( item.GetCostType() == StoreData.CostType.Cash )
        {
            // With no SupportManager instance, a cash click does nothing beyond the event above.
            if (null != SupportManager.instance)
            {
                bool bPurULimitEventShow = false;
                int nCurEventBuffId = SupportManager.instance.currentEventBuffInfo.buffID;
                TableDataWorldBuffSpecial special_data = TableManager.instance.tableDataWorldBuffSpecial.GetData(nCurEventBuffId);
                if (special_data != null)
                {
                    // Only a special world buff of type 2 can block the purchase. It does so when
                    // the item is limited and StoreData.LimitValue for its id has reached its
                    // limit count; for example, a value of 3 against a count of 3 shows the popup
                    // instead of buying.
                    if (special_data.buffType == 2)
                    {
                        if (item != null)
                        {
                            if(1 == item.m_nLimitUse)
                            {
                                if(StoreData.LimitValue(item.id) >= item.m_nLimitCount)
                                {
                                    bPurULimitEventShow = true;
                                }
                            }
                        }
                    }
                }

                if (bPurULimitEventShow)
                {
                    UI_StoreManager.instance.ShowShopEventPopup(SupportManager.SpecialEventBuffType.PURCHASELIMIT_INIT);
                }
                else
                {
                    // Otherwise the reserve flow runs as a coroutine, so its 0.5 second button
                    // lock can wait without blocking this handler.
                    StartCoroutine(OnCashPurchaseClicked());
                }
            }
        }
        else
        {
            // Non-cash purchases are not started here. For ticket items only the tutorial is told,
            // and any running tutorial advances one step for every non-cash click.
            if (item.GetCostType().Equals(StoreData.CostType.Ticket))
            {
                if (TutorialManager.instance != null)
                    TutorialManager.instance.TutorialFreeCheck(true);
            }

            if (TutorialManager.instance.IsTutorial())
            {
                TutorialManager.instance.TouchTutorialNextStep();
            }
        }
    }
}
