/*
 * Item detail popup placed at a position the caller gives, showing the item's name in its grade
 * color, a grade header sprite, and its stats. On the first open, InitObjectLink finds the child
 * components and sets isInit. Every open then casts the parameter, moves the popup, fills the name
 * and header through SetInfoData, and rebuilds the status group from a new CommonClass.ItemInfo.
 * Closing runs the parameter's onConfirmMethod and asks for the close event, which hides the
 * object.
 */
using UnityEngine;
using UICommonEvent;

public class UI_Popup_SimpleItem : MonoBehaviour
{
    // UI component
    public UILabel lb_name;
    public UISprite bg_grade;

    private UI_ItemStatusInfo statusInfo;

    private bool isInit;

    private EventParamPopupSimpleItem data;

    void Start()
    {
        Initialize();
        RegisterEventObject();
    }

    void Initialize()
    {
    }


    void RegisterEventObject()
    {
        EventManager.EventObject evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_OPEN_POPUP_SIMPLE_ITEM, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopupSimpleItem, true);

        evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_SIMPLE_ITEM, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopupSimpleItem, true);
    }

    public void CreateEventClosePopupDetailItem()
    {
        EventManager.Event evt = EventManager.instance.CreateEvent((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_SIMPLE_ITEM, EventManager.eEventDisseminate.None);

        evt.event_param = EventManager.instance.CreateEventParam<EventParamPopupSimpleItem>();

        EventManager.instance.RegisterEvent(evt);
    }

    void EventOpenPopupSimpleItem(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        // The lookups run here, on first open, so the links exist before SetInfoData uses them.
        if (isInit == false)
        {
            InitObjectLink();
        }

        // A direct cast throws InvalidCastException for any other parameter type; only a null
        // parameter reaches the check below.
        data = (EventParamPopupSimpleItem)event_param_;
        if (data != null)
        {
            transform.localPosition = data.popup_position;
            SetInfoData(data.itemInfo);
            if (statusInfo != null)
            {
                data.itemInfo.MainAbility.Value = data.itemInfo.MainAbility.Value;
                // The status group gets a new ItemInfo built from the item, not the item object
                // itself.
                statusInfo.InitItemStatusInfo(new CommonClass.ItemInfo(data.itemInfo));
                statusInfo.SetAddValue(false);
            }

        }
    }

    void EventClosePopupSimpleItem(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);
    }

    public void OnClick_ClosePopupSimpleItem()
    {
        // This reads data from the last open, so the popup must have been opened before this
        // handler runs.
        if (data.onConfirmMethod != null)
        {
            data.onConfirmMethod();
        }
        CommonMethod.CreateEventClosePopupSimpleItem();
    }

    void InitObjectLink()
    {
        lb_name = transform.Find("Frame/Popup_ItemInfo/LB_ItemName").GetComponent<UILabel>();
        bg_grade = transform.Find("Frame/Popup_ItemInfo/BgGroup/Bg_Head").GetComponent<UISprite>();
        statusInfo = transform.Find("Frame/Popup_ItemInfo/StatusGroup").GetComponent<UI_ItemStatusInfo>();
        isInit = true;
    }

    void SetInfoData(BaseEquipItem item)
    {
        if (item == null)
            return;
        // If the item or its table row is missing, the name and header keep whatever the previous
        // item left.
        var baseItemData = TableManager.instance.tableBaseItemInfo.GetData(item.ItemID);

        if (baseItemData == null)
            return;

        CommonMethod.SetSprite(bg_grade, GameItem.instance.GetItemGradeHeadLineSpriteName(baseItemData.grade));

        // The color lookup is zero-based while the header sprite uses the raw grade: grade 3 gives
        // color index 2, and grade 0 keeps the current color.
        if (baseItemData.grade >= 1)
            lb_name.color = GameItem.instance.GetItemGradeColor(baseItemData.grade - 1);
        lb_name.text = CommonMethod.GetLocalText(baseItemData.name_kor);
    }
}
