/*
 * Shows a single-message popup when an open event arrives and hides it on a close event.
 * RegisterEventObject, run from Start, binds both handlers to the event manager. EventOpenPopup
 * stores the parameter and writes its param field, cast to string, into the content label. The
 * confirm and cancel click handlers each run the matching callback from that stored parameter, if
 * set, then raise a close event that reaches EventClosePopup and deactivates the object.
 */
using UnityEngine;

public class EventParamPopupOneBtn : EventManager.EventParam
{
    /// <summary>
    /// Invoked by OnClickPopupConfirm before the close event is raised.
    /// </summary>
    public UICommonEvent.OnClickConfirm onConfirmMethod = null;
    public UICommonEvent.OnClickCancel onCancelMethod = null;
}

public class UI_Popup_OneButton : MonoBehaviour {

    UILabel label_content;
    EventParamPopupOneBtn data = null;

    void Awake()
    {
        label_content = transform.Find("Frame/SpriteFrame/LabelContent").GetComponent<UILabel>();
    }

    void Start()
    {
        Initialize();
        RegisterEventObject();
    }

    // Update is called once per frame
    void Update () {
    }

    private void Initialize()
    {
    }

    private void RegisterEventObject()
    {
        EventManager.EventObject eo = EventManager.instance.CreateEventObject(
            (int)UICommonEvent.EventTypeDefine.Popup,
            (int)UICommonEvent.EventNameDefine.OpenOneButtonPopup,
            this.gameObject);
        eo.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)COMMAND.NONE, this.EventOpenPopup);

        eo = EventManager.instance.CreateEventObject(
            (int)UICommonEvent.EventTypeDefine.Popup,
            (int)UICommonEvent.EventNameDefine.CloseOneButtonPopup,
            this.gameObject);
        eo.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)COMMAND.NONE, this.EventClosePopup);
    }

    public void CreateEventClosePopupOneButton()
    {
        EventManager.Event eo = EventManager.instance.CreateEvent(
            (int)UICommonEvent.EventTypeDefine.Popup,
            (int)UICommonEvent.EventNameDefine.CloseOneButtonPopup,
            EventManager.eEventDisseminate.None);
        // The close parameter carries no callbacks; EventClosePopup does not read it.
        eo.event_param = EventManager.instance.CreateEventParam<EventParamPopupOneBtn>();
        EventManager.instance.RegisterEvent(eo);
    }

    /// <summary>
    /// 
    /// 팝업을 연다.
    /// 
    /// EventParamPopupOneBtn : 팝업에 사용될 파라미터를 전달
    /// 
    /// </summary>
    /// <param name="event_param_"></param>
    private void EventOpenPopup(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(true);

        EventParamPopupOneBtn ep = event_param_ as EventParamPopupOneBtn;
        this.data = ep;
        if (label_content)
        {
            label_content.text = ep.param as string;
        }
    }

    private void EventClosePopup(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads data stored by the last open, so it expects an open event to have come first.
    /// </summary>
    public void OnClickPopupConfirm()
    {
        if (data.onConfirmMethod != null) data.onConfirmMethod();
        CreateEventClosePopupOneButton();
    }

    public void OnClickPopupCancel()
    {
        if (data.onCancelMethod != null) data.onCancelMethod();
        CreateEventClosePopupOneButton();
    }
}
