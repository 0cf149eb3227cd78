/// <summary>
/// Reply carrying a result code and a list of ChannelInfo entries.
/// </summary>
public class SpareChannelAck
{
    public ResultCode result;
    public System.Collections.Generic.List<ChannelInfo> channels;
}
