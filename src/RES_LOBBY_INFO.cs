/*
 * Lobby info request with only its command, answered by an IP address string and a port number.
 */
using System;

[Serializable]
public class REQ_LOBBY_INFO : REQ_BASE
{
	public REQ_LOBBY_INFO()
	{
		cmd = WebCmd.REQUEST_LOBBY_INFO;
	}
}

[Serializable]
public class RES_LOBBY_INFO  : RES_BASE
{
	public RES_LOBBY_INFO()
	{
	}

	public string IpAddress;
	public int Port;
}
