/*
 * Shows a titled two-button popup with an item panel (name, description, icon) and an optional
 * text input, all filled from an EventParamTitlePopupTwoBtnWithItem sent with the open event. On
 * open, the parameter is stored and the layout is picked from popupType. CloseEventOneButton and
 * CloseEventTwoButton are then handed to SupportManager in an order that depends on whether
 * onClickOneButton is set. A button click closes by index, which leads back to the matching
 * handler. That handler runs the caller's callback and raises this popup's own close event, whose
 * handler deactivates the object. buttonClicked records whether a button was pressed since the
 * last open.
 */
using UnityEngine;

public class EventParamTitlePopupTwoBtnWithItem : EventManager.EventParam
{
    public string title;
    public string labelOneButton;
    public string labelTwoButton;

    /// <summary>
    /// Item details copied into the item panel on every open. itemImage is passed straight to
    /// CommonMethod.SetSprite.
    /// </summary>
    public string itemName;
    public string itemDesc;
    public string itemImage;

    /// <summary>
    /// Close callbacks for the two buttons. Leaving onClickOneButton null reverses the delegate
    /// slots registered with SupportManager.
    /// </summary>
    public UICommonEvent.OnClickConfirm onClickOneButton;
    public UICommonEvent.OnClickCancel onClickTwoButton;

    /// <summary>
    /// Selects the layout in EventOpenPopup and the input handling in OnClickPopupTwoButton.
    /// </summary>
    public eTitlePopupTwoBtnWithItem_Type popupType;
};

public class UI_TitlePopup_TwoButtonWithItem : MonoBehaviour
{
    UISprite spriteBackground;
    UILabel labelTitle;
    UILabel labelContent;
    UILabel labelOneButton;
    UILabel labelTwoButton;

    UILabel labelItemName;
    UILabel labelItemDesc;

    UISprite spriteItemImage;

    UIButton closeButton;

    Transform tranformInput;
    UIInput inputMessage;
    UILabel labelInput;

    EventParamTitlePopupTwoBtnWithItem data;

    /// <summary>
    /// Recomputed on each open from onClickOneButton. The click methods use it to pick the CloseUI
    /// index that reaches their own handler.
    /// </summary>
    bool reverseButton = false;

    /// <summary>
    /// Reset on open and set by either button. It separates a MAKE_ITEM close caused by a button
    /// from one reached any other way.
    /// </summary>
    bool buttonClicked = false;
    // Use this for initialization
    void Awake()
    {
        this.spriteBackground = transform.Find("SpriteBG").GetComponent<UISprite>();
        this.labelContent = transform.Find("Frame/SpriteFrame/LabelContent").GetComponent<UILabel>();
        this.labelTitle = transform.Find("Frame/SpriteFrame/LabelTitle").GetComponent<UILabel>();
        this.labelOneButton = transform.Find("Frame/SpriteFrame/ButtonOne/Label").GetComponent<UILabel>();
        this.labelTwoButton = transform.Find("Frame/SpriteFrame/ButtonTwo/Label").GetComponent<UILabel>();

        // The item panel lives under SpriteFrameItem, outside the Frame/SpriteFrame branch used by
        // the other controls.
        this.labelItemName = transform.Find("SpriteFrameItem/LabelStoreItemName").GetComponent<UILabel>();
        this.labelItemDesc = transform.Find("SpriteFrameItem/LabelDesc").GetComponent<UILabel>();
        this.spriteItemImage = transform.Find("SpriteFrameItem/SpriteIcon").GetComponent<UISprite>();
        // Both the visibility Transform and the UIInput come from the same Input child.
        this.tranformInput = transform.Find("Frame/SpriteFrame/Input").GetComponent<Transform>();
        this.inputMessage = transform.Find("Frame/SpriteFrame/Input").GetComponent<UIInput>();
        this.labelInput = transform.Find("Frame/SpriteFrame/Input/Label").GetComponent<UILabel>();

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
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUP_TWO_BUTTON_WITH_ITEM_OPEN, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUP_TWO_BUTTON_WITH_ITEM_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    // 팝업이 바로 둘 다 닫히는 버그가 있어 따로 이벤트 분류를 만듬
    public void CreateEventCloseTitlePopupTwoButtonWithItem()
    {
        // The close payload is an EventParamPopupTwoBtn; EventClosePopup ignores it and only
        // deactivates the object.
        EventManager.Event event_handle = EventManager.instance.CreateEvent((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TITLEPOPUP_TWO_BUTTON_WITH_ITEM_CLOSE, EventManager.eEventDisseminate.None);
        event_handle.event_param = EventManager.instance.CreateEventParam<EventParamPopupTwoBtn>();

        EventManager.instance.RegisterEvent(event_handle);
    }

    void EventOpenPopup(EventManager.EventParam eventParam)
    {
        gameObject.SetActive(true);

        EventParamTitlePopupTwoBtnWithItem data = eventParam as EventParamTitlePopupTwoBtnWithItem;
        this.data = data;

        // A press from an earlier opening must not affect this one, so the flag starts false.
        this.buttonClicked = false;
        if (this.data.onClickOneButton == null)
        {
            this.reverseButton = true;
        }
        else
        {
            this.reverseButton = false;
        }

        // The close button is hidden unless the MAKE_ITEM case below shows it again.
        if (this.closeButton != null)
            this.closeButton.gameObject.SetActive(false);

        switch (this.data.popupType)
        {
            // Message-only layout: the input is hidden and emptied, and the content label is
            // visible.
            case eTitlePopupTwoBtnWithItem_Type.DEFAULT:
                {
                    this.spriteBackground.gameObject.SetActive(true);
                    this.tranformInput.gameObject.SetActive(false);
                    this.labelContent.gameObject.SetActive(true);
                    this.inputMessage.value = string.Empty;
                    this.labelInput.text = string.Empty;
                }
                break;

            // Party input layout: the content label gives way to the input field, limited to 10
            // characters, with a party-join prompt.
            case eTitlePopupTwoBtnWithItem_Type.INPUTPARTY:
                {
                    this.spriteBackground.gameObject.SetActive(true);
                    this.tranformInput.gameObject.SetActive(true);
                    this.labelContent.gameObject.SetActive(false);
                    this.inputMessage.value = string.Empty;
                    this.labelInput.text = CommonMethod.GetLocalText("IDS_Party_Input_Join");
                    this.inputMessage.characterLimit = 10;
                }
                break;


            // Coupon input layout: like party input but with a coupon prompt and a 32-character
            // limit.
            case eTitlePopupTwoBtnWithItem_Type.INPUTCOUPON:
                {
                    this.spriteBackground.gameObject.SetActive(true);
                    this.tranformInput.gameObject.SetActive(true);
                    this.labelContent.gameObject.SetActive(false);

                    this.inputMessage.value = string.Empty;
                    this.labelInput.text = CommonMethod.GetLocalText("IDS_Option_Coupon_Number");
                    this.inputMessage.characterLimit = 32;
                }
                break;

            // Message layout with both buttons switched to the btn_regular_01 sprite, a white
            // label on button one and the close button shown.
            case eTitlePopupTwoBtnWithItem_Type.MAKE_ITEM:
                {
                    this.spriteBackground.gameObject.SetActive(true);
                    this.tranformInput.gameObject.SetActive(false);
                    this.labelContent.gameObject.SetActive(true);
                    this.inputMessage.value = string.Empty;
                    this.labelInput.text = string.Empty;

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
                    
                    if (this.labelOneButton != null)
                    {
                        this.labelOneButton.color = new Color(1, 1, 1, 1);
                    }

                    if (this.closeButton != null)
                    {
                        this.closeButton.gameObject.SetActive(true);
                    }
                }
                break;
        }


        if (this.labelTitle)
            this.labelTitle.text = data.title;

        // Written even when an input layout hides the label. A non-string param gives null text.
        if (this.labelContent)
            this.labelContent.text = data.param as string;

        if (this.labelOneButton)
            this.labelOneButton.text = data.labelOneButton;

        if (this.labelTwoButton)
            this.labelTwoButton.text = data.labelTwoButton;

        if (this.labelItemName)
            this.labelItemName.text = data.itemName;

        if (this.labelItemDesc)
            this.labelItemDesc.text = data.itemDesc;

        // The icon is refreshed on every open, so a popup reused for another item shows that
        // item's sprite.
        if (this.spriteItemImage)
            CommonMethod.SetSprite(this.spriteItemImage, data.itemImage);

        // Reversed order puts CloseEventOneButton in slot 0 and CloseEventTwoButton in slot 1; the
        // normal order is the opposite. The click methods below use the matching indexes, so each
        // button always reaches its own handler.
        if (this.reverseButton)
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON, new EventDelegate(this.CloseEventOneButton), new EventDelegate(this.CloseEventTwoButton));
        }
        else
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON, new EventDelegate(this.CloseEventTwoButton), new EventDelegate(this.CloseEventOneButton));
        }
    }

    private void EventClosePopup(EventManager.EventParam eventParam)
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickPopupOneButton()
    {
        this.buttonClicked = true;
        // Slot of CloseEventOneButton: 0 when reversed, 1 otherwise.
        if (this.reverseButton)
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
        this.buttonClicked = true;

        // Extra work by popup type before closing. DEFAULT and MAKE_ITEM fall straight through to
        // the close.
        switch (data.popupType)
        {
            case eTitlePopupTwoBtnWithItem_Type.INPUTPARTY:
                {
                    // The typed text is handed to the party UI when that instance exists. The
                    // popup closes regardless.
                    if (UI_Party_mmo.instance != null)
                        UI_Party_mmo.instance.Set_InputMessage(this.inputMessage.value);
                }
                break;

            case eTitlePopupTwoBtnWithItem_Type.INPUTCOUPON:
                {
                    // Nothing is sent and the popup stays open when the code is empty; the coupon
                    // prompt appears as a tooltip instead.
                    if (string.IsNullOrEmpty(this.inputMessage.value))
                    {
                        string table_string = CommonMethod.GetLocalText("IDS_Option_Coupon_Number");
                        CommonMethod.CreateEventOpenTooltip(table_string);
                        return;
                    }
                    // The code is upper-cased in the field and then sent, so "x9k" becomes "X9K".
                    this.inputMessage.value = this.inputMessage.value.ToUpper();
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Coupon_Use(MMO.WorldMap_CM_Protocol.CM_COUPON_USE, this.inputMessage.value));
                }
                break;
        }

        // Slot of CloseEventTwoButton: 1 when reversed, 0 otherwise.
        if (this.reverseButton)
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
        // The callback runs first; the close event raised afterwards is what hides the popup.
        if (this.data.onClickOneButton != null)
        {
            this.data.onClickOneButton();
        }

        this.CreateEventCloseTitlePopupTwoButtonWithItem();
    }

    public void CloseEventTwoButton()
    {
        bool returnBool = false;
        // A MAKE_ITEM popup closed without either button being pressed since it opened skips
        // onClickTwoButton. The close event is still raised.
        if (this.buttonClicked == false && data.popupType == eTitlePopupTwoBtnWithItem_Type.MAKE_ITEM)
        {
            returnBool = true;
        }

        if (returnBool == false)
        {
            if (this.data.onClickTwoButton != null)
            {
                this.data.onClickTwoButton();
            }
        }

        this.CreateEventCloseTitlePopupTwoButtonWithItem();
    }

    public void OnClickInputOk()
    {
        // An input submit follows the button-two path once the UIInput exists.
        if (inputMessage == null)
            return;

        OnClickPopupTwoButton();
    }
}
