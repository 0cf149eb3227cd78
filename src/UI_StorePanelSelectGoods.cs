/*
 * Selection ticket panel: a four-column grid of store items that share the opened item's choice
 * group, with a large slot for the currently picked goods. Start configures the base scroll view
 * and wires the close and confirm buttons to STORE_CLICK_CLOSE_SELECT_GOODS and
 * STORE_COMPLETE_SELECT_GOODS. It also adds the slot prefab under the SelectedGoods sprite,
 * registers EventOpen and EventClose, and sets localized texts. EventOpen reads StoreData each
 * time it runs, so the list and slot reflect StoreData.Clicked_Select_Goods at that moment.
 */
using UnityEngine;

/// <summary>
/// 상점 : 선택권 사용 UI.
/// </summary>
public class UI_StorePanelSelectGoods : UI_ScrollView<UI_StoreScrollViewItemSelectGoods, StoreData.StoreItem>
{
    private const string BT_CLOSE = "CloseButton";
    private const string BT_BUY = "BuyButton";
    private const string SPT_SELECTED_GOODS = "SelectedGoods";
    private UI_ItemObjectSlot item_slot = null;

    public override void Start()
    {
        scroll_view_name = "ScrollView";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_StoreScrollViewItemSelectGoods";
        column_limit = 4;
        not_unload = true;

        base.Start();

        // ui_container comes from the base class and is first used here, after base.Start().
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(delegate ()
        {
            EventManager.instance.CreateEventRegister((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_CLICK_CLOSE_SELECT_GOODS, EventManager.eEventDisseminate.None);
        }));

        ui_container.GetNGUI<UIButton>(BT_BUY).onClick.Add(new EventDelegate(delegate ()
        {
            EventManager.instance.CreateEventRegister((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_COMPLETE_SELECT_GOODS, EventManager.eEventDisseminate.None);
        }));

        ui_container.GetNGUI<UISprite>(SPT_SELECTED_GOODS);

        // If the prefab or its UI_ItemObjectSlot is missing, item_slot stays null.
        GameObject game_object = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big", false, false) as GameObject;
        if (null != game_object)
        {
            var _item_object_slot_gameObject = NGUITools.AddChild(ui_container.GetNGUI<UISprite>(SPT_SELECTED_GOODS).gameObject, game_object);
            
            if (null != _item_object_slot_gameObject)
            {
                item_slot = _item_object_slot_gameObject.transform.GetComponent<UI_ItemObjectSlot>();

                if (null != item_slot)
                {
                    // The slot is set to view-only and hidden; EventOpen shows it only while goods
                    // are picked.
                    item_slot.SetViewOnly(true);
                    item_slot.gameObject.SetActive(false);
                }
            }
        }

        EventManager.EventObject event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_OPEN_SELECT_GOODS_PANEL, gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)SimpleItemInfoStructure.eTabType.Type_Store, EventOpen, true);

        event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_CLOSE_SELECT_GOODS_PANEL, gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)SimpleItemInfoStructure.eTabType.Type_Store, EventClose, true);

        SetLocalText();
    }

    private void SetLocalText()
    {
        ui_container.GetNGUI<UILabel>("LabelTitle").text = CommonMethod.GetLocalText("IDS_ItemSelect_TicketTitle");

        ui_container.GetNGUI<UILabel>("SpriteLeft/Label").text = CommonMethod.GetLocalText("IDS_ItemSelect_SelectTitle");
        ui_container.GetNGUI<UILabel>("Label").text = CommonMethod.GetLocalText("IDS_ItemSelect_SelectDesc");
        ui_container.GetNGUI<UILabel>("BuyButton/Label").text = CommonMethod.GetLocalText("IDS_ItemSelect_Complete");
    }

    private void EventOpen(EventManager.EventParam param_)
    {
        var _result = param_.param as StoreData.StoreItem;

        if (_result == null) return;

        this.transform.localPosition = Vector3.zero;
        this.gameObject.SetActive(true);

        // The log lines write the opened item's choice_group_id and category_id and the same pair
        // for every Normal item, so the filter below can be checked against them.
        LogMgr.Log(LogEnum.SetStoreItem, "Dp Item : " + _result.choice_group_id + ", " + _result.category_id);
        for (int i = 0; i < StoreData.dic_store_item[(int)StoreData.StoreItemGroup.Normal].Count; i++)
        {
            LogMgr.Log(LogEnum.SetStoreItem, "No Dp Item [" + i.ToString() + "] : " + StoreData.dic_store_item[(int)StoreData.StoreItemGroup.Normal][i].choice_group_id + ", " + StoreData.dic_store_item[(int)StoreData.StoreItemGroup.Normal][i].category_id);
        }

        // Rows are the Normal group items whose category_id equals the opened item's
        // choice_group_id; for choice_group_id 7, only items in category 7 are listed.
        var _list = StoreData.dic_store_item[(int)StoreData.StoreItemGroup.Normal].FindAll(x => x.category_id == _result.choice_group_id);
        SetListInfo(_list);

        // The slot shows only while StoreData.Clicked_Select_Goods is set. Its item id comes from
        // GetItemID_CharacterType with the current character's ID and is paired with the picked
        // goods' product type and amount, at Big size.
        item_slot.gameObject.SetActive(StoreData.Clicked_Select_Goods != null);
        
        
        if (StoreData.Clicked_Select_Goods != null)
        {
            item_slot.SetSlotData(new CommonClass.ItemInfo(StoreData.Clicked_Select_Goods.product_type, StoreData.Clicked_Select_Goods.product_id,
            GameItem.instance.GetItemID_CharacterType(StoreData.Clicked_Select_Goods.product_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID),
            StoreData.Clicked_Select_Goods.product_amount), ItemSlotSize.Big);
        }
    }

    private void EventClose(EventManager.EventParam param_)
    {
        this.gameObject.SetActive(false);
    }
}
