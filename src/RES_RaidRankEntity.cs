/// <summary>
/// Holds one row of a raid ranking: the rank group, the character's nickname, guild name, index,
/// type, level, battle power, raid experience and rank number. Every property is a plain settable
/// value. The constructor gives the strings string.Empty and the numbers 0, and the finalizer
/// writes the same values again.
/// </summary>
public class RES_RaidRankEntity
{
	//----------------------------------------------------------
	//						Properties
	//----------------------------------------------------------
	#region Properties
	// group_id
	public int groupId
	{
		get; set;
	}
	// nick_name
	public string nick
	{
		get; set;
	}
	// guild_nick
	public string guildNick
	{
		get; set;
	}

	// char_idx
	public long charIdx
	{
		get; set;
	}

	// char_type
	public int charType
	{
		get; set;
	}

	// char_level
	public int charLevel
	{
		get; set;
	}

	// battle_power
	public int battlePower
	{
		get; set;
	}

    public long charRaidExp
    {
        get; set;
    }

    public long rankNum
    {
        get; set;
    }

    #endregion

    public RES_RaidRankEntity()
	{
		groupId = 0;
		nick = string.Empty;
        guildNick = string.Empty;
        charIdx = 0;
		charType = 0;
		charLevel = 0;
		battlePower = 0;
        charRaidExp = 0;
        rankNum = 0;
	}

	~RES_RaidRankEntity()
	{
		groupId = 0;
		nick = string.Empty; 
		guildNick = string.Empty;
		charIdx = 0;
		charType = 0;
		charLevel = 0;
		battlePower = 0;
        charRaidExp = 0;
        rankNum = 0;
    }
}
