/*
 * Draws one store row from a StoreData.StoreItem and keeps rows with the Free sale type current
 * every frame. SetStoreItem must run first: it stores the item that Update, CheckResetUI and the
 * buy event all read, then fills in the title, icon, tags and mileage and picks the cost widgets
 * by sale type and shop type. Free rows go through CheckResetUI, which Update calls again each
 * frame after item.UpdateTicketTime; the item reports how much changed, and the row redraws only
 * the remaining-time label or the cost widgets as well. CreateEventClickedBuyItem sends the item
 * out as an event parameter.
 */
using UnityEngine;

public class UI_StoreScrollViewItem : MonoBehaviour
{
    NGUIContainer ui_container;

    /// <summary>
    /// Holds FreeTicketUpdate while the item reports free ticket info and is cleared when that
    /// stops; SetStoreItem sets it back to null for every new item.
    /// </summary>
    VoidVoidDelegate CoroutineTicket; 

    #region Label&Sprite_Name
    const string LB_TITLE = "LabelStoreItemName";
    const string SPT_ITEM_ICON = "SpriteIcon";
    const string LB_PACKAGE_NORMAL_COST = "CostNormal/LabelCost";
    const string SPT_PACKAGE_NORMAL_COST = "CostNormal/SpriteCost";
    const string LB_REMAINED_TIME = "LabelRemainedTime";
    const string LB_BUY_BUTTON = "BuyButton/Label";
    const string LB_SHOP_NORMAL_COST = "BuyButton/LabelCost";
    const string SPT_SHOP_NORMAL_COST = "BuyButton/SpriteCost";
    const string LB_DESC = "LabelDesc";
    const string SPT_TAG_SALE = "SpriteTagSale";
    const string SPT_TAG_HOT = "SpriteTagHot";
    const string SPT_MILEAGE = "SpriteMileage";
    const string LB_MILEAGE = "LabelMileage";
    #endregion

    /// <summary>
    /// Null until SetStoreItem runs; Update reads it every frame, so SetStoreItem has to run before
    /// the first Update of an active row.
    /// </summary>
    StoreData.StoreItem item;

    void Awake()
    {
        #region UI_Link
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_TITLE);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON);
        ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST);
        ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST);
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME);
        ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON);
        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST);
        ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST);
        ui_container.GetNGUI<UILabel>(LB_DESC);

        ui_container.GetNGUI<UISprite>(SPT_TAG_SALE);
        ui_container.GetNGUI<UISprite>(SPT_TAG_HOT);
        ui_container.GetNGUI<UISprite>(SPT_MILEAGE);
        ui_container.GetNGUI<UILabel>(LB_MILEAGE);
        #endregion
    }

    void Update()
    {
        FreeTicketUpdate();
    }

    void FreeTicketUpdate()
    {
        // Only Free rows tick; priced rows are drawn once by SetStoreItem, and Update does not
        // touch them.
        if (item.sale_type == StoreData.StoreItem.SaleType.Free)
        {
            item.UpdateTicketTime();
            CheckResetUI();
        }
    }

    void CheckResetUI()
    {
        // IsResetUI sets how much to redraw: NoUpdate changes no widget, OnlyRemainedTime rewrites
        // the time label, and RemainedTimeAndUI also redraws the cost widgets and brings
        // CoroutineTicket in line with IsFreeTicketInfo. Any other value acts like NoUpdate.
        switch (item.IsResetUI())
        {
            case StoreData.FreeTicketUIUpdate.NoUpdate:                                                           break;
            case StoreData.FreeTicketUIUpdate.OnlyRemainedTime:   ResetingFreeUIRemainedTime();                   break;
            case StoreData.FreeTicketUIUpdate.RemainedTimeAndUI:
                ResetingFreeUICostType();
                ResetingFreeUIRemainedTime();
                #region coroutine_check
                if (CoroutineTicket == null)
                {
                    if (item.IsFreeTicketInfo())
                        CoroutineTicket = FreeTicketUpdate;
                }
                else
                {
                    if (!item.IsFreeTicketInfo())
                        CoroutineTicket = null;
                }
                #endregion
                break;
        }
        // ResetingUI is called after whichever redraw the case did, NoUpdate included.
        item.ResetingUI();
    }

    void ResetingFreeUICostType()
    {
        // Every cost type except Ticket shows an icon and an amount on the buy button and hides
        // the button text; Ticket hides the icon and amount and shows the remaining ticket count
        // as the button text instead.
        if (item.GetCostType() != StoreData.CostType.Ticket)
        {
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(true);
            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(false);

            var wealth_info = TableManager.instance.tableDataWealth.GetData(item.cost_id);

            // If no wealth row matches cost_id, the sprite keeps whatever image it had, but the
            // amount is still written.
            if (wealth_info != null)
            {
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), wealth_info.IconImage);
            }

            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = item.cost.ToString();

            // Centres the icon and amount around x = 0. Example: a sprite width of 30 and a label
            // width of 50 give interval 80, left = -40 + 15 = -25 and right = -25 + 40 = 15. The
            // label width is read after its text is set, so the layout follows the new amount.
            float interval = ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).width;
            float left = -(interval * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width * 0.5f;
            float right = left + interval * 0.5f;

            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(left, ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition.y, 0);
            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(right, ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition.y, 0);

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

    /// <summary>
    /// Replaces the shown item and redraws the whole row; clearing CoroutineTicket makes the
    /// free-ticket sync in CheckResetUI start fresh for this item.
    /// </summary>
    public void SetStoreItem(StoreData.StoreItem shop_)
    {
        item = shop_;
        CoroutineTicket = null;

        #region Base_INFO_UI
        ui_container.GetNGUI<UILabel>(LB_TITLE).text = CommonMethod.GetLocalText(item.title);

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON), item.icon);

        UISpriteData sprite_data = ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).GetAtlasSprite();

        // Without atlas data for the icon only its sizing is skipped; the rest of the row is
        // still drawn for this item.
        if(sprite_data == null)
        {
            LogMgr.Log(LogEnum.SetStoreItem, "SetStoreItem UISpriteData is null, icon path : " + item.icon);
        }
        else
        {
            // The icon widget takes the atlas sprite's own pixel size, so icons of different sizes
            // keep their proportions instead of being stretched to one frame.
            ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).width = sprite_data.width;
            ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON).height = sprite_data.height;
        }

        // A GetTag value of 1 shows the sale tag and 2 shows the hot tag; any other value hides
        // both.
        ui_container.GetNGUI<UISprite>(SPT_TAG_SALE).gameObject.SetActive(item.GetTag() == 1);
        ui_container.GetNGUI<UISprite>(SPT_TAG_HOT).gameObject.SetActive(item.GetTag() == 2);



        // The package cost widgets appear only for sale type 0 in the package shop, the cost label
        // for Sale too; the package branch below depends on this.
        ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).gameObject.SetActive(((int)item.sale_type == 0 || item.sale_type == StoreData.StoreItem.SaleType.Sale) && (item.shop_type == ShopType.PACKAGE));
        ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).gameObject.SetActive(((int)item.sale_type == 0) && (item.shop_type == ShopType.PACKAGE));
        // The remaining-time label is shown for Free rows only; CheckResetUI writes its text.
        ui_container.GetNGUI<UILabel>(LB_REMAINED_TIME).gameObject.SetActive(item.sale_type == StoreData.StoreItem.SaleType.Free);



        // Nonzero mileage shows the sprite, and the value is written after a plus sign, so 30
        // becomes "+30".
        if (item.mileage != 0)
        {
            ui_container.GetNGUI<UISprite>(SPT_MILEAGE).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_MILEAGE).text = "+" + item.mileage;
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_MILEAGE).gameObject.SetActive(false);
        }
        #endregion

        #region Switching Type
        // Sale type 0 and Sale take the priced branch and Free takes the ticket branch; any other
        // sale type gets only the base info set above.
        if ((int)item.sale_type == 0 || item.sale_type == StoreData.StoreItem.SaleType.Sale)
        {
            // NORMAL shop rows show the description and the cost on the buy button and hide the
            // button text. PACKAGE rows show the package cost widgets and a localized button label
            // instead. Any other shop type changes none of these widgets.
            if (item.shop_type == ShopType.NORMAL)
            {
                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);

                ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc);

                // Only Normal and Cash are handled here; for any other cost type the icon and
                // amount stay as they were.
                switch (item.GetCostType())
                {
                    case StoreData.CostType.Normal:
                        {
                            // A nonzero ticket_id takes the icon from the material item table;
                            // otherwise cost_id picks a wealth icon. If the lookup finds nothing,
                            // the icon is not activated here, but the amount is still written.
                            if (item.ticket_id != 0)
                            {
                                var d_item = TableManager.instance.tableMaterialItem.GetData(item.ticket_id);
                                if (d_item != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), d_item.spriteName);
                                }
                            }
                            else
                            {
                                var wealth_info = TableManager.instance.tableDataWealth.GetData(item.cost_id);
                                if (wealth_info != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST), wealth_info.IconImage);
                                }
                            }
                            // Priced rows show GetCostValue, while the free-ticket redraw in
                            // ResetingFreeUICostType writes item.cost.
                            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = item.GetCostValue().ToString();


                            // Uses the same centring as ResetingFreeUICostType, so the worked
                            // example there applies.
                            float interval = ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).width;
                            float left = -(interval * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).width * 0.5f;
                            float right = left + interval * 0.5f;

                            ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition = new Vector3(left, ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).transform.localPosition.y, 0);
                            ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(right, ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition.y, 0);
                        }
                        break;
                    // Cash rows drop the icon, centre the amount at x = 0 and put a single
                    // backslash character before aos_cash, so 1200 reads \1200.
                    case StoreData.CostType.Cash:
                        ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);
                        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition = new Vector3(0, ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).transform.localPosition.y, 0);

                        ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).text = "\\" + item.aos_cash.ToString();
                        break;
                }

                ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(false);
            }
            else if(item.shop_type == ShopType.PACKAGE)
            {
                // The normal cost widgets and the description are hidden first, so only the
                // package widgets set below can show.
                ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(false);
                ui_container.GetNGUI<UILabel>(LB_SHOP_NORMAL_COST).gameObject.SetActive(false);
                ui_container.GetNGUI<UISprite>(SPT_SHOP_NORMAL_COST).gameObject.SetActive(false);

                switch(item.GetCostType())
                {
                    // Only the Normal cost type is drawn in the package layout; for any other type
                    // the package icon and amount keep their earlier state.
                    case StoreData.CostType.Normal:
                        {
                            var wealth_info = TableManager.instance.tableDataWealth.GetData(item.cost_id);
                            if (wealth_info != null)
                            {
                                ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).gameObject.SetActive(true);
                                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST), wealth_info.IconImage);
                            }
                            ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).text = item.GetCostValue().ToString();


                            // Centred the same way as the shop cost pair, using the widths of the
                            // package widgets.
                            float interval = ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).width + ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).width;
                            float left = -(interval * 0.5f) + ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).width * 0.5f;
                            float right = left + interval * 0.5f;

                            ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).transform.localPosition = new Vector3(left, ui_container.GetNGUI<UISprite>(SPT_PACKAGE_NORMAL_COST).transform.localPosition.y, 0);
                            ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).transform.localPosition = new Vector3(right, ui_container.GetNGUI<UILabel>(LB_PACKAGE_NORMAL_COST).transform.localPosition.y, 0);
                        }
                        break;
                }

                ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LB_BUY_BUTTON).text = CommonMethod.GetLocalText("IDS_Inventory_MenuTitle_StatusDetail");
            }
        }
        else if (item.sale_type == StoreData.StoreItem.SaleType.Free)
        {
            // Free rows are drawn through CheckResetUI, the same path Update repeats each frame,
            // after item.ResetUI is called on the item.
            item.ResetUI();
            CheckResetUI();

            ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc);
        }

        #endregion
    }

    /// <summary>
    /// Attaches this row's item as the parameter of an event created with ids 12 and 6 and
    /// registers it right away; if a tutorial is running, it then moves to its next step.
    /// </summary>
    public void CreateEventClickedBuyItem()
    {
        EventManager.Event e = EventManager.instance.CreateEvent(
            12, 6,
            EventManager.eEventDisseminate.None);
        e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        e.event_param.param = item;
        EventManager.instance.RegisterEvent(e);

        if(TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }
}
