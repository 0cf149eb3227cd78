/*
 * One cell of the producible-item list. SetScrollItem stores a ProductionItem, shows its lock
 * sprite and passes its Product slot to the UI_SmithyItemSmall on the same object for drawing.
 * Clicking the cell's button raises ItemClick carrying the stored item.
 */
using UnityEngine;

public class UI_SmithyItemListScrollItem : UI_ScrollItem
{
    private NGUIContainer ui_container;
    private const string SPT_LOCK               = "IsLock";
    private UI_SmithyData.ProductionItem item;

    private UI_SmithyItemSmall item_prefab;

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UISprite>(SPT_LOCK);
        ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(() =>
            {
                EventManager.Event event_register = EventManager.instance.CreateEventRegister((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemClick, EventManager.eEventDisseminate.None);
                // The item is read at click time, so the event carries whatever SetScrollItem last
                // stored, which may be null.
                event_register.event_param.param = item;
            }));

        item_prefab = GetComponent<UI_SmithyItemSmall>();
    }

    public override void SetScrollItem(object info_)
    {
        item = info_ as UI_SmithyData.ProductionItem;

        // The item is assigned before this check, so an entry of the wrong type still replaces the
        // click payload with null.
        if (item == null || item_prefab == null)
        {
            return;
        }

        ui_container.GetNGUI<UISprite>(SPT_LOCK).gameObject.SetActive(item.IsLocked());
        item_prefab.SetInfo(item.GetItem(UI_SmithyData.MaterialType.Product));
    }
}
