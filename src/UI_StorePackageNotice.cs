/*
 * A popup describing a store package, opened and closed by shop-load events. Awake wires the close
 * button to raise STORE_CLOSE_PACKAGE_NOTICE and the buy button to raise STORE_BUY_CLICK followed
 * by that close event. It also registers EventOpen and EventClose on the open and close notice
 * codes for the store tab. EventOpen takes a StoreData.StoreItem, shows the popup at its parent's
 * origin, and fills the description, cost icon and value, and the repurchase and buy-type labels.
 * EventClose only deactivates the object, so the popup's own buttons close it by sending the event
 * it listens to.
 */
using UnityEngine;

/// <summary>
/// 상점 패키지 정보.
/// </summary>
public class UI_StorePackageNotice : MonoBehaviour
{
    private NGUIContainer ui_container = null;
    private const string BT_CLOSE = "SpriteFrame/CloseButton";
    private const string BT_BUY = "SpriteFrame/BuyButton";
    private const string SPT_COST_ICON = "SpriteFrame/BuyButton/SpriteIcon";
    private const string LB_COST_VALUE = "SpriteFrame/BuyButton/LabelCost";
    private const string LB_DESC = "SpriteFrame/LabelDesc";
    private const string LB_REPURCHASE_TYPE = "LabelRepurchaseType";
    private const string LB_BYU_TYPE = "LabelBuyType";

    private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);

        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(delegate ()
        {
            CreateEventClickedCloseButton();
        }));

        ui_container.GetNGUI<UIButton>(BT_BUY).onClick.Add(new EventDelegate(delegate ()
        {
            // The buy event is registered first, then the close event, within the same click.
            CreateEventClickedBuyButton();
            CreateEventClickedCloseButton();
        }));

        ui_container.GetNGUI<UISprite>(SPT_COST_ICON);
        ui_container.GetNGUI<UILabel>(LB_COST_VALUE);
        ui_container.GetNGUI<UILabel>(LB_DESC);
        ui_container.GetNGUI<UILabel>(LB_REPURCHASE_TYPE);
        ui_container.GetNGUI<UILabel>(LB_BYU_TYPE);

        EventManager.EventObject event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_OPEN_PACKAGE_NOTICE, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)SimpleItemInfoStructure.eTabType.Type_Store, EventOpen, true);

        event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_CLOSE_PACKAGE_NOTICE, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)SimpleItemInfoStructure.eTabType.Type_Store, EventClose, true);

    }

    private void CreateEventClickedCloseButton()
    {
        EventManager.instance.CreateEventRegister((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_CLOSE_PACKAGE_NOTICE, EventManager.eEventDisseminate.None);
    }

    private void CreateEventClickedBuyButton()
    {
        EventManager.instance.CreateEventRegister((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_BUY_CLICK, EventManager.eEventDisseminate.None);
    }
    private void EventOpen(EventManager.EventParam param_)
    {
        var item = param_.param as StoreData.StoreItem;
        // A parameter that is not a StoreItem leaves the popup hidden and its contents untouched.
        if (item == null) return;

        this.transform.localPosition = Vector3.zero;
        this.gameObject.SetActive(true);

        ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(item.desc);
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_COST_ICON), GameItem.instance.GetItemIconPath(ProductType.Goods, item.cost_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small));

        ui_container.GetNGUI<UILabel>(LB_COST_VALUE).text = item.GetCostValue().ToString();

        // Icon and cost are centered as a pair. Icon width 30 and cost width 50 give W = 80, icon
        // x = -40 + 15 = -25 and cost x = -25 + 40 = 15. They then span -40 to 40 when both are
        // centered on their positions, and each keeps its current y.
        float _buy_width = ui_container.GetNGUI<UISprite>(SPT_COST_ICON).width + ui_container.GetNGUI<UILabel>(LB_COST_VALUE).width;
        float _buy_Position_x_02 = -(_buy_width * 0.5f) + (ui_container.GetNGUI<UISprite>(SPT_COST_ICON).width * 0.5f);
        float _buy_Position_x_03 = _buy_Position_x_02 + (_buy_width * 0.5f);


        ui_container.GetNGUI<UISprite>(SPT_COST_ICON).transform.localPosition = new Vector3(_buy_Position_x_02, ui_container.GetNGUI<UISprite>(SPT_COST_ICON).transform.localPosition.y, 0);
        ui_container.GetNGUI<UILabel>(LB_COST_VALUE).transform.localPosition = new Vector3(_buy_Position_x_03, ui_container.GetNGUI<UILabel>(LB_COST_VALUE).transform.localPosition.y, 0);

        // Both labels are looked up with the store item's id, whereas the mission panels pass a
        // missionPackageId.
        ui_container.GetNGUI<UILabel>(LB_REPURCHASE_TYPE).text = StoreData.GetLabelRepurcahseWithPackageID(item.id);
        ui_container.GetNGUI<UILabel>(LB_BYU_TYPE).text = StoreData.GetLabelBuyType(item.id);
    }

    private void EventClose(EventManager.EventParam param_)
    {
        this.gameObject.SetActive(false);
    }
}
