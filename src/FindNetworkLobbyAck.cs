/*
 * Network lobby lookup reply: result code, lobby id, URL, IP address and port.
 */
using MMO;

public class FindNetworkLobbyAck
{
    public ResultCode result;
    public int networkLobbyID;
    public string url;
    public string ipAddress;
    public int port;
}
