/// <summary>
/// Channel address record with id, count, URL, IP address and port.
/// </summary>
public class ChannelInfo
{
    public int id;
    public int count;
    public string url;
    public string ipAddress;
    public int port;
}
