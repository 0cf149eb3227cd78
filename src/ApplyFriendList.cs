/*
 * Parameterless request for pending friend applications; the response returns them as a list of
 * friend summaries.
 */
using System.Collections.Generic;

public class REQ_APPLY_FRIEND_LIST : REQ_BASE
{
	public REQ_APPLY_FRIEND_LIST()
	{
		cmd = WebCmd.REQUEST_FRIEND_APLLY_LIST;
	}
}

public class RES_APPLY_FRIEND_LIST : RES_BASE
{
	public RES_APPLY_FRIEND_LIST()
	{

	}

    public List<FriendSimpleInfo> ApplyFriends { get; set; }
}
