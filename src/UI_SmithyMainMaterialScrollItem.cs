/*
 * One cell of the main-material list. SetScrollItem stores the ItemSlotParam and has the
 * UI_SmithyItemSmall on the same object draw it. Clicking the cell raises MainMaterialSelectItem
 * with the stored slot.
 */
using UnityEngine;

public class UI_SmithyMainMaterialScrollItem : UI_ScrollItem
{
    private NGUIContainer ui_container;
    private UI_SmithyData.ItemSlotParam main_material;

    private UI_SmithyItemSmall item_prefab;
    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(() =>
            {
                EventManager.Event event_register = EventManager.instance.CreateEventRegister((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.MainMaterialSelectItem, EventManager.eEventDisseminate.None);
                // The slot is read at click time, so the event sends the last value that
                // SetScrollItem stored.
                event_register.event_param.param = main_material;
            }));

        item_prefab = GetComponent<UI_SmithyItemSmall>();
    }

    public override void SetScrollItem(object info_)
    {
        main_material = info_ as UI_SmithyData.ItemSlotParam;

        // On null, drawing is skipped and the cell keeps its previous look, while clicks send
        // null.
        if (main_material == null || item_prefab == null)
        {
            return;
        }
        item_prefab.SetInfo(main_material);
    }
}
