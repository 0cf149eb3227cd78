/*
 * Fills the weekly mission list of the store. Start configures the scroll view with the Type4 row
 * prefab and then hooks the store init event. The handler skips any package that is not the week
 * type. For a week package it collects the entities for each mission id in the inclusive range
 * from missionMinId to missionMaxId.
 */
using System.Collections.Generic;

public class UI_MissionStoreType4ScrollView : UI_ScrollView<UI_MissionStoreType4ScrollViewItem, RES_ShopMissionPackageEntity>
{
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType4ScrollViewItem";
        not_unload = true;

        // The settings above are assigned before the base Start is invoked.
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

            if((StoreMissionPackageMissionType)param.packageType != StoreMissionPackageMissionType.STORE_MISSION_TYPE_WEEK)
            {
                return;
            }

            List<RES_ShopMissionPackageEntity> list = new List<RES_ShopMissionPackageEntity>();
            // The count is missionMaxId - missionMinId + 1; for example, 201 to 207 gives seven
            // entries. The lambda captures index, but Find runs at once, so each lookup uses the
            // current value. Ids without an entity add null.
            for (int index = param.missionMinId; index <= param.missionMaxId; index++)
            {
                list.Add(StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == index));
            }

            SetListInfo(list);
            Reset();
        }, true);
    }
}
