/*
 * Shows one mission row of a store mission package: the reward icon and count, a localized
 * condition title, progress as "(current/target)", a receive button and a notice dot.
 * SetScrollItem binds a RES_ShopMissionPackageEntity, then finds its progress in
 * StoreData._packet_result.purchasePackageMissionList by matching missionId to missionPackageId.
 * The button raises a STORE_MISSION_BUTTON event that carries the bound entity. OnClickItem opens
 * an item info popup for rewardId1.
 */
using UnityEngine;

public class UI_MissionStoreType2ScrollViewItem : UI_ScrollItem
{
    private const string SPT_ICON1 = "SpriteIcon1";
    private const string LB_COST1 = "SpriteIcon1/LabelCost";
    private const string LB_CONDITION = "LabelCondition1";
    private const string LB_CONDITION2 = "LabelCondition2";
    private const string BT_RECEIVE_REWARD = "ReceiveButton";
    private const string LB_RECEIVE_REWARD = "ReceiveButton/Label";
    private const string SPT_DOT = "SpriteDot";

    /// <summary>
    /// Set on every SetScrollItem call, and null when the argument is not a
    /// RES_ShopMissionPackageEntity. The button handler and OnClickItem both read it when clicked.
    /// </summary>
    RES_ShopMissionPackageEntity info;

    NGUIContainer ui_container;

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UISprite>(SPT_ICON1);
        ui_container.GetNGUI<UILabel>(LB_COST1);
        ui_container.GetNGUI<UILabel>(LB_CONDITION);
        ui_container.GetNGUI<UILabel>(LB_CONDITION2);
        // With a white disabled color, a disabled button keeps its normal tint. The gray look of
        // an unavailable row comes from the label color set in SetScrollItem.
        ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).disabledColor = Color.white;
        // The handler reads the info field when clicked, not when it is added. A row reused for
        // another entity therefore sends the entity it shows now. The event parameter is filled
        // right after the register is created.
        ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).onClick.Add(new EventDelegate(() =>
        {
            EventManager.EventParam event_param = EventManager.instance.CreateEventRegister(
                (int)EventManager.eEvent.STORE_MISSION_BUTTON,
                (int)EventManager.eEventFunction.STORE_RECIEVE_MISSION_GIFT).event_param;

            event_param.param = info;
        }));
        ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD);
        ui_container.GetNGUI<UISprite>(SPT_DOT);
    }

    public override void SetScrollItem(object info_)
    {
        // A non-entity argument leaves info null, and the method returns without touching the
        // widgets or calling base.SetScrollItem.
        info = info_ as RES_ShopMissionPackageEntity;

        if (info == null)
        {
            return;
        }

        // The icon is hidden when rewardItemImg1 is null, empty or "0", but the sprite is still
        // set and sized either way.
        ui_container.GetNGUI<UISprite>(SPT_ICON1).gameObject.SetActive(!(string.IsNullOrEmpty(info.rewardItemImg1) || info.rewardItemImg1.Equals("0")));
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON1), info.rewardItemImg1);
        // When the sprite is found in the atlas, the widget takes its native width and height.
        UISpriteData atlas_sprite = ui_container.GetNGUI<UISprite>(SPT_ICON1).GetAtlasSprite();
        if (atlas_sprite != null)
        {
            ui_container.GetNGUI<UISprite>(SPT_ICON1).width = atlas_sprite.width;
            ui_container.GetNGUI<UISprite>(SPT_ICON1).height = atlas_sprite.height;
        }
        ui_container.GetNGUI<UILabel>(LB_COST1).text = info.rewardCount1.ToString();
        ui_container.GetNGUI<UILabel>(LB_CONDITION).text = CommonMethod.GetLocalText(info.rewardMailTitle);

        // If no progress entry matches, the row is shown locked: fallback label, gray text,
        // disabled button, "(0/clearValue)" and no dot.
        RES_ShopPurchasePackageMissionEntity packageMission = StoreData._packet_result.purchasePackageMissionList.Find(x => x.missionId == info.missionPackageId);
        if (packageMission == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "RES_ShopPurchasePackageMissionEntity is null");
            ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).text = CommonMethod.GetLocalText("IDS_Mail_Button_003");
            ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).color = Color.gray;
            ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).isEnabled = false;
            ui_container.GetNGUI<UILabel>(LB_CONDITION2).text = "(0/" + info.clearValue + ")";
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
            return;
        }

        // isGetReward is true once isComplete reaches the OpenBox state. isClear needs
        // missionValue to equal clearValue. Example: clearValue 10, missionValue 10 and isComplete
        // below OpenBox give an enabled button, a white label and "(10/10)". Once isComplete
        // reaches OpenBox, the label text switches and the button is disabled.
        bool isGetReward = (packageMission.isComplete >= (int)StoreMissionBoxState.StoreMissionBoxState_OpenBox);
        bool isClear = (info.clearValue == packageMission.missionValue);
        ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).text = isGetReward ? CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_2") : CommonMethod.GetLocalText("IDS_Mail_Button_003");
        ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).color = (isClear && (!isGetReward)) ? Color.white : Color.gray;
        ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).isEnabled = (isClear && (!isGetReward));

        ui_container.GetNGUI<UILabel>(LB_CONDITION2).text = "(" + packageMission.missionValue + "/" + info.clearValue + ")";
        // The dot is hidden when SupportManager has no instance. Otherwise the dot follows the
        // answer for the package index and mission id, both cast to uint.
        if (SupportManager.instance != null)
        {
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(SupportManager.instance.GetMissionPackageDotInfoMission((uint)packageMission.packageIdx, (uint)packageMission.missionId));
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
        }

        // Reached only on the full path, since both early returns skip it.
        base.SetScrollItem(info_);
    }

    /// <summary>
    /// Does nothing until a valid entity has been bound.
    /// </summary>
    public void OnClickItem()
    {
        if (info == null)
        {
            return;
        }
        UI_Common.instance.OpenPopupSimpleItemInfoUI(info.rewardId1, transform);
    }
}
