/// <summary>
/// Mission package menu list. Awake registers a handler on INIT_STORE for the Mission tab, which
/// loads every item of the Mission group of StoreData.dic_store_item into the list. When that group
/// is absent, the handler logs a warning and leaves the list as it is. Start sets the scroll view
/// name, row prefab path and not_unload before calling base.Start().
/// </summary>
public class UI_StoreMissionlSelectMenuScrollView : UI_ScrollView<UI_StoreMissionSelectMenuScrollViewItem, StoreData.StoreItem>
{
    public override void Awake()
    {
        EventManager.EventObject event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.INIT_STORE, gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Mission,
            (a_param) =>
            {
                if (StoreData.dic_store_item.ContainsKey((int)StoreData.StoreItemGroup.Mission) == false)
                {
                    LogMgr.LogWarning(LogEnum.Default, "UI_StoreMissionlSelectMenuScrollView Awake MissionPackage is empty");
                    return;
                }

                SetListInfo(StoreData.dic_store_item[(int)StoreData.StoreItemGroup.Mission]);
            }, true);
    }

    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "prefabs/outgame/store/storeui/UI_StoreMissionSelectMenuScrollViewItem";
        not_unload = true;

        base.Start();
    }
}
