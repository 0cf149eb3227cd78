/*
 * Generic two-button confirmation popup whose message text travels as a string in the parameter's
 * param field. EventOpenPopup shows the popup and keeps the parameter. Each button runs its stored
 * callback, if any, and then asks CommonMethod for the close event. EventClosePopup hides the
 * object and clears the stored parameter.
 */
using UnityEngine;
using UICommonEvent;

public class EventParamPopupTwoBtn : EventManager.EventParam
{
    public OnClickConfirm onConfirmMethod;
    public OnClickCancel onCancelMethod;
}

public class UI_Popup_TwoButton : MonoBehaviour
{
    private UILabel label_content;
    private EventParamPopupTwoBtn data;

    void Awake()
    {
        label_content = transform.Find("Frame/SpriteFrame/LabelContent").GetComponent<UILabel>();
        // The button captions do not depend on the parameter, so they are localized once in Awake
        // rather than on each open.
        transform.Find("Frame/SpriteFrame/ButtonOK/Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
        transform.Find("Frame/SpriteFrame/ButtonCancel/Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Button_Cancel");
    }

    void Start()
    {
        Initialize();
        RegisterEventObject();
    }

    void Update()
    {
    }

    void Initialize()
    {
    }

    void RegisterEventObject()
    {
        EventManager.EventObject evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_BLOCK,
            (int)EventManager.EventID.CONTENT_OPEN_POPUP_TWO_BTN, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

        evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_TWO_BTN, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    /// <summary>
    /// Builds a close event with an empty EventParamPopupTwoBtn and registers it under
    /// CONTENT_CLOSE_POPUP_TWO_BTN, the ID that EventClosePopup handles.
    /// </summary>
    public void CreateEventClosePopupTwoButton()
    {
        EventManager.Event evt = EventManager.instance.CreateEvent((int)EventManager.eEventObjectType.POPUP_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_TWO_BTN, EventManager.eEventDisseminate.None);

        evt.event_param = EventManager.instance.CreateEventParam<EventParamPopupTwoBtn>();

        EventManager.instance.RegisterEvent(evt);
    }

    void EventOpenPopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        EventParamPopupTwoBtn param = event_param_ as EventParamPopupTwoBtn;
        data = param;
        // content
        if (label_content)
        {
            // If param is not a string, the as cast gives null for the label text.
            label_content.text = param.param as string;
        }
    }

    void EventClosePopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
        // Because the parameter is cleared, a click that arrives after closing finds data null and
        // runs no callback.
        data = null;
    }

    public void OnClickPopupConfirm()
    {
        if (data != null && data.onConfirmMethod != null)
        {
            data.onConfirmMethod();
        }
        CommonMethod.CreateEventClosePopup_TwoBtn();
    }

    public void OnClickPopupCancel()
    {
        if (data != null && data.onCancelMethod != null)
        {
            data.onCancelMethod();
        }
        CommonMethod.CreateEventClosePopup_TwoBtn();
    }
}
