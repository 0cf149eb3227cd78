/*
 * Request that carries only the network lobby id to look up.
 */
using MMO;

public class FindNetworkLobbyReq
{
	public int networkLobbyID;
}
