/*
 * Fills the special event mission list of the store. Start sets up the scroll view with the Type6
 * row prefab and a column limit of 2, then registers for the store init event. The handler accepts
 * only the special event package type. It builds a list with one entity lookup per mission id from
 * missionMinId to missionMaxId.
 */
using System.Collections.Generic;

public class UI_MissionStoreType6ScrollView : UI_ScrollView<UI_MissionStoreType6ScrollViewItem, RES_ShopMissionPackageEntity>
{
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType6ScrollViewItem";
        not_unload = true;
        // This view lays out two columns, unlike the other mission lists, which leave column_limit
        // unset.
        column_limit = 2;
        base.Start();

        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.eEvent.STORE_MISSION_TAP, (int)EventManager.eEventFunction.STORE_INIT_VIEW_ITEM, gameObject);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)EventManager.eEventFunction.STORE_INIT, param_ =>
        {
            RES_ShopMissionPackageEntity param = param_.param as RES_ShopMissionPackageEntity;

            if (param == null)
            {
                LogMgr.LogWarning(LogEnum.Default, "UI_StoreMissionType.cs Awake() InitStore param is null ");
                return;
            }

            if((StoreMissionPackageMissionType)param.packageType != StoreMissionPackageMissionType.STORE_MISSION_TYPE_SPECIAL_EVENT)
            {
                return;
            }

            List<RES_ShopMissionPackageEntity> list = new List<RES_ShopMissionPackageEntity>();
            // The range is inclusive, so missionMinId 401 and missionMaxId 404 give four entries,
            // arranged in two rows of two. Missing ids add null.
            for (int index = param.missionMinId; index <= param.missionMaxId; index++)
            {
                list.Add(StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == index));
            }

            SetListInfo(list);
            Reset();
        }, true);
    }
}
