/*
 * Request sending a friend nickname to add, and a response returning a friend list.
 */
using System.Collections.Generic;

public class REQ_ADD_FRIEND : REQ_BASE
{
	public REQ_ADD_FRIEND()
	{
		cmd = WebCmd.REQUEST_ADD_FRIEND;
	}

    public string FriendNick { get; set; }
}

public class RES_ADD_FRIEND : RES_BASE
{
	public RES_ADD_FRIEND()
	{

	}

    public List<FriendSimpleInfo> FriendList { get; set; }
}
