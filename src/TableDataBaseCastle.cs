using System.Collections.Generic;

/// <summary>
/// Holds one table row of score rewards, occupation rewards, a guild buff, auction gold limits and
/// up to six item icon names. Parse(string[]) fills the properties from the cells the private
/// COLUMN enum locates and rebuilds lstItemIcon from six adjacent icon cells. The XML overload
/// reads nothing and returns the instance.
/// </summary>
public class TableDataBaseCastle : ITableData
{
	/// <summary>
	/// Filled only by Parse and null until Parse has run.
	/// </summary>
	public List<string> lstItemIcon;

	public TableDataBaseCastle()
	{
		
	}

	#region ITableData implements
	override public string reference_code
	{
		get;
		set;
	}

	override public int reference_id
	{
		get;
		set;
	}
	
	public string desc
	{
		get;
		set;
	}

	public int needScore
	{
		get;
		set;
	}

	public int scoreRewardType
	{
		get;
		set;
	}

	public int scoreRewardID
	{
		get;
		set;
	}
	public int scoreRewardCount
	{
		get;
		set;
	}

	public int scoreRewardmailPath
	{
		get;
		set;
	}
	public int rankRewardGroupID
	{
		get;
		set;
	}

	public int occupyGoldBasic
	{
		get;
		set;
	}

	public int occupyGoldRate
	{
		get;
		set;
	}
	public int RewardOccupyGoldMailPath
	{
		get;
		set;
	}
	public int occupyGuildBuffID
	{
		get;
		set;
	}

	public int occupyGuildBuffValue
	{
		get;
		set;
	}

	public int occupyGuildPoint
	{
		get;
		set;
	}
	public int rewardGuildPointMailPath
	{
		get;
		set;
	}
	public int auctionFeesValue
	{
		get;
		set;
	}
	public int minAuctionGuildGold
	{
		get;
		set;
	}
	public int maxAuctionGuildGold
	{
		get;
		set;
	}
	public int baseAuctionGuildGold
	{
		get;
		set;
	}
	public int onoffdisplay
	{
		get;
		set;
	}
	
	override public ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

		desc = TableParserUtility.GetString(node, (int)COLUMN.TIP_DESC);

		needScore = TableParserUtility.GetInt(node, (int)COLUMN.NEED_SCORE);
		scoreRewardType = TableParserUtility.GetInt(node, (int)COLUMN.SCORE_REWARD_TYPE);
		scoreRewardID = TableParserUtility.GetInt(node, (int)COLUMN.SCORE_REWARD_ID);
		scoreRewardCount = TableParserUtility.GetInt(node, (int)COLUMN.SCORE_REWARD_COUNT);
		scoreRewardmailPath = TableParserUtility.GetInt(node, (int)COLUMN.SCROE_REWARD_MAILPATH);
		rankRewardGroupID = TableParserUtility.GetInt(node, (int)COLUMN.RANK_REWARD_GROUP_ID);
		// The list is recreated on every call, so parsing the same instance twice does not pile up
		// icons.
		lstItemIcon = new List<string>();
		string tmpStr = string.Empty;
		// Walks cells ITEM_ICON_01 to ITEM_ICON_06, which are 8 to 13, by adding i to the first
		// one. The bound of 6 must change along with the enum if icon columns are added.
		for (int i = 0; i < 6; ++i)
		{
			tmpStr = TableParserUtility.GetString(node, (int)COLUMN.ITEM_ICON_01 + i);
			// Empty or null cells are skipped rather than stored, so the list holds 0 to 6 names
			// in column order and gaps close up. With only cells 8 and 10 set, the list has two
			// entries, and cell 10's name sits at index 1.
			if (string.IsNullOrEmpty(tmpStr) == true)
			{
				continue;
			}
			lstItemIcon.Add(tmpStr);
		}
		occupyGoldBasic = TableParserUtility.GetInt(node, (int)COLUMN.OCCUPY_GOLD_BASIC);
		occupyGoldRate = TableParserUtility.GetInt(node, (int)COLUMN.OCCUPY_GOLD_RATE);
		RewardOccupyGoldMailPath = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_OCCUPYGOLD_MAILPATH);
		occupyGuildBuffID = TableParserUtility.GetInt(node, (int)COLUMN.OCCUPY_GUILD_BUFF_ID);
		occupyGuildBuffValue = TableParserUtility.GetInt(node, (int)COLUMN.OCCUPY_GUILD_BUFF_VALUE);
		occupyGuildPoint = TableParserUtility.GetInt(node, (int)COLUMN.OCCUPY_GUILD_POINT);
		rewardGuildPointMailPath = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GUILDPOINT_MAILPATH);
		auctionFeesValue = TableParserUtility.GetInt(node, (int)COLUMN.AUCTION_FEES_VALUE);
		minAuctionGuildGold = TableParserUtility.GetInt(node, (int)COLUMN.AUCTION_GUILDGOLD_MIN);
		maxAuctionGuildGold = TableParserUtility.GetInt(node, (int)COLUMN.AUCTION_GUILDGOLD_MAX);
		baseAuctionGuildGold = TableParserUtility.GetInt(node, (int)COLUMN.AUCTION_GUILDGOLD_BASE);
		onoffdisplay = TableParserUtility.GetInt(node, (int)COLUMN.ONOFFDISPLAY);
		return this;
	}

	override public ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	#endregion ITableData implements
	
	/// <summary>
	/// Members are column positions counted up from 0, so ONOFFDISPLAY is 25. The six icon members
	/// must stay adjacent for the loop in Parse to work.
	/// </summary>
	private enum COLUMN
	{
		ID = 0,
		TIP_DESC,
		NEED_SCORE,
		SCORE_REWARD_TYPE,
		SCORE_REWARD_ID,
		SCORE_REWARD_COUNT,
		SCROE_REWARD_MAILPATH,
		RANK_REWARD_GROUP_ID,
		ITEM_ICON_01,
		ITEM_ICON_02,
		ITEM_ICON_03,
		ITEM_ICON_04,
		ITEM_ICON_05,
		ITEM_ICON_06,
		OCCUPY_GOLD_BASIC,
		OCCUPY_GOLD_RATE,
		REWARD_OCCUPYGOLD_MAILPATH,
		OCCUPY_GUILD_BUFF_ID,
		OCCUPY_GUILD_BUFF_VALUE,
		OCCUPY_GUILD_POINT,
		REWARD_GUILDPOINT_MAILPATH,
		AUCTION_FEES_VALUE,
		AUCTION_GUILDGOLD_MIN,
		AUCTION_GUILDGOLD_MAX,
		AUCTION_GUILDGOLD_BASE,
		ONOFFDISPLAY,
	}
}
