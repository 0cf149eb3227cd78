/// <summary>
/// Guild channel lookup request, keyed only by the guild name.
/// </summary>
public class FindGuildChannelReq
{
    public string guildName;
}
