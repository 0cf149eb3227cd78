/*
 * Shows an upgrade popup for one skill, or for one rune of a skill, and sends the level-up request
 * when the button is clicked. Either OpenPopup overload stores the skill, the optional rune and
 * the tab in fields. It registers CloseEvent with SupportManager on the first open and passes
 * control to an InitDesc method for that kind. Each InitDesc method fills the name, description,
 * point cost, next-level stats, slot and button state from the skill or rune tables. It also
 * writes needUpgradePoint, which CheckPoint later compares with the point counts in
 * UI_SkillManagement. Child references are found lazily by InitObjectLink and can stay null.
 */
using UnityEngine;

/// <summary>
/// 스킬 업그레이드 팝업창
/// </summary>
public class UI_PanelUpgradeSkill : MonoBehaviour
{
    #region Member_GameObject

    /// <summary>
    /// Found by InitObjectLink under Group_Popup; if it is missing, both OpenPopup overloads do
    /// nothing, and every other child lookup sits under this root.
    /// </summary>
    private GameObject group_popup;
    private UI_SkillUpgradeSlot skill_slot;
    private UI_SkillUpgradeStatusView status_view;
    private UILabel lb_name;
    private UILabel lb_desc;
    private UILabel lb_needAmount;
    private UIButton btn_open_upgradeSkill;
    private GameObject obj_dimmed;

    #endregion Member_GameObject

    /// <summary>
    /// Set once InitObjectLink has run, so the child lookups happen once whether Awake or an
    /// OpenPopup call comes first; it is set even when lookups fail, so they are not retried.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Skill shown by the popup; it is also handed to the slot and read for its ID when the
    /// level-up request is built.
    /// </summary>
    private CSkillV skill_data;
    /// <summary>
    /// Non-null only after the rune overload opens the popup; together with tab_type it selects the
    /// rune branch of OnClick_UpgradeSkill.
    /// </summary>
    private VInfo rune_data;
    private SKILLTAB tab_type;
    /// <summary>
    /// Point cost of the next level, written by SetNeedPoint or SetNeedPoint_Rune and checked by
    /// CheckPoint; it keeps the previous value when the table row is missing.
    /// </summary>
    private int needUpgradePoint = 0;

    public void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    public void OpenPopup(CSkillV _info, SKILLTAB _type)
    {
        // Repeats the Awake guard because OpenPopup can be called on this component before Awake
        // has run.
        if (isInit == false)
        {
            InitObjectLink();
        }

        if (group_popup != null)
        {
            skill_data = _info;
            // Clears any rune from an earlier open so the upgrade click takes the skill branch.
            rune_data = null;
            tab_type = _type;
            // Registers with SupportManager only when the group was hidden, so calling OpenPopup
            // again while it is visible refreshes the contents without a second registration.
            if (group_popup.activeSelf == false)
            {
                group_popup.SetActive(true);
                SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SKILL_UPGRADE_SKILL, new EventDelegate(CloseEvent));
            }

            // Active and Rune tabs both use the active-damage view, and Passive and Metamorphosis
            // use the passive view; any other tab value leaves the previous contents in place.
            if(_type == SKILLTAB.Active||_type==SKILLTAB.Rune)
                InitDesc_Active(_info, _type);
            else if(_type == SKILLTAB.Passive||_type==SKILLTAB.Metamorphosis)
                InitDesc_Passive(_info, _type);
        }
    }

    public void OpenPopup(CSkillV _info, VInfo _rune)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        if (group_popup != null)
        {
            skill_data = _info;
            rune_data = _rune;
            tab_type = SKILLTAB.Rune;
            if (group_popup.activeSelf == false)
            {
                group_popup.SetActive(true);
                SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SKILL_UPGRADE_SKILL, new EventDelegate(CloseEvent));
            }

            // The rune's current level is carried in its Value field.
            InitDesc_Rune(_rune);
        }
    }

    public void ClosePopup()
    {
        // Closing goes through SupportManager; CloseEvent is the delegate registered at open, and
        // all it does is hide the group.
        SupportManager.instance.CloseUI();
    }

    private void CloseEvent()
    {
        if (group_popup != null)
        {
            group_popup.SetActive(false);
        }
    }

    private void InitDesc_Active(CSkillV _info, SKILLTAB _type)
    {
        // Texts and point cost are set before the table check, so a skill with no info row still
        // shows them, while the status view, slot and button keep their previous state.
        SetName(_info.ID, _type);
        SetDescText(_info.ID, _type);
        SetNeedPoint(_info.ID, _info.Lv);

        TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(_info.ID);
        if(table==null)
            return;

        if (status_view != null)
        {
            status_view.SetLock(false);
            status_view.InitStatusView_ActiveDamage(SkillUpgradeStatusViewType.NEXT_LEVEL,_info.ID,_info.Lv);
        }

        if(skill_slot!=null)
        {
            skill_slot.InitSlot(skill_data, SKILLTAB.Active);
            skill_slot.SelectObject(false);
        }

        // The flag becomes the button's enabled state. An unlocked skill below skill_maxLv enables
        // the button. At or above skill_maxLv, the button stays enabled only when upgradeID is
        // positive. A skill whose unlock level is above the player's level leaves the button
        // disabled. A missing level-up row returns before the button is touched.
        bool isMax = false;
        if ((_info.UnlockLv <= NetworkData.UserInfo.instance.GetLevel()))
        {
            TableDataSkillLevelUp<int> tableSkillLvUp = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, _info.Lv);
            if (tableSkillLvUp == null)
                return;

            if (_info.Lv >= tableSkillLvUp.skill_maxLv)
            {
                if(tableSkillLvUp.upgradeID > 0)
                {
                    isMax=true;
                }
                else
                {
                    isMax = false;
                }
            }
            else
            {
                isMax = true;
            }
        }

        EnableButton_OpenUpgradeSkill(isMax);
    }

    private void InitDesc_Passive(CSkillV _info, SKILLTAB _type)
    {
        // Same flow as InitDesc_Active, except that the status view shows passive stats with a
        // final argument of 0.
        SetName(_info.ID, _type);
        SetDescText(_info.ID, _type);
        SetNeedPoint(_info.ID,_info.Lv);

        TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(_info.ID);
        if (table == null)
            return;

        if (status_view != null)
        {
            status_view.SetLock(false);
            status_view.InitStatusView_Passive(SkillUpgradeStatusViewType.NEXT_LEVEL, _info.ID, _info.Lv, 0);
        }

        if (skill_slot != null)
        {
            skill_slot.InitSlot(skill_data, SKILLTAB.Active);
            skill_slot.SelectObject(false);
        }

        // Same enable rule as the active case: the button is disabled when the skill is locked, or
        // when it is at max level without a positive upgradeID.
        bool isMax = false;
        if ((_info.UnlockLv <= NetworkData.UserInfo.instance.GetLevel()))
        {
            TableDataSkillLevelUp<int> tableSkillLvUp = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, _info.Lv);
            if (tableSkillLvUp == null)
                return;

            if (_info.Lv >= tableSkillLvUp.skill_maxLv)
            {
                if (tableSkillLvUp.upgradeID > 0)
                {
                    isMax = true;
                }
                else
                {
                    isMax = false;
                }
            }
            else
            {
                isMax = true;
            }
        }

        EnableButton_OpenUpgradeSkill(isMax);
    }

    private void InitDesc_Rune(VInfo _info)
    {
        SetName(_info.ID, SKILLTAB.Rune);
        SetDescText(_info.ID, SKILLTAB.Rune);
        SetNeedPoint_Rune(_info.ID,_info.Value);

        // Read before the status view and slot are filled; unlike the skill paths, a missing rune
        // row does not stop them from being filled.
        TableDataBaseRune<int> tableRune = TableManager.instance.tableDataBaseRune.GetData(_info.ID, _info.Value);

        if (status_view != null)
        {
            status_view.SetLock(false);
            status_view.InitStatusView_Rune(SkillUpgradeStatusViewType.NEXT_LEVEL, _info.ID, _info.Value);
        }

        if (skill_slot != null)
        {
            // This InitSlot overload takes both the owning skill and the rune.
            skill_slot.InitSlot(0, skill_data, rune_data, SKILLTAB.Rune);
            skill_slot.SelectObject(false);
        }
        
        // Starts enabled when the row is missing or rune_unlock_lv is reached, then is disabled if
        // Value has reached max_lv. For example, Value 5 with max_lv 5 gives false and Value 4
        // gives true. Below the unlock level it stays false.
        bool isMax = false;
        if (tableRune == null || tableRune.rune_unlock_lv <= NetworkData.UserInfo.instance.GetLevel())
        {
            isMax = true;
            TableDataBaseRune<int> table = TableManager.instance.tableDataBaseRune.GetData(_info.ID, _info.Value);
            if (table != null)
            {
                if (_info.Value >= table.max_lv)
                {
                    isMax = false;
                }
                else
                {
                    isMax = true;
                }
            }
        }

        EnableButton_OpenUpgradeSkill(isMax);
    }

    private void SetName(int _id, SKILLTAB _type)
    {
        string name = string.Empty;

        if(_type == SKILLTAB.Rune)
        {
            // Rune names come from the level 1 row, so the title does not depend on the rune's
            // current level.
            TableDataBaseRune<int> table = TableManager.instance.tableDataBaseRune.GetData(_id,1);
            if(table!=null)
            {
                name = CommonMethod.GetLocalText(table.name_kor);
            }
        }
        else
        {
            TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(_id);
            if (table != null)
            {
                name = CommonMethod.GetLocalText(table.name_kor);
            }
        }
        
        // A missing row writes an empty name instead of keeping the previous one.
        if(lb_name != null)
        {
            lb_name.text = name;
        }
    }

    private void SetDescText(int _id, SKILLTAB _type)
    {
        string name = string.Empty;
        // Active, Passive and Metamorphosis read the same desc column of the skill info table, and
        // Rune reads the level 1 rune row; any other tab writes an empty description.
        if (_type == SKILLTAB.Active)
        {
            TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(_id);
            if (table != null)
            {
                name = CommonMethod.GetLocalText(table.desc);
            }
        }
        else if( _type == SKILLTAB.Passive )
        {
            TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(_id);
            if (table != null)
            {
                name = CommonMethod.GetLocalText(table.desc);
            }
        }
        else if( _type == SKILLTAB.Rune)
        {
            TableDataBaseRune<int> table = TableManager.instance.tableDataBaseRune.GetData(_id, 1);
            if (table != null)
            {
                name = CommonMethod.GetLocalText(table.desc);
            }
        }
        else if (_type == SKILLTAB.Metamorphosis)
        { 
            TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(_id);
            if (table != null)
            {
                name = CommonMethod.GetLocalText(table.desc);
            }
        }
        
        if (lb_desc != null)
        {
            lb_desc.text = name;
        }
    }

    private void InitObjectLink()
    {
        // Paths are relative to this transform; a missing child leaves its field null.
        Transform tr = transform.Find("Group_Popup");
        if (tr != null)
        {
            group_popup = tr.gameObject; tr = null;
        }

        tr = transform.Find("Group_Popup/SkillSlot");
        if (tr != null)
        {
            skill_slot = tr.GetComponent<UI_SkillUpgradeSlot>(); tr = null;
        }

        tr = transform.Find("Group_Popup/InfoSlot");
        if (tr != null)
        {
            status_view = tr.GetComponent<UI_SkillUpgradeStatusView>(); tr = null;
        }

        tr = transform.Find("Group_Popup/Group_Title/Label_DescSkillName");
        if (tr != null)
        {
            lb_name = tr.GetComponent<UILabel>(); tr = null;
        }

        tr = transform.Find("Group_Popup/Group_Title/Label_DescSkill_Desc");
        if(tr!=null)
        {
            lb_desc = tr.GetComponent<UILabel>(); tr = null;
        }

        tr = transform.Find("Group_Popup/Btn_UpgradeSkill/LB_needPoint");
        if(tr!=null)
        {
            lb_needAmount = tr.GetComponent<UILabel>(); tr = null;
        }

        tr = transform.Find("Group_Popup/Btn_UpgradeSkill");
        if (tr != null)
        {   
            btn_open_upgradeSkill = tr.GetComponent<UIButton>(); tr = null;
        }

        tr = transform.Find("Group_Popup/Btn_UpgradeSkill/img_dimmed");
        if(tr!=null)
        {
            obj_dimmed = tr.gameObject; tr = null;
        }

        isInit = true;
    }

    private bool CheckPoint()
    {
        // First fails with a lack-of-points tooltip when nothing remains or the maximum is zero.
        if (UI_SkillManagement.instance.curRemainSkillpoint <= 0 ||
            UI_SkillManagement.instance.maxSkillpoint <= 0)
        {
            string point = CommonMethod.GetLocalText("IDS_Skill_Point_Lack");
            CommonMethod.CreateEventOpenTooltip(point);
            return false;
        }

        // Then fails with a reach-limit tooltip when the cost exceeds maxSkillpoint minus
        // curUseSkillPoint. For example, max 10 with 7 used and a cost of 4 gives 4 > 3 and
        // returns false, while a cost of 3 passes.
        if(needUpgradePoint> UI_SkillManagement.instance.maxSkillpoint-UI_SkillManagement.instance.curUseSkillPoint)
        {
            string point = CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit");
            CommonMethod.CreateEventOpenTooltip(point);
            return false;
        }

        return true;
    }

    private void SetNeedPoint(int _id, int _lv)
    {
        // The cost comes from the level-up row for the skill's current level.
        TableDataSkillLevelUp<int> table = TableManager.instance.tableSkillLevelUp.GetData(_id,_lv);
        if(table==null)
            return;

        needUpgradePoint = table.upgrade_skillPoint_value;

        if (lb_needAmount != null)
        {
            lb_needAmount.text = needUpgradePoint.ToString();
        }

        // Uses the same comparison as the second check in CheckPoint: the first color marks a cost
        // above the free points, the second color everything else.
        if(needUpgradePoint>UI_SkillManagement.instance.maxSkillpoint - UI_SkillManagement.instance.curUseSkillPoint)
        {
            lb_needAmount.color = new Color(223/255f, 71/255f, 42/255f);
        }
        else
        { 
            lb_needAmount.color = new Color(233 / 255f, 223 / 255f, 167 / 255f);
        }
    }

    private void SetNeedPoint_Rune(int _id, int _lv)
    {
        // Same as SetNeedPoint, reading the cost from the rune table at the rune's current level.
        TableDataBaseRune<int> table = TableManager.instance.tableDataBaseRune.GetData(_id, _lv);
        if (table == null)
            return;

        needUpgradePoint = table.upgrade_skillPoint_value;

        if (lb_needAmount != null)
        {
            lb_needAmount.text = needUpgradePoint.ToString();
        }

        if (needUpgradePoint > UI_SkillManagement.instance.maxSkillpoint - UI_SkillManagement.instance.curUseSkillPoint)
        {
            lb_needAmount.color = new Color(223 / 255f, 71 / 255f, 42 / 255f);
        }
        else
        {
            lb_needAmount.color = new Color(233 / 255f, 223 / 255f, 167 / 255f);
        }
    }

    /// <summary>
    /// Swaps the normal sprite, sets UIButton.isEnabled and shows the dimmed overlay only while
    /// disabled, so the three stay in step.
    /// </summary>
    private void EnableButton_OpenUpgradeSkill(bool _isEnable)
    {
        if (_isEnable)
        {
            if(btn_open_upgradeSkill!=null)
            {
                btn_open_upgradeSkill.normalSprite = "btn_regular_02";
            }
        }
        else
        {
            if (btn_open_upgradeSkill != null)
            {
                btn_open_upgradeSkill.normalSprite = "Btn_Frame_01";
            }
        }

        if(btn_open_upgradeSkill!=null)
        {
            btn_open_upgradeSkill.isEnabled = _isEnable;
        }

        if(obj_dimmed!=null)
        {
            obj_dimmed.SetActive(!_isEnable);
        }
    }

    #region ButtonEvent

    public void OnClick_UpgradeSkill()
    {
        // A false result from SetSendPacket stops the click before any point check.
        if (UI_SkillManagement.instance.SetSendPacket() == false)
            return;


        // Rune requests send mode 1 with the skill and rune IDs, and skill requests send mode 0
        // with 0 as the rune ID. In both branches the point check runs first, and nothing is sent
        // when the packet manager is absent.
        if (tab_type == SKILLTAB.Rune && rune_data != null)
        {
            if (CheckPoint() == true)
            {
                if (WorldMap_PacketManager.instance != null)
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Skill_LevelUp(MMO.WorldMap_CM_Protocol.CM_SKILL_LEVELUP, 1, skill_data.ID, rune_data.ID));
                }
            }
                
        }
        else
        {
            if (CheckPoint() == true)
            {
                if (WorldMap_PacketManager.instance != null)
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Skill_LevelUp(MMO.WorldMap_CM_Protocol.CM_SKILL_LEVELUP, 0, skill_data.ID, 0));
                } 
            }   
        }
    }

    #endregion
}
