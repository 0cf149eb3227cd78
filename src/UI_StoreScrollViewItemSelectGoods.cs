/*
 * Shows one selectable goods entry in a scroll list as a big item slot, marked when it is the
 * current selection. Awake makes a click raise ClickedSelectGoodsItem carrying the entry's item
 * and adds the slot prefab as a child. SetScrollItem then fills that slot from each new
 * StoreData.StoreItem.
 */
using UnityEngine;

public class UI_StoreScrollViewItemSelectGoods : UI_ScrollItem
{
    NGUIContainer ui_container;


    UI_ItemObjectSlot item_slot;

    StoreData.StoreItem store_item;

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(() =>
        {
            EventManager.Event e = EventManager.instance.CreateEventRegister(
                (int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.ClickedSelectGoodsItem, EventManager.eEventDisseminate.None);
            // store_item is read when the click happens, so the event carries the item from the
            // latest SetScrollItem call, or null if none has been made.
            e.event_param.param = store_item;
        }));


        var prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big", false, false) as GameObject;

        // If the prefab fails to load, item_slot stays null and every SetScrollItem call returns
        // without drawing.
        if (prefab != null)
        {
            GameObject go = NGUITools.AddChild(gameObject, prefab);
            item_slot = go.transform.GetComponent<UI_ItemObjectSlot>();
            item_slot.gameObject.SetActive(true);
        }
    }

    public override void SetScrollItem(object info_)
    {
        if (item_slot == null)
        {
            return;
        }

        store_item = info_ as StoreData.StoreItem;

        // Input that is not a StoreData.StoreItem leaves store_item null and the slot showing its
        // previous content.
        if (store_item == null)
        {
            return;
        }

        item_slot.SetSlotData(new CommonClass.ItemInfo(store_item.product_type, 0, GameItem.instance.GetItemID_CharacterType(store_item.product_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID), store_item.product_amount), ItemSlotSize.Big);
        item_slot.SetViewOnly(true);

        // The mark shows only when this item compares equal with == to
        // StoreData.Clicked_Select_Goods.
        item_slot.ShowSelectMark(store_item == StoreData.Clicked_Select_Goods);
    }
}
