/*
 * Shows a titled popup with two buttons whose content area can be swapped for a text input,
 * configured from an EventParamTitlePopupTwoBtn received with the open event. EventOpenPopup
 * stores the parameter and picks a layout by popup type. It then registers CloseEventOneButton and
 * CloseEventTwoButton with SupportManager in an order set by reverseButton. Each click method
 * closes by an index that points back to its own handler. That handler runs the caller's callback
 * and raises the close event, which deactivates the object. buttonClicked, reset on every open,
 * lets a MAKE_ITEM popup tell a real button press from any other route into CloseEventTwoButton.
 */
using UnityEngine;

public class EventParamTitlePopupTwoBtn : EventManager.EventParam
{
    public string title;
    public string label_one_button;
    public string label_two_button;

    /// <summary>
    /// These callbacks run when the popup closes through button one or button two. A null
    /// onClickOneButton also flips the delegate order used with SupportManager.
    /// </summary>
    public UICommonEvent.OnClickConfirm onClickOneButton;
    public UICommonEvent.OnClickCancel onClickTwoButton;

    /// <summary>
    /// Chooses the layout built in EventOpenPopup and the extra work done by OnClickPopupTwoButton.
    /// </summary>
    public eTitlePopupTwoBtn_Type _PopupType;
};

public class UI_TitlePopup_TwoButton : MonoBehaviour
{
    UISprite spt_bg;
    UILabel label_title;
    UILabel label_content;
    UILabel label_one_button;
    UILabel label_two_button;
    UIButton closeButton;

    Transform tran_input;
    UIInput inputMessage;
    UILabel label_input;

    EventParamTitlePopupTwoBtn data;

    /// <summary>
    /// True when the current parameter has no onClickOneButton. It swaps which close handler is
    /// registered first and, in step with that, which index each button passes to CloseUI.
    /// </summary>
    bool reverseButton = false;

    /// <summary>
    /// Set by either click method and cleared on open. CloseEventTwoButton reads it to skip the
    /// button-two callback for MAKE_ITEM popups that close without a click.
    /// </summary>
    bool buttonClicked = false;
    // Use this for initialization
    void Awake()
    {
        spt_bg = transform.Find("SpriteBG").GetComponent<UISprite>();
        label_content = transform.Find("Frame/SpriteFrame/LabelContent").GetComponent<UILabel>();
        label_title = transform.Find("Frame/SpriteFrame/LabelTitle").GetComponent<UILabel>();
        label_one_button = transform.Find("Frame/SpriteFrame/ButtonOne/Label").GetComponent<UILabel>();
        label_two_button = transform.Find("Frame/SpriteFrame/ButtonTwo/Label").GetComponent<UILabel>();

        // The same Input child supplies both the Transform that shows or hides the field and the
        // UIInput that holds the typed text.
        tran_input = transform.Find("Frame/SpriteFrame/Input").GetComponent<Transform>();
        inputMessage = transform.Find("Frame/SpriteFrame/Input").GetComponent<UIInput>();
        label_input = transform.Find("Frame/SpriteFrame/Input/Label").GetComponent<UILabel>();

        closeButton = transform.Find("Frame/SpriteFrame/ButtonClose").GetComponent<UIButton>();
    }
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
        EventManager.EventObject event_object;
        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUPTWOBUTTON_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUPTWOBUTTON_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    // 팝업이 바로 둘 다 닫히는 버그가 있어 따로 이벤트 분류를 만듬
    public void CreateEventCloseTitlePopupTwoButton()
    {
        EventManager.Event event_handle = EventManager.instance.CreateEvent((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUPTWOBUTTON_CLOSE, EventManager.eEventDisseminate.None);
        event_handle.event_param = EventManager.instance.CreateEventParam<EventParamPopupTwoBtn>();

        EventManager.instance.RegisterEvent(event_handle);
    }

    void EventOpenPopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        EventParamTitlePopupTwoBtn data = event_param_ as EventParamTitlePopupTwoBtn;
        this.data = data;

        // Cleared here so that a click from an earlier opening cannot count for this one.
        buttonClicked = false;
        if (this.data.onClickOneButton == null)
        {
            reverseButton = true;
        }
        else
        {
            reverseButton = false;
        }

        // Hidden on every open; only the MAKE_ITEM case turns it back on.
        if (closeButton != null)
            closeButton.gameObject.SetActive(false);

        switch (this.data._PopupType)
        {
            // Plain message layout: the content label is shown, and the input is hidden with its
            // text and prompt emptied.
            case eTitlePopupTwoBtn_Type.DEFAULT:
                {
                    spt_bg.gameObject.SetActive(true);
                    tran_input.gameObject.SetActive(false);
                    label_content.gameObject.SetActive(true);
                    inputMessage.value = string.Empty;
                    label_input.text = string.Empty;
                }
                break;

            // The input replaces the content label, with a party-join prompt and a 10-character
            // limit.
            case eTitlePopupTwoBtn_Type.INPUTPARTY:
                {
                    spt_bg.gameObject.SetActive(true);
                    tran_input.gameObject.SetActive(true);
                    label_content.gameObject.SetActive(false);
                    inputMessage.value = string.Empty;
                    label_input.text = CommonMethod.GetLocalText("IDS_Party_Input_Join");
                    inputMessage.characterLimit = 10;
                }
                break;


            // Coupon entry uses the same layout as party input but shows a coupon prompt and
            // allows up to 32 characters.
            case eTitlePopupTwoBtn_Type.INPUTCOUPON:
                {
                    spt_bg.gameObject.SetActive(true);
                    tran_input.gameObject.SetActive(true);
                    label_content.gameObject.SetActive(false);

                    inputMessage.value = string.Empty;
                    label_input.text = CommonMethod.GetLocalText("IDS_Option_Coupon_Number");
                    inputMessage.characterLimit = 32;
                }
                break;

            // Message layout that also gives both buttons the btn_regular_01 sprite, makes button
            // one's label white and shows the close button.
            case eTitlePopupTwoBtn_Type.MAKE_ITEM:
                {
                    spt_bg.gameObject.SetActive(true);
                    tran_input.gameObject.SetActive(false);
                    label_content.gameObject.SetActive(true);
                    inputMessage.value = string.Empty;
                    label_input.text = string.Empty;

                    UISprite bright_buttonOne = transform.Find("Frame/SpriteFrame/ButtonOne").GetComponent<UISprite>();
                    if (bright_buttonOne != null)
                    {
                        CommonMethod.SetSprite(bright_buttonOne, "UI/prefab/ATL_Common/btn_regular_01");
                    }

                    UISprite bright_buttonTwo = transform.Find("Frame/SpriteFrame/ButtonTwo").GetComponent<UISprite>();
                    if (bright_buttonTwo != null)
                    {
                        CommonMethod.SetSprite(bright_buttonTwo, "UI/prefab/ATL_Common/btn_regular_01");
                    }
                    
                    UIButton buttonOne = transform.Find("Frame/SpriteFrame/ButtonOne").GetComponent<UIButton>();
                    if (buttonOne.normalSprite != null)
                    {
                        buttonOne.normalSprite = "btn_regular_01";
                    }

                    UIButton buttonTwo = transform.Find("Frame/SpriteFrame/ButtonTwo").GetComponent<UIButton>();
                    if (buttonTwo.normalSprite != null)
                    {
                        buttonTwo.normalSprite = "btn_regular_01";
                    }

                    if (label_one_button != null)
                    {
                        label_one_button.color = new Color(1, 1, 1, 1);
                    }

                    if (closeButton != null)
                        closeButton.gameObject.SetActive(true);
                }
                break;
        }


        if (label_title)
            label_title.text = data.title;

        // This is set even when the input layouts hide the label. A param that is not a string
        // leaves the label text null.
        if (label_content)
            label_content.text = data.param as string;

        if (label_one_button)
            label_one_button.text = data.label_one_button;

        if (label_two_button)
            label_two_button.text = data.label_two_button;

        // With reverseButton, CloseEventOneButton takes the first delegate slot; otherwise
        // CloseEventTwoButton does. For example, a null onClickOneButton gives the slots (One,
        // Two), so OnClickPopupOneButton uses index 0 and OnClickPopupTwoButton uses index 1.
        if (reverseButton)
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON, new EventDelegate(CloseEventOneButton), new EventDelegate(CloseEventTwoButton));
        }
        else
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON, new EventDelegate(CloseEventTwoButton), new EventDelegate(CloseEventOneButton));
        }
    }

    void EventClosePopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }

    public void OnClickPopupOneButton()
    {
        buttonClicked = true;
        // Picks the slot holding CloseEventOneButton in the order chosen at open: 0 when reversed,
        // 1 otherwise.
        if (reverseButton)
        {
            SupportManager.instance.CloseUI(0);
        }
        else
        {
            SupportManager.instance.CloseUI(1);
        }
    }

    public void OnClickPopupTwoButton()
    {
        buttonClicked = true;

        // Type-specific work runs before closing. An empty coupon returns early and leaves the
        // popup open, even though buttonClicked is already true.
        switch (data._PopupType)
        {
            case eTitlePopupTwoBtn_Type.INPUTPARTY:
                {
                    // The typed text goes to the party UI only if its instance exists; the popup
                    // closes either way.
                    if (UI_Party_mmo.instance != null)
                        UI_Party_mmo.instance.Set_InputMessage(inputMessage.value);
                }
                break;

            case eTitlePopupTwoBtn_Type.INPUTCOUPON:
                {
                    // An empty code shows the coupon prompt as a tooltip and returns without
                    // sending or closing.
                    if (string.IsNullOrEmpty(inputMessage.value))
                    {
                        string table_string = CommonMethod.GetLocalText("IDS_Option_Coupon_Number");
                        CommonMethod.CreateEventOpenTooltip(table_string);
                        return;
                    }
                    // input에서 대문자만 입력되게
                    inputMessage.value = inputMessage.value.ToUpper();
                    // The field is upper-cased before sending, so a typed "ab12" goes out as
                    // "AB12" and is shown that way in the field.
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Coupon_Use(MMO.WorldMap_CM_Protocol.CM_COUPON_USE, inputMessage.value));
                }
                break;
        }

        // Picks the slot holding CloseEventTwoButton: 1 when reversed, 0 otherwise.
        if (reverseButton)
        {
            SupportManager.instance.CloseUI(1);
        }
        else
        {
            SupportManager.instance.CloseUI(0);
        }
    }

    void CloseEventOneButton()
    {
        if (this.data.onClickOneButton != null)
        {
            this.data.onClickOneButton();
        }

        // Raises the close event that EventClosePopup handles, after the callback has run.
        CreateEventCloseTitlePopupTwoButton();
    }

    public void CloseEventTwoButton()
    {
        bool bReturn = false;
        // For MAKE_ITEM, reaching this handler without a button click since the popup opened
        // closes it without calling onClickTwoButton. Other types call the callback whenever it is
        // set.
        if (buttonClicked == false && data._PopupType == eTitlePopupTwoBtn_Type.MAKE_ITEM)
        {
            bReturn = true;
        }

        if (bReturn == false)
        {
            if (this.data.onClickTwoButton != null)
            {
                this.data.onClickTwoButton();
            }
        }

        CreateEventCloseTitlePopupTwoButton();
    }

    public void OnClickInputOk()
    {
        // Routes an input submit through the same path as button two, including the party hand-off
        // and the coupon checks.
        if (inputMessage == null)
            return;

        OnClickPopupTwoButton();
    }
}
