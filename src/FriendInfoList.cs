/*
 * Parameterless request for the friend list; the response returns it as friend summaries.
 */
using System.Collections.Generic;

public class REQ_FRIEND_INFO_LIST : REQ_BASE
{
	public REQ_FRIEND_INFO_LIST()
	{
		cmd = WebCmd.REQUEST_FRIEND_INFO_LIST;
	}
}

public class RES_FRIEND_INFO_LIST : RES_BASE
{
	public RES_FRIEND_INFO_LIST()
	{

	}

    public List<FriendSimpleInfo> FriendList { get; set; }
}
