/*
 * Join reply: result code, same-server flag, channel id, IP and port.
 */
using MMO;

public class JoinChannelAck
{
    public ResultCode result;
    public bool sameServer;
    public int channelID;
    public string ipAddress;
    public int port;
}
