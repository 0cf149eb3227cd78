/*
 * Request naming a network lobby ID, answered by a list of LobbyMemberInfo entries that stays null
 * until assigned.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class REQ_NETWORK_LOBBY_STATUS : REQ_BASE
{
	public REQ_NETWORK_LOBBY_STATUS(){
		cmd = WebCmd.NETWORK_LOBBY_STATUS;
	}

	public int NetworkLobbyID;
	
}

[Serializable]
public class RES_NETWORK_LOBBY_STATUS : RES_BASE
{
	public RES_NETWORK_LOBBY_STATUS()
	{
	}

	public List<LobbyMemberInfo> member_list;
}
