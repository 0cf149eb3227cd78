/*
 * Renders one chat line in a scrolling list and reacts to taps on it. InitSlot binds the child
 * widgets on first use, then SetSlotType picks one of three layouts. System messages of a type the
 * switch lists get a notice row. Everything else gets an own or other speech bubble, including
 * system types the switch does not list. The system type and any item fields captured during
 * layout stay on the slot and later steer OnClick. Text colors come from the UI_Chatting
 * singleton, which must exist while slots are filled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UI_Chatting_Slot : MonoBehaviour {

    GameObject obj_myGroup;
    GameObject obj_otherGroup;
    GameObject obj_noticeGroup;

    UISprite bg_my_text_slot;
    UILabel lb_my_message;
    UISprite icon_my_face;
    UILabel lb_my_guildGrade;
    UILabel lb_my_name;

    UISprite bg_other_text_slot;
    UILabel lb_other_message;
    UISprite icon_other_face;
    UILabel lb_other_guildGrade;
    UILabel lb_other_name;

    UILabel lb_notice_type;
    UILabel lb_notice_text;

    SpringPosition spring_pos;
    UISprite icon_select;
    TweenAlpha tweenAlphaSc;
    bool isInit = false;

    /// <summary>
    /// Index and message of the line currently shown, replaced on every InitSlot because one slot
    /// object is reused for many messages.
    /// </summary>
    public int slot_index { get; set; }
    public ChatMessage message_data { get; set; }
    public bool isMyMessage { get; set; }
    public bool isShowSelect { get; set; }

    /// <summary>
    /// Copied from the message in InitSlot and read by the text coloring and by OnClick.
    /// </summary>
    int chat_type = 0;
    /// <summary>
    /// Reset to 0 in InitSlot and set to the message's system type whenever that type is not NONE.
    /// This includes types that fall back to a speech bubble, such as item links and position
    /// sharing.
    /// </summary>
    int chat_system_msg_type = 0;

    /// <summary>
    /// Item snapshot for system item notices, filled in SetSlotType and turned into a popup by
    /// ShowGetItem; OnClick treats an id of 0 as nothing to show.
    /// </summary>
    public int system_getItem_id { get; set; }
    public int system_getItem_quality { get; set; }
    public int system_getItem_attr_id { get; set; }
    public float system_getItem_attr_value { get; set; }
    public int system_getItem_enchant_level { get; set; }

    void Awake()
    {
        isInit = false;
    }

    /// <summary>
    /// Clears item id, quality and enchant level before layout, so a reused slot does not keep a
    /// previous message's item. A slot whose isShowSelect is still true keeps its select mark; any
    /// other slot has it hidden.
    /// </summary>
    public void InitSlot(int _index, ChatMessage _message, bool _isMyMessage = false)
    {
        if (isInit == false)
            InitObjectLink();

        chat_system_msg_type = 0;
        system_getItem_id = 0;
        system_getItem_quality = 0;
        system_getItem_enchant_level = 0;

        slot_index = _index;
        message_data = _message;
        isMyMessage = _isMyMessage;

        chat_type = _message.m_chat_type;

        SetSlotType(_message, _isMyMessage);

        if (isShowSelect == false)
        {
            EndTweenSelect();
        }
    }

    public void ShowSelect()
    {
        isShowSelect = true;
        if (icon_select != null)
        {
            icon_select.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rewinds the alpha tween, plays it forward, then deactivates the mark. It also clears
    /// isShowSelect, so InitSlot hides the mark again when the slot is reused.
    /// </summary>
    public void EndTweenSelect()
    {
        isShowSelect = false;

        if (icon_select != null)
        {
            if (tweenAlphaSc != null)
            {
                tweenAlphaSc.ResetToBeginning();
                tweenAlphaSc.PlayForward();
            }
            icon_select.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every path must exist under the slot. transform.Find returns null for a missing child, and
    /// the chained call then throws before isInit is set.
    /// </summary>
    private void InitObjectLink()
    {
        obj_myGroup = transform.Find("Group_MyChat").gameObject;
        obj_otherGroup = transform.Find("Group_OtherChat").gameObject;
        obj_noticeGroup = transform.Find("Group_Notice").gameObject;

        bg_my_text_slot = transform.Find("Group_MyChat/Group_Text/bg_chat_text").GetComponent<UISprite>();
        lb_my_message = transform.Find("Group_MyChat/Group_Text/lb_chat_text").GetComponent<UILabel>();
        icon_my_face = transform.Find("Group_MyChat/Btn_CharIcon/img_char_face").GetComponent<UISprite>();
        lb_my_guildGrade = transform.Find("Group_MyChat/Group_CharInfo/lb_guild_grade").GetComponent<UILabel>();
        lb_my_name = transform.Find("Group_MyChat/Group_CharInfo/lb_chat_name").GetComponent<UILabel>();

        bg_other_text_slot = transform.Find("Group_OtherChat/Group_Text/bg_chat_text").GetComponent<UISprite>();
        lb_other_message = transform.Find("Group_OtherChat/Group_Text/lb_chat_text").GetComponent<UILabel>();
        icon_other_face = transform.Find("Group_OtherChat/Btn_CharIcon/img_char_face").GetComponent<UISprite>();
        lb_other_guildGrade = transform.Find("Group_OtherChat/Group_CharInfo/lb_guild_grade").GetComponent<UILabel>();
        lb_other_name = transform.Find("Group_OtherChat/Group_CharInfo/lb_chat_name").GetComponent<UILabel>();

        lb_notice_type = transform.Find("Group_Notice/Btn_notice/lb_notice").GetComponent<UILabel>();
        lb_notice_text = transform.Find("Group_Notice/Group_Text/lb_chat_text").GetComponent<UILabel>();

        icon_select = transform.Find("icon_Select_mark").GetComponent<UISprite>();
        if (icon_select != null) {
            tweenAlphaSc = icon_select.gameObject.GetComponent<TweenAlpha>();
        }

        isInit = true;
    }

    /// <summary>
    /// Writes the time into the name label of the chosen side. Whole days are dropped and no zero
    /// padding is added: 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which shows as
    /// 1:1:1.
    /// </summary>
    public void SetTime(int _second_time, bool _isMyMessage = false)
    {
        string timeText;
        int days = _second_time / 86400;
        int hours = (_second_time - (days * 86400)) / 3600;
        int minutes = (_second_time - (days * 86400) - (hours * 3600)) / 60;
        int seconds = _second_time % 60;
        timeText = hours + ":" + minutes + ":" + seconds;

        if (_isMyMessage)
        {
            if (lb_my_name != null)
            {
                lb_my_name.text = timeText;
            }
        }
        else
        {
            if (lb_other_name != null)
            {
                lb_other_name.text = timeText;
            }
        }
    }

    /// <summary>
    /// Any system type other than NONE hides both bubble groups and shows the notice group before
    /// the switch runs. Plain chat goes straight to the bubble layout.
    /// </summary>
    private void SetSlotType(ChatMessage _message, bool _isMyMessage = false)
    {
        if (_message.m_system_msg_type != (int)e_chat_systemMsg_type.NONE)
        {
            if (obj_myGroup != null)
            {
                obj_myGroup.SetActive(false);
            }
            if (obj_otherGroup != null)
            {
                obj_otherGroup.SetActive(false);
            }

            if (obj_noticeGroup != null)
            {
                obj_noticeGroup.SetActive(true);
            }

            chat_system_msg_type = _message.m_system_msg_type;
            // Each case chooses the tag text, the tag color, and the chat type and sub type passed
            // to SetNotice. The item cases also copy the item snapshot so OnClick can rebuild the
            // item.
            switch (_message.m_system_msg_type)
            {
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_FIND_CHARACTER_FAIL:
                    {
                        system_getItem_id = 0;
                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_000");
                        // Colors are written as 0–255 channel values divided by 255 into Unity's
                        // 0–1 range, then turned into the hex color markup that the trailing [-]
                        // closes.
                        string tmpColor = CommonMethod.ColorToHex(new Color(255.0f / 255.0f, 90.0f / 255.0f, 90.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM);
                    }
                    break;

                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ITEM:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ITEM_ENCHANT:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_RANDOM_BOSS:
                    {
                        system_getItem_id = _message.m_get_item_id;
                        system_getItem_quality = _message.m_get_item_guality;
                        system_getItem_attr_id = _message.m_get_item_attr_id;
                        system_getItem_attr_value = _message.m_get_item_attr_value;

                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
                        string tmpColor = CommonMethod.ColorToHex(new Color(255.0f / 255.0f, 198.0f / 255.0f, 142.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";


                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM);
                    }
                    break;

                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_INVITE:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_APPLY:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_JOIN:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_LEAVE:
                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_EXPEL:
                    {
                        system_getItem_id = 0;
                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_017");
                        string tmpColor = CommonMethod.ColorToHex(new Color(122.0f / 255.0f, 255.0f / 255.0f, 135.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM_GUILD);
                    }
                    break;

                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_NOTICE:
                    {
                        system_getItem_id = 0;
                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
                        string tmpColor = CommonMethod.ColorToHex(new Color(122.0f / 255.0f, 255.0f / 255.0f, 135.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM_GUILD);
                    }
                    break;

                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER:
                    {
                        system_getItem_id = 0;
                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
                        string tmpColor = CommonMethod.ColorToHex(new Color(122.0f / 255.0f, 255.0f / 255.0f, 135.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        // The connection and item enhancement cases pass their own system type as
                        // sub type, so GetChatTextColor receives more than the shared
                        // CHATTING_SYSTEM_CONNECT chat type.
                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM_CONNECT, e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER);
                    }
                    break;

                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND:
                    {
                        system_getItem_id = 0;
                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
                        string tmpColor = CommonMethod.ColorToHex(new Color(122.0f / 255.0f, 255.0f / 255.0f, 135.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM_CONNECT, e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND);
                    }
                    break;


                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ENCHANT_ITEM:
                    {
                        // This case and the transcend case also copy the enchant level, which
                        // ShowGetItem uses to look up enchant bonuses.
                        system_getItem_id = _message.m_get_item_id;
                        system_getItem_quality = _message.m_get_item_guality;
                        system_getItem_attr_id = _message.m_get_item_attr_id;
                        system_getItem_attr_value = _message.m_get_item_attr_value;
                        system_getItem_enchant_level = _message.m_get_item_enchant_level;

                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
                        string tmpColor = CommonMethod.ColorToHex(new Color(255.0f / 255.0f, 198.0f / 255.0f, 142.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM_CONNECT, e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ENCHANT_ITEM);
                    }
                    break;

                case (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_TRANSCEND_ITEM:
                    {
                        system_getItem_id = _message.m_get_item_id;
                        system_getItem_quality = _message.m_get_item_guality;
                        system_getItem_attr_id = _message.m_get_item_attr_id;
                        system_getItem_attr_value = _message.m_get_item_attr_value;
                        system_getItem_enchant_level = _message.m_get_item_enchant_level;

                        string tmpMessage = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
                        string tmpColor = CommonMethod.ColorToHex(new Color(255.0f / 255.0f, 198.0f / 255.0f, 142.0f / 255.0f));
                        tmpMessage = "[" + tmpColor + "]" + tmpMessage + "[-]";

                        SetNotice(tmpMessage, _message.m_message, e_chatting_type.CHATTING_SYSTEM_CONNECT, e_chat_systemMsg_type.CHAT_SYSTEM_MSG_TRANSCEND_ITEM);
                    }
                    break;

                default:
                    {
                        // Unlisted system types keep chat_system_msg_type set above, so OnClick
                        // still recognizes them even though they render as a plain bubble.
                        SetDefualtSetSlotType(_message, _isMyMessage);
                    }
                    break;
            }
        }
        else
        {
            SetDefualtSetSlotType(_message, _isMyMessage);
        }
    }

    /// <summary>
    /// Shows exactly one of the own and other bubble groups and hides the notice group. Grade
    /// labels appear only for guild chat from a guild member. Both labels are toggled together, but
    /// SetGradeInGuild writes only the label on the visible side.
    /// </summary>
    private void SetDefualtSetSlotType(ChatMessage _message, bool _isMyMessage = false)
    {
        if (obj_noticeGroup != null)
        {
            obj_noticeGroup.SetActive(false);
        }

        if (obj_myGroup != null)
        {
            obj_myGroup.SetActive(_isMyMessage);
        }

        if (obj_otherGroup != null)
        {
            obj_otherGroup.SetActive(!_isMyMessage);
        }

        if (_message.m_chat_type == (int)e_chatting_type.CHATTING_GUILD && _message.m_isGuild == true)
        {
            if (lb_my_guildGrade != null)
            {
                lb_my_guildGrade.gameObject.SetActive(true);
            }

            if (lb_other_guildGrade != null)
            {
                lb_other_guildGrade.gameObject.SetActive(true);
            }

            SetGradeInGuild(_message.m_grade_in_guild, _isMyMessage);
        }
        else
        {
            if (lb_my_guildGrade != null)
            {
                lb_my_guildGrade.gameObject.SetActive(false);
            }

            if (lb_other_guildGrade != null)
            {
                lb_other_guildGrade.gameObject.SetActive(false);
            }
        }

        SetFace(_message.m_character_type, _isMyMessage);
        SetName(_message.m_user_nick, _isMyMessage);
        SetMessage(_message.m_message, _isMyMessage);
    }

    /// <summary>
    /// Keeps the old sprite when the resources table lacks the id.
    /// </summary>
    void SetFace(int _id, bool _isMyMessage = false)
    {
        ITableDataResources faceInfo = TableManager.instance.tableResources.GetData(_id);
        if (faceInfo == null)
        {
            return;
        }

        if (_isMyMessage)
        {
            if (icon_my_face != null)
            {
                icon_my_face.spriteName = faceInfo.sprite_square;
            }
        }
        else
        {
            if (icon_other_face != null)
            {
                icon_other_face.spriteName = faceInfo.sprite_square;
            }
        }
    }

    void SetName(string _name, bool _isMyMessage = false)
    {
        if (_isMyMessage)
        {
            if (lb_my_name != null)
            {
                lb_my_name.text = _name;
            }
        }
        else
        {
            if (lb_other_name != null)
            {
                lb_other_name.text = _name;
            }
        }
    }

    /// <summary>
    /// An unknown grade falls back to the member term, so a shown grade label always has text.
    /// </summary>
    void SetGradeInGuild(int _grade, bool _isMyMessage = false)
    {
        string tempGradeText = string.Empty;
        if (_grade == (int)e_guild_grade_id.GUILD_GRADE_LEADER)
        {
            tempGradeText = CommonMethod.GetLocalText("IDS_Guild_Term_Leader");
        }
        else if (_grade == (int)e_guild_grade_id.GUILD_GRADE_SUB_LEADER)
        {
            tempGradeText = CommonMethod.GetLocalText("IDS_Guild_Term_Guardian");
        }
        else if (_grade == (int)e_guild_grade_id.GUILD_GRADE_MEMBER)
        {
            tempGradeText = CommonMethod.GetLocalText("IDS_Guild_Term_Member");
        }
        else
        {
            tempGradeText = CommonMethod.GetLocalText("IDS_Guild_Term_Member");
        }

        if (_isMyMessage)
        {
            if (lb_my_guildGrade != null)
            {
                lb_my_guildGrade.text = tempGradeText;
            }
        }
        else
        {
            if (lb_other_guildGrade != null)
            {
                lb_other_guildGrade.text = tempGradeText;
            }
        }
    }

    void SetMessage(string _text, bool _isMyMessage = false)
    {
        if (_isMyMessage == false)
        {
            SetChatMessage_Other(_text);
        }
        else
        {
            SetChatMessage_My(_text);
        }
    }

    /// <summary>
    /// Rebinds the widgets if the label is missing. The background is resized after the text is
    /// assigned, to the label height plus 30: a 48-unit label gives a 78-unit bubble.
    /// </summary>
    void SetChatMessage_Other(string _text)
    {
        if (lb_other_message == null)
        {
            InitObjectLink();
        }

        if (lb_other_message != null)
        {
            string tempMessage = _text;

            Color textColor = UI_Chatting.instance.GetChatTextColor(chat_type, chat_system_msg_type);
            string tmpColor = CommonMethod.ColorToHex(textColor);
            tempMessage = "[" + tmpColor + "]" + tempMessage + "[-]";

            lb_other_message.text = tempMessage;

            int messageHeight = lb_other_message.height;
            if (bg_other_text_slot != null)
            {
                bg_other_text_slot.height = messageHeight + 30;
            }
        }
    }

    /// <summary>
    /// Same steps as SetChatMessage_Other, applied to the own-message label and background.
    /// </summary>
    void SetChatMessage_My(string _text)
    {
        if (lb_my_message == null)
        {
            InitObjectLink();
        }

        if (lb_my_message != null)
        {
            string tempMessage = _text;

            Color textColor = UI_Chatting.instance.GetChatTextColor(chat_type, chat_system_msg_type);
            string tmpColor = CommonMethod.ColorToHex(textColor);
            tempMessage = "[" + tmpColor + "]" + tempMessage + "[-]";

            lb_my_message.text = tempMessage;

            int messageHeight = lb_my_message.height;
            if (bg_my_text_slot != null)
            {
                bg_my_text_slot.height = messageHeight + 30;
            }
        }
    }

    /// <summary>
    /// Puts the colored tag into the notice button label and the body, colored by chat type and sub
    /// type, into the notice text label. Unlike the bubble path, no background is resized.
    /// </summary>
    void SetNotice(string _tag_name, string _text, e_chatting_type _chat_type, e_chat_systemMsg_type _sub_type = e_chat_systemMsg_type.NONE)
    {
        if (lb_notice_type != null)
        {
            lb_notice_type.text = _tag_name;
        }

        string tempMessage = _text;
        Color textColor = UI_Chatting.instance.GetChatTextColor(_chat_type, _sub_type);
        string tmpColor = CommonMethod.ColorToHex(textColor);
        tempMessage = "[" + tmpColor + "]" + tempMessage + "[-]";

        if (lb_notice_text != null)
        {
            lb_notice_text.text = tempMessage;
        }
    }

    /// <summary>
    /// Casts both integers to their enums and forwards to the enum overload.
    /// </summary>
    void SetNotice(string _tag_name, string _text, int _chat_type, int _sub_type = (int)e_chat_systemMsg_type.NONE)
    {
        SetNotice(_tag_name, _text, (e_chatting_type)_chat_type, (e_chat_systemMsg_type)_sub_type);
    }

    /// <summary>
    /// Copies the text and inserts the two characters /n before every index above 1 that is a
    /// multiple of _max_line. With _max_line 3, abcdefg becomes abc/ndef/ng.
    /// </summary>
    string GetFixText(string _text, int _max_line)
    {
        System.Text.StringBuilder tempString = new System.Text.StringBuilder();

        for (int i = 0; i < _text.Length; ++i)
        {
            if (i % _max_line == 0 && i > 1)
            {
                tempString.Append("/n");
            }

            tempString.Append(_text[i]);
        }

        return tempString.ToString();
    }

    /// <summary>
    /// Marks this slot as selected and opens the character menu. For the player's own line, the
    /// party invite and add friend buttons are disabled.
    /// </summary>
    void SelectItem()
    {
        ShowSelect();

        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.EnableCharMenu();
        }

        if (isMyMessage)
        {
            UI_Chatting.instance.EnableButton_InviteParty(false);
            UI_Chatting.instance.EnableButton_AddFriend(false);
        }
    }

    /// <summary>
    /// Builds a level 1 equip item from the snapshot captured in SetSlotType, with fixed ID 1, no
    /// random abilities and no jewels. Main and sub stats are recomputed from the base, level-up
    /// and enchant tables.
    /// </summary>
    void ShowGetItem()
    {
        BaseEquipItem equip = new BaseEquipItem();
        equip.ID = 1;
        equip.ItemID = system_getItem_id;
        equip.QualityGrade = system_getItem_quality;
        equip.ItemLevel = 1;
        equip.ItemExp = 0;
        equip.enchant_level = system_getItem_enchant_level;
        equip.Attribute = new StatV(system_getItem_attr_id, system_getItem_attr_value);
        equip.RandomAbility = new List<RStatV>();
        equip.Jewels = new List<VInfoInt>();
        equip.belong = 1;

        /// table
        TableDataBaseItem basetable = TableManager.instance.tableBaseItemInfo.GetData(equip.ItemID);
        TableDataItemLevelUpInfo lvuptable = TableManager.instance.tableDataItemLevelUpInfo.GetData(equip.ItemID);

        if (basetable != null && lvuptable != null)
        {
            equip.EquipType = basetable.item_type;
            equip.JobType = basetable.job;
            // The enchant row is looked up by the item's enchant index and the captured enchant
            // level; when none is found, only base and level values count.
            int _enchantIdx = GameItem.instance.GetItemEnchantIndex(equip.ItemID);
            TableDataEnchantItem enchanttable = TableDataEnchantItemBuilder.GetData(_enchantIdx, equip.enchant_level);

            float mainValue = 0f;
            // Category 1 items take their main value from the atkDmg_min columns, all others from
            // option_main_value; a found enchant row adds its matching column.
            if (basetable.item_category == 1)
            {
                /// 기초 주옵션값
                mainValue = UI_ItemStatusInfo.GetMainOptionValue(basetable.atkDmg_min, lvuptable.atkDmg_min, equip.ItemLevel, basetable.grade);

                /// 강화 수치만큼
                if (enchanttable != null)
                {
                    mainValue += enchanttable.atkDmg_min;
                }
            }
            else
            {
                /// 기초 주옵션값
                mainValue = UI_ItemStatusInfo.GetMainOptionValue(basetable.option_main_value, lvuptable.option_main_value, equip.ItemLevel, basetable.grade);

                /// 강화 수치만큼
                if (enchanttable != null)
                {
                    mainValue += enchanttable.option_main_value;
                }
            }

            equip.MainAbility = new StatV(basetable.option_main_type, mainValue);
            equip.Abilitys = new List<StatV>();

            ///서브 옵션 아이템 레벨에 따라 추가되는 값
            for (int i = 0; i < basetable.option_sub_type.Count; ++i)
            {
                float subValue = UI_ItemStatusInfo.GetSubOptionValue(basetable.option_sub_value[i], lvuptable.option_sub_value[i], equip.ItemLevel, basetable.grade);
                if (enchanttable != null)
                {
                    subValue += enchanttable.list_option_sub_value[i];
                }

                equip.Abilitys.Add(new StatV(basetable.option_sub_type[i], subValue));
            }
        }

        // The popup opens even when a table lookup failed; the item then has no main ability or
        // sub abilities.
        CommonMethod.CreateEventOpenPopupSimpleItem(equip, new Vector3(286.0f, 0.0f, 0.0f));
    }

    /// <summary>
    /// Sends the server type of the currently open tab, not the slot's own chat type, together with
    /// the message's m_registNo.
    /// </summary>
    void MoveCharPosSharing()
    {
        int chat_type = ChattingManager.instance.GetChatTabType_Server(UI_Chatting.instance.curTab);
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Position_Sharing_Move(chat_type, message_data.m_registNo));
    }

    /// <summary>
    /// 슬롯 클릭
    /// </summary>
    public void OnClick()
    {
        /// 내 메세지는 아이템 링크 외에는 아무 기능도 없음.
        if (chat_system_msg_type != (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ITEM_LINK && isMyMessage)
        {
            // Own messages stop here unless they carry an item link.
            return;
        }

        /// 시스템 메세지
        if (chat_type == (int)e_chatting_type.CHATTING_SYSTEM)
        {
            /// 아이템, 강화결과
            if (chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ITEM || chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ENCHANT_ITEM
                || chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ITEM_ENCHANT || chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_TRANSCEND_ITEM)
            {
                // Item-like system notices open the item popup only when an item id was captured,
                // then continue to the selection update below.
                if (system_getItem_id > 0)
                {
                    ShowGetItem();
                }
            }
            else
            {
                // Every other system notice returns here, after opening the random boss view if
                // the notice is of that type.
                if (chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_RANDOM_BOSS)
                {
                    CommonMethod.CreateEventOpenRandomBossShow(message_data);
                }

                return;
            }
        }
        /// 채팅 메세지 스몰 툴팁
        else if (chat_type == (int)e_chatting_type.CHATTING_INFO)
        {
            // Info lines react to no tap.
            return;
        }
        /// 아이템 링크
        else if (chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_ITEM_LINK)
        {
            // Item links open the full detail popup for the equip item attached to the message,
            // without changing the selection.
            CommonMethod.CreateEventOpenPopupDetailItem(message_data.item_info.equip_item, new Vector3(286.0f, 0.0f, 0.0f));
            return;
        }
        else if (chat_system_msg_type == (int)e_chat_systemMsg_type.CHAT_SYSTEM_MSG_TRANSCEND_POS_SHARING)
        { 
            // Reads the move cost and safe time from the system variable table, each staying 0
            // when its row is absent. It then asks for confirmation; confirming calls
            // MoveCharPosSharing.
            Int32 move_pos_need = 0;
            TableDataSystemVariable table_move_var = TableManager.instance.tableDataSystemVariable.GetData((int)e_system_variable.POSITION_SHARING_MOVE_COST);
            if (table_move_var != null)
            {
                move_pos_need = table_move_var.value;
            }

            Int32 time_pos_safe = 0;
            TableDataSystemVariable table_safe_var = TableManager.instance.tableDataSystemVariable.GetData((int)e_system_variable.POSITION_SHARING_MOVE_SAFE);
            if (table_safe_var != null)
            {
                time_pos_safe = table_safe_var.value;
            }
            CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), 
                CommonMethod.GetLocalText("IDS_Quest_DirectMove"), time_pos_safe, move_pos_need,
                CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove"), 
                new UICommonEvent.OnClickConfirm(MoveCharPosSharing), null, UI_Common.CostType.MATERIALITEM);
            return;
        }
        /// 일반
        else
        {
            // Plain chat lines select the slot and open the character menu.
            SelectItem();
        }

        // Reached only by plain lines and by item system notices. Stores a minimal record of
        // nickname, character type and chat type as the window's selected user.
        if (message_data != null && UI_Chatting.instance != null)
        {
            ChatUserInfoData data = new ChatUserInfoData();
            data.user_nick = message_data.m_user_nick;
            data.character_type = message_data.m_character_type;
            data.chat_type = chat_type;
            UI_Chatting.instance.selectUserData = data;
        }
    }

    /// <summary>
    /// Forwards the press state to the detail panel's isPress flag.
    /// </summary>
    public void OnPress(bool isDown)
    {
        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.obj_Chat_detail.isPress = isDown;
        }
    }
}
