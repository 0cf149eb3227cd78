/// <summary>
/// Holds one table row giving a name, an icon and a description, gold, exp and guild point rewards
/// for success and for failure, and a mail path for the result. Parse(string[]) fills each property
/// from the cell the private COLUMN enum names and returns this instance. The XML overload reads
/// nothing.
/// </summary>
public class TableDataBaseCastleBattle : ITableData
{

	public TableDataBaseCastleBattle()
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
	
	public string name
	{
		get;
		set;
	}
	public string icon
	{
		get;
		set;
	}

	public string desc
	{
		get;
		set;
	}

	public int successRewardGold
	{
		get;
		set;
	}
	public int successRewardExp
	{
		get;
		set;
	}

	public int successRewardGuildPoint
	{
		get;
		set;
	}

	public int failRewardGold
	{
		get;
		set;
	}
	
	public int failRewardExp
	{
		get;
		set;
	}
	public int failRewardGuildPoint
	{
		get;
		set;
	}
	
	public int resultRewardMailPath
	{
		get;
		set;
	}
			
	override public ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

		name = TableParserUtility.GetString(node, (int)COLUMN.NAME);
		icon = TableParserUtility.GetString(node, (int)COLUMN.CASTLE_ICON);
		desc = TableParserUtility.GetString(node, (int)COLUMN.CASTLE_DESC);
		successRewardGold = TableParserUtility.GetInt(node, (int)COLUMN.SUCCESS_REWARD_GOLD);
		successRewardExp = TableParserUtility.GetInt(node, (int)COLUMN.SUCCESS_REWARD_EXP);
		successRewardGuildPoint = TableParserUtility.GetInt(node, (int)COLUMN.SUCCESS_REWARD_GUILDPOINT);
		failRewardGold = TableParserUtility.GetInt(node, (int)COLUMN.FAIL_REWARD_GOLD);
		failRewardExp = TableParserUtility.GetInt(node, (int)COLUMN.FAIL_REWARD_EXP);
		failRewardGuildPoint = TableParserUtility.GetInt(node, (int)COLUMN.FAIL_REWARD_GUILDPOINT);
		resultRewardMailPath = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_REWARD_MAILPATH);
		return this;
	}

	override public ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	#endregion ITableData implements
	
	/// <summary>
	/// Members are column positions counted from 0 in table order: NAME 1, CASTLE_ICON 2,
	/// CASTLE_DESC 3, the success rewards 4 to 6, the failure rewards 7 to 9 and
	/// RESULT_REWARD_MAILPATH 10.
	/// </summary>
	private enum COLUMN
	{
		ID = 0,
		NAME,
		CASTLE_ICON,
		CASTLE_DESC,
		SUCCESS_REWARD_GOLD,
		SUCCESS_REWARD_EXP,
		SUCCESS_REWARD_GUILDPOINT,
		FAIL_REWARD_GOLD,
		FAIL_REWARD_EXP,
		FAIL_REWARD_GUILDPOINT,
		RESULT_REWARD_MAILPATH,
		AUCTION_GUILDGOLD_MIN,
	}
}
