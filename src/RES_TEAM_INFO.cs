/*
 * Team info request with no fields, answered by a leader ID and a CharacterStatus team list.
 */
using System.Collections.Generic;

public class REQ_TEAM_INFO : REQ_BASE
{
	public REQ_TEAM_INFO()
	{
		cmd = WebCmd.TEAM_INFO;
	}
}

public class RES_TEAM_INFO : RES_BASE
{
	public RES_TEAM_INFO()
	{
	}
	public int LeaderID { get; set; }
	public List<CharacterStatus> Team { get; set; }
}
