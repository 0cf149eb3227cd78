/*
 * A smaller reward slot with only a background, an icon and one label. initUI writes the icon and
 * a name or amount according to the reward type. Pressing the slot shows the shared reward tooltip
 * and releasing it hides the tooltip again. It has no count label, icon scaling, dimming or
 * effect, and it always uses the UI layer for the tooltip. Its widgets and press handlers are
 * wired in Awake.
 */
using UnityEngine;

/// <summary>
/// UI_Quest_Main - 리스트 스크롤뷰의 slot으로 출력될 Sprite, Label
/// </summary>

public class UI_Quest_RewardSlot_Tiny : MonoBehaviour
{
    private NGUIContainer ui_container;                                 // UIEventTrigger를 일일이 찾으면 느리기 때문에 사용
    private UISprite spt_icon_bg;
    private UISprite spt_icon;                                          // Slot용 Sprite 아이콘
    private UILabel lbl_text;                                           // Slot용 Label (이름 or 재화량)
    private BoxCollider col_button;                                     // 보상 타입이 아이템으로 표시되어 있다면 버튼 이벤트함수

    private string goodsName;
    private string icon_spritePath = string.Empty;
    private int reward_itemType = -1;

    private int reward_itemCount = -1;
    private int ref_questID = -1;


    #region 초기화 (공통)	
    void Awake()
    {
        initWidget();
    }

    private void initWidget()
    {
        if (ui_container == null)
        {
            // The container is built once around this transform and serves the trigger lookups
            // below.
            ui_container = new NGUIContainer(this.transform);
        }

        if (this.spt_icon_bg == null)
        {
            spt_icon_bg = this.transform.Find("spt_bg").GetComponent<UISprite>();
        }

        if (this.spt_icon == null)
        {
            spt_icon = this.transform.Find("spt_icon").GetComponent<UISprite>();
        }

        if (this.lbl_text == null)
        {
            lbl_text = this.transform.Find("lbl_text").GetComponent<UILabel>();
        }

        if (this.col_button == null)
        {
            col_button = this.GetComponent<BoxCollider>();
        }

        // The trigger is looked up under the object's own name. Each initWidget call appends one
        // more press/release pair, and Awake is its only caller.
        ui_container.GetNGUI<UIEventTrigger>(this.name).onPress.Add(
            new EventDelegate(Visible_ToolTip));

        ui_container.GetNGUI<UIEventTrigger>(this.name).onRelease.Add(
            new EventDelegate(Unvisible_ToolTip));

        SetVisible(true);

        goodsName = string.Empty;
        ref_questID = -1;
        // The label stays hidden until initUI sets a WEALTH reward.
        lbl_text.gameObject.SetActive(false);
    }
    #endregion 초기화(공통)


    #region 슬롯 UI 세팅
    /// <summary>
    /// Relies on the widgets found in Awake. A _questID of -1 (the default) turns off the manager
    /// check in IsReward_Mission.
    /// </summary>
    public void initUI(int _itemID, int _itemType, int _itemCount, string _spritePath, int _questID = -1)
    {
        ref_questID = _questID;

        if (spt_icon != null)
        {
            CommonMethod.SetSprite(spt_icon, _spritePath);
            icon_spritePath = _spritePath;
        }

        switch (_itemType)
        {
            case (int)E_ITEM_TYPE.WEALTH:                                                       //0
                TableDataWealth temp_Wealth = TableManager.instance.tableDataWealth.GetData(_itemID);
                if (temp_Wealth != null)
                {
                    goodsName = CommonMethod.GetLocalText(temp_Wealth.name_kor);
                }

                // The amount is formatted with separators, for example 25000 becomes 25,000.
                string str = _itemCount.ToString("#,##0");
                lbl_text.text = str;
                break;
            case (int)E_ITEM_TYPE.ITEM_N:										                // 아이템(일반) - 1
                TableDataBaseItem tableBase_Item = TableManager.instance.tableBaseItemInfo.GetData(_itemID);
                if (tableBase_Item != null)
                {
                    // Item names are written but then hidden below; they serve only as the tooltip
                    // title.
                    lbl_text.text = CommonMethod.GetLocalText(tableBase_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.ITEM_S:										                // 재료 - 2
                TableDataMaterialItem tableResource_Item = TableManager.instance.tableMaterialItem.GetData(_itemID);
                if (tableResource_Item != null)
                {
                    lbl_text.text = CommonMethod.GetLocalText(tableResource_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.ITEM_C:										                // 코인 - 3
                TableDataUpgradeItem tableUpgrade_Item = TableManager.instance.tableDataUpgradeItem.GetData(_itemID);
                if (tableUpgrade_Item != null)
                {
                    lbl_text.text = CommonMethod.GetLocalText(tableUpgrade_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.PAPERPIECE:										           // 종이조각 - 4
                lbl_text.text = string.Empty;
                break;
            case (int)E_ITEM_TYPE.GAMECUBE:								                      // 게임큐브 - 5
                // Game cube and any unlisted type keep whatever text the label already had.
                break;
        }

        if(_itemType == (int)E_ITEM_TYPE.WEALTH)
        {
            lbl_text.gameObject.SetActive(true);
        }
        else
        {
            lbl_text.gameObject.SetActive(false);
        }

        // Stored for Visible_ToolTip to read on press.
        reward_itemType = _itemType;
        reward_itemCount = _itemCount;
    }
    #endregion
    

    #region 보상 슬롯 UI출력, 툴팁표시
    /// <summary>
    /// 활성화, 비활성화
    /// </summary>
    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    // 툴팁
    private bool IsReward_Mission()
    {
        // A negative id skips the manager call and returns false.
        if (ref_questID < 0)
            return false;

        return QuestGuideManager.instance.IsReward_Mission(ref_questID);
    }

    public void Visible_ToolTip()
    {
        // A press on a slot whose quest reports true shows nothing and leaves the tooltip as it
        // was.
        if (IsReward_Mission()) { return; }

        string tool_title = string.Empty;
        string tool_desc = string.Empty;
        
        switch (reward_itemType)
        {
            case (int)E_ITEM_TYPE.WEALTH:
                tool_title = goodsName;
                tool_desc = lbl_text.text;
                break;
            default:
                tool_title = lbl_text.text;
                // For a non-WEALTH reward with count 3 the description is "3"; a count of 0 or
                // less leaves it empty.
                if (reward_itemCount > 0)
                {
                    tool_desc = reward_itemCount.ToString();
                }
                break;
        }
        
        // This is the same call the larger slot makes, but with the layer fixed to UI;
        // col_button's height is read here.
        UI_Reward_Tooltip.instance.Set_ItemTooltip(this.gameObject
            , icon_spritePath
            , tool_title
            , tool_desc
            , col_button.size.y
            , LayerMask.NameToLayer("UI"));
        UI_Reward_Tooltip.instance.Visible(true);
    }

    public void Unvisible_ToolTip()
    {
        // Hides the shared tooltip on every release, whether or not the press showed it.
        UI_Reward_Tooltip.instance.Visible(false);
    }
    #endregion
}
