/*
 * Fills the active-skill panel from one skill record: its name, main slot, one slot per rune, the
 * equipped skill book slot and the change-skill button. InitSkill resolves the child links once,
 * then sets each part in turn, ending with SetSkillBook. The change-skill button is enabled only
 * when both the job-step unlock from the skill list table and the skill's unlock level are met.
 * SelectSkillSlot and SelectRuneSlot keep a single highlight across the main slot and the rune
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PanelActiveSkill : MonoBehaviour
{
    public GameObject dimmed;
    public UI_SkillUpgradeSlot skillSlot;
    public List<UI_SkillUpgradeSlot> listRuneSlot;
    public UILabel lb_name;
    
    /// <summary>
    /// These three are found by child path in InitObjectLink, not set in the inspector; a missing
    /// child leaves its field null.
    /// </summary>
    private UI_EquipSkillBookSlot equip_skillbook_slot = null;
    private UIButton btn_change_skill = null;
    private GameObject obj_dimmed = null;

    private bool isInit = false;

    private int curSkillId = 0;

    private void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    public void InitSkill(CSkillV _info)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        if (_info == null)
            return;

        curSkillId = _info.ID;

        SetName(curSkillId);

        if (skillSlot != null)
        {
            skillSlot.InitSlot(_info, SKILLTAB.Active);
        }

        // Rune slots are filled by rune index, so listRuneSlot needs at least as many entries as
        // the record has runes; extra slots keep whatever they showed before.
        for (int i = 0; i < _info.Rune.Count; ++i)
        {
            listRuneSlot[i].InitSlot(i, _info, _info.Rune[i], SKILLTAB.Rune);
        }

        // Starts false, so a skill with no skill list table row keeps the button disabled.
        bool ableSkill = false;
        int curjobstep = CommonMethod.GetLocalPlayerJobStep();
        TableDataSkillList table = TableManager.instance.tableDataSkillList.GetData(curSkillId);
        if (table != null)
        {
            ableSkill = curjobstep >= table.unlockJobStep;
        }

        // The level check runs only if the job step passed; e.g. job step 2 against unlockJobStep
        // 3 disables the button at any level.
        if (ableSkill)
        {
            ableSkill = _info.UnlockLv <= NetworkData.UserInfo.instance.GetLevel() ? true : false;
        }

        EnableButton_ChangeSkill(ableSkill);

        SetSkillBook(_info);
    }

    public void SelectSkillSlot()
    {
        if (skillSlot != null)
        {
            skillSlot.SelectObject(true);
        }

        for (int i = 0; i < listRuneSlot.Count; ++i)
        {
            if (listRuneSlot[i] != null)
            {
                listRuneSlot[i].SelectObject(false);
            }
        }
    }

    /// <summary>
    /// Rune slots are matched by Id against the given rune's ID; every match is highlighted and all
    /// others cleared.
    /// </summary>
    public void SelectRuneSlot(VInfo _info)
    {
        if (skillSlot != null)
        {
            skillSlot.SelectObject(false);
        }

        for (int i = 0; i < listRuneSlot.Count; ++i)
        {
            if (listRuneSlot[i] == null)
                continue;

            if (listRuneSlot[i].Id == _info.ID)
            {
                listRuneSlot[i].SelectObject(true);
            }
            else
            {
                listRuneSlot[i].SelectObject(false);
            }
        }
    }

    private void InitObjectLink()
    {
        Transform findTr = null;
        findTr = base.transform.Find("Btn_ChangeSkill");
        if (findTr != null)
        {
            btn_change_skill = findTr.GetComponent<UIButton>();
            findTr = null;
        }

        findTr = base.transform.Find("SkillBook_Slot");
        if (findTr != null)
        {
            equip_skillbook_slot = findTr.GetComponent<UI_EquipSkillBookSlot>();
            findTr = null;
        }

        findTr = base.transform.Find("Btn_ChangeSkill/img_dimmed");
        if (findTr != null)
        {
            obj_dimmed = findTr.gameObject;
            findTr = null;
        }

        isInit = true;
    }

    /// <summary>
    /// With no skill info row the label is left unchanged.
    /// </summary>
    private void SetName(int _id)
    {
        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        if (data == null)
        {
            return;
        }

        if (lb_name != null)
        {
            lb_name.text = CommonMethod.GetLocalText(data.name_kor);
        }
    }

    /// <summary>
    /// The book slot is shown only when the skill info row has equip_skillBook equal to 1; a null
    /// record, a missing row or any other value hides it.
    /// </summary>
    public void SetSkillBook(CSkillV _info)
    {
        if (_info == null)
        {
            if (equip_skillbook_slot != null)
            {
                equip_skillbook_slot.gameObject.SetActive(false);
            }

            return;
        }

        TableDataSkillInfo tableInfo = TableManager.instance.tableDataSkillInfo.GetData(_info.ID);
        if (tableInfo == null)
        {
            if (equip_skillbook_slot != null)
            {
                equip_skillbook_slot.gameObject.SetActive(false);
            }

            return;
        }

        if (tableInfo.equip_skillBook == 1)
        {
            if (equip_skillbook_slot != null)
            {
                equip_skillbook_slot.gameObject.SetActive(true);
            }
            else
            {
                return;
            }

            // A book id without a loaded book record is filled from the inventory and stored back
            // on the record, so later calls skip the lookup.
            if (_info.SecretBookID > 0)
            {
                if (_info.BookInfo == null || _info.BookInfo.UniqueID == 0)
                {
                    CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem(_info.SecretBookID);
                    _info.BookInfo = item.skill_book;
                }
            }

            // A book with UniqueID above zero is shown; otherwise the slot is cleared and its icon
            // hidden.
            if (_info.BookInfo != null)
            {
                if (_info.BookInfo.UniqueID > 0)
                {
                    equip_skillbook_slot.InitSlot(_info.ID, _info.UnlockLv, _info.BookInfo, true);
                }
                else
                {
                    equip_skillbook_slot.InitSlot(_info.ID, _info.UnlockLv, null, false);
                }
            }
            else
            {
                equip_skillbook_slot.InitSlot(_info.ID, _info.UnlockLv, null, false);
            }
        }
        else
        {
            if (equip_skillbook_slot != null)
            {
                equip_skillbook_slot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the sprite, the enabled flag and the dimmed overlay together; the overlay is shown
    /// exactly when the button is disabled.
    /// </summary>
    private void EnableButton_ChangeSkill(bool _isEnable)
    {
        if (_isEnable == true)
        {
            if (btn_change_skill != null)
            {
                btn_change_skill.normalSprite = "btn_regular_02_2";
            }
        }
        else
        {
            if (btn_change_skill != null)
            {
                btn_change_skill.normalSprite = "Btn_Frame_01";
            }
        }

        if (btn_change_skill != null)
        {
            btn_change_skill.isEnabled = _isEnable;
        }

        if (obj_dimmed != null)
        {
            obj_dimmed.SetActive(!_isEnable);
        }
    }
}
