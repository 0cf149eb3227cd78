/*
 * Two-button confirmation popup that shows a price on the confirm button and, if asked, how much
 * of that currency or item the player owns. EventOpenPopup fills the labels from
 * EventParamPopupTwoBtnCost and keeps the parameter. It then picks the cost icon and layout by
 * cost type, calls SetHaveCost, and registers the popup with SupportManager.OpenUIPopup, handing
 * it CloseEventCancel and CloseEventConfirm. The button handlers do not run the caller's callbacks
 * themselves; they pass a CONFIRM or CANCEL type to SupportManager.CloseUI, and the stored
 * callbacks run in CloseEventConfirm or CloseEventCancel. IsOpen links the two close paths, so
 * EventClosePopup only asks SupportManager to close a popup it still counts as open.
 */
using UnityEngine;
using UICommonEvent;

public class EventParamPopupTwoBtnCost : EventManager.EventParam
{
    public string title;
    public string content;
    public int cost;
    public string cost_desc;
    public int cost_id;
    public UI_Common.CostType cost_type;
    public bool isShow_haveCost;
    public OnClickConfirm onConfirmMethod;
    public OnClickCancel onCancelMethod;
}

public class UI_Popup_TowButton_Cost : MonoBehaviour {

    private UILabel label_title;
    private UILabel label_content;
    private UILabel label_cost;
    private UILabel label_cost_desc;
    private UISprite icon_cost;

    // have_cost
    private GameObject obj_have_cost;
    private UISprite icon_have_cost;
    private UILabel label_have_cost_value;

    /// <summary>
    /// True from the end of EventOpenPopup until either close path runs.
    /// </summary>
    public bool IsOpen = false;
    /// <summary>
    /// Parameter from the latest open; the close methods read their callbacks from here.
    /// </summary>
    private EventParamPopupTwoBtnCost data;

    void Awake()
    {
        label_title = transform.Find("Frame/LabelTitle").GetComponent<UILabel>();
        label_content = transform.Find("Frame/LabelContent").GetComponent<UILabel>();
        label_cost = transform.Find("Frame/ConfirmButton/LabelCost").GetComponent<UILabel>();
        icon_cost = transform.Find("Frame/ConfirmButton/SpriteIcn").GetComponent<UISprite>();
        label_cost_desc = transform.Find("Frame/ConfirmButton/Label_CostDesc").GetComponent<UILabel>();

        // have_cost
        obj_have_cost = transform.Find("Frame/HaveCost").gameObject;
        label_have_cost_value = transform.Find("Frame/HaveCost/lb_have_cost_value").GetComponent<UILabel>();
        icon_have_cost = transform.Find("Frame/HaveCost/icon_have_cost").GetComponent<UISprite>();
    }

    void Start()
    {
        Initialize();
        RegisterEventObject();
        LocalTextSetting();
    }

    void Initialize()
    {

    }

    void LocalTextSetting()
    {
        // The owned-item caption is optional in the prefab, so it is only localized when that
        // child exists.
        if(transform.Find("Frame/HaveCost/lb_have_cost_desc") != null)
        {
            transform.Find("Frame/HaveCost/lb_have_cost_desc").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Msg_OwnItem");
        }
    }

    void RegisterEventObject()
    {
        EventManager.EventObject evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_BLOCK,
            (int)EventManager.EventID.CONTENT_OPEN_POPUP_TWO_BTN_COST, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

        evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_TWO_BTN_COST, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    void EventOpenPopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        EventParamPopupTwoBtnCost param = event_param_ as EventParamPopupTwoBtnCost;
        data = param;
        if (label_title)
        {
            label_title.text = param.title;
        }

        if (label_content)
        {
            label_content.text = param.content;
        }

        if (label_cost)
        {
            label_cost.text = CommonMethod.GetCommaText(param.cost);
        }

        // When a description is present, the cost number moves to x 108 and the icon to x 132; the
        // cost-type branches below may move them again.
        if(label_cost_desc)
        {
            label_cost_desc.text = param.cost_desc;
            label_cost_desc.alignment = NGUIText.Alignment.Left;
            label_cost.transform.localPosition = new Vector3(108f, 0f, 0f);
        }

        if(icon_cost)
        {
            icon_cost.transform.localPosition = new Vector3(132f, 0f, 0f);
        }

        // The cost type picks the icon source: WEALTH reads IconImage from the wealth table,
        // MATERIALITEM and RESTORE_ITEM read spriteName from the material table, and CASH hides
        // the icon.
        if (param.cost_type == UI_Common.CostType.WEALTH)
        {
            var tabledata = TableManager.instance.tableDataWealth.GetData(param.cost_id);
            if (tabledata != null)
            {
                if (icon_cost)
                {
                    icon_cost.gameObject.SetActive(true);
                    CommonMethod.SetSprite(icon_cost, tabledata.IconImage);
                }
                else
                    icon_cost.gameObject.SetActive(false);
            }
            else
            {
                // With no table row for cost_id, no icon sits beside the description, so the
                // description is centered.
                if (label_cost_desc)
                {
                    label_cost_desc.alignment = NGUIText.Alignment.Center;
                }
                icon_cost.gameObject.SetActive(false);
            }
        }
        else if (param.cost_type == UI_Common.CostType.MATERIALITEM)
        {
            var tabledata = TableManager.instance.tableMaterialItem.GetData(param.cost_id);
            if (tabledata != null)
            {

                if (icon_cost)
                {
                    icon_cost.gameObject.SetActive(true);
                    CommonMethod.SetSprite(icon_cost, tabledata.spriteName);

                    // Inside an open shop the material icon sits at x 58 instead of x 132.
                    if (UI_StoreManager.instance != null && UI_StoreManager.instance.IsShop)
                    {
                        icon_cost.transform.localPosition = new Vector3(58f, 0f, 0f);
                    }
                }
                else
                    icon_cost.gameObject.SetActive(false);
            }
            else
            {
                if (label_cost_desc)
                {
                    label_cost_desc.alignment = NGUIText.Alignment.Center;
                }
                icon_cost.gameObject.SetActive(false);
            }

        }
        else if(param.cost_type == UI_Common.CostType.CASH)
        {
            // Cash prices get the nation cash code as a prefix; this overwrites the plain comma
            // text set above.
            label_cost.text = GameOption.instance.GetNationCashCode() + CommonMethod.GetCommaText(param.cost);
            icon_cost.gameObject.SetActive(false);
        }
        else if (param.cost_type == UI_Common.CostType.RESTORE_ITEM)
        {
            if (icon_cost != null)
            {
                // The icon starts hidden and only comes back when the material table has a row for
                // cost_id; either way it ends at x 20, with the cost label at x -20.
                icon_cost.gameObject.SetActive(false);

                var tabledata = TableManager.instance.tableMaterialItem.GetData(param.cost_id);
                if (tabledata != null)
                {
                    icon_cost.gameObject.SetActive(true);
                    CommonMethod.SetSprite(icon_cost, tabledata.spriteName);
                }
                
                icon_cost.transform.localPosition = new Vector3(20f, 0f, 0f);
            }
            if (label_cost != null)
            {
                label_cost.transform.localPosition = new Vector3(-20f, 0f, 0f);
            }
        }

        // This runs after the confirm-button layout and uses the separate HaveCost objects, so it
        // does not move the price.
        SetHaveCost(param.isShow_haveCost, param.cost_type, param.cost_id);

        IsOpen = true;


        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON_COST,
            new EventDelegate(CloseEventCancel),
            new EventDelegate(CloseEventConfirm));

    }

    void EventClosePopup(EventManager.EventParam event_param_)
    {
        // A popup already closed through CloseEventConfirm or CloseEventCancel has IsOpen false,
        // so here only the object is hidden and CloseUI is not called again.
        if (IsOpen)
        {
            IsOpen = false;
            SupportManager.instance.CloseUI(UI_Popup_CommonType.Type.COST_TWO_BTN);
        }

        gameObject.SetActive(false);
    }

    public void OnClickPopupConfirm()
    {
        // During a tutorial, a confirm click also moves the tutorial forward one step before the
        // popup closes.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }

        SupportManager.instance.CloseUI(UI_Popup_CommonType.Type.CONFIRM);
    }

    public void OnClickPopupCancel()
    {

        SupportManager.instance.CloseUI(UI_Popup_CommonType.Type.CANCEL);
    }

    public void CloseEventConfirm()
    {
        // Runs the confirm callback stored at open, if there is one, then hides the popup;
        // clearing IsOpen makes a later close event skip SupportManager.
        if (data != null)
        {
            if (data.onConfirmMethod != null)
            {
                data.onConfirmMethod();
            }
            
        }
        IsOpen = false;
        gameObject.SetActive(false);
    }
    public void CloseEventCancel()
    {       
        if (data != null)
        {
            if (data.onCancelMethod != null)
                data.onCancelMethod();
        }
        IsOpen = false;
        gameObject.SetActive(false);
    }
    
    // Have_cost 보유 재화 설정
    void SetHaveCost(bool _isShow, UI_Common.CostType _cost_type, int _cost_id)
    {
        // 보여줄지 결정
        if (obj_have_cost != null)
            obj_have_cost.SetActive(_isShow);
        
        // 보여줄 때만 동작하도록
        if(_isShow == true)
        {
            // Only WEALTH and MATERIALITEM costs set an owned amount; for other types the panel is
            // shown with whatever it held before.
            if (_cost_type == UI_Common.CostType.WEALTH)
            {
                // cost_id is also cast to WealthType to read the player's goods, so wealth table
                // IDs must match the enum values.
                TableDataWealth tableData = TableManager.instance.tableDataWealth.GetData(_cost_id);
                // Icon (이미지)
                if (tableData != null & icon_have_cost != null)
                    CommonMethod.SetSprite(icon_have_cost, tableData.IconImage);
                // Cost (숫자)
                long have_cost = NetworkData.UserInfo.instance.GetGoods((WealthType)_cost_id);
                if(label_have_cost_value != null)
                    label_have_cost_value.text = CommonMethod.GetCommaText(have_cost);
            }
            else if (_cost_type == UI_Common.CostType.MATERIALITEM)
            {
                // Material amounts come from GetItemAmount_UniqueID and are shown with ToString,
                // without the comma formatting used for wealth.
                TableDataMaterialItem tableData = TableManager.instance.tableMaterialItem.GetData(_cost_id);
                // Icon (이미지)
                if (tableData != null & icon_have_cost != null)
                    CommonMethod.SetSprite(icon_have_cost, tableData.spriteName);
                // Cost (숫자)
                int have_cost = GameItem.instance.GetItemAmount_UniqueID(_cost_id);
                if (label_have_cost_value != null)
                    label_have_cost_value.text = have_cost.ToString();
            }
        }
    }
}
