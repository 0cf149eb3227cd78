/*
 * Holds one free shop ticket as a serializable record: the character index, ticket id, ticket
 * value and use time.
 */
using System;

[Serializable]
public class RES_ShopFreeTicketEntity
{
	#region Properties

	// char_idx
	public long charIdx
	{
		get; set;
	}
	// ticket_id
	public int ticketId
	{
		get; set;
	}
	// ticket_value
	public int ticketValue
	{
		get; set;
	}
	// use_time
	public DateTime useTime
	{
		get; set;
	}

	#endregion

	public RES_ShopFreeTicketEntity()
	{
		charIdx = 0;
		ticketId = 0;
		ticketValue = 0;
		useTime = DateTime.MinValue;
	}

	// constructor
	public RES_ShopFreeTicketEntity(MMO.CSPACKET_SHOP_FREETICKET free_ticket_)
	{
		// charIdx is not read from the packet and keeps its default of 0.
		ticketId = (int)free_ticket_.nTicketID;
		ticketValue = (int)free_ticket_.nTicketValue;
		// Unix seconds counted from the epoch; a packet value of 0 gives the epoch itself rather
		// than the DateTime.MinValue used by the default constructor.
		useTime = new DateTime(1970, 1, 1).AddSeconds(free_ticket_.nTicketUseTime);
	}

	~RES_ShopFreeTicketEntity()
	{
		charIdx = 0;
		ticketId = 0;
		ticketValue = 0;
		useTime = DateTime.MinValue;
	}
}
