/// <summary>
/// Holds a chat user's nickname, character type, chat type and guild details. The two- and
/// four-argument constructors leave chat_type, isGuild_member and grade_in_guild at their defaults.
/// The copy constructor copies all seven fields one by one and throws on a null source. Every field
/// is a string or a value type, so the copy shares no mutable state with its source.
/// </summary>
public class ChatUserInfoData
{
    public string user_nick;            
    public int character_type;          
    public int chat_type;

    // 길드 특성 정보 추가 
    public bool isGuild_member;         
    public int grade_in_guild;          
    public string guild_mark;
    public string guild_name;   
    


    public ChatUserInfoData()
    {

    }
    public ChatUserInfoData(string _nick, int _character_type)
    {
        user_nick = _nick;
        character_type = _character_type;
    }

    public ChatUserInfoData(string _nick, int _character_type, string _guild_mark, string _guild_name)
    {
        user_nick = _nick;
        character_type = _character_type;
        guild_mark = _guild_mark;
        guild_name = _guild_name;
    }

    // 복사 생성자
    public ChatUserInfoData(ChatUserInfoData _data)
    {
        user_nick = _data.user_nick;
        character_type = _data.character_type;
        chat_type = _data.chat_type;

        isGuild_member = _data.isGuild_member;
        grade_in_guild = _data.grade_in_guild;
        guild_mark = _data.guild_mark;
        guild_name = _data.guild_name;
    }
}
