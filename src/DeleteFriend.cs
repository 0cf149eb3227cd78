/*
 * Request naming a friend to delete by nickname; the response returns the friend list.
 */
using System.Collections.Generic;

public class REQ_DELETE_FRIEND : REQ_BASE
{
	public REQ_DELETE_FRIEND()
	{
		cmd = WebCmd.REQUEST_DELETE_FRIEND;
	}

    public string FriendNick { get; set; }
}

public class RES_DELETE_FRIEND : RES_BASE
{
	public RES_DELETE_FRIEND()
	{

	}

    public List<FriendSimpleInfo> FriendList { get; set; }
}
