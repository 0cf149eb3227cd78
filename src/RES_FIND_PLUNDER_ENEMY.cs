/*
 * The request carries no fields beyond its command; the response returns a success flag and an
 * opponent PlunderMember.
 */
using System;

public class REQ_FIND_PLUNDER_ENEMY : REQ_BASE
{
	public REQ_FIND_PLUNDER_ENEMY()
	{
		cmd = WebCmd.FIND_PLUNDER_ENEMY;
	}
}

[Serializable]
public class RES_FIND_PLUNDER_ENEMY  : RES_BASE
{
	public RES_FIND_PLUNDER_ENEMY()
	{
	}

	public bool isSuccess;
	public PlunderMember opponentMemberInfo;
}
