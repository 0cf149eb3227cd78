/*
 * Scroll view for mission-type-1 store packages, seven columns wide. On SetMenuTypeButton it
 * ignores a null parameter or any other package type. It then gathers the mission package entities
 * with IDs from missionMinId through missionMaxId, hands them to the base view and resets it.
 */
using System.Collections.Generic;

/// <summary>
/// 임시 스토어 UI 교체 (기간 한정 스토어)
/// </summary>
public class UI_MissionStoreType1ScrollView : UI_ScrollView<UI_MissionStoreType1ScrollViewItem, RES_ShopMissionPackageEntity>
{
    //==============================================//
    // MonoBehaviour                                // 
    //==============================================//
    #region [MonoBehaviour]
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType1ScrollViewItem";
        column_limit = 7;
        not_unload = true;
        base.Start();

        // SetMenuTypeButton is the store event; this view only reacts when the package type is
        // MISSION_TYPE1.
        var event_ = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton, gameObject);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 2, param_ =>
        {
            var pack_info_ = param_.param as RES_ShopMissionPackageEntity;

            if (pack_info_ == null)
            {
                LogMgr.LogWarning(LogEnum.Default,
                    "UI_StoreMissionType.cs Awake() InitStore param is null ");
                return;
            }

            if (pack_info_.packageType != (int)UI_StoreManager.PACKAGE_TYPE.MISSION_TYPE1)
                return;

            List<RES_ShopMissionPackageEntity> list_ = new List<RES_ShopMissionPackageEntity>();

            // The range is inclusive: min 3 and max 5 add the entities for 3, 4 and 5, and min
            // above max yields an empty list. An ID with no match adds null, since List.Find
            // returns null for a reference type.
            for (int min_ = pack_info_.missionMinId; min_ <= pack_info_.missionMaxId; min_++)
            {
                list_.Add(StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == min_));
            }

            SetListInfo(list_);
            Reset();
        });
    }
    #endregion [MonoBehaviour]
}
