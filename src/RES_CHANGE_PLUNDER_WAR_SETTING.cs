/*
 * Pairs a request sending a PlunderMember under the CHANGE_PLUNDER_WAR_SETTING command with a
 * response carrying only a success flag.
 */
using System;

public class REQ_CHANGE_PLUNDER_WAR_SETTING : REQ_BASE
{
	public REQ_CHANGE_PLUNDER_WAR_SETTING()
	{
		cmd = WebCmd.CHANGE_PLUNDER_WAR_SETTING;
	}

	public PlunderMember MemberInfo;
}

[Serializable]
public class RES_CHANGE_PLUNDER_WAR_SETTING  : RES_BASE
{
	public RES_CHANGE_PLUNDER_WAR_SETTING()
	{
	}

	public bool isSuccess;
}
