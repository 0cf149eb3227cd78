/*
 * Seal stone stage info request naming a leader character; the response returns stage values,
 * theme reward IDs and a PlayTicket count, initialised to empty lists and zero.
 */
using System.Collections.Generic;

public class REQ_SEAL_STONE_STAGE_INFO : REQ_BASE
{
	public REQ_SEAL_STONE_STAGE_INFO()
	{
		cmd = WebCmd.SEAL_STONE_STAGE_INFO;
	}
	
	public int LeaderCharacter{get; set;}
}

public class RES_SEAL_STONE_STAGE_INFO : RES_BASE
{
	public RES_SEAL_STONE_STAGE_INFO()
	{
		StageList = new List<VInfo>();
		ThemeReward = new List<int>();
		PlayTicket = 0;
	}

	public List<VInfo> StageList { get; set; }
	public List<int> ThemeReward { get; set; }
	public int PlayTicket { get; set; }
}
