/*
 * Lookup reply for a channel id: result code, URL, IP address and port.
 */
using MMO;

public class FindChannelAck
{
    public ResultCode result;
    public int channelID;
    public string url;
    public string ipAddress;
    public int port;
}
