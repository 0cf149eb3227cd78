/*
 * Shows one mail. MAIL_READ_OPEN fills the headline, icon, guild, sender and body from a
 * RES_PostEntity and activates the panel, and MAIL_READ_CLOSE hides it. The mail shown is kept so
 * the reply and delete buttons can send it on as MAIL_REPLY_CLICKED or MAIL_DEL_CLICKED. Awake
 * caches widgets and localizes static labels, and Start binds the handlers.
 */
using UnityEngine;

public class UI_PanelReadMail : MonoBehaviour
{
    #region Var..
    const string LABEL_HEADLINE = "LabelHeadline";
    const string SPRITE_ICON = "SpriteCharIcon";
    const string GUILD_NAME = "LabelGuildName";
    const string NICKNAME = "LabelNickName";
    const string CONTENT = "LabelContent";
    const string LABEL_REPLY = "LabelReply";
    const string BT_REPLY = "ReplyButton";

    private NGUIContainer ui_container;
    /// <summary>
    /// Mail last opened, and the object that reply and delete send. It is null until the first
    /// open.
    /// </summary>
    private RES_PostEntity data;
    #endregion

    #region UnityMethod
    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LABEL_HEADLINE);
        ui_container.GetNGUI<UISprite>(SPRITE_ICON);
        ui_container.GetNGUI<UILabel>(GUILD_NAME);
        ui_container.GetNGUI<UILabel>(NICKNAME);
        ui_container.GetNGUI<UILabel>(LABEL_REPLY);
        ui_container.GetNGUI<UILabel>(CONTENT);
        // This gray shows while reply is disabled for the postTextIdx 21 and 37 layouts.
        ui_container.GetNGUI<UIButton>(BT_REPLY).disabledColor = Color.gray;
        ui_container.GetNGUI<UILabel>("Frame/NickNameButton/Label").text = CommonMethod.GetLocalText("IDS_Mail_Message_07");
        ui_container.GetNGUI<UILabel>("Frame/ReplyButton/LabelReply").text = CommonMethod.GetLocalText("IDS_Mail_Button_006");
    }

    // Use this for initialization
    protected void Start()
    {
        Initialize();

        RegisterEvent();
    }

    void Initialize()
    {

    }
    #endregion

    #region MethodBroadCast
    /// <summary>
    /// Binds the open and close events to handlers on this object.
    /// </summary>
    protected void RegisterEvent()
    {
        EventManager.EventObject tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_READ_OPEN, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.EventOpenReadMail);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_READ_CLOSE, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.EventCloseReadMail);
    }
    #endregion

    #region NGUICall
    /// <summary>
    /// Only raises MAIL_READ_CLOSE. EventCloseReadMail then hides the panel, as it does for any
    /// other sender of that event.
    /// </summary>
    public void CreateEventClickedClose()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_READ_CLOSE, EventManager.eEventDisseminate.None);
    }

    public void CreateEventClickedReply()
    {
        var evt = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_REPLY_CLICKED, EventManager.eEventDisseminate.None);
        evt.event_param.param = data;
    }

    public void CreateEventClickedDelete()
    {
        var evt = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_DEL_CLICKED, EventManager.eEventDisseminate.None);
        evt.event_param.param = data;
    }
    #endregion

    #region MethodGameEvent
    /// <summary>
    /// Picks a layout by postTextIdx. For 21, the icon, title and body come from the
    /// tableDataMailPath row. For 37, only the icon comes from that row, and the sender and body
    /// come from the mail. For any other value, the icon comes from tableResources by
    /// senderCharType. Reply is disabled and grayed for 21 and 37 and enabled otherwise. A param
    /// that is not a RES_PostEntity is ignored.
    /// </summary>
    private void EventOpenReadMail(EventManager.EventParam param_)
    {
        var data = param_.param as RES_PostEntity;

        if (data == null) return;

        this.data = data;

        ui_container.GetNGUI<UILabel>(LABEL_HEADLINE).text = CommonMethod.GetLocalText("IDS_Mail_Message_001");

        if (this.data.postTextIdx == 21)
        {
            // If the row is missing, the icon, sender and body labels keep the text of the
            // previously shown mail.
            var table = TableManager.instance.tableDataMailPath.GetData((int)this.data.postTextIdx);

            if (table != null)
            {
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPRITE_ICON), table.Content_icon);
                ui_container.GetNGUI<UILabel>(NICKNAME).text = CommonMethod.GetLocalText (table.Mail_title);
                ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub);
            }
            ui_container.GetNGUI<UILabel>(GUILD_NAME).text = data.guildName;
            ui_container.GetNGUI<UIButton>(BT_REPLY).isEnabled = false;
            ui_container.GetNGUI<UILabel>(LABEL_REPLY).color = Color.gray;
        }
        else if (data.postTextIdx == 37)
        {
            var table = TableManager.instance.tableDataMailPath.GetData((int)this.data.postTextIdx);
            if (table != null)
            {
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPRITE_ICON), table.Content_icon);
            }

            ui_container.GetNGUI<UILabel>(GUILD_NAME).text = data.guildName;
            ui_container.GetNGUI<UILabel>(NICKNAME).text = data.senderNick;
            ui_container.GetNGUI<UILabel>(CONTENT).text = data.message;
            ui_container.GetNGUI<UILabel>(LABEL_REPLY).color = Color.gray;
            ui_container.GetNGUI<UIButton>(BT_REPLY).isEnabled = false;
        }
        else
        {
            var table = TableManager.instance.tableResources.GetData(data.senderCharType);

            if (table != null)
            {
                ui_container.GetNGUI<UISprite>(SPRITE_ICON).spriteName = table.spriteName;
            }

            ui_container.GetNGUI<UILabel>(GUILD_NAME).text = data.guildName;
            ui_container.GetNGUI<UILabel>(NICKNAME).text = data.senderNick;
            ui_container.GetNGUI<UILabel>(CONTENT).text = data.message;
            // Only this branch sets the reply label text and white color, undoing the gray left by
            // a 21 or 37 mail.
            ui_container.GetNGUI<UILabel>(LABEL_REPLY).text = CommonMethod.GetLocalText("IDS_Mail_Button_006");
            ui_container.GetNGUI<UILabel>(LABEL_REPLY).color = Color.white;
            ui_container.GetNGUI<UIButton>(BT_REPLY).isEnabled = true;
        }

        // The panel is activated last, after every widget is filled.
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only hides the panel. data is kept, so reply and delete still refer to it.
    /// </summary>
    private void EventCloseReadMail(EventManager.EventParam param_)
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region Util
    #endregion
}
