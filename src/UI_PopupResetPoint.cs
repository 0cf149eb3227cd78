/*
 * Shows a popup that resets spent skill points, either for the selected skill with its runes or
 * for every skill at once, and sends the reset request. OpenPopup shows the group and the no-touch
 * background, fills both reset slots from the chosen skill and registers CloseEvent with
 * SupportManager. The slot choice is kept in selectSlotType. Each change reselects the marks and
 * recomputes need_cost and need_cost_type, which OnClick_Confirm later checks against the player's
 * goods.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인게임 스킬포인트 중 하나를 초기화 시키는 팝업창
/// </summary>
public class UI_PopupResetPoint : MonoBehaviour
{
    #region MemberPrivate

    public GameObject group_popup;
    public GameObject obj_noTouch_bg;

    public UI_ResetPointSlot resetSlot_part;
    public UI_ResetPointSlot resetSlot_all;

    public UILabel lb_needCost;
    public UISprite icon_cost;

    #endregion MemberPrivate

    #region MemberProtected

    private CSkillV selectSkill;

    /// <summary>
    /// Defaults to Part and is not reset on open, so reopening keeps the last choice.
    /// </summary>
    private SKILL_RESETSLOT_TYPE selectSlotType;

    /// <summary>
    /// Currency id taken from reset_costType of the selected skill's current-level row; it is used
    /// for both Part and All.
    /// </summary>
    private int need_cost_type = 0;
    /// <summary>
    /// Total reset cost shown; it keeps the previous total when SetNeedCost returns early.
    /// </summary>
    private int need_cost = 0;

    public enum SKILL_RESETSLOT_TYPE
    {
        Part = 0,
        All,
    }

    #endregion MemberProtected

    public void OpenPopup(CSkillV _selectSkill)
    {
        if (group_popup != null)
        { 
            group_popup.SetActive(true);

            InitPopupResetPoint(_selectSkill);
        }

        if(obj_noTouch_bg!=null)
        {
            obj_noTouch_bg.SetActive(true);
        }

        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SKILL_RESET, new EventDelegate(CloseEvent));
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

    public void InitPopupResetPoint(CSkillV _selectSkill)
    {
        selectSkill = _selectSkill;

        if(resetSlot_part!=null)
        {
            resetSlot_part.InitSlot_Part(_selectSkill);
        }

        if(resetSlot_all!=null)
        {
            resetSlot_all.InitSlot_All(_selectSkill);
        }

        SelectSlot(selectSlotType);

        SetNeedCost(selectSlotType,selectSkill);
    }

    /// <summary>
    /// Exactly one slot shows its mark: Part marks the part slot, and any other value marks the all
    /// slot.
    /// </summary>
    private void SelectSlot(SKILL_RESETSLOT_TYPE _type)
    {
        bool isPart = true;

        if (_type == SKILL_RESETSLOT_TYPE.Part)
        {
            isPart = true;
        }
        else
        { 
            isPart = false;
        }

        if(resetSlot_part!=null)
        {
            resetSlot_part.SetSelectMark(isPart);
        }

        if (resetSlot_all != null)
        {
            resetSlot_all.SetSelectMark(!isPart);
        }
    }

    public void SetNeedCost_Text(int _type, int _cost)
    {
        if(lb_needCost!=null)
        {
            lb_needCost.text = CommonMethod.GetCommaText(_cost);
        }

        long haveCost = 0;

        if (icon_cost != null)
        {
            string iconRoute = GameItem.instance.GetItemIconPath(ProductType.Goods, _type, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
            CommonMethod.SetSprite(icon_cost, iconRoute);
        }

        // The label takes the warning color when _cost exceeds the held amount of that wealth
        // type, and white otherwise.
        haveCost = NetworkData.UserInfo.instance.GetGoods((WealthType)_type);

        if(_cost>haveCost)
        {
            lb_needCost.color = new Color(223 / 255f, 71 / 255f, 42 / 255f);
        }
        else
        {
            lb_needCost.color = Color.white;
        }
    }

    public void SetNeedCost(SKILL_RESETSLOT_TYPE _type,CSkillV _info)
    {
        // A missing level-up row returns before anything changes.
        TableDataSkillLevelUp<int> table = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, (int)_info.Lv);
        if (table == null)
            return;

        need_cost_type = table.reset_costType;

        if (_type == SKILL_RESETSLOT_TYPE.Part)
        {
            // For example, a reset_costValue of 100 plus two rune rows costing 20 and 30 gives
            // 150.
            need_cost = CalculateCost_Skill(_info);
            need_cost += CalculateCost_Rune(_info);
        }
        else if(_type == SKILL_RESETSLOT_TYPE.All)
        {
            need_cost = CalculateCost_All();
        }
        else
        {
            return;
        }

        SetNeedCost_Text(table.reset_costType, need_cost);
    }

    private int CalculateCost_Skill(CSkillV _info)
    {
        int cost = 0;

        if(_info==null)
        {
            return cost;
        }

        TableDataSkillLevelUp<int> table = TableManager.instance.tableSkillLevelUp.GetData(_info.ID,(int) _info.Lv);
        if (table == null)
            return 0;

        cost = table.reset_costValue;
        return cost;
    }

    private int CalculateCost_Rune(CSkillV _info)
    {
        int cost = 0;

        if(_info==null)
        {
            return cost;
        }

        for(int i=0;i<_info.Rune.Count;i++)
        {
            // Runes without a table row at their current level add nothing.
            TableDataBaseRune<int> table = TableManager.instance.tableDataBaseRune.GetData(_info.Rune[i].ID, _info.Rune[i].Value);
            if (table == null)
                continue;

            cost+= table.reset_costValue;
        }

        return cost;
    }

    private int CalculateCost_All()
    {
        int cost = 0;

        // Sums the skill and rune reset costs over the active list, every passive group and the
        // metamorphosis list; the result is 0 when UI_SkillManagement is absent.
        if(UI_SkillManagement.instance!=null)
        {
            for(int i=0;i<UI_SkillManagement.instance.listActiveSkill.Count;i++)
            {
                cost += CalculateSkillCost(UI_SkillManagement.instance.listActiveSkill[i]);
            }

            foreach(KeyValuePair<int,List<CSkillV>> item in UI_SkillManagement.instance.dicPassiveGroupInfo)
            {
                for(int i=0;i<item.Value.Count;i++)
                {
                    cost += CalculateSkillCost(item.Value[i]);
                }
            }

            for (int i = 0; i < UI_SkillManagement.instance.listMetamorphosisSkill.Count; i++)
            {
                cost += CalculateSkillCost(UI_SkillManagement.instance.listMetamorphosisSkill[i]);
            }
        }

        return cost;
    }

    private int CalculateSkillCost(CSkillV skill)
    {
        int cost = 0;
        cost += CalculateCost_Skill(skill);
        cost += CalculateCost_Rune(skill);
        return cost;
    }

    #endregion

    #region ButtonEvent

    public void OnClick_SelectSlot_Part()
    {
        selectSlotType = SKILL_RESETSLOT_TYPE.Part;
        SelectSlot(selectSlotType);

        SetNeedCost(selectSlotType,selectSkill);
    }

    public void OnClick_SelectSlot_All()
    {
        selectSlotType = SKILL_RESETSLOT_TYPE.All;
        SelectSlot(selectSlotType);

        SetNeedCost(selectSlotType, selectSkill);
    }

    public void OnClick_Cancel()
    {
        if(UI_SkillManagement.instance!=null)
        {
            UI_SkillManagement.instance.ClosePopup_ResetPoint();
        }
    }

    public void OnClick_Confirm()
    {
        if(NetworkManager.instance.UseNetwork == false)
        {
            return;
        }

        // Uses the need_cost and need_cost_type last computed by SetNeedCost.
        if(need_cost>NetworkData.UserInfo.instance.GetGoods((WealthType)need_cost_type))
        {
            string costMsg = CommonMethod.GetLocalText("IDS_Skill_Point_Reset_Fail");
            CommonMethod.CreateEventOpenTooltip(costMsg);
            return;
        }

        if (selectSlotType == SKILL_RESETSLOT_TYPE.Part)
        {
            // 부분 초기화 패킷 요청
            if(resetSlot_part.point == 0)
            {
                // A part reset whose slot shows no points gets a nothing-to-reset tooltip and
                // sends nothing.
                string nothing = CommonMethod.GetLocalText("IDS_Skill_Reset_Part_Noting");
                CommonMethod.CreateEventOpenTooltip(nothing);
                return;
            }

            if (WorldMap_PacketManager.instance != null)
            {
                // Mode 0 resets the selected skill; mode 1 below resets all skills, with 0 in the
                // skill field.
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Skill_Point_Init(MMO.WorldMap_CM_Protocol.CM_SKILL_POINT_INIT, 0, selectSkill.ID));
            }
        }
        else
        {
            // 전체 초기화 패킷 요청
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Skill_Point_Init(MMO.WorldMap_CM_Protocol.CM_SKILL_POINT_INIT,1,0));
            }
        }

    }
    #endregion
}
