/*
 * Reply to channel creation: result code, created channels, server IP and port.
 */
using System.Collections.Generic;

public class CreateChannelAck
{
    public ResultCode result;
    public List<CreateChannel> channels;
    public string ipAddress;
    public int port;
}
