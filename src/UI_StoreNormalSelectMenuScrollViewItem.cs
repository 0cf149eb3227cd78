/*
 * A shop category tab button. SetScrollItem passes a TableDataShopCategory to SetInfo, which
 * stores the category id and localized name and sets both labels and the button and icon sprites.
 * Awake finds the Select and UnSelect children and registers EventSetMenuTypeButton on INIT_STORE
 * for the Normal tab; the event's int category decides which child shows. CreateEventOnClick
 * raises STORE_SET_MENU_BUTTON with this tab's category and advances the tutorial while one is
 * running.
 */
using UnityEngine;

public class UI_StoreNormalSelectMenuScrollViewItem : UI_ScrollItem
{
    NGUIContainer ui_container = null;
    const string LB_SELECT = "Select/Label";
    const string LB_UNSELECT = "UnSelect/Label";
    const string SPT_BTN = "SpriteBtn";
    const string SPT_ICON = "SpriteIcon";
    const string SPT_NOTICE = "SpriteNotice";

    public E_StoreItemType type;
    /// <summary>
    /// Compared against the event's category in EventSetMenuTypeButton and sent by
    /// CreateEventOnClick; it stays 0 until SetInfo runs.
    /// </summary>
    int category = 0;
    string category_name = "";
    GameObject select = null;
    GameObject unselect = null;
    
    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_SELECT);
        ui_container.GetNGUI<UILabel>(LB_UNSELECT);
        ui_container.GetNGUI<UISprite>(SPT_BTN);
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UISprite>(SPT_NOTICE);

        select = transform.Find("Select").gameObject;
        unselect = transform.Find("UnSelect").gameObject;

        RegisterEvent();
    }

    public override void SetScrollItem(object info_)
    {
        TableDataShopCategory _data = info_ as TableDataShopCategory;
        // Data that is not a category is ignored, and base.SetScrollItem is skipped.
        if (_data == null) return;

        SetInfo(_data.category_id, _data.order, _data.category_name, _data.btn_image, _data.btn_icon);

        base.SetScrollItem(info_);
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.INIT_STORE, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Normal, EventSetMenuTypeButton, true);
    }

    public void SetInfo(int category_, int order_, string category_name_, string sprite_btn_, string sprite_icon)
    {
        category = category_;
        category_name = CommonMethod.GetLocalText(category_name_);

        // Both label states get the same text, so the name reads the same whether the tab is
        // selected or not.
        ui_container.GetNGUI<UILabel>(LB_SELECT).text = category_name;
        ui_container.GetNGUI<UILabel>(LB_UNSELECT).text = category_name;

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_BTN), sprite_btn_);
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), sprite_icon);
    }

    public void CreateEventOnClick()
    {
        EventManager.Event _eventData = EventManager.instance.CreateEvent((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_SET_MENU_BUTTON, EventManager.eEventDisseminate.None);
        _eventData.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        _eventData.event_param.param = category;
        EventManager.instance.RegisterEvent(_eventData);
        
        if (TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    //탭버튼 설정
    private void EventSetMenuTypeButton(EventManager.EventParam param_)
    {
        if (param_ == null) return;

        // param_.param must box an int, or the cast throws InvalidCastException. When both
        // children exist, exactly one of Select and UnSelect is shown. Unity's null check also
        // skips a destroyed child.
        if (select)
        {
            select.SetActive(category == (int)param_.param);
        }

        if (unselect)
        {
            unselect.SetActive(!(category == (int)param_.param));
        }

        ui_container.GetNGUI<UISprite>(SPT_NOTICE).gameObject.SetActive(StoreData.IsTicketItems(category));
    }

    
}
