/*
 * Composes and sends a mail. MAIL_SEND_OPEN fills the recipient and body inputs with localized
 * placeholder text, or the recipient with the sender of the mail being replied to, and opens the
 * panel as a popup. The input callbacks copy typed values into nickname and content.
 * ClickedSendButton checks these values before sending a CM_POST_SEND_MSG packet. MAIL_SEND_CLOSE
 * and the popup close callback hide the panel.
 */
using UnityEngine;
using MMO;

public class UI_SendMail : MonoBehaviour
{
    #region Var..
    const string NICKNAMEINPUT = "NickNameInput";
    const string CONTENTINPUT = "ContentInput";
    const string LABEL_CONTENT = "LabelContent";
    const string TS = "Frame";

    /// <summary>
    /// Copies of the input values. They hold the placeholder texts until the user submits, and
    /// ClickedSendButton compares against those texts.
    /// </summary>
    private string nickname;
    private string content;

    private NGUIContainer ui_container;

    /// <summary>
    /// Stays true until the first click in the body box after opening. That click clears the
    /// placeholder.
    /// </summary>
    private bool FirstInputCheck = true;
    #endregion

    #region Unity
    // Use this for initialization
    void Start()
    {
        Initialize();

        RegisterEventObject();
    }
    #endregion

    #region Method
    /// <summary>
    /// Runs in Start before the event handlers are bound, so ui_container is set before any handler
    /// uses it.
    /// </summary>
    void Initialize()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIInput>(NICKNAMEINPUT);
        ui_container.GetNGUI<UIInput>(CONTENTINPUT);
        ui_container.GetNGUI<UILabel>(LABEL_CONTENT);
        ui_container.GetNGUI<UILabel>("Frame/SpriteHeadLineBG/LabelHeadLine").text = CommonMethod.GetLocalText("IDS_Mail_Button_001");
        ui_container.GetNGUI<UILabel>("Frame/NickNameButton/Label").text = CommonMethod.GetLocalText("IDS_Mail_Local_01");
        ui_container.GetNGUI<UILabel>("Frame/SendButton/Label").text = CommonMethod.GetLocalText("IDS_Mail_Btn_01");
    }

    void RegisterEventObject()
    {
        EventManager.EventObject tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_SEND_OPEN, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.EventOpenSendMail);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_SEND_CLOSE, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.EventCloseSendMail);
    }

    #endregion


    #region Control
    public void SubmitNickname()
    {
        nickname = ui_container.GetNGUI<UIInput>(NICKNAMEINPUT).value;
    }

    /// <summary>
    /// Shows a warning tooltip for prohibited words but still stores the text; the blocking check
    /// is in ClickedSendButton. It also switches the label from the centered placeholder layout to
    /// left alignment with a top pivot.
    /// </summary>
    public void SubmitContent()
    {
        bool rst = ChattingManager.instance.CheckProhibitedWords(ui_container.GetNGUI<UIInput>(CONTENTINPUT).value);

        if (rst)
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Word"));

        if (ui_container.GetNGUI<UILabel>(LABEL_CONTENT).alignment == NGUIText.Alignment.Center)
            ui_container.GetNGUI<UILabel>(LABEL_CONTENT).alignment = NGUIText.Alignment.Left;
        if (ui_container.GetNGUI<UILabel>(LABEL_CONTENT).pivot == UIWidget.Pivot.Center)
            ui_container.GetNGUI<UILabel>(LABEL_CONTENT).pivot = UIWidget.Pivot.Top;

        content = ui_container.GetNGUI<UIInput>(CONTENTINPUT).value;
    }

    /// <summary>
    /// Clears the body only on the first click after opening, so placeholder text does not end up
    /// in the message.
    /// </summary>
    public void OnClickTextBox()
    {
        if (FirstInputCheck)
        {
            ui_container.GetNGUI<UIInput>(CONTENTINPUT).value = string.Empty;
            FirstInputCheck = false;
        }
    }

    void InputTextReset()
    {
        FirstInputCheck = true;
    }

    /// <summary>
    /// Checks in order and stops at the first failure with a tooltip: prohibited words in content,
    /// recipient equal to the own nickname, recipient empty or still the placeholder, and body
    /// empty or still the placeholder. For example, typing only a body after opening without a
    /// reply target fails the recipient check. The packet is sent only if
    /// WorldMap_PacketManager.instance exists.
    /// </summary>
    public void ClickedSendButton()
    {
       bool rst;


        rst = ChattingManager.instance.CheckProhibitedWords(content);
        
        if (rst)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Mail"));
            return;
        }


        string my_nickname = NetworkData.UserInfo.instance.data.NickName;

        if (my_nickname == nickname)
        {
            string message = CommonMethod.GetLocalText("IDS_Mail_System_Message_10");
            CommonMethod.CreateEventOpenTooltip(message);
            return;
        }
       
        if (nickname.Equals(CommonMethod.GetLocalText("IDS_Mail_Message_08")) || string.IsNullOrEmpty(nickname))
        {
            string message = CommonMethod.GetLocalText("IDS_Friend_Message_08");
            CommonMethod.CreateEventOpenTooltip(message);
            return;
        }


        if (string.IsNullOrEmpty(content) || content.Equals(CommonMethod.GetLocalText("IDS_Mail_Local_03")))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_SendFail"));
            return;
        }

        if ((bool)WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Post_Send_Msg(WorldMap_CM_Protocol.CM_POST_SEND_MSG, nickname, content));
        }
    }

    /// <summary>
    /// Send result handler: closes the send and read panels and shows a success tooltip. result_ is
    /// not inspected.
    /// </summary>
    void PacketResultSendMail(object result_)
    {
        CommonMethod.CreateEventCloseSendMail();
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_READ_CLOSE, EventManager.eEventDisseminate.None);

        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_SendSuccess"));
    }

    public void CreateEventClickedClosebutton()
    {
        CommonMethod.CreateEventCloseSendMail();
    }

    #endregion
    #region  EventHandling

    /// <summary>
    /// Resets both fields to placeholder texts, or sets the recipient to the replied mail's sender.
    /// Both defaultText and value are set, and the body label is centered, a layout SubmitContent
    /// later undoes.
    /// </summary>
    private void EventOpenSendMail(EventManager.EventParam event_param_)
    {
        var data = event_param_.param as RES_PostEntity;

        nickname = CommonMethod.GetLocalText("IDS_Mail_Message_08");
        content = CommonMethod.GetLocalText("IDS_Mail_Local_03");

        if (data != null)
            nickname = data.senderNick;


        ui_container.GetNGUI<UIInput>(NICKNAMEINPUT).defaultText = nickname;
        ui_container.GetNGUI<UIInput>(NICKNAMEINPUT).value = nickname;
        ui_container.GetNGUI<UIInput>(CONTENTINPUT).defaultText = content;
        ui_container.GetNGUI<UIInput>(CONTENTINPUT).value = content;
        ui_container.GetNGUI<UILabel>(LABEL_CONTENT).pivot = UIWidget.Pivot.Center;
        ui_container.GetNGUI<UILabel>(LABEL_CONTENT).alignment = NGUIText.Alignment.Center;

        // Re-arms the first-click clear for this opening.
        InputTextReset();
        this.gameObject.SetActive(true);

        // Registers CloseEvent as the callback for when this popup is closed.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SEND_MAIL, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Hides the panel and closes the current UI popup through SupportManager.
    /// </summary>
    void EventCloseSendMail(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);
        SupportManager.instance.CloseUI();
    }

    /// <summary>
    /// Popup close callback: turns the input limitation off and hides the panel.
    /// </summary>
    private void CloseEvent()
    {
        CommonMethod.CreateEventControllInputLimitation(false);
        this.gameObject.SetActive(false);
    }
    #endregion
}
