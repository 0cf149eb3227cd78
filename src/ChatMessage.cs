using static CommonClass;

/// <summary>
/// One chat line; which optional groups (item, guild, boss, whisper target) are filled depends on
/// the chat and system message types.
/// </summary>
public class ChatMessage
{
    public string m_user_nick;      // 보낸 사람 닉네임  
    public int m_character_type;    // 보낸 사람 캐릭터 타입 
    public int m_chat_type;         // 채팅 타입 (일반,전체,길드,귓말, 시스템)
    public int m_chat_time;         // 채팅 시간     
    public string m_message;        // 보낸 메세지

    public int m_system_msg_type;       // 시스템 메세지 타입 (타입에 따라 다른 방식으로 출력) 
    public int m_notice_alarm_type;
    public int m_get_item_id;           // 시스템 메세기에서 아이템 정보
    public int m_get_item_guality;
    public int m_get_item_attr_id;
    public float m_get_item_attr_value;
    public int m_get_item_enchant_level;

    public string m_whisper_targetId;       // 귓말 받는사람 이름   

    public bool m_isGuild;      // 보낸 사람이 길드에 가입했나
    public string m_guildName;  // 보낸 사람이 속한 길드명
    public int m_grade_in_guild;    // 보낸사람 길드내 직위
    public string m_guild_mark;     // 길드 깃발     

    public GuildWarState guild_war_state;   // 보낸 사람이 속한 길드의 길드전 상황  

    public int m_bossId;    // 보스ID
    public string m_monsterthumbnail_path;  // 보스 Thumbnail Path  

    public CommonClass.ItemInfo item_info;          // 아이템 정보
    public int m_registNo;

    /// <summary>
    /// Leaves every field at its default; callers fill the fields the message type needs.
    /// </summary>
    public ChatMessage() { }

    /// <summary>
    /// Sets only sender and text fields; system item, guild, boss and whisper fields stay at
    /// defaults.
    /// </summary>
    public ChatMessage(string _nick, int _character_type, int _chat_type, int _time, string _message)
    {
        m_user_nick = _nick;
        m_character_type = _character_type;
        m_chat_type = _chat_type;
        m_chat_time = _time;
        m_message = _message;
    }
}
