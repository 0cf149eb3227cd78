/// <summary>
/// Reconnect request with only its command, answered by a lobby IP string and port.
/// </summary>
public class REQ_RECONNECT_LOBBYSERVER_INFO : REQ_BASE
{
	public REQ_RECONNECT_LOBBYSERVER_INFO()
	{
		cmd = WebCmd.RECONNECT_LOBBYSERVER_INFO;
	}	
}

public class RES_RECONNECT_LOBBYSERVER_INFO : RES_BASE
{
	public RES_RECONNECT_LOBBYSERVER_INFO()
	{
	}
		
		public string LobbyIP { get; set; }
		public int LobbyPort { get; set; }
}
