/// <summary>
/// One row in the mission package menu. SetScrollItem binds a StoreData.StoreItem to the matching
/// RES_ShopMissionPackageEntity from StoreData._packet_result and draws its name, purchase badge,
/// selection highlight and dot. Clicking the row raises SET_STORE_MISSION_PACKAGE carrying that
/// entity and closes the simple item info popup.
/// </summary>
public class UI_StoreMissionSelectMenuScrollViewItem : UI_ScrollItem
{
    NGUIContainer ui_container = null;
    const string LB_NAME = "LabelName";
    const string SPT_SELECT = "SpriteSelect";
    const string SPT_PURCHASE = "SpritePurchase";
    const string LB_PURCHASE = "SpritePurchase/Label";
    const string SPT_DOT = "SpriteDot";

    RES_ShopMissionPackageEntity entity = null;

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_NAME);
        ui_container.GetNGUI<UISprite>(SPT_SELECT);
        ui_container.GetNGUI<UISprite>(SPT_PURCHASE);

        ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(delegate ()
        {
            // The entity is read when the click happens, so it is whatever the most recent
            // SetScrollItem lookup found, which is null when that lookup failed or none has run.
            EventManager.instance.CreateEventRegister((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.SET_STORE_MISSION_PACKAGE, EventManager.eEventDisseminate.None).event_param.param = entity;
            UI_Common.instance.ClosePopupSimpleItemInfoUI();
        }));

        ui_container.GetNGUI<UISprite>(SPT_DOT);

    }

    public override void SetScrollItem(object info_)
    {
        StoreData.StoreItem _item = info_ as StoreData.StoreItem;
        if (_item == null) return;

        entity = StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == _item.mission_package_id);

        // On a missing entity the row keeps its previous texts and sprites, and base.SetScrollItem
        // is not called.
        if (entity == null)
        {
            LogMgr.LogWarning(LogEnum.Default,"MissionPackageId is Wrong PackageGoodsID : {0}, MissionPackageID : {1}", _item.id, _item.mission_package_id);
            return;

        }

        ui_container.GetNGUI<UILabel>(LB_NAME).text = CommonMethod.GetLocalText(entity.korName);
        ui_container.GetNGUI<UILabel>(LB_PURCHASE).text = CommonMethod.GetLocalText("IDS_System_Msg_BuyWelth");
        // The purchase sprite is shown only when StoreData.IsEnablePurchase is false for this
        // package.
        ui_container.GetNGUI<UISprite>(SPT_PURCHASE).gameObject.SetActive(!StoreData.IsEnablePurchase(entity.missionPackageId));
        
        ui_container.GetNGUI<UISprite>(SPT_SELECT).gameObject.SetActive(_item.clicked);

        // Without a SupportManager instance the dot stays hidden.
        if (SupportManager.instance != null)
        {
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(SupportManager.instance.GetMissionPackageDotInfoPackgeId((uint)entity.missionPackageId));
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
        }

        base.SetScrollItem(info_);
    }
}
