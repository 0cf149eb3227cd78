/// <summary>
/// Request for one network lobby's member list, keyed by its id.
/// </summary>
public class GetNetworkLobbyReq
{
    public int networkLobbyID;
}
