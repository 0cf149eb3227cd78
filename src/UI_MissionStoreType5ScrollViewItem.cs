/*
 * Binds one monthly mission row. It shows the reward icon with an extra received mark, the amount,
 * a title with "[n]" filled in, progress text, a receive button and a dot. Progress is found in
 * purchasePackageMissionList where missionId equals missionPackageId. The button posts the bound
 * entity as a STORE_MISSION_BUTTON event, and OnClickItem opens an info popup for rewardId1.
 */
using UnityEngine;

public class UI_MissionStoreType5ScrollViewItem : UI_ScrollItem
{
    private const string SPT_ICON1 = "SpriteIcon1";
    private const string SPT_RECEIVED1 = "SpriteIcon1/SpriteReceived";
    private const string LB_COST1 = "SpriteIcon1/LabelCost";
    private const string LB_CONDITION1 = "LabelCondition1";
    private const string LB_CONDITION2 = "LabelCondition2";
    private const string BT_RECEIVE_REWARD = "ReceiveButton";
    private const string LB_RECEIVE_REWARD = "ReceiveButton/Label";
    private const string SPT_DOT = "SpriteDot";

    /// <summary>
    /// Updated by each SetScrollItem call, and null for an argument of another type. Click handlers
    /// read it when they fire.
    /// </summary>
    RES_ShopMissionPackageEntity info;

    NGUIContainer ui_container;

    private void Awake()
    {            
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UISprite>(SPT_ICON1);
        ui_container.GetNGUI<UISprite>(SPT_RECEIVED1);
        ui_container.GetNGUI<UILabel>(LB_COST1);
        ui_container.GetNGUI<UILabel>(LB_CONDITION1);
        // Because the lambda reads the info field, the event carries whatever entity the row holds
        // at the moment of the click.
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
        // For a mismatched argument the row keeps its previous display and base.SetScrollItem does
        // not run.
        info = info_ as RES_ShopMissionPackageEntity;

        if (info == null)
        {
            return;
        }
            
        // A null, empty or "0" image name hides the icon along with its child received mark and
        // cost label, since both sit under SpriteIcon1.
        ui_container.GetNGUI<UISprite>(SPT_ICON1).gameObject.SetActive(!(string.IsNullOrEmpty(info.rewardItemImg1) || info.rewardItemImg1.Equals("0")));
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON1), info.rewardItemImg1);
        // The native atlas size is applied only when the sprite is found.
        UISpriteData atlas_sprite = ui_container.GetNGUI<UISprite>(SPT_ICON1).GetAtlasSprite();
        if (atlas_sprite != null)
        {
            ui_container.GetNGUI<UISprite>(SPT_ICON1).width = atlas_sprite.width;
            ui_container.GetNGUI<UISprite>(SPT_ICON1).height = atlas_sprite.height;
        }
        ui_container.GetNGUI<UILabel>(LB_COST1).text = info.rewardCount1.ToString();
        // The title is a Localize key; its "[n]" takes missionNum, as in the weekly row.
        ui_container.GetNGUI<UILabel>(LB_CONDITION1).text = CommonMethod.GetLocalText(info.rewardMailTitle).Replace("[n]", info.missionNum.ToString());

        RES_ShopPurchasePackageMissionEntity packageMission = StoreData._packet_result.purchasePackageMissionList.Find(x => x.missionId == info.missionPackageId);
        // With no progress entry, the button shows the fixed literal label in gray and is
        // disabled. The received mark and dot are hidden, and the progress reads "(0/clearValue)".
        if (packageMission == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "RES_ShopPurchasePackageMissionEntity is null");
            ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).text = "받기";
            ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).color = Color.gray;
            ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).isEnabled = false;
            ui_container.GetNGUI<UISprite>(SPT_RECEIVED1).gameObject.SetActive(false);
            ui_container.GetNGUI<UILabel>(LB_CONDITION2).text = "(0/" + info.clearValue + ")";
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
            return;
        }

        // isGetReward also drives the received mark on the icon, so a collected reward shows the
        // mark and the localized collected label. Example: clearValue 20, missionValue 20 and
        // isComplete below OpenBox give an enabled button with the literal label and "(20/20)".
        bool isGetReward = (packageMission.isComplete >= (int)StoreMissionBoxState.StoreMissionBoxState_OpenBox);
        bool isClear = (info.clearValue == packageMission.missionValue);
        ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).text = isGetReward ? CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_2") : "받기";
        ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).color = (isClear && (!isGetReward)) ? Color.white : Color.gray;
        ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).isEnabled = (isClear && (!isGetReward));
        ui_container.GetNGUI<UISprite>(SPT_RECEIVED1).gameObject.SetActive(isGetReward);

        ui_container.GetNGUI<UILabel>(LB_CONDITION2).text = "(" + packageMission.missionValue + "/" + info.clearValue + ")";
        // The dot stays off when no SupportManager exists. Otherwise it follows the answer for the
        // package index and mission id, cast to uint.
        if (SupportManager.instance != null)
        {
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(SupportManager.instance.GetMissionPackageDotInfoMission((uint)packageMission.packageIdx, (uint)packageMission.missionId));
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
        }

        // Skipped by both early returns, so it is reached only after a full bind.
        base.SetScrollItem(info_);
    }

    /// <summary>
    /// Returns silently until an entity is bound.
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
