/*
 * Works like the type-1 mission view, but in two columns and only for MISSION_TYPE2 packages. On
 * SetMenuTypeButton it collects the entities for missionMinId through missionMaxId inclusive,
 * passes them to the base view and resets it.
 */
using System.Collections.Generic;

/// <summary>
/// 임시 스토어 UI 교체 (기간 한정 스토어)
/// => 로깅 패키지 관련 UI 컴포넌트 생성 (Mission Vesion)
/// </summary>
public class UI_MissionStoreType2ScrollView : UI_ScrollView<UI_MissionStoreType2ScrollViewItem, RES_ShopMissionPackageEntity>
{
    //==============================================//
    // MonoBehaviour                                // 
    //==============================================//
    #region [MonoBehaviour]
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType2ScrollViewItem";
        not_unload = true;
        column_limit = 2;
        base.Start();

        var event_ = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton, gameObject);
        // Registered under UI_StoreManager's hash with key 2, as in the type-1 view; each view
        // filters the event by package type.
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 2, param_ =>
        {
            var pack_info_ = param_.param as RES_ShopMissionPackageEntity;

            if (pack_info_ == null)
            {
                LogMgr.LogWarning(LogEnum.Default,
                    "UI_StoreMissionType.cs Awake() InitStore param is null ");
                return;
            }

            if (pack_info_.packageType != (int)UI_StoreManager.PACKAGE_TYPE.MISSION_TYPE2)
                return;

            List<RES_ShopMissionPackageEntity> list_ = new List<RES_ShopMissionPackageEntity>();

            // An ID with no matching entity adds null to the list.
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
