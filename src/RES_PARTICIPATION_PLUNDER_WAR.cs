/*
 * Plunder war participation request carrying an int DueTime, answered by a PlunderMember.
 */
using System;

public class REQ_PARTICIPATION_PLUNDER_WAR : REQ_BASE
{
	public REQ_PARTICIPATION_PLUNDER_WAR()
	{
		cmd = WebCmd.PARTICIPATION_PLUNDER_WAR;
	}

	public int DueTime;
}

[Serializable]
public class RES_PARTICIPATION_PLUNDER_WAR  : RES_BASE
{
	public RES_PARTICIPATION_PLUNDER_WAR()
	{
	}

	public PlunderMember PlunderInfo;
}
