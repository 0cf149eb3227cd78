/// <summary>
/// Holds a chat user's nickname, character type, guild details, power and level. The constructors
/// set only the nickname, the character type and, optionally, the guild mark and name.
/// isGuild_member, grade_in_guild, power and level stay at their defaults until they are assigned
/// directly.
/// </summary>
public class ChatUserDetailInfoData
{
    public string user_nick;
    public int character_type;

    // 길드 특성 정보 추가
    public bool isGuild_member;
    public int grade_in_guild;
    public string guild_mark;
    public string guild_name;

    // 상세정보
    public int power;
    public int level;

    public ChatUserDetailInfoData()
    {

    }
    public ChatUserDetailInfoData(string _nick, int _character_type)
    {
        user_nick = _nick;
        character_type = _character_type;
    }

    public ChatUserDetailInfoData(string _nick, int _character_type, string _guild_mark, string _guild_name)
    {
        user_nick = _nick;
        character_type = _character_type;
        guild_mark = _guild_mark;
        guild_name = _guild_name;
    }
}
