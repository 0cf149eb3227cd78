/*
 * Fills one mission store slot from a RES_ShopMissionPackageEntity: the reward icon, mission
 * number and reward count, plus a received mark from the stored purchase record for that package.
 * Clicking the slot opens the simple item info popup for the first reward.
 */
using UnityEngine;

/// <summary>
/// 임시 스토어 UI 교체 (기간 한정 스토어)
/// </summary>
public class UI_MissionStoreType1ScrollViewItem : UI_ScrollItem
{
    //==============================================//
    // 멤버 변수                                      //
    //==============================================//
    #region [멤버 변수]
    RES_ShopMissionPackageEntity info;

    NGUIContainer ui_container;

    const string SPT_ICON = "SpriteIcon";
    const string LB_NUM = "LabelNum";
    const string SPT_RECEIVED = "SpriteReceived";
    const string LB_COUNT = "LabelCount";
    #endregion [멤버 변수]

    //==============================================//
    // MonoBehaviour                                // 
    //==============================================//
    #region [MonoBehaviour]
    void Awake()
    {
        // The four named child widgets are requested from the container when the object wakes,
        // before any SetScrollItem call.
        ui_container = new NGUIContainer(this.transform);

        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UILabel>(LB_NUM);
        ui_container.GetNGUI<UISprite>(SPT_RECEIVED);
        ui_container.GetNGUI<UILabel>(LB_COUNT);
    }
    #endregion [MonoBehaviour]

    //==============================================//
    // 함수                                          //
    //==============================================//
    #region [함수]
    public override void SetScrollItem(object info_)
    {
        info = info_ as RES_ShopMissionPackageEntity;
        // A null or wrong-typed argument clears info and leaves the widgets as they were.
        if (info == null)
        {
            return;
        }

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), info.rewardItemImg1);
        ui_container.GetNGUI<UILabel>(LB_NUM).text = info.missionNum.ToString();
        ui_container.GetNGUI<UILabel>(LB_COUNT).text = info.rewardCount1.ToString();

        var purchase_info_ = StoreData._packet_result.purchasePackageMissionList
            .Find(x => x.missionId == info.missionPackageId);

        // Without a purchase record the received mark is hidden, and the method returns before
        // base.SetScrollItem.
        if (purchase_info_ == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "mission package id : {0} is null", info.missionPackageId);
            ui_container.GetNGUI<UISprite>(SPT_RECEIVED).gameObject.SetActive(false);
            return;
        }
        else
        {
            // The mark shows when isComplete is NOT_RECEIVED or any higher value.
            ui_container.GetNGUI<UISprite>(SPT_RECEIVED).gameObject.SetActive(purchase_info_.isComplete >= (int)RES_ShopPurchasePackageMissionEntity.COMPLETE.NOT_RECEIVED);
        }

        base.SetScrollItem(info_);
    }
    #endregion [함수]

    //==============================================//
    // NGUI 이벤트 콜백 함수                         //
    //==============================================//
    #region [NGUI 이벤트 콜백 함수]
    public void OnClickItem()
    {
        // Nothing opens until SetScrollItem has received a valid entity.
        if (info == null)
        {
            return;
        }
        UI_Common.instance.OpenPopupSimpleItemInfoUI(info.rewardId1, transform);
    }
    #endregion [NGUI 이벤트 콜백 함수]
}
