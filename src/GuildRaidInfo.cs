/*
 * Plain data holders: GuildRaidInfo carries one guild raid entry's display, lock, entry and
 * opening fields, and TicketInfo pairs two VInfo records that are reset together.
 */
using UnityEngine;

public class GuildRaidInfo
{
    public GameObject obj;
	public  int			raidID;
	public  string		name;
	public  int			unlockGuildLevel;
	public  bool		lockState;
	public  bool		entryPossible;
	public  ulong		remainOpenTime;
	public  string		raidImage;

	//--------------------------------------------------------------------------
	
	public  int			openWealthValue01;
	public  int			openWealthValue02;
	public  float		openWealthTime01;
	public  float		openWealthTime02;
}
//--------------------------------------------------
public class TicketInfo
{
	public VInfo PlayCnts;
	public VInfo Reset_Count;
	
	/// <summary>
	/// Both records are allocated here, so Clear can write their ID and Value fields without
	/// checking for null first.
	/// </summary>
	public TicketInfo()
	{
		PlayCnts = new VInfo();
		Reset_Count = new VInfo();
	}

	public void Clear()
	{
		PlayCnts.ID = 0;
		PlayCnts.Value = 0;
		Reset_Count.ID = 0;
		Reset_Count.Value = 0;
	}
};
