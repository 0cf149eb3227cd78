/*
 * Single stage play count reset request naming a dungeon type; the response returns gold, crystal,
 * cash, play and reset counts, and ticket items.
 */
using System;
using System.Collections.Generic;

public class REQ_SINGLE_STAGE_PLAY_CNT_RESET : REQ_BASE
{
	public REQ_SINGLE_STAGE_PLAY_CNT_RESET()
	{
		cmd = WebCmd.SINGLE_STAGE_PLAY_CNT_RESET;
	}

	public int DungeonType { get; set; }
}

[Serializable]
public class RES_SINGLE_STAGE_PLAY_CNT_RESET : RES_BASE
{
	public RES_SINGLE_STAGE_PLAY_CNT_RESET()
	{
		// PlayCnts and TicketItems start empty, but ResetCnts is left null until assigned.
		PlayCnts = new List<VInfo> ();
		TicketItems = new List<BaseItem> ();
	}

	public long Gold { get; set; }
	public long Crystal { get; set; }
	public long Cash { get; set; }
	public List<VInfo> PlayCnts { get; set; }
	public List<VInfo> ResetCnts { get; set; }
	public List<BaseItem> TicketItems { get; set; }
}
