/*
 * Drives one character card in a team panel of the ready screen. InitCharSlot fills its portrait,
 * name, level, power, skill icons and leader mark from the table data, and three setters show or
 * hide the control mark, the swap highlight and the slot number. A click on a card of the player's
 * own team passes its slot index and character id to UI_PVE_ChallengeReady.SelectSlot, whose
 * current mode decides what happens.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_PVE_ChallengeReady_CharSlot : MonoBehaviour
{
    /// <summary>
    /// Character id shown in this card, sent to SelectSlot on click.
    /// </summary>
    public int char_type
    {
        get;
        set;
    }

    UISprite img_char;
    UILabel lb_lv;
    UILabel lb_name;
    UILabel lb_power;

    UISprite[] icon_skill;

    GameObject obj_leader_mark;
    GameObject obj_contoll_select;

    GameObject obj_select_change_pos;

    GameObject obj_slot_number;

    bool isInit = false;
    /// <summary>
    /// Set from InitCharSlot; cards where it is false ignore clicks.
    /// </summary>
    bool isMyTeam = false;

    int slot_index;

    void Awake()
    {
        if (isInit == false)
            InitObjectLink();
    }

    /// <summary>
    /// Fills the card for one character. If the id is missing from the character table, the
    /// portrait and name keep their previous values while level, power and skills are still
    /// updated. icon_skill is created in InitObjectLink, so Awake must have run first.
    /// </summary>
    public void InitCharSlot(int _index, PVE_ChallengeCharactersData _data, bool _isLeader, bool _isMyTeam)
    {
        slot_index = _index;
        char_type = _data.char_id;
        isMyTeam = _isMyTeam;
        var data = TableManager.instance.tableBaseCharacter.GetData(_data.char_id);
        if (data != null)
        {
            if (img_char != null)
            {
                CommonMethod.SetSprite(img_char, data.fath_spritename_long);
            }

            if (lb_name != null)
            {
                lb_name.text = CommonMethod.GetLocalText(data.name_kor);
            }
        }

        if (lb_lv != null)
        {
            lb_lv.text = _data.char_lv.ToString();
        }

        if (lb_power != null)
        {
            lb_power.text = CommonMethod.GetCommaText((int)_data.char_power);
        }


        // Loops over the skills in the data; icons whose child was not found are skipped, and ids
        // missing from the skill table show the empty skill sprite.
        for (int i = 0; i < _data.char_skill.Length; i++)
        {
            if (icon_skill[i] == null)
                continue;
            var skill_data = TableManager.instance.tableDataSkillInfo.GetData(_data.char_skill[i]);
            if (skill_data != null)
            {
                CommonMethod.SetSprite(icon_skill[i], skill_data.icon_path);
            }
            else
            {
                CommonMethod.SetSprite(icon_skill[i], "UI/prefab/Skill_Active/Skill_Empty");

            }
        }

        if (obj_leader_mark != null)
        {
            obj_leader_mark.SetActive(_isLeader);
        }
    }

    public void SetSelectContollCharacter(bool _isSelect)
    {
        if (obj_contoll_select != null)
        {
            obj_contoll_select.SetActive(_isSelect);
        }
    }

    public void SetSelectMark(bool _isSelect)
    {
        if (obj_select_change_pos != null)
        {
            obj_select_change_pos.SetActive(_isSelect);
        }
    }

    public void ShowSlotNumber(bool _isShow)
    {
        if (obj_slot_number != null)
        {
            obj_slot_number.SetActive(_isShow);
        }
    }

    /// <summary>
    /// Finds each optional child by path; a missing child leaves its field null, and every setter
    /// checks for that. The swap highlight and slot number start hidden.
    /// </summary>
    void InitObjectLink()
    {
        Transform trans = this.transform.Find("img_char");
        if (trans != null)
        {
            img_char = trans.GetComponent<UISprite>();
        }

        trans = null;
        trans = this.transform.Find("Group_Level/lb_lv");
        if (trans != null)
        {
            lb_lv = trans.GetComponent<UILabel>();
        }

        trans = null;
        trans = this.transform.Find("Group_Level/lb_name");
        if (trans != null)
        {
            lb_name = trans.GetComponent<UILabel>();
        }

        trans = null;
        trans = this.transform.Find("Group_Power/lb_power_value");
        if (trans != null)
        {
            lb_power = trans.GetComponent<UILabel>();
        }
       

        trans = null;
        trans = this.transform.Find("icon_leader");
        if (trans != null)
        {
            obj_leader_mark = trans.gameObject;
        }

        trans = null;
        trans = this.transform.Find("Group_Select_player");
        if (trans != null)
        {
            obj_contoll_select = trans.gameObject;
        }


        trans = null;
        trans = this.transform.Find("img_Select_Mark");
        if (trans != null)
        {
            obj_select_change_pos = trans.gameObject;
        }

        if (obj_select_change_pos != null)
        {
            obj_select_change_pos.SetActive(false);
        }

        trans = null;
        trans = this.transform.Find("lb_slot_num");
        if (trans != null)
        {
            obj_slot_number = trans.gameObject;
        }

        if (obj_slot_number != null)
        {
            obj_slot_number.SetActive(false);
        }


        icon_skill = new UISprite[3];

        for (int i = 0; i < 3; i++)
        {
            trans = null;
            trans = this.transform.Find("Group_Skill/icon_skill_" + (i + 1));
            if (trans != null)
            {
                icon_skill[i] = trans.GetComponent<UISprite>();
            }
        }

        isInit = true;
    }

    /// <summary>
    /// Forwards the click to the ready screen's SelectSlot, which does nothing unless a selection
    /// mode is active.
    /// </summary>
    public void OnClick_SelectControll()
    {
        if (isMyTeam == false)
            return;

        UI_PVE_ChallengeReady.instance.SelectSlot(slot_index, char_type);
    }
}
