/*
 * Fills one row of the whisper partner list from a ChatUserInfoData: the face sprite from the
 * resources table, the nickname, and the guild mark plus guild name with grade. Child widgets are
 * looked up once by path, guarded by isInit, either in Awake or on the first InitWhisperList,
 * whichever runs first. Clicking the row hands the stored record to the UI_Chatting singleton and
 * switches its detail panel to whisper chat.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ChattingSlot_WhisperList : MonoBehaviour {

    UISprite icon_face;
    UILabel lb_name;
    UISprite icon_guild_mark;
    UILabel lb_guild_info;

    bool isInit = false;

    /// <summary>
    /// Kept from the last InitWhisperList so the click handler passes the same record on.
    /// </summary>
    ChatUserInfoData whisperData;

    void Awake () {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Binds the widgets first if Awake has not run yet, so this can be called on an object that
    /// was never active.
    /// </summary>
    public void InitWhisperList(ChatUserInfoData _whisperData)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        whisperData = _whisperData;

        SetFace(whisperData.character_type);
        SetName(whisperData.user_nick);
        SetGuild(_whisperData.guild_name, _whisperData.guild_mark, _whisperData.grade_in_guild);
    }

    void InitObjectLink()
    {
        icon_face = transform.Find("Btn_CharIcon/img_char_face").GetComponent<UISprite>();
        lb_name = transform.Find("lb_chat_name").GetComponent<UILabel>();
        icon_guild_mark = transform.Find("icon_guild_mark").GetComponent<UISprite>();
        lb_guild_info = transform.Find("lb_guild_grade").GetComponent<UILabel>();

        isInit = true;
    }
    
    /// <summary>
    /// Returns early and leaves the previous sprite in place when the resources table has no entry
    /// for the id.
    /// </summary>
    void SetFace(int _id)
    {
        ITableDataResources faceInfo = TableManager.instance.tableResources.GetData(_id);
        if (faceInfo == null)
        {
            return;
        }

        if (icon_face != null)
        {
            icon_face.spriteName = faceInfo.sprite_square;
        }
    }

    void SetName(string _name)
    {
        if (lb_name != null)
        {
            lb_name.text = _name;
        }
    }

    /// <summary>
    /// The mark and the text label are toggled independently: an empty mark hides only the icon,
    /// and an empty guild name hides the label even when a grade is known. For a guild named Alpha
    /// with the leader grade, the label reads Alpha, a space, then the localized leader term. An
    /// unrecognized grade adds nothing.
    /// </summary>
    void SetGuild(string _guild_name, string _guild_mark, int _grade_in_guild)
    {
        bool isGuild = false;

        string guildNameTemp = string.Empty;

        /// 길드 마크
        if (icon_guild_mark != null && string.IsNullOrEmpty(_guild_mark) == false)
        {
            icon_guild_mark.gameObject.SetActive(true);
            icon_guild_mark.spriteName = _guild_mark;
        }
        else if (icon_guild_mark != null)
        {
            icon_guild_mark.gameObject.SetActive(false);
        }

        /// 길드 정보
        if (string.IsNullOrEmpty(_guild_name) == false)
        {
            guildNameTemp = _guild_name;
            isGuild = true;
        }

        /// 길드 등급
        if (_grade_in_guild == (int)e_guild_grade_id.GUILD_GRADE_LEADER)
        {
            guildNameTemp += " " + CommonMethod.GetLocalText("IDS_Guild_Term_Leader");
        }
        else if (_grade_in_guild == (int)e_guild_grade_id.GUILD_GRADE_SUB_LEADER)
        {
            guildNameTemp += " " + CommonMethod.GetLocalText("IDS_Guild_Term_Guardian");
        }
        else if (_grade_in_guild == (int)e_guild_grade_id.GUILD_GRADE_MEMBER)
        {
            guildNameTemp += " " + CommonMethod.GetLocalText("IDS_Guild_Term_Member");
        }

        if (lb_guild_info != null)
        {
            if (isGuild)
            {
                lb_guild_info.gameObject.SetActive(true);
                lb_guild_info.text = guildNameTemp;
            }
            else
            {
                lb_guild_info.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing when the chat window singleton is absent.
    /// </summary>
    public void OnClick_SelectSlot()
    {
        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.selectUserData = whisperData;
            UI_Chatting.instance.obj_Chat_detail.GotoWhisperChat();
        }
    }

}
