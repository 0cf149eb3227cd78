/*
 * Reinit request with a destination and token; the response returns currency, stamina with its
 * maximum, a UseStamina time, refilled tickets and a leader character.
 */
using System;
using System.Collections.Generic;

public class REQ_REINIT : REQ_BASE
{	
	public REQ_REINIT()
	{
		cmd = WebCmd.REQUEST_REINIT;
	}

	public int Destination { get; set; }
	public string Token;
}

[Serializable]
public class RES_REINIT : RES_BASE
{
	public RES_REINIT()
	{
	}

	public long Gold { get; set; }
	public long Crystal { get; set; }
	public int Stamina { get; set; }
	public int MaxStamina { get; set; }
	public DateTime UseStamina { get; set; }
	/// <summary>
	/// Not created in the constructor, so null until assigned.
	/// </summary>
	public List<RefillTicket> RefilledTickets { get; set; }
	public CharacterStatus LeaderCharater{ get; set; }
}
