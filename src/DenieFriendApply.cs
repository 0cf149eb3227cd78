/*
 * Request naming a friend applicant to deny by nickname; the response returns the application
 * list.
 */
using System.Collections.Generic;

public class REQ_DENIED_FRIEND : REQ_BASE
{
	public REQ_DENIED_FRIEND()
	{
		cmd = WebCmd.REQUEST_DENIED_FRIEND;
	}

    public string FriendNick { get; set; }
}

public class RES_DENIED_FRIEND : RES_BASE
{
	public RES_DENIED_FRIEND()
	{

	}

    public List<FriendSimpleInfo> ApplyFriends { get; set; }
}
