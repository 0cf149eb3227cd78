/// <summary>
/// Guild chat reservation: user id, nickname, channelD, guild name and character.
/// </summary>
public class ReserveGuildChatReq
{
    public string userID;
    public string nickName;
    public int channelD;
    public string guildName;
    public string character;
}
