/*
 * Plunder info request with no fields, answered by a single PlunderMember that is null until
 * assigned.
 */
using System;

public class REQ_REQUEST_PLUNDER_INFO : REQ_BASE
{
	public REQ_REQUEST_PLUNDER_INFO()
	{
		cmd = WebCmd.REQUEST_PLUNDER_INFO;
	}
}

[Serializable]
public class RES_REQUEST_PLUNDER_INFO  : RES_BASE
{
	public RES_REQUEST_PLUNDER_INFO()
	{
	}

	public PlunderMember PlunderInfo;
}
