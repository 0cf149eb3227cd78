/*
 * Fills the daily mission list of the store. On Start it sets up the scroll view with the Type3
 * row prefab, then registers a handler for the store init event. The handler receives a
 * RES_ShopMissionPackageEntity that describes a package and ignores every package type except
 * daily. For a daily package it builds one row per mission id from missionMinId to missionMaxId.
 */
using System.Collections.Generic;

public class UI_MissionStoreType3ScrollView : UI_ScrollView<UI_MissionStoreType3ScrollViewItem, RES_ShopMissionPackageEntity>
{
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType3ScrollViewItem";
        not_unload = true;

        // The view name, prefab path and not_unload flag are assigned first, so they are in place
        // when the base Start runs.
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

            if((StoreMissionPackageMissionType)param.packageType != StoreMissionPackageMissionType.STORE_MISSION_TYPE_DAILY)
            {
                return;
            }

            List<RES_ShopMissionPackageEntity> list = new List<RES_ShopMissionPackageEntity>();
            // The range is inclusive: missionMinId 101 and missionMaxId 105 give five rows, while
            // a max below the min gives an empty list. Find returns null for an id with no entity,
            // and that null is added as is.
            for (int index = param.missionMinId; index <= param.missionMaxId; index++)
            {
                list.Add(StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == index));
            }

            SetListInfo(list);
            Reset();
        }, true);
    }
}
