/*
 * Single stage ticket info request with no fields; the response returns gold, crystal, play and
 * reset counts, and ticket items.
 */
using System;
using System.Collections.Generic;

public class REQ_SINGLE_STAGE_TICKET_INFO : REQ_BASE
{
	public REQ_SINGLE_STAGE_TICKET_INFO()
	{
		cmd = WebCmd.SINGLE_STAGE_TICKET_INFO;
	}
}

[Serializable]
public class RES_SINGLE_STAGE_TICKET_INFO : RES_BASE
{
	public RES_SINGLE_STAGE_TICKET_INFO()
	{
		// PlayCnts and TicketItems start empty, while ResetCnts stays null until assigned.
		PlayCnts = new List<VInfo> ();
		TicketItems = new List<BaseItem> ();
	}

	public long Gold { get; set; }
	public long Crystal { get; set; }
	public List<VInfo> PlayCnts { get; set; }
	public List<VInfo> ResetCnts {get; set;}
	public List<BaseItem> TicketItems { get; set; }
}
