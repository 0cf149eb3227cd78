/*
 * Drives the costume shop panel. It registers event handlers, opens on the tab for the player's
 * current character, and builds a sorted list of switched-on costume packages for the chosen
 * character. Selecting a package previews it on the character view and the equipment slots, and
 * buying it sends a request after checking the user's funds and any gold discount buff. List
 * clicks arrive through EventManager as an index into Shoplist, so Shoplist, CurrSelectId and the
 * list objects must stay in step, and changing tab resets all three. COSTUMESHOP_BUY_SUCCESS marks
 * the selected entry as owned, and the event group shows the active world buff and its remaining
 * time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_CostumeShop : MonoBehaviour
{
    /// <summary>
    /// Order of the four character tabs. MAX is the count that bounds the tab loops, and
    /// TabButtonClick maps each value to a GameDefine.CHARACTER_TYPE_ID.
    /// </summary>
    private enum TAB_TYPE
    {
        warrior,
        Macho,
        archer,
        sorcerer,

        //hide
        MAX,
    }
    /// <summary>
    /// Indexes into Labels, so the inspector array must hold its labels in this order.
    /// TopInfoSetting skips a currency label left null, but the title, buy-button and event labels
    /// are written without a null check.
    /// </summary>
    private enum LABELS
    {
        TITLE,
        BLOOD_STONE,
        GOLD,
        GREEN_RUBY,
        RED_RUBY,
        BUY_BUTTON,
        EVENT_DESC,         // 20161017 UI요청으로 리소스 추가 start
        EVENT_TIME,
    }

    public UILabel[] Labels;

    //character_tab
    public UIButton[] CharacterTabButton;
    /// <summary>
    /// One overlay per tab, hidden only on the selected tab. It is indexed by TAB_TYPE, like
    /// CharacterTabButton.
    /// </summary>
    public UISprite[] CharacterTabOff;

    //item_list
    public UIGrid grid;


    //character_equip_info
    public UI_EquipItemSlot[] EquipSlot;

    //buy_button
    public UIButton BuyButton;
    /// <summary>
    /// Shown exactly when BuyButton is disabled; see BuyButtonActive.
    /// </summary>
    public GameObject ButtonActive;

    /// <summary>
    /// Selected tab as a TAB_TYPE value, written by TabButtonClick.
    /// </summary>
    private int CURR_TAB_TYPE;
    /// <summary>
    /// Character whose costumes are listed and previewed; it follows the selected tab.
    /// </summary>
    private int CURR_CHARACTER_TYPE = (int)GameDefine.CHARACTER_TYPE_ID.warrior;
    /// <summary>
    /// The player's own character, read once in Init; buying is allowed only on its tab.
    /// </summary>
    private int MY_CHARACTER_TYPE = (int)GameDefine.CHARACTER_TYPE_ID.warrior;

    /// <summary>
    /// Entries for the current tab, sorted by package order. Each list item's GameObject name is
    /// its index in this list.
    /// </summary>
    private List<CostumeItemData> Shoplist;

    /// <summary>
    /// Index into Shoplist of the selected entry, or -1 when nothing is selected.
    /// </summary>
    private int CurrSelectId = -1;

    /// <summary>
    /// True only while the shown tab is the player's own character; it gates enabling the buy
    /// button.
    /// </summary>
    private bool BuyCheck;

    //	event shop
    // 이벤트 버프
    // 버프의 아이콘 변경
    // 제목 : 이벤트 버프 중!
    public GameObject GroupShopEvent;
    public UISprite EventIcon;

    /// <summary>
    /// Releases the list-click, slot-click and buy-success event objects that EventSetting creates.
    /// </summary>
    void OnDestroy()
    {
        EventManager.instance.ReleaseEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_LISTITEM_CLICK);
        EventManager.instance.ReleaseEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_EQUIPSLOT_CLICK);
        EventManager.instance.ReleaseEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_BUY_SUCCESS);
    }

    /// <summary>
    /// begin
    /// </summary>
    public bool Init()
    {
        // Registers the shop with SupportManager, passing CloseEvent as the callback that tears
        // the panel down.
        SupportManager.instance.OpenUI(UI_STATE.COSTUME_STORE, new EventDelegate(CloseEvent));

        EventSetting();

        // Flags each equipment slot as belonging to the costume shop.
        for (int i = 0; i < (int)TAB_TYPE.MAX; i++)
            EquipSlot[i].IsCostumeShopCheck = true;

        // Both fields start as the player's current character, so the opening tab is their own and
        // buying is allowed there.
        CURR_CHARACTER_TYPE = MY_CHARACTER_TYPE = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID;

        // Maps the character ID to its tab. An ID matching none of the four leaves CURR_TAB_TYPE
        // at its default 0, the warrior tab, so the warrior list is shown with BuyCheck false.
        if (CURR_CHARACTER_TYPE.Equals((int)GameDefine.CHARACTER_TYPE_ID.warrior))
            CURR_TAB_TYPE = (int)TAB_TYPE.warrior;
        else if (CURR_CHARACTER_TYPE.Equals((int)GameDefine.CHARACTER_TYPE_ID.macho))
            CURR_TAB_TYPE = (int)TAB_TYPE.Macho;
        else if (CURR_CHARACTER_TYPE.Equals((int)GameDefine.CHARACTER_TYPE_ID.archer))
            CURR_TAB_TYPE = (int)TAB_TYPE.archer;
        else if (CURR_CHARACTER_TYPE.Equals((int)GameDefine.CHARACTER_TYPE_ID.sorcerer))
            CURR_TAB_TYPE = (int)TAB_TYPE.sorcerer;

        // Builds the tab state, the preview and the item list before the top labels are filled.
        TabButtonClick(CURR_TAB_TYPE);

        TopInfoSetting();

        // Passes null because the handler never reads its parameter; this sets the event group's
        // initial visibility.
        ShopEventAlarmSetting(null);

        return true;
    }
    /// <summary>
    /// Creates an always-true event state keyed by this type's hash, then binds four panel events
    /// to handlers under that same key. Init runs this first, so list and slot clicks can reach
    /// their handlers.
    /// </summary>
    void EventSetting()
    {
        EventManager.instance.CreateEventState(typeof(UI_CostumeShop).GetHashCode(), 0, 0,
        delegate ()
        {
            return true;
        }
        );

        EventManager.EventObject Event;

        Event = EventManager.instance.CreateEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_LISTITEM_CLICK, gameObject);
        Event.SetEventFunc(typeof(UI_CostumeShop).GetHashCode(), 0, ListItemClick);

        Event = EventManager.instance.CreateEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_EQUIPSLOT_CLICK, gameObject);
        Event.SetEventFunc(typeof(UI_CostumeShop).GetHashCode(), 0, EquipSlotClick);

        Event = EventManager.instance.CreateEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_BUY_SUCCESS, gameObject);
        Event.SetEventFunc(typeof(UI_CostumeShop).GetHashCode(), 0, CostumeBuySuccess);

        // 20161017 UI요청으로 이벤트 추가 start
        Event = EventManager.instance.CreateEventObject((int)EVENT_GROUP.PANEL, (int)EVENT_PANEL.COSTUMESHOP_SHOP_EVENT_ALARM, gameObject);
        Event.SetEventFunc(typeof(UI_CostumeShop).GetHashCode(), 0, ShopEventAlarmSetting);
        // 20161017 UI요청으로 이벤트 추가 end
    }


    /// <summary>
    /// Called through SupportManager when the UI closes. It closes the character preview and the
    /// shop state, then destroys this panel, which runs OnDestroy.
    /// </summary>
    void CloseEvent()
    {
        SupportManager.instance.CloseCharacterView();
        SupportManager.instance.CloseCostumeShop();

        UnityEngine.Object.Destroy(gameObject);
    }

    void LabelSetting()
    {
        Labels[(int)LABELS.TITLE].text = CommonMethod.GetLocalText("IDS_costume_shop");
        Labels[(int)LABELS.BUY_BUTTON].text = CommonMethod.GetLocalText("IDS_System_Msg_BuyWelth");
    }

    /// <summary>
    /// Refreshes the four currency labels from the user's goods when user data exists, then the
    /// static texts. It runs again after a purchase to show the new balance.
    /// </summary>
    void TopInfoSetting()
    {
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (null != Labels[(int)LABELS.BLOOD_STONE])
                Labels[(int)LABELS.BLOOD_STONE].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.PKGold));
            if (null != Labels[(int)LABELS.GOLD])
                Labels[(int)LABELS.GOLD].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            if (null != Labels[(int)LABELS.GREEN_RUBY])
                Labels[(int)LABELS.GREEN_RUBY].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            if (null != Labels[(int)LABELS.RED_RUBY])
                Labels[(int)LABELS.RED_RUBY].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
        }

        LabelSetting();
    }

    /// <summary>
    /// Shows the current character in the preview with no equipment override; always returns true.
    /// </summary>
    bool CreateCharacter()
    {
        SupportManager.instance.OpenCharacterView(CharacterViewType.UserInfo, CURR_CHARACTER_TYPE, null, 0);

        return true;
    }

    /// <summary>
    /// Switches to tab type in several steps: it updates the tab visuals, maps the tab to a
    /// character, drops the selection and slot previews, then rebuilds the list. For example, a
    /// warrior player who presses archer gets BuyCheck false, so the buy button stays disabled for
    /// every archer item.
    /// </summary>
    void TabButtonClick(int type)
    {
        for (int i = 0; i < (int)TAB_TYPE.MAX; i++)
        {
            // Only the matching tab loses its off overlay and gets the on sprite; every other tab
            // is reset to off.
            if (i.Equals(type))
            {
                CharacterTabOff[i].gameObject.SetActive(false);
                CharacterTabButton[i].normalSprite = "bg_tab_01_on";

                CURR_TAB_TYPE = i;
            }
            else
            {
                CharacterTabOff[i].gameObject.SetActive(true);
                CharacterTabButton[i].normalSprite = "bg_tab_01_off";
            }
        }

        if (CURR_TAB_TYPE.Equals((int)TAB_TYPE.warrior))
            CURR_CHARACTER_TYPE = (int)GameDefine.CHARACTER_TYPE_ID.warrior;
        else if (CURR_TAB_TYPE.Equals((int)TAB_TYPE.Macho))
            CURR_CHARACTER_TYPE = (int)GameDefine.CHARACTER_TYPE_ID.macho;
        else if (CURR_TAB_TYPE.Equals((int)TAB_TYPE.archer))
            CURR_CHARACTER_TYPE = (int)GameDefine.CHARACTER_TYPE_ID.archer;
        else if (CURR_TAB_TYPE.Equals((int)TAB_TYPE.sorcerer))
            CURR_CHARACTER_TYPE = (int)GameDefine.CHARACTER_TYPE_ID.sorcerer;

        // The selection index refers to the old list, so it is cleared before the list is rebuilt.
        CurrSelectId = -1;
        for (int i = 0; i < (int)TAB_TYPE.MAX; i++)
            EquipSlot[i].SetSlot(null);

        if (CURR_CHARACTER_TYPE.Equals(MY_CHARACTER_TYPE))
            BuyCheck = true;
        else
            BuyCheck = false;

        BuyButtonActive(false);

        CreateCharacter();

        // The old list objects are destroyed before ShopListSetting replaces Shoplist; otherwise
        // they would stay in the grid with stale index names.
        ClearListItem();
        ShopListSetting();
    }

    /// <summary>
    /// 리스트에서 아이템을 선택
    /// </summary>
    /// <param name="id">list index</param>
    void SelectItem(int id)
    {
        // Handles three cases. With nothing selected, id is previewed and selected. Pressing the
        // selected item again unequips it and clears the selection. Pressing another item previews
        // it and moves the highlight. Buying is offered only for an unowned item on the player's
        // own tab.
        if (CurrSelectId.Equals(-1))
        {
            EquipItem(id);

            Shoplist[id].IsSelect = true;
            Shoplist[id].Com.SelectImgSetting(true);
            CurrSelectId = id;
            if ((!Shoplist[id].IsBuy) && BuyCheck)
                BuyButtonActive(true);

        }
        else if (id.Equals(CurrSelectId))
        {
            UnEquipItem();

            Shoplist[CurrSelectId].IsSelect = false;
            Shoplist[CurrSelectId].Com.SelectImgSetting(false);
            CurrSelectId = -1;

            BuyButtonActive(false);
        }
        else
        {
            EquipItem(id);

            Shoplist[CurrSelectId].IsSelect = false;
            Shoplist[CurrSelectId].Com.SelectImgSetting(false);

            Shoplist[id].IsSelect = true;
            Shoplist[id].Com.SelectImgSetting(true);
            CurrSelectId = id;

            if ((!Shoplist[CurrSelectId].IsBuy) && BuyCheck)
                BuyButtonActive(true);
        }
    }
    /// <summary>
    /// Previews the package at Shoplist index id. Each goods value is looked up in the base item
    /// table, and weapon, armor, ring and necklace items fill both the matching slot and the ID
    /// array sent to the character view. Items of other types are skipped. An unknown ID is logged
    /// and stops the loop, and the view still opens with what was filled so far.
    /// </summary>
    void EquipItem(int id)
    {
        // Entries stay zero for slots the package does not cover.
        uint[] equip_item_tid = new uint[(int)GameDefine.itemEquipSlotIndex.max];

        TableDataBaseItem shop_item = null;

        for (int i = 0; i < (int)GameDefine.itemEquipSlotIndex.max; i++)
        {
            shop_item = TableManager.instance.tableBaseItemInfo.GetData((int)Shoplist[id].Data.m_nGoods_Value[i]);

            if (null == shop_item)
            {
                LogMgr.Log(LogEnum.Default, "UI_CostumeShop - Equipitem Error " + Shoplist[id].Data.m_nGoods_Value[i]);
                break;
            }

            if (shop_item.item_type.Equals((int)GameDefine.ItemSlotIndex.Weapon))
            {
                equip_item_tid[(int)GameDefine.itemEquipSlotIndex.weapon] = (uint)shop_item.id;
                EquipSlot[(int)GameDefine.itemEquipSlotIndex.weapon].SetSlot(new CommonClass.ItemInfo(C2M_InventoryEquipmentSlotInfo.TYPE_INVENTORY, 0, shop_item.id, 1));
            }
            else if (shop_item.item_type.Equals((int)GameDefine.ItemSlotIndex.CommonArmor))
            {
                equip_item_tid[(int)GameDefine.itemEquipSlotIndex.armor] = (uint)shop_item.id;
                EquipSlot[(int)GameDefine.itemEquipSlotIndex.armor].SetSlot(new CommonClass.ItemInfo(C2M_InventoryEquipmentSlotInfo.TYPE_INVENTORY, 0, shop_item.id, 1));
            }
            else if (shop_item.item_type.Equals((int)GameDefine.ItemSlotIndex.CommonRing))
            {
                equip_item_tid[(int)GameDefine.itemEquipSlotIndex.ring] = (uint)shop_item.id;
                EquipSlot[(int)GameDefine.itemEquipSlotIndex.ring].SetSlot(new CommonClass.ItemInfo(C2M_InventoryEquipmentSlotInfo.TYPE_INVENTORY, 0, shop_item.id, 1));
            }
            else if (shop_item.item_type.Equals((int)GameDefine.ItemSlotIndex.CommonNecklace))
            {
                equip_item_tid[(int)GameDefine.itemEquipSlotIndex.necklace] = (uint)shop_item.id;
                EquipSlot[(int)GameDefine.itemEquipSlotIndex.necklace].SetSlot(new CommonClass.ItemInfo(C2M_InventoryEquipmentSlotInfo.TYPE_INVENTORY, 0, shop_item.id, 1));
            }
        }

        SupportManager.instance.OpenCharacterView(CharacterViewType.UserInfo, CURR_CHARACTER_TYPE, equip_item_tid, 0);
    }

    /// <summary>
    /// Restores the character view with no equipment override and empties the shown slots.
    /// </summary>
    void UnEquipItem()
    {
        SupportManager.instance.OpenCharacterView(CharacterViewType.UserInfo, CURR_CHARACTER_TYPE, null, 0);

        for (int i = 0; i < (int)TAB_TYPE.MAX; i++)
            EquipSlot[i].SetSlot(null);
    }

    /// <summary>
    /// ButtonActive is shown exactly when the button is disabled, and hidden when it is enabled.
    /// </summary>
    void BuyButtonActive(bool Value)
    {
        BuyButton.enabled = Value;
        ButtonActive.SetActive(!Value);
    }

    /// <summary>
    /// Runs on COSTUMESHOP_BUY_SUCCESS and acts on whatever entry CurrSelectId points at when the
    /// event arrives. It marks that entry owned, shows the owned text, disables buying, records the
    /// purchase with SupportManager, shows a success tooltip and refreshes balances.
    /// </summary>
    void CostumeBuySuccess(EventManager.EventParam event_param)
    {
        Shoplist[CurrSelectId].IsBuy = true;
        Shoplist[CurrSelectId].Com.SelectItemBuySetting();
        BuyButtonActive(false);

        SupportManager.instance.CostumeBuyDataSetting(CURR_CHARACTER_TYPE, (int)Shoplist[CurrSelectId].Data.nID);

        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_Right_Away_Success_Message"));
        TopInfoSetting();
    }

    // ConfirmButton의 EventDoegate에 들어가는것
    // UICommonEvent에 있는 OnClickDelegate 것 으로 사용
    // 다른 코드에 있는 것으로 사용됨
    public void ClickedConfirm_GotoStore()
    {
        // Closes the open UIs, then opens the general shop; this is the confirm callback of the
        // not-enough-funds popup.
        if (null != SupportManager.instance)
        {
            SupportManager.instance.AllClose();
            SupportManager.instance.OpenShop();
        }
    }

    // 뒤로가기 버튼
    public void BackButtonClick()
    {
        SupportManager.instance.CloseUI();
    }

    // 전사 버튼
    public void CharacterTabClick0()
    {
        TabButtonClick((int)TAB_TYPE.warrior);
    }

    // 격투가 버튼
    public void CharacterTabClick1()
    {
        TabButtonClick((int)TAB_TYPE.Macho);
    }

    // 궁수 버튼
    public void CharacterTabClick2()
    {
        TabButtonClick((int)TAB_TYPE.archer);
    }

    // 마법사 버튼
    public void CharacterTabClick3()
    {
        TabButtonClick((int)TAB_TYPE.sorcerer);
    }

    // 구매 버튼
    public void BuyButtonClick()
    {
        // Without a selection the click goes no further.
        if (CurrSelectId.Equals(-1))
        {
            CommonMethod.GetLocalText(string.Empty);
            return;
        }
        else
        {
            // The entry's wealth type picks which balance is compared, and a price equal to the
            // balance still passes. For example, a price of 500 with 500 gold goes on to the
            // purchase popup, while 501 opens the not-enough-funds popup.
            WealthType currWealthType = (WealthType)((int)Shoplist[CurrSelectId].Data.m_nWealth_Type);
            long currUserGoods = NetworkData.UserInfo.instance.GetGoods(currWealthType);

            bool isOnBoundary = (Shoplist[CurrSelectId].Data.m_nWealth_Value > currUserGoods);
            if (isOnBoundary)
            {
                CommonMethod.CreateEventOpenTitlePopup_OneBtn(
                    CommonMethod.GetLocalText("IDS_System_Msg_NotEnoughWelth"),
                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                    new UICommonEvent.OnClickConfirm(ClickedConfirm_GotoStore),
                    null,
                    null);
            }
            else
            {
                // 20161017 UI요청으로 할인 추가 start
                // 이벤트 버프가 보너스 할인이고 Gold(WealthType.Gold)로 구입가능한 아이템일 경우 할인을 적용한다.
                SupportManager.SpecialEventBuffType shopType = CheckShopEventType();
                // Only a discount buff on a gold-priced item routes to the discounted popup; every
                // other case shows the normal price.
                if (SupportManager.SpecialEventBuffType.DISCOUNT == shopType)
                {
                    ShowShopEventPopup(shopType);
                }
                else
                {
                    CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_ShopBuyTitle"), CommonMethod.GetLocalText("IDS_System_ShopBuyDesc"),	// 20160901 popup 분리
                        (int)Shoplist[CurrSelectId].Data.m_nWealth_Value, (int)Shoplist[CurrSelectId].Data.m_nWealth_Type,
                        CommonMethod.GetLocalText("IDS_System_ShopBuyButton"),
                        () =>
                        {
                            // CurrSelectId is read when the popup button is pressed, not when the
                            // popup opened.
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Shop_Buy(MMO.WorldMap_CM_Protocol.CM_SHOP_BUY,
                            (uint)SupportManager.instance.GetCostumeShopVersion(),
                            Shoplist[CurrSelectId].Data.nID,
                            2,
                            1));
                        }, null, UI_Common.CostType.WEALTH);
                }
                // 20161017 UI요청으로 할인 추가 end
            }
        }
    }

    public void ShowHelperButtonClick()
    {
        CommonMethod.CallHelper(HelperType.COSTUME);
    }

    /// <summary>
    /// Orders entries by ascending m_nPackage_Order; it returns 1 whenever left is not smaller,
    /// including equal orders.
    /// </summary>
    private int SortItem(CostumeItemData left_, CostumeItemData right_)
    {
        if (left_.Data.m_nPackage_Order < right_.Data.m_nPackage_Order)
            return -1;

        return 1;
    }

    /// <summary>
    /// Builds a fresh Shoplist from the switched-on entries for the current character, sorts it,
    /// and creates one list item per entry under the grid. Each child is named with its index,
    /// which UI_CostumeShopListItem.OnClickButton parses and sends back as the click parameter.
    /// With no data the list stays empty and the grid is only repositioned.
    /// </summary>
    void ShopListSetting()
    {
        Shoplist = new List<CostumeItemData>();

        Dictionary<int, CostumeItemData> Data = SupportManager.instance.GetCostumeShopData(CURR_CHARACTER_TYPE);

        if (null != Data)
        {
            foreach (KeyValuePair<int, CostumeItemData> item in Data)
            {
                // Entries switched off in the data are left out.
                if (item.Value.Data.m_nOnOff.Equals((ushort)ON_OFF.ON))
                    Shoplist.Add(item.Value);
            }

            Shoplist.Sort((left_, right_) => { return SortItem(left_, right_); });

            // The prefab is loaded once and cloned for each entry.
            var button = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/Costume/UI_CostumeShopListItem", true) as UnityEngine.GameObject;
            for (int i = 0; i < Shoplist.Count; i++)
            {
                GameObject ShopItem_ = NGUITools.AddChild(grid.gameObject, button);
                ShopItem_.transform.localPosition = Vector3.zero;
                ShopItem_.transform.localScale = Vector3.one;
                ShopItem_.transform.name = i.ToString();

                Shoplist[i].Com = ShopItem_.gameObject.GetComponent<UI_CostumeShopListItem>();
                // An item without the component keeps a null Com and is not initialised.
                if (null == Shoplist[i].Com)
                { LogMgr.Log(LogEnum.Default, "UI_CostumeShop - Init - ShopListSetting - ListItem UI_CostumeShopListItem is null"); continue; }

                Shoplist[i].Com.Init(Shoplist[i]);
            }
        }

        grid.Reposition();
    }

    /// <summary>
    /// Destroys every list object of the current Shoplist and empties it. It does nothing when the
    /// list is null or empty, as on the first tab switch.
    /// </summary>
    void ClearListItem()
    {
        if (null != Shoplist && Shoplist.Count > 0)
        {
            for (int i = 0; i < Shoplist.Count; i++)
            {
                Shoplist[i].Com.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(Shoplist[i].Com.gameObject);
            }
            Shoplist.Clear();
        }
    }

    /// <summary>
    /// param carries the clicked item's index into Shoplist.
    /// </summary>
    public void ListItemClick(EventManager.EventParam event_param)
    {
        int Index = (int)event_param.param;

        SelectItem(Index);
    }

    /// <summary>
    /// 장착 아이템 슬롯 클릭
    /// </summary>
    /// <param name="event_param"></param>
    void EquipSlotClick(EventManager.EventParam event_param)
    {
        // param is a GameDefine.ItemKind value. It is mapped to the equip slot of that kind, and
        // that slot's item opens in the detail popup.
        int slot_index = (int)event_param.param;
        LogMgr.Log(LogEnum.Default, (ItemKind)slot_index);

        UI_EquipItemSlot target_slot = null;
        if (slot_index.Equals((int)GameDefine.ItemKind.weapon))
            target_slot = EquipSlot[(int)GameDefine.itemEquipSlotIndex.weapon];
        else if (slot_index.Equals((int)GameDefine.ItemKind.armor))
            target_slot = EquipSlot[(int)GameDefine.itemEquipSlotIndex.armor];
        else if (slot_index.Equals((int)GameDefine.ItemKind.ring))
            target_slot = EquipSlot[(int)GameDefine.itemEquipSlotIndex.ring];
        else if (slot_index.Equals((int)GameDefine.ItemKind.necklace))
            target_slot = EquipSlot[(int)GameDefine.itemEquipSlotIndex.necklace];

        CommonMethod.CreateEventOpenPopupDetailItem(target_slot.itemInfo.equip_item, new Vector3(0, 0), null);
    }

    #region [EventShop]
    // 20161017 UI요청으로 할인 추가 start
    private SupportManager.SpecialEventBuffType CheckShopEventType()
    {
        // Returns DISCOUNT only when the current world buff is a discount and the selected entry
        // costs gold. A missing manager or buff row gives NONE. It reads Shoplist at CurrSelectId,
        // so a selection must exist.
        if (null != SupportManager.instance)
        {
            int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
            TableDataWorldBuffSpecial _tableWorldBuffSpecial = TableManager.instance.tableDataWorldBuffSpecial.GetData(buffID);

            if( null != _tableWorldBuffSpecial)
            {
                bool cond_discount_1 = (_tableWorldBuffSpecial.buffType == (int)SupportManager.SpecialEventBuffType.DISCOUNT);
                bool cond_discount_2 = (Shoplist[CurrSelectId].Data.m_nWealth_Type == (uint)WealthType.Gold);
                if( cond_discount_1 && cond_discount_2)
                {
                    return SupportManager.SpecialEventBuffType.DISCOUNT;
                }
            }
        }
        return SupportManager.SpecialEventBuffType.NONE;
    }
    /// <summary>
    /// Shows the purchase popup at the discounted price for a DISCOUNT buff. No popup appears if
    /// the buff row or its event row is missing.
    /// </summary>
    private void ShowShopEventPopup(SupportManager.SpecialEventBuffType buffType)
    {
        if (null != SupportManager.instance)
        {
            int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
            TableDataWorldBuffSpecial _tableWorldBuffSpecial = TableManager.instance.tableDataWorldBuffSpecial.GetData(buffID);

            if(_tableWorldBuffSpecial != null)
            {
                if (buffType == SupportManager.SpecialEventBuffType.DISCOUNT)
                {
                    int originalGold = (int)Shoplist[CurrSelectId].Data.m_nWealth_Value;
                    TableDataWorldBuffEvent<int> _tableWorldBuffEvent = TableManager.instance.tableDataWorldBuffEvent.GetDataTwoKey(_tableWorldBuffSpecial.reference_id);
                    if (_tableWorldBuffEvent != null)
                    {
                        // For example, buffValue 2000 puts "20" into the description and gives
                        // 1000 * 2000 * 0.0001 = 200 off a price of 1000, so 800 is shown. The
                        // cast truncates the reduction, so a price of 999 loses 149 and shows 850.
                        string buffDesc = CommonMethod.GetLocalText(_tableWorldBuffSpecial.buffDesc).Replace("[n1]", (_tableWorldBuffEvent.buffValue * 0.01f).ToString());
                        float itemGold = originalGold * _tableWorldBuffEvent.buffValue * 0.0001f;
                        originalGold = originalGold - (int)(itemGold);

                        CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText(_tableWorldBuffSpecial.buffName), buffDesc, originalGold,
                            (int)Shoplist[CurrSelectId].Data.m_nWealth_Type,
                            CommonMethod.GetLocalText("IDS_System_ShopBuyButton"),
                            () =>
                            {
                                // Closes the cost popup before sending the buy request.
                                CommonMethod.CreateEventClosePopupTwoButtonCost();
                                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Shop_Buy(MMO.WorldMap_CM_Protocol.CM_SHOP_BUY,
                                (uint)SupportManager.instance.GetCostumeShopVersion(),
                                Shoplist[CurrSelectId].Data.nID,
                                2,
                                1));
                            }, null, UI_Common.CostType.WEALTH);
                    }
                }
            }
        }
    }
    // 20161017 UI요청으로 할인 추가 end

    private void ShopEventAlarmSetting(EventManager.EventParam param)
    {
        // Shows the event group only while a world buff whose type is not NONE is active, then
        // fills its text and icon. It is also bound to COSTUMESHOP_SHOP_EVENT_ALARM, and param is
        // unused.
        if( null != GroupShopEvent )
        {
            if( null != SupportManager.instance )
            {
                int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
                TableDataWorldBuffSpecial _tableWorldBuffSpecial = TableManager.instance.tableDataWorldBuffSpecial.GetData(buffID);

                if (null != _tableWorldBuffSpecial && _tableWorldBuffSpecial.buffType != (int)SupportManager.SpecialEventBuffType.NONE)
                {
                    GroupShopEvent.SetActive(true);

                    ShowShopEventAlarmLabel();
                }
                else
                {
                    GroupShopEvent.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Sets the title for discount or bonus buffs. Other buff types keep the previous title but
    /// still update the icon.
    /// </summary>
    private void ShowShopEventAlarmLabel()
    {
        if (null != SupportManager.instance)
        {
            int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
            TableDataWorldBuffSpecial _tableWorldBuffSpecial = TableManager.instance.tableDataWorldBuffSpecial.GetData(buffID);

            if(null != _tableWorldBuffSpecial)
            {
                if (GroupShopEvent.activeSelf)
                {
                    if (_tableWorldBuffSpecial.buffType == (int)SupportManager.SpecialEventBuffType.DISCOUNT)
                    {
                        Labels[(int)LABELS.EVENT_DESC].text = CommonMethod.GetLocalText("IDS_Event_Buff_Title_01");
                    }
                    else if (_tableWorldBuffSpecial.buffType == (int)SupportManager.SpecialEventBuffType.BONUS)
                    {
                        Labels[(int)LABELS.EVENT_DESC].text = CommonMethod.GetLocalText("IDS_Event_Buff_Title_02");
                    }
                    CommonMethod.SetSprite(EventIcon, _tableWorldBuffSpecial.buffIcon);
                }
            }
        }
    }

    /// <summary>
    /// Formats the remaining seconds as day, hour, minute and second texts, and is skipped while
    /// the event group is hidden. For example, 90061 seconds gives days 1 and hours, minutes and
    /// seconds 01 each; days are not zero-padded.
    /// </summary>
    public void ShowShopEventTimeSetting(int second)
    {
        if (GroupShopEvent.activeSelf)
        {
            TimeSpan ts = TimeSpan.FromSeconds(second);
            string day = CommonMethod.GetLocalText("IDS_Time_Day").Replace("[n1]", string.Format("{0:#0}", ts.Days));
            string hour = CommonMethod.GetLocalText("IDS_Time_Hour").Replace("[n1]", string.Format("{0:00}", ts.Hours));
            string min = CommonMethod.GetLocalText("IDS_Time_Minute").Replace("[n1]", string.Format("{0:00}", ts.Minutes));
            string sec = CommonMethod.GetLocalText("IDS_Time_Second").Replace("[n1]", string.Format("{0:00}", ts.Seconds));

            Labels[(int)LABELS.EVENT_TIME].text = string.Format("{0} {1} {2} {3}", day, hour, min, sec);
        }
    }
    #endregion
}
