/*
 * Shows a single-button titled popup through the event system. Start registers handlers for this
 * popup's open and close UI_COMMON events. The open handler fills the labels from an
 * EventParamTitlePopupOneBtn and hands a cancel and a confirm delegate to SupportManager. The
 * click methods then ask SupportManager to close by index. The chosen delegate runs the caller's
 * callback and raises the close event, whose handler deactivates the object. The parameter from
 * the latest open is kept in data so those later callbacks can reach it.
 */
using UnityEngine;

public class UI_TitlePopup_OneButton : MonoBehaviour
{
    GameObject cancelButton;

    UILabel label_title;
    UILabel label_content;
    UILabel label_button;

    EventParamTitlePopupOneBtn data;
    
    // Use this for initialization
    void Awake()
    {
        // These paths must match the prefab's hierarchy: if a child is missing, Find returns null
        // and the member access after it throws during Awake.
        cancelButton = transform.Find("Frame/SpriteFrame/ButtonCancel").gameObject;
        label_content = transform.Find("Frame/SpriteFrame/LabelContent").GetComponent<UILabel>();
        label_title = transform.Find("Frame/SpriteFrame/LabelTitle").GetComponent<UILabel>();
        label_button = transform.Find("Frame/SpriteFrame/ButtonOK/Label").GetComponent<UILabel>();
    }
    void Start()
    {
        Initialize();
        
        RegisterEventObject();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Initialize()
    {

    }

    void RegisterEventObject()
    {
        EventManager.EventObject event_object;
        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUPONEBUTTON_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUPONEBUTTON_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    // 팝업이 바로 둘 다 닫히는 버그가 있어 따로 이벤트 분류를 만듬
    public void CreateEventCloseTitlePopupOneButton()
    {
        // The payload is a new EventParamPopupOneBtn that EventClosePopup never reads, so the
        // event only has to reach that handler.
        EventManager.Event event_handle = EventManager.instance.CreateEvent((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUPONEBUTTON_CLOSE, EventManager.eEventDisseminate.None);
        event_handle.event_param = EventManager.instance.CreateEventParam<EventParamPopupOneBtn>();

        EventManager.instance.RegisterEvent(event_handle);
    }

    void EventOpenPopup(EventManager.EventParam event_param_)
    {
        // During a tutorial the content is shown as a tooltip instead. The method returns before
        // activating the popup, storing data or calling OpenUIPopup, so no close callback runs for
        // this request.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            EventParamTitlePopupOneBtn event_param = event_param_ as EventParamTitlePopupOneBtn;
			CommonMethod.CreateEventOpenTooltip(event_param.param.ToString());
            return;
        }

        gameObject.SetActive(true);

        EventParamTitlePopupOneBtn data = event_param_ as EventParamTitlePopupOneBtn;
        this.data = data;

        if(cancelButton != null)
            cancelButton.SetActive(this.data.visibleCancelButton);

        if (label_title)
            label_title.text = data.title;
        
        if (label_content)
            label_content.text = data.param as string;

        if (label_button)
		{
            // A null or empty button label falls back to the localized accept text.
            if(string.IsNullOrEmpty(data.label_button))
            {
                label_button.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
            }
            else
            {
                label_button.text = data.label_button;
            }
        }

        // Cancel is passed first and confirm second. The indexes used by the two click methods
        // below follow this order.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_ONE_BUTTON, new EventDelegate(CloseEventCancle), new EventDelegate(CloseEventConfirm));
    }

    void EventClosePopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }

    public void OnClickPopupConfirm()
    {
        // Index 1 matches the position of CloseEventConfirm in the OpenUIPopup call, and index 0
        // in the cancel method matches CloseEventCancle.
        SupportManager.instance.CloseUI(1);
    }

    public void OnClickPopupCancel()
    {
        SupportManager.instance.CloseUI(0);
    }

    void CloseEventConfirm()
    {
        // The callback runs before the close event is raised, while the popup is still active and
        // data still holds this opening's parameter.
        if(this.data.onConfirmMethod != null)
        {
            this.data.onConfirmMethod();
        }

        CreateEventCloseTitlePopupOneButton();
    }

    public void CloseEventCancle()
    {
        if (this.data.onCancelMethod != null)
        {
            this.data.onCancelMethod();
        }

        CreateEventCloseTitlePopupOneButton();
    }
}
