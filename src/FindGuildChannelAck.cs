/// <summary>
/// Guild channel lookup reply: a result code and the channel's ChannelInfo.
/// </summary>
public class FindGuildChannelAck
{
    public ResultCode result;
    public ChannelInfo channel;
}
