/// <summary>
/// Reply to guild channel creation: result code, the channel, server IP and port.
/// </summary>
public class CreateGuildChannelAck
{
    public ResultCode result;
    public CreateChannel channel;
    public string ipAddress;
    public int port;
}
