/*
 * Fills the monthly mission list of the store. Start configures the scroll view with the Type5 row
 * prefab and registers for the store init event. The handler returns for any package type other
 * than month. Otherwise it gathers the entity for each mission id from missionMinId through
 * missionMaxId and passes that list to the view.
 */
using System.Collections.Generic;

public class UI_MissionStoreType5ScrollView : UI_ScrollView<UI_MissionStoreType5ScrollViewItem, RES_ShopMissionPackageEntity>
{
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType5ScrollViewItem";
        not_unload = true;

        // The view name, prefab path and flag are assigned before the base Start is called.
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

            if((StoreMissionPackageMissionType)param.packageType != StoreMissionPackageMissionType.STORE_MISSION_TYPE_MONTH)
            {
                return;
            }

            List<RES_ShopMissionPackageEntity> list = new List<RES_ShopMissionPackageEntity>();
            // Both ends are included: missionMinId 301 and missionMaxId 330 give thirty entries.
            // An id with no entity contributes a null entry, which the row's SetScrollItem returns
            // on.
            for (int index = param.missionMinId; index <= param.missionMaxId; index++)
            {
                list.Add(StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == index));
            }

            SetListInfo(list);
            Reset();
        }, true);
    }
}
