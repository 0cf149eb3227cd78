/*
 * Lets the player choose how many skill points to buy with plus and minus buttons, shows the total
 * price and sends the purchase. InitPopupBuyPoint reads a fixed wealth-cost row for the currency
 * and unit price, stores the purchase cap in orgRemainPoint and clears the selection. The buttons
 * call SetAddNum, which keeps curUsePoint between minCount and the cap, recomputes cost and
 * toggles the buttons. OnClick_BuyPoint checks the cap, the selection and the balance before
 * sending.
 */
using UnityEngine;

/// <summary>
/// 스킬 포인트를 구매하는 UI
/// </summary>
public class UI_PoupBuyPoint : MonoBehaviour
{
    public GameObject group_popup;
    public GameObject obj_noTouch_bg;

    public UI_ChangeBuyPointBtn btn_minus;
    public UI_ChangeBuyPointBtn btn_plus;

    public UILabel lb_point;
    public UILabel lb_cost;
    public UISprite icon_wealth;

    private int curUsePoint = 0;
    private int minCount = 0;
    private int cost = 0;
    /// <summary>
    /// Purchase cap, set from maxPoint on each init; SetAddNum and OnClick_BuyPoint refuse every
    /// change when it is 0 or less.
    /// </summary>
    private int orgRemainPoint = 10;

    private TableDataWealthCost<int> tableWealthCost;
    private WealthType costType;

    public void OpenPopup(int maxPoint)
    {
        if (group_popup != null)
        {
            group_popup.SetActive(true);

            InitPopupBuyPoint(maxPoint);
        }

        if (obj_noTouch_bg != null)
        {
            obj_noTouch_bg.SetActive(true);
        }

        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SKILL_BUY_POINT, new EventDelegate(CloseEvent));
    }

    public void ClosePopup()
    {
        SupportManager.instance.CloseUI();
    }

    private void CloseEvent()
    {
        if (group_popup != null)
        {
            group_popup.SetActive(false);
        }

        if (obj_noTouch_bg != null)
        {
            obj_noTouch_bg.SetActive(false);
        }
    }

    #region Init_Func

    public void InitPopupBuyPoint(int maxPoint)
    {
        tableWealthCost = TableManager.instance.tableDataWealthCost.GetData(50000004, 1);
        // With no row, the method returns before the cap, cost, selection or buttons are reset.
        if (tableWealthCost == null)
            return;

        costType = (WealthType)tableWealthCost.wealth_type;

        //  아이콘 셋팅
        SetIcon(tableWealthCost.wealth_type);

        // 구매 비용 초기화
        cost = 0;
        SetCost(0);

        // 보유 수 셋팅
        orgRemainPoint = maxPoint;
        // Resets the selection to minCount (0) and shows it.
        curUsePoint = minCount;
        SetPoint(minCount);

        // 버튼 초기화
        btn_minus.InitBtn_BuyPoint(this, false);
        btn_plus.InitBtn_BuyPoint(this, true);
    }

    private void SetIcon(int _wealth_id)
    {
        string path = GameItem.instance.GetItemIconPath(ProductType.Goods, _wealth_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
        CommonMethod.SetSprite(icon_wealth,path);
    }

    private void SetCost(int _cost)
    {
        if (lb_cost)
        {
            lb_cost.text = CommonMethod.GetCommaText(_cost);
        }

        long haveCost = 0;
        haveCost = NetworkData.UserInfo.instance.GetGoods(costType);

        // The test reads the cost field rather than _cost, so callers must assign the field before
        // calling.
        if(cost>haveCost)
        {
            lb_cost.color = new Color(223 / 255f, 71 / 255f, 42 / 255f);
        }
        else
        {
            lb_cost.color = Color.white;
        }
    }

    private void SetPoint(int _point)
    {
        if (lb_point)
        {
            lb_point.text = _point.ToString();
        }
    }


    private void EnableButtonImage(GameObject btn, bool isEnable)
    {
        UIButton tempBtn = btn.GetComponent<UIButton>();
        if (tempBtn == null)
            return;

        tempBtn.isEnabled = isEnable;
    }

    private void EnableChangeStatusButton(bool isEnabled, bool isPlus)
    {
        if(isPlus)
        {
            EnableButtonImage(btn_plus.gameObject,isEnabled);
        }
        else
        { 
            EnableButtonImage(btn_minus.gameObject, isEnabled);
        }
    }

    private void PossibleChangeStatus(int remain, bool isPlus)
    {
        bool isEnabled = false;

        // Enables the button only when remain is above zero.
        if(remain<=0)
        {
            isEnabled = false;
        }
        else
        {
            isEnabled = true;
        }

        EnableChangeStatusButton(isEnabled,isPlus);
    }

    #endregion

    /// <summary>
    /// 원하는 양만큼 더해준다.
    /// </summary>
    /// <param name="count">ex: 1 혹은 -1 </param>
    public void SetAddNum(int count)
    {
        int nRemain = orgRemainPoint - curUsePoint;

        // With no cap, the selection is forced to 0 and nothing on screen is updated.
        if (orgRemainPoint <= 0)
        {
            curUsePoint = 0;
            return;
        }

        //현재 구매한 수가 보유 가능한 수 보다 큰데 +를 누를 경우
        if (curUsePoint >= orgRemainPoint && count > 0)
        {
            return;
        }

        //현재 구매한 수가 0이하인데 -를 누를 경우
        if (curUsePoint <= minCount && count < 0)
        {
            return;
        }
            
        if (count > 0 && 0 > (orgRemainPoint - count))
        {
            curUsePoint = 0;
            count = (orgRemainPoint - count);
        }

        // For example, with a cap of 5, a selection of 2 and count +1, the selection becomes 3,
        // cost becomes 3 times cost_value and 2 points remain. At a selection of 5 the plus button
        // is disabled, and further plus clicks return early.
        curUsePoint += count;
        nRemain = orgRemainPoint - curUsePoint;


        SetPoint(curUsePoint);
        cost = curUsePoint * tableWealthCost.cost_value;
        SetCost(cost);

        // The plus button depends on the points left under the cap, and the minus button on the
        // current selection.
        PossibleChangeStatus(nRemain, true);
        PossibleChangeStatus(curUsePoint,false);
    }

    #region ButtonEvent

    public void OnClick_BuyPoint()
    {
        if (NetworkManager.instance.UseNetwork == false)
        {
            LogMgr.LogWarning(LogEnum.Default, "SelectPoint == {0}", curUsePoint);
            return;
        }

        if (orgRemainPoint <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Skill_Point_Buy_Max"));
            return;
        }

        if (curUsePoint <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Skill_Point_NotSelet"));
            return;
        }

        // The balance compared here is the Crystal balance, read when the button is clicked.
        WealthType costType = WealthType.Crystal;

        if (cost > NetworkData.UserInfo.instance.GetGoods(costType))
        {
            string costMsg = CommonMethod.GetLocalText("IDS_Skill_Point_Buy_Fail");
         
            CommonMethod.CreateEventOpenTooltip(costMsg);

            return;
        }

        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Skill_Point_Buy(MMO.WorldMap_CM_Protocol.CM_SKILL_POINT_BUY, curUsePoint));
        }

        // Clears the selection after sending. SetAddNum(0) then shows 0 and a cost of 0, disables
        // minus and enables plus while the cap is positive.
        curUsePoint = 0; cost = 0;
        SetAddNum(0);
    }

    public void OnClick_Cancel()
    {
        if (UI_SkillManagement.instance != null)
        {
            // Same reset before closing, so the next open starts from an empty selection.
            curUsePoint = 0; cost = 0;
            SetAddNum(0);
            UI_SkillManagement.instance.ClosePopup_BuyPoint();
        }
    }

    #endregion
}
