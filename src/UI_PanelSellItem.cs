/*
 * Runs the item-selling panel: it lists the sellable items of one category tab and lets the player
 * pick items one by one or by a search over parts, grade and sale conditions. It totals the base
 * price of the picked items and sends one sell request for them. The selection lives in
 * UI_CharManagement.instance.listMultiSelectedItems, and listSelectSellItemInfo is often pointed
 * at that same list object. InitObjectLink must run first, because it finds child objects by path
 * and creates the scroll; Awake and InitSellItem both run it once, guarded by isInit. After any
 * change to the selection, SetPrice and then SetSellButton refresh the cost label and the sell
 * button.
 */
using UnityEngine;
using System.Collections.Generic;
using static CommonClass;
using System;

public class UI_PanelSellItem : MonoBehaviour
{
    /// <summary>
    /// Root child that OpenPopup and ClosePopup show and hide; while it is null, both methods do
    /// nothing.
    /// </summary>
    private GameObject group_sellItem;
    private UI_PopupSellItem popupSellItem;
    /// <summary>
    /// InitObjectLink does not look this up, so it must be assigned in the scene or tab syncing is
    /// skipped.
    /// </summary>
    public UI_InvenTap invenTap;
    /// <summary>
    /// Created at runtime by InitObjectLink as a component on this same object.
    /// </summary>
    private UI_InvenScroll scroll_item;
    public UIButton btn_changeSlotSize;

    public UILabel lb_sellCost;
    public UILabel lb_select_count;
    public UIButton btn_sell;
    public GameObject obj_dimmed_sell;

    public UIButton btn_search;
    public GameObject obj_dimmed_search;

    public bool isActivePanel { get; set; }

    private UILabel lb_no_items;

    /// <summary>
    /// Items chosen for sale, which SetPrice and SetSellButton read; after OnClick_SellItem or
    /// SearchItem it is the same list object as the shared multi-select list.
    /// </summary>
    public List<CommonClass.ItemInfo> listSelectSellItemInfo = new List<CommonClass.ItemInfo>();
    /// <summary>
    /// The label at index i shows the item count of category i+1.
    /// </summary>
    public List<UILabel> listTabCount = new List<UILabel>();
    private ItemCategory curInvenTab = ItemCategory.ARMS;
    private ItemSlotSize curSlotSize = ItemSlotSize.Big;
    /// <summary>
    /// Cached total that SetPrice writes; OnClick_SellItem reads it for the gold-limit check and
    /// the confirm popup.
    /// </summary>
    private int sell_price = 0;
    private bool isInit = false;

    /// <summary>
    /// Search conditions by slot type; SetSellTypeCondition adds int values to it and skips
    /// duplicates.
    /// </summary>
    private Dictionary<SellPage_SlotType, List<int>> dicSellTypeCondition = new Dictionary<SellPage_SlotType, List<int>>();

    /// <summary>
    /// Links the children once, so public calls made before OpenPopup still find them.
    /// </summary>
    void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Clears the old selection before showing the panel; a tab remembered in category_selltab
    /// overrides the _tab argument.
    /// </summary>
    public void OpenPopup(ItemCategory _tab = ItemCategory.ARMS, ItemSlotSize _size = ItemSlotSize.Big)
    {
        if (group_sellItem != null)
        {
            isActivePanel = true;

            // Reached only when group_sellItem is linked, which also means popupSellItem was
            // looked up.
            ClearSlotCheck();

            group_sellItem.SetActive(true);

            InitSellItem(_tab, _size);
        }
    }

    public void ClosePopup()
    {
        if (group_sellItem != null)
        {
            isActivePanel = false;
            group_sellItem.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the panel: syncs the tab, fills the scroll, clears the selection and conditions,
    /// then refreshes the price, the buttons, the tab counts and the empty label.
    /// </summary>
    public void InitSellItem(ItemCategory tab, ItemSlotSize _slot_size)
    {
        if (!isInit)
        {
            InitObjectLink();
        }

        if (invenTap != null)
        {
            // 위젯이 달라 재설정
            invenTap.InitTab("bg_tab_01_on", "bg_tab_01_off");

            // NONE means no tab is remembered, so the argument is used and stored; otherwise the
            // remembered tab wins. The tab index is the enum value minus one, so a category with
            // value 1 selects tab 0.
            if (UI_CharManagement.instance.category_selltab.Equals(ItemCategory.NONE))
            {
                invenTap.SetInvenTab((int)tab - 1);
                UI_CharManagement.instance.category_selltab = tab;
                curInvenTab = tab;
            }
            else
            {
                invenTap.SetInvenTab((int)UI_CharManagement.instance.category_selltab - 1);
                curInvenTab = UI_CharManagement.instance.category_selltab;
            }
        }

        curSlotSize = _slot_size;

        if (scroll_item != null)
        {
            // SetSlotData is passed as the callback that fills each slot the scroll shows.
            scroll_item.SetInvenScroll(SortListData(curInvenTab), UI_CharManagement.instance.CurTap, curSlotSize, SetSlotData);
        }

        SetChangeImage_SlotSizeBtn(curSlotSize);

        // Runs after the scroll is rebuilt, so no item or condition from the previous tab stays
        // selected.
        ClearSlotCheck();

        if (popupSellItem != null)
        {
            popupSellItem.InitPopup(curInvenTab);
        }

        SetPrice();

        SetSellButton();

        if(obj_dimmed_search != null)
        {
            obj_dimmed_search.SetActive(false);
        }

        UpdateItemTabCount();

        // The label shows when the scroll is empty once equipped and locked items are filtered
        // out.
        if (lb_no_items != null)
        {
            if (scroll_item.GetItemListCount() > 0)
            {
                lb_no_items.gameObject.SetActive(false);
            }
            else
            {
                lb_no_items.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Resets scroll marks, search conditions, the condition popup and the shared multi-select,
    /// then redraws the count label.
    /// </summary>
    public void ClearSlotCheck()
    {
        ClearSelect();
        ClearSellTypeCondition();

        popupSellItem.ClearPopup();

        UI_CharManagement.instance.ClearMultiSelectItem();

        SelectItemCount(listSelectSellItemInfo.Count);
    }

    /// <summary>
    /// Unlike ClearSlotCheck, this keeps the search conditions, which SearchItem relies on; Clear
    /// empties the list in place, so a shared list is emptied as well.
    /// </summary>
    public void ClearSelectData()
    {
        ClearSelect();

        if (listSelectSellItemInfo != null)
        {
            listSelectSellItemInfo.Clear();
        }

        UI_CharManagement.instance.ClearMultiSelectItem();
    }

    /// <summary>
    /// Refreshes the list with INIT and updates the labels without clearing the selection or the
    /// conditions.
    /// </summary>
    public void UpdateSellItem()
    {
        if (invenTap != null)
        {
            invenTap.SetInvenTab((int)curInvenTab - 1);
        }

        if (scroll_item != null)
        {
            scroll_item.UpdateScroll(SortListData(curInvenTab), INVEN_SCROLL_UPDATE_TYPE.INIT);
        }

        if (popupSellItem != null)
        {
            popupSellItem.UpdatePopup();
        }

        SetPrice();

        SetSellButton();

        UpdateItemTabCount();

        if (lb_no_items != null)
        {
            if (scroll_item.GetItemListCount() > 0)
            {
                lb_no_items.gameObject.SetActive(false);
            }
            else
            {
                lb_no_items.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Forgetting the remembered tab makes InitSellItem take the new tab; the current slot size is
    /// kept.
    /// </summary>
    public void ResetSellItem(ItemCategory tab)
    {
        UI_CharManagement.instance.category_selltab = ItemCategory.NONE;
        curInvenTab = tab;

        InitSellItem(curInvenTab, curSlotSize);
    }

    public void UpdateItemTabCount()
    {
        for (int i=0; i < listTabCount.Count; i++)
        {
            if (listTabCount[i] == null)
                continue;

            int itemcount = 0;
            // Label index i maps to category i+1; both flags are passed through unchanged.
            itemcount = GameItem.instance.GetCategoryItemCount(i+1, true,true);
            listTabCount[i].text = (itemcount).ToString();
        }
    }

    /// <summary>
    /// Takes the given list by reference, so later changes to it show up in the price once SetPrice
    /// runs again.
    /// </summary>
    public void ChangeSelectSellItem(List<CommonClass.ItemInfo> _items)
    {
        listSelectSellItemInfo = _items;

        SelectItemCount(listSelectSellItemInfo.Count);

        if (popupSellItem != null)
        {
            popupSellItem.UpdatePopup();
        }
            
        SetPrice();

        SetSellButton();
    }

    /// <summary>
    /// Looks up children by fixed paths; if a path is missing, Transform.Find returns null, the
    /// next access throws, and isInit stays false.
    /// </summary>
    private void InitObjectLink()
    {
        group_sellItem = transform.Find("Group_SellItem").gameObject;
        popupSellItem = transform.Find("Group_SellItem/Popup_SelectType").GetComponent<UI_PopupSellItem>();

        lb_select_count = transform.Find("Group_SellItem/Popup_SelectType/Frame/group_bg/lb_select_count").GetComponent<UILabel>();

        btn_sell = transform.Find("Group_SellItem/List_SellItems/Btn_Sell").GetComponent<UIButton>();
        obj_dimmed_sell = transform.Find("Group_SellItem/List_SellItems/Btn_Sell/Btn_Image/img_dimmed").gameObject;

        btn_search = transform.Find("Group_SellItem/Popup_SelectType/Frame/Btn_Search").GetComponent<UIButton>();
        obj_dimmed_search = transform.Find("Group_SellItem/Popup_SelectType/Frame/Btn_Search/img_dimmed").gameObject;

        lb_no_items = transform.Find("Group_SellItem/lb_no_items").GetComponent<UILabel>();

        // Dictionary.Add throws on a repeated key, so this must run only once, which the isInit
        // guard ensures.
        InitSellTypeCondition();

        if (scroll_item == null)
        {
            scroll_item = gameObject.AddComponent<UI_InvenScroll>();
            scroll_item.InitInvenScroll(transform.Find("Group_SellItem/List_SellItems/Scroll View").gameObject);
        }

        isInit = true;
    }

    private void ClearSelect()
    {
        if (scroll_item != null)
            scroll_item.ClearSelect();
    }

    /// <summary>
    /// Keeps UI_CharManagement's order for the category but drops equipped items (slot number other
    /// than -1) and locked items.
    /// </summary>
    public List<CommonClass.ItemInfo> SortListData(ItemCategory tabType)
    {
        List<CommonClass.ItemInfo> list_itembase = UI_CharManagement.instance.SortListData((int)tabType);
        List<CommonClass.ItemInfo> list_sortdata = new List<CommonClass.ItemInfo>();

        for (int i = 0; i < list_itembase.Count; i++)
        {
            //장착중인 무기면 제거
            int slot_index = GameItem.instance.GetEquipItem_SlotNum(list_itembase[i].unique_id);
            if (slot_index != -1)
                continue;


            if (list_itembase[i].isLock == true)
                continue;

            list_sortdata.Add(list_itembase[i]);
        }

        return list_sortdata;
    }

    /// <summary>
    /// Scroll callback: sets the slot up for the sell tab at the current size, then marks it if its
    /// unique_id appears in the shared multi-select list.
    /// </summary>
    void SetSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
    {
        slot.SettingSlot(CHAR_MANAGEMENT_TAB.SELL_ITEM);
        slot.SetSlotData(itemInfo, curSlotSize);

        bool isEquip = false;
        for(int i=0; i< UI_CharManagement.instance.listMultiSelectedItems.Count; i++)
        {
            if(itemInfo.unique_id == UI_CharManagement.instance.listMultiSelectedItems[i].unique_id)
            {
                isEquip = true;
                break;
            }
        }

        slot.ShowSelectMark(isEquip);
    }

    /// <summary>
    /// Big shows btn_list_01 and Small shows btn_list_02.
    /// </summary>
    private void SetChangeImage_SlotSizeBtn(ItemSlotSize _size)
    {
        if (btn_changeSlotSize == null)
            return;

        if (_size == ItemSlotSize.Big)
        {
            btn_changeSlotSize.normalSprite = "btn_list_01";
        }
        else
        {
            btn_changeSlotSize.normalSprite = "btn_list_02";
        }
    }

    private void SetPrice()
    {
        // The price is recomputed from scratch on every call, so it always matches the current
        // list.
        sell_price = CalculateSellCost(listSelectSellItemInfo);

        SetSellPriceText(sell_price);
    }

    private void SetSellPriceText(int _price)
    {
        if (lb_sellCost != null)
        {
            lb_sellCost.text = CommonMethod.GetCommaText(_price);
        }
    }

    private void SelectItemCount(int _count)
    {
        if(lb_select_count != null)
        {
            // The localized text gets the current count and the selection maximum.
            lb_select_count.text =
                CommonMethod.GetLocalText("IDS_Inventory_SelectCount",
                _count.ToString(), UI_CharManagement.REMAIN_SELL_ITEM_SELECT_MAX.ToString());
        }
    }

    /// <summary>
    /// Adds the table price of each item by table_id; items with no table row add 0 and an empty
    /// list gives 0. For example, prices of 100 and 250 give 350.
    /// </summary>
    private int CalculateSellCost(List<CommonClass.ItemInfo> _listSellItems)
    {
        int cost = 0;

        for (int i=0; i<_listSellItems.Count; i++)
        {
            TableDataBaseItem item = TableManager.instance.tableBaseItemInfo.GetData(_listSellItems[i].table_id);
            if (item == null)
                continue;

            cost += item.price;
        }

        return cost;
    }

    private void SetSellButton()
    {
        bool b_able_sell = false;

        // Selling is allowed only when at least one item is selected.
        if(listSelectSellItemInfo.Count > 0)
        {
            b_able_sell = true;
        }

        EnableButton_StartSell(b_able_sell);
    }

    /// <summary>
    /// Enabled means the Btn_Frame_02 sprite with no dim overlay; disabled means Btn_Frame_01 with
    /// the overlay shown and clicks off.
    /// </summary>
    private void EnableButton_StartSell(bool _isEnable)
    {
        if (_isEnable)
        {
            if (btn_sell != null)
                btn_sell.normalSprite = "Btn_Frame_02";
        }
        else
        {
            if (btn_sell != null)
                btn_sell.normalSprite = "Btn_Frame_01";
        }

        if (btn_sell != null)
            btn_sell.isEnabled = _isEnable;

        if (obj_dimmed_sell != null)
            obj_dimmed_sell.SetActive(!_isEnable);
    }

    /// <summary>
    /// Search is enabled only when the scroll has items and at least one condition list is
    /// non-empty.
    /// </summary>
    private void SetSearchButton()
    {
        bool b_able_search = false;

        if (scroll_item.GetItemListCount() > 0)
        {
            foreach (var item in dicSellTypeCondition)
            {
                if (item.Value != null)
                {
                    if (item.Value.Count > 0)
                    {
                        b_able_search = true;
                        break;
                    }
                }
            }
        }

        EnableButton_Search(b_able_search);
    }

    /// <summary>
    /// Enabled means Btn_Frame_03; disabled means Btn_Frame_01 with the dim overlay shown.
    /// </summary>
    private void EnableButton_Search(bool _isEnable)
    {
        if (_isEnable)
        {
            if (btn_search != null)
                btn_search.normalSprite = "Btn_Frame_03";
        }
        else
        {
            if (btn_search != null)
                btn_search.normalSprite = "Btn_Frame_01";
        }

        if (btn_search != null)
            btn_search.isEnabled = _isEnable;

        if (obj_dimmed_search != null)
            obj_dimmed_search.SetActive(!_isEnable);

    }

    /// <summary>
    /// Each tab handler resets the panel to its own category through ResetSellItem.
    /// </summary>
    public void OnTouch_WeaponTab()
    {
        ResetSellItem(ItemCategory.ARMS);
    }
    public void OnTouch_ArmorTab()
    {
        ResetSellItem(ItemCategory.PROTECTOR);
    }
    public void OnTouch_AccessoryTab()
    {
        ResetSellItem(ItemCategory.ACCESSORY);
    }

    /// <summary>
    /// Toggles Big and Small. The scroll changes size first, then UpdateSellItem reloads the data
    /// at the new size, and the button image changes last.
    /// </summary>
    public void OnClick_ChangeSlotSize()
    {
        curSlotSize = (curSlotSize == ItemSlotSize.Big) ? ItemSlotSize.Small : ItemSlotSize.Big;
        scroll_item.ChangeSlotSize(curSlotSize);

        UpdateSellItem();

        SetChangeImage_SlotSizeBtn(curSlotSize);
    }

    public void OnClick_Close()
    {
        // Clears the remembered tab so the next OpenPopup uses its argument.
        UI_CharManagement.instance.category_selltab = ItemCategory.NONE;

        // 판매팝업->인벤화면
        if (UI_CharManagement.instance != null)
        {
            UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.INVEN, true);
        }

        SupportManager.instance.CloseUI(1);
    }

    /// <summary>
    /// Takes the shared selection, rejects an empty one, checks the gold cap, then asks for
    /// confirmation.
    /// </summary>
    public void OnClick_SellItem()
    {
        if (UI_CharManagement.instance != null)
        {
            listSelectSellItemInfo = UI_CharManagement.instance.listMultiSelectedItems;
        }

        if(listSelectSellItemInfo.Count <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected"));
            return;
        }

        WealthType sell_cost_type = WealthType.Gold;

        TableDataWealth check_max = TableManager.instance.tableDataWealth.GetData((int)sell_cost_type);
        // The sale is blocked when current gold plus the price would exceed the table maximum; for
        // example, 990 held, a cap of 1000 and a price of 20 give 1010, which is refused.
        if (check_max != null && NetworkData.UserInfo.instance.GetGoods(sell_cost_type)+ sell_price > check_max.max_amount)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_GoldLimit"));
            return;
        }

        // The popup shows sell_price as SetPrice last computed it, with confirm and cancel going
        // to the two handlers below.
        CommonMethod.CreateEventOpenPopupTwoButtonCost(
            CommonMethod.GetLocalText("IDS_Inventory_Button_Sell"),
            CommonMethod.GetLocalText("IDS_Inventory_Msg_SellExecute"),
            sell_price, (int)sell_cost_type,
            CommonMethod.GetLocalText("IDS_System_Msg_SellPopup"),
            ClickedConfirm_Sell,
            ClickedCancel_Sell,
            UI_Common.CostType.WEALTH);
    }

    /// <summary>
    /// Sends every selected unique_id in one request; the cost popup closes whether or not a packet
    /// manager exists.
    /// </summary>
    public void ClickedConfirm_Sell()
    {
        List<long> list_item_uid = new List<long>();

        for(int i=0; i<listSelectSellItemInfo.Count; i++)
        {
            list_item_uid.Add(listSelectSellItemInfo[i].unique_id);
        }

        // 판매 패킷
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(
                new MMO.Request_Inven_Equip_SellItem(
                    MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_SELLITEM,
                    list_item_uid)
                );
        }

        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    void ClickedCancel_Sell()
    {
        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    #region Seach Relation
    /// <summary>
    /// Seeds the three condition keys that SearchItem indexes.
    /// </summary>
    private void InitSellTypeCondition()
    {
        dicSellTypeCondition.Add(SellPage_SlotType.ITEM_PARTS, new List<int>());
        dicSellTypeCondition.Add(SellPage_SlotType.ITEM_GRADE, new List<int>());
        dicSellTypeCondition.Add(SellPage_SlotType.ITEM_SALE, new List<int>());
    }

    /// <summary>
    /// Creates the dictionary or the key if missing; a value that is already present is ignored.
    /// </summary>
    public void SetSellTypeCondition(SellPage_SlotType _type, int _value)
    {
        if(dicSellTypeCondition == null)
        {
            dicSellTypeCondition = new Dictionary<SellPage_SlotType, List<int>>();
        }

        if(dicSellTypeCondition.ContainsKey(_type) == false)
        {
            dicSellTypeCondition.Add(_type, new List<int>());
        }

        if(dicSellTypeCondition[_type].Contains(_value) == false)
        {
            dicSellTypeCondition[_type].Add(_value);
        }
    }

    /// <summary>
    /// Does nothing when the dictionary, the key or the value is absent.
    /// </summary>
    public void RemoveSellTypeCondition(SellPage_SlotType _type, int _value)
    {
        if(dicSellTypeCondition == null)
        {
            return;
        }

        if(dicSellTypeCondition.ContainsKey(_type) == false)
        {
            return;
        }

        if(dicSellTypeCondition[_type].Contains(_value) == true)
        {
            dicSellTypeCondition[_type].Remove(_value);
        }
    }

    /// <summary>
    /// Empties each list but keeps the keys, so later indexing by key still works.
    /// </summary>
    public void ClearSellTypeCondition()
    {
        if(dicSellTypeCondition == null)
        {
            return;
        }

        foreach(var item in dicSellTypeCondition)
        {
            if(item.Value != null)
            {
                item.Value.Clear();
            }
        }
    }

    /// <summary>
    /// Clears the previous selection but keeps the conditions. It filters the current scroll items
    /// by parts, grade and sale flag, sorts the matches, and adds them up to the remaining
    /// selection cap.
    /// </summary>
    public void SearchItem()
    {
        ClearSelectData();

        // The keys are re-added here because the indexing below would throw on a missing key.
        if (dicSellTypeCondition.ContainsKey(SellPage_SlotType.ITEM_PARTS) == false)
        {
            dicSellTypeCondition.Add(SellPage_SlotType.ITEM_PARTS, new List<int>());
        }

        if(dicSellTypeCondition.ContainsKey(SellPage_SlotType.ITEM_GRADE) == false)
        {
            dicSellTypeCondition.Add(SellPage_SlotType.ITEM_GRADE, new List<int>());
        }

        if (dicSellTypeCondition.ContainsKey(SellPage_SlotType.ITEM_SALE) == false)
        {
            dicSellTypeCondition.Add(SellPage_SlotType.ITEM_SALE, new List<int>());
        }

        // With no condition at all, the search is refused with a tooltip.
        if((dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS].Count <= 0)
            && (dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE].Count <= 0)
            && (dicSellTypeCondition[SellPage_SlotType.ITEM_SALE].Count <= 0)
            )
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_NotSeletMsg"));
            SelectItemCount(listSelectSellItemInfo.Count);

            return;
        }

        List<CommonClass.ItemInfo> ListSortTypeItem = new List<CommonClass.ItemInfo>();

        List<int> list_parts_Item = new List<int>();
        List<int> list_grade = new List<int>();
        bool is_sale_item = false;

        if (dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS].Count > 0)
        {
            for (int i = 0; i < dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS].Count; i++)
            {
                list_parts_Item.Add(dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS][i]);
            }
        }
        else
        {
            // No parts condition means every kind index from 0 up to EQUIP_ITEM_MAX-1 matches.
            for (int i = 0; i < UI_CharManagement.EQUIP_ITEM_MAX; i++)
            {
                list_parts_Item.Add(i);
            }
        }

        if (dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE].Count > 0)
        {
            for (int i = 0; i < dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE].Count; i++)
            {
                list_grade.Add(dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE][i]);
            }
        }
        else
        {
            // No grade condition means every grade index from 0 up to ITEM_GRADE_MAX-1 matches.
            for (int i = 0; i < UI_CharManagement.ITEM_GRADE_MAX; i++)
            {
                list_grade.Add(i);
            }
        }

        // Only whether the sale list has entries matters; its values are never read.
        if (dicSellTypeCondition[SellPage_SlotType.ITEM_SALE].Count > 0)
        {
            is_sale_item = true;
        }
        else
        {
            is_sale_item = false;
        }

        // Shared by the parts and grade checks and reset to false after each one, so every check
        // starts false.
        bool isExist = false;

        // Reads the scroll's current list, which already excludes equipped and locked items.
        for (int i = 0; i < scroll_item.GetItemListCount(); i++)
        {
            CommonClass.ItemInfo info = scroll_item.GetItemListData(i);

            if (info == null)
            {
                continue;
            }

            for (int j=0; j<listSelectSellItemInfo.Count; j++)
            {
                if(listSelectSellItemInfo[j].unique_id == info.unique_id)
                {
                    continue;
                }
            }

            if (is_sale_item)
            {
                // With the sale condition set, only items whose variety is SELL pass.
                if (info.item_variety != ItemVariety.SELL)
                {
                    continue;
                }
            }

            for (int j = 0; j < list_parts_Item.Count; j++)
            {
                // Parts values are compared with item_kind cast to int, with no offset.
                if (list_parts_Item[j] == (int)info.item_kind)
                {
                    isExist = true;
                    break;
                }
            }

            if (isExist)
            {
                isExist = false;
            }
            else
            {
                continue;
            }

            for (int j = 0; j < list_grade.Count; j++)
            {
                // Grade conditions are 0-based and item grades 1-based, so a condition of 2
                // matches grade 3.
                if (list_grade[j] + 1 == info.grade)
                {
                    isExist = true;
                    break;
                }
            }

            if (isExist)
            {
                isExist = false;
            }
            else
            {
                continue;
            }

            ListSortTypeItem.Add(info);
        }

        // 최대 선택수 넘으면 초과분 제외
        int remain_select_count = UI_CharManagement.REMAIN_SELL_ITEM_SELECT_MAX - listSelectSellItemInfo.Count;

        // Sorting first means the cap keeps the items that CompareItem_Sell puts first.
        ListSortTypeItem.Sort((CommonClass.ItemInfo left_, CommonClass.ItemInfo right_) =>
        {
            return GameItem.instance.CompareItem_Sell(left_, right_);
        });

        for (int i = 0; i < ListSortTypeItem.Count; i++)
        {
            // If 10 slots remained and 12 items matched, indexes 0 to 9 are added, and at index 10
            // the tooltip shows and the loop stops.
            if (i >= remain_select_count)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellLimit"));
                break;
            }

            UI_CharManagement.instance.AddMultiSelectItem(ListSortTypeItem[i]);
        }

        // Points back at the shared list so the price and the count see what AddMultiSelectItem
        // built.
        listSelectSellItemInfo = UI_CharManagement.instance.listMultiSelectedItems;

        SelectItemCount(listSelectSellItemInfo.Count);

        // REFRESH redraws the slots, so SetSlotData re-evaluates each select mark.
        scroll_item.UpdateScroll(INVEN_SCROLL_UPDATE_TYPE.REFRESH);

        SetPrice();
        SetSellButton();
    }
    #endregion
}
