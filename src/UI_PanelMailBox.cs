/*
 * Drives the mailbox panel: it looks up its NGUI widgets once, reacts to game events for tab
 * selection, mail counts, list contents and delete confirmation, and turns button clicks back into
 * game events. EventSetTab records the current tab, restyles the three tabs, shows either the
 * write button or the all-receive button, and redraws the count label. MailCountSetting,
 * MailCountChange and the delete confirmation change CURR_MAIL_COUNT, and MailCountUiSetting draws
 * it against a maximum for the current tab. Deleting takes two steps: SubPopupOn stores the chosen
 * mail and shows a confirmation popup, and MailSubPopupYes sends it. Awake caches widgets and
 * prepares the popup before Start binds the handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_PanelMailBox : MonoBehaviour
{
    #region Var..
    /// <summary>
    /// Numerator of the count label. MAIL_COUNT_SETTING and MAIL_COUNT_CHANGE set it, and a
    /// confirmed delete or a single receive lowers it by one locally.
    /// </summary>
    private int CURR_MAIL_COUNT;

    /// <summary>
    /// Last tab applied by EventSetTab. MailCountUiSetting picks the count title and maximum from
    /// it.
    /// </summary>
    private UI_Mail.MailTab _currTab;    
        
    const string TAB_RECEIVE = "TabReceive";
    const string TAB_REWARD = "TabReward";
    const string TAB_GOODS = "TabGoods";
    const string TAB_LABEL_RECEIVE = "LabelReceive";
    const string TAB_LABEL_REWARD = "LabelReward";    
    const string TAB_LABEL_GOODS = "LabelGoods";

    const string WRITE_BUTTON = "WriteMailButton";
    const string RECEIVE_BUTTON = "AllReceiveButton";
  
    const string spritename_tab_on = "bg_tab_01_on";
    const string spritename_tab_off = "bg_tab_01_off";

    const string Mail_Info_Mid = "MailInfoLabel";
    const string Mail_Info_Bottom = "MailDescriptLabel";
    const string Mail_Count_Title = "MessageCountTitle";
    const string Mail_Count_Value = "MessageCountValue";
    const string Mail_Note_Goods = "img_GoodsNotice";
    const string Mail_Note_Receive = "img_ReceoveNotice";
    const string Mail_Note_Reward = "img_RewardNotice";

    private NGUIContainer ui_container;

    private GameObject SubPopup;
    private RES_PostEntity selectMailData;

    /// <summary>
    /// Maximums for each tab, shown as the count label's denominator. For example, 37 reward mails
    /// show as 37/200.
    /// </summary>
    private int MAX_REWARD_MAIL_COUNT = 200;
    private int MAX_GOODS_MAIL_COUNT = 400;
    private int MAX_RECEIVE_MAIL_COUNT = 50;

    /// <summary>
    /// Step size that MailListMove uses to place the scroll targets.
    /// </summary>
    private float pivot = 108;

    /// <summary>
    /// Target panel y and clip offset y. MailListMove computes them and MailListMoveAction snaps to
    /// them.
    /// </summary>
    private float t_y;
    private float p_y;

    /// <summary>
    /// Reference positions that MailListMove compares the panel and clip offset against.
    /// </summary>
    private float first_t_y;
    private float first_p_y;

    private UIPanel scrollPanel;

    /// <summary>
    /// Debounce flag for the all-receive button. A click clears it and AllReceiveButtonOn sets it
    /// again after 0.5 seconds.
    /// </summary>
    private bool AllReceiveCh = true;
    #endregion

    #region UnityMethod
    void Awake()
    {
        // GetNGUI fetches child widgets by name. The calls whose results are discarded fetch each
        // widget once up front, and later code looks them up again by the same names.
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIButton>(TAB_RECEIVE);
        ui_container.GetNGUI<UIButton>(TAB_REWARD);
        ui_container.GetNGUI<UIButton>(WRITE_BUTTON);
        // This gray shows while EventSetScroll keeps all-receive disabled because nothing in the
        // list qualifies.
        ui_container.GetNGUI<UIButton>(RECEIVE_BUTTON).disabledColor = Color.gray;
        ui_container.GetNGUI<UIButton>(TAB_GOODS);

        ui_container.GetNGUI<UILabel>(TAB_LABEL_RECEIVE);
        ui_container.GetNGUI<UILabel>(TAB_LABEL_REWARD);
        ui_container.GetNGUI<UILabel>(TAB_LABEL_GOODS);
        ui_container.GetNGUI<UILabel>(Mail_Info_Mid);
        ui_container.GetNGUI<UILabel>(Mail_Info_Bottom);
        ui_container.GetNGUI<UILabel>(Mail_Count_Title);
        ui_container.GetNGUI<UILabel>(Mail_Count_Value);

        ui_container.GetNGUI<UISprite>(Mail_Note_Goods);
        ui_container.GetNGUI<UISprite>(Mail_Note_Reward);
        ui_container.GetNGUI<UISprite>(Mail_Note_Receive);

        // Requires a sibling named MailPopup under the same parent. It is localized and hidden
        // here.
        MailSubPopupSetting();
    }

    void OnEnable()
    {
        // Unity stops coroutines when the object is deactivated, so a pending AllReceiveButtonOn
        // may never finish. Resetting the flag here keeps the button usable after the panel
        // reopens.
        AllReceiveCh = true;
    }

    // Use this for initialization
    protected void Start()
    {
        RegisterEvent();
    }

    void Update()
    {
    }
    
    #endregion

    #region MethodBroadCast

    /// <summary>
    /// Binds six GAME events to handlers on this object. Each handler casts event_param.param to
    /// the type its sender supplies: a MailTab, a bool, MailCountData, a list of RES_PostEntity, or
    /// a single RES_PostEntity.
    /// </summary>
    protected void RegisterEvent()
    {
        EventManager.EventObject tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_TAB_SELECT, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.EventSetTab);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_INFO_DESCRIPT_ONOFF, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.MailInfoDescriptOnOff);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_COUNT_SETTING, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.MailCountSetting);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_SET_SCROLL, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.EventSetScroll);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_POPUP_OPEN, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.SubPopupOn);

        tmp = EventManager.instance.CreateEventObject((int)EventCategory.GAME, (int)GameEvent.MAIL_COUNT_CHANGE, this.gameObject);
        tmp.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, this.MailCountChange);
    }
    #endregion

    /// <summary>
    /// Writes localized text into the tab, title and button labels. It runs on every tab switch,
    /// not just once.
    /// </summary>
    void StringSetting()
    {
        ui_container.GetNGUI<UILabel>(TAB_LABEL_REWARD).text = CommonMethod.GetLocalText("IDS_Mail_System_001");
        ui_container.GetNGUI<UILabel>(TAB_LABEL_RECEIVE).text = CommonMethod.GetLocalText("IDS_Mail_System_003");
        ui_container.GetNGUI<UILabel>(TAB_LABEL_GOODS).text = CommonMethod.GetLocalText("IDS_Mail_System_002");
        ui_container.GetNGUI<UILabel>("Frame/LabelTitle").text = CommonMethod.GetLocalText("Post");
        ui_container.GetNGUI<UILabel>("Frame/AllReceiveButton/Label").text = CommonMethod.GetLocalText("IDS_Post_ButtonAll");
        ui_container.GetNGUI<UILabel>("Frame/WriteMailButton/Label").text = CommonMethod.GetLocalText("IDS_Mail_Button_001");
    }

    #region NGUI_CallBack
    /// <summary>
    /// A tab click only raises MAIL_TAB_CLICKED with the target tab. The visual switch is done by
    /// EventSetTab when MAIL_TAB_SELECT arrives.
    /// </summary>
    public void CreateEventClickedTabReceive()
    {
        EventManager.Event evt = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_TAB_CLICKED, EventManager.eEventDisseminate.None);
        evt.event_param.param = UI_Mail.MailTab.Mail;
    }

    public void CreateEventClickedTabReward()
    {
        EventManager.Event evt = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_TAB_CLICKED, EventManager.eEventDisseminate.None);
        evt.event_param.param = UI_Mail.MailTab.Reward;
    }

    public void CreateEventClickedTabGoods()
    {
        EventManager.Event evt = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_TAB_CLICKED, EventManager.eEventDisseminate.None);
        evt.event_param.param = UI_Mail.MailTab.Goods;
    }

    public void CreateEventClickedWriteMail()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_WRITE_CLICKED, EventManager.eEventDisseminate.None);

    }

    /// <summary>
    /// A click within 0.5 seconds of the last accepted one is ignored, so a double tap raises
    /// MAIL_ALLRECEIVE_CLICKED once.
    /// </summary>
    public void CreateEventClickedAllReceive()
    {
        if (AllReceiveCh)
        {
            EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_ALLRECEIVE_CLICKED, EventManager.eEventDisseminate.None);
            AllReceiveCh = false;

            StartCoroutine(AllReceiveButtonOn());
        }
    }

    IEnumerator AllReceiveButtonOn()
    {
        yield return new WaitForSeconds(0.5f);

        AllReceiveCh = true;
    }

    #endregion
    #region EventMethod

    /// <summary>
    /// Applies a tab switch. The chosen tab gets the "on" sprite and a white label, and the other
    /// two get the "off" sprite and gray. The write button appears only on Mail, and all-receive
    /// only on Reward and Goods. The middle and bottom info texts depend on whether the tab is
    /// Mail. The count label is redrawn last. A null param is ignored.
    /// </summary>
    private void EventSetTab(EventManager.EventParam param_)
    {
        if (param_ == null) return;

        StringSetting();

         // The cast throws if param is not a MailTab.
         var param = (UI_Mail.MailTab)param_.param;
        _currTab = param;

        if (ui_container.GetNGUI<UIButton>(TAB_REWARD) != null)
            ui_container.GetNGUI<UIButton>(TAB_REWARD).normalSprite = param == UI_Mail.MailTab.Reward ? spritename_tab_on : spritename_tab_off;

        if (ui_container.GetNGUI<UIButton>(TAB_GOODS) != null)
            ui_container.GetNGUI<UIButton>(TAB_GOODS).normalSprite = param == UI_Mail.MailTab.Goods ? spritename_tab_on : spritename_tab_off;

        if (ui_container.GetNGUI<UIButton>(TAB_RECEIVE) != null)
            ui_container.GetNGUI<UIButton>(TAB_RECEIVE).normalSprite = param == UI_Mail.MailTab.Mail ? spritename_tab_on : spritename_tab_off;
   
        if (ui_container.GetNGUI<UILabel>(TAB_LABEL_REWARD) != null)
            ui_container.GetNGUI<UILabel>(TAB_LABEL_REWARD).color = param == UI_Mail.MailTab.Reward ? new Color(1, 1, 1) : new Color(0.745098f, 0.745098f, 0.745098f);

        if (ui_container.GetNGUI<UILabel>(TAB_LABEL_RECEIVE) != null)
            ui_container.GetNGUI<UILabel>(TAB_LABEL_RECEIVE).color = param == UI_Mail.MailTab.Mail ? new Color(1, 1, 1) : new Color(0.745098f, 0.745098f, 0.745098f);

        if (ui_container.GetNGUI<UILabel>(TAB_LABEL_GOODS) != null)
            ui_container.GetNGUI<UILabel>(TAB_LABEL_GOODS).color = param == UI_Mail.MailTab.Goods ? new Color(1, 1, 1) : new Color(0.745098f, 0.745098f, 0.745098f);

        if (ui_container.GetNGUI<UIButton>(WRITE_BUTTON) != null)
            ui_container.GetNGUI<UIButton>(WRITE_BUTTON).gameObject.SetActive(param == UI_Mail.MailTab.Mail);

        if (ui_container.GetNGUI<UIButton>(RECEIVE_BUTTON) != null)
        {
            ui_container.GetNGUI<UIButton>(RECEIVE_BUTTON).gameObject.SetActive(param == UI_Mail.MailTab.Reward || param == UI_Mail.MailTab.Goods);

            if (param == UI_Mail.MailTab.Reward || param == UI_Mail.MailTab.Goods)
            {
                // On Reward or Goods, calls CreateEventSetScroll on the UI_Mail found above the
                // all-receive button. Nothing is called if no UI_Mail is found.
                var mailMenu = ui_container.GetNGUI<UIButton>(RECEIVE_BUTTON).gameObject.GetComponentInParent<UI_Mail>();

                if (mailMenu != null)
                    mailMenu.CreateEventSetScroll();
            }
        }

        if (ui_container.GetNGUI<UILabel>(Mail_Info_Bottom) != null)
            ui_container.GetNGUI<UILabel>(Mail_Info_Bottom).text = param == UI_Mail.MailTab.Mail ? CommonMethod.GetLocalText("IDS_Mail_Message_04") : CommonMethod.GetLocalText("IDS_Mail_Message_02");

        if (ui_container.GetNGUI<UILabel>(Mail_Info_Mid) != null)
            ui_container.GetNGUI<UILabel>(Mail_Info_Mid).text = param == UI_Mail.MailTab.Mail ? CommonMethod.GetLocalText("IDS_Mail_Message_03") : CommonMethod.GetLocalText("IDS_Mail_Message_01");
        
        MailCountUiSetting();
    }

    /// <summary>
    /// Enables all-receive only if at least one entry survives the filter. Entries with itemType 2
    /// whose material table row has type 24 are dropped. Entries of other item types, or with no
    /// material row, are kept. For example, a list holding only such a material entry disables the
    /// button. A param that is not a List&lt;RES_PostEntity&gt; is ignored.
    /// </summary>
    private void EventSetScroll(EventManager.EventParam param_)
    {
        var currentTab = param_.param as List<RES_PostEntity>;

        if (currentTab == null) return;


        // FindAll builds a new list, so the sender's list is left unchanged.
        currentTab = currentTab.FindAll(x =>
        {
            TableDataMaterialItem table_material = null;

            if (x.itemType == 2 && (table_material = TableManager.instance.tableMaterialItem.GetData(x.itemId)) != null)
            {
                return table_material.type != 24;

            }
            return true;
        });

        ui_container.GetNGUI<UIButton>(RECEIVE_BUTTON).isEnabled = currentTab.Count > 0;

    }

    /// <summary>
    /// Shows or hides the middle info label according to a bool param.
    /// </summary>
    private void MailInfoDescriptOnOff(EventManager.EventParam param_)
    {
        var param = (bool)param_.param;

        ui_container.GetNGUI<UILabel>(Mail_Info_Mid).gameObject.SetActive(param);
    }

    #region MailCountSet

    /// <summary>
    /// Stores the total count and toggles the three tab notice sprites from the flags. It does not
    /// redraw the count label; that happens on the next EventSetTab or count change.
    /// </summary>
    private void MailCountSetting(EventManager.EventParam param_)
    {
        UI_Mail.MailCountData countData = (UI_Mail.MailCountData)param_.param;

        
        CURR_MAIL_COUNT = countData.MailCount;

        ui_container.GetNGUI<UISprite>(Mail_Note_Reward).gameObject.SetActive(countData.nExistReward);
        ui_container.GetNGUI<UISprite>(Mail_Note_Goods).gameObject.SetActive(countData.nExistPaid);
        ui_container.GetNGUI<UISprite>(Mail_Note_Receive).gameObject.SetActive(countData.nExistMessage);
    }

    /// <summary>
    /// Draws CURR_MAIL_COUNT/max for the current tab; for example, 12 on Goods gives 12/400. If
    /// _currTab matches none of the three tabs, the title is left unchanged and max stays 0, giving
    /// "12/0".
    /// </summary>
    private void MailCountUiSetting()
    {
        int max = 0;

        if (_currTab.Equals(UI_Mail.MailTab.Reward))
        {
            ui_container.GetNGUI<UILabel>(Mail_Count_Title).text = CommonMethod.GetLocalText("IDS_Mail_Amount");
            max = MAX_REWARD_MAIL_COUNT;
        }
        else if (_currTab.Equals(UI_Mail.MailTab.Goods))
        {
            ui_container.GetNGUI<UILabel>(Mail_Count_Title).text = CommonMethod.GetLocalText("IDS_Mail_Amount");
            max = MAX_GOODS_MAIL_COUNT;
        }
        else if(_currTab.Equals(UI_Mail.MailTab.Mail))
        {
            ui_container.GetNGUI<UILabel>(Mail_Count_Title).text = CommonMethod.GetLocalText("IDS_Mail_Note");
            max = MAX_RECEIVE_MAIL_COUNT;
        }

        ui_container.GetNGUI<UILabel>(Mail_Count_Value).text = string.Format("{0}/{1}", CURR_MAIL_COUNT, max);
    }
    #endregion
    #region MailSubPopup

    /// <summary>
    /// Finds the sibling MailPopup, localizes its title, message and No/Yes buttons, and hides it.
    /// Transform.Find returns null if the sibling is missing.
    /// </summary>
    private void MailSubPopupSetting()
    {
        Transform temp = transform.parent.Find("MailPopup");
        SubPopup = temp.gameObject;

        temp.Find("Frame/SpriteFrame/LabelTitle").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Mail_Button_005");
        temp.Find("Frame/SpriteFrame/LabelContent").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Mail_Message_09");
        temp.Find("Frame/SpriteFrame/ButtonOne/Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Party_Button_Label_No");
        temp.Find("Frame/SpriteFrame/ButtonTwo/Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Party_Button_Label_Yes");

        SubPopup.SetActive(false);
    }

    /// <summary>
    /// Keeps the chosen mail until the user answers. MailSubPopupYes sends it and MailSubPopupNo
    /// discards the answer.
    /// </summary>
    public void SubPopupOn(EventManager.EventParam param_)
    {
        selectMailData = (RES_PostEntity)param_.param;

        SubPopup.SetActive(true);
    }

    /// <summary>
    /// Raises MAIL_DEL_CLICKED with the stored mail, lowers the displayed count at once without
    /// waiting for any reply, then closes the popup.
    /// </summary>
    public void MailSubPopupYes()
    {
        var evt = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventCategory.GAME, (int)GameEvent.MAIL_DEL_CLICKED, EventManager.eEventDisseminate.None);
        evt.event_param.param = selectMailData;

        CURR_MAIL_COUNT--;
        MailCountUiSetting();
                
        SubPopup.SetActive(false);
    }

    /// <summary>
    /// With All, the count is replaced by the value sent; with One, it drops by one. Any other
    /// receive type leaves the count unchanged, but the label is still redrawn.
    /// </summary>
    public void MailCountChange(EventManager.EventParam param_)
    {
        var countData = (UI_Mail.MailCountData)param_.param;

        switch (countData.currReceiveType)
        {
            case UI_Mail.MailReward_ReceiveType.All:
                CURR_MAIL_COUNT = countData.MailCount;
                break;
            case UI_Mail.MailReward_ReceiveType.One:
                CURR_MAIL_COUNT--;
                break;
        }
        MailCountUiSetting();
    }
    #endregion

    #region MailScroll
    /// <summary>
    /// Acts only with more than four mails, when the panel is more than one pivot above first_t_y
    /// and the clip offset is more than one pivot below first_p_y. It then sets the targets one
    /// pivot back: t_y = y - pivot and p_y = clip + pivot.
    /// </summary>
    private void MailListMove()
    {
        if (CURR_MAIL_COUNT > 4)
        {
            if (scrollPanel.transform.localPosition.y > first_t_y + pivot)
            {
                if (scrollPanel.clipOffset.y < first_p_y - pivot)
                {
                    t_y = scrollPanel.transform.localPosition.y - pivot;
                    p_y = scrollPanel.clipOffset.y + pivot;
                }
            }
        }
    }

    #endregion

    #endregion

    #region Util
    
    /// <summary>
    /// Once the panel y has reached t_y or the clip offset has reached p_y, both are snapped to
    /// those targets. After that, the panel still moves down by 10 and the clip offset up by 10 on
    /// each call.
    /// </summary>
    private void MailListMoveAction()
    {
        if (scrollPanel.transform.localPosition.y <= t_y || scrollPanel.clipOffset.y >= p_y)
        {
            scrollPanel.transform.localPosition = new Vector3(
                scrollPanel.transform.localPosition.x, t_y, scrollPanel.transform.localPosition.z);
            scrollPanel.clipOffset = new Vector2(scrollPanel.clipOffset.x, p_y);
        }

        float speed = 10;

        var vectorlocal = new Vector3(scrollPanel.transform.localPosition.x, scrollPanel.transform.localPosition.y - speed, scrollPanel.transform.localPosition.z);
        scrollPanel.transform.localPosition = vectorlocal;

        var vectorclip = new Vector2(scrollPanel.clipOffset.x, scrollPanel.clipOffset.y + speed);
        scrollPanel.clipOffset = vectorclip;
    }
    #endregion

    /// <summary>
    /// Closes the confirmation without raising any event. selectMailData keeps its value until the
    /// next SubPopupOn.
    /// </summary>
    public void MailSubPopupNo()
    {
        SubPopup.SetActive(false);
    }
}
