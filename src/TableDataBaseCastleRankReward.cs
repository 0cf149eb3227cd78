/// <summary>
/// Holds one row of a ranked reward table in which several rows can share a group id, and each row
/// is told apart by its own id. Parse(string[]) puts the group id from cell 1 into reference_id and
/// reference_code and the row id from cell 0 into two_key. It then fills the rank band and reward
/// properties from the cells the private COLUMN enum locates. The XML overload returns the instance
/// without reading the node.
/// </summary>
public class TableDataBaseCastleRankReward<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
	public TableDataBaseCastleRankReward()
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

	override public TWO_KEY two_key
	{
		get;
		set;
	}

	override public int two_key_start
	{
		get;
		set;
	}

	override public int two_key_end
	{
		get;
		set;
	}

	public int rankRewardGroupID
	{
		get;
		set;
	}

	public int rankStep
	{
		get;
		set;
	}

	public int rankValueHigh
	{
		get;
		set;
	}

	public int rankValueLow
	{
		get;
		set;
	}

	public string RankValueDesc
	{
		get;
		set;
	}
	public string rewardIconName
	{
		get;
		set;
	}
	
	public string itemLocalize
	{
		get;
		set;
	}

	public int rewardItemType
	{
		get;
		set;
	}
	public int rewardItemID
	{
		get;
		set;
	}

	public int rewardItemCount
	{
		get;
		set;
	}
	public int rankRewardMailPath
	{
		get;
		set;
	}

	override public ITableDataTwokey<TWO_KEY> Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.RANK_REWARD_GROUP_ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.RANK_REWARD_GROUP_ID);

		// The int is boxed and then unboxed to TWO_KEY, which succeeds only when TWO_KEY is int;
		// any other struct type throws InvalidCastException here.
		two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.ID);

		rankRewardGroupID = TableParserUtility.GetInt(node, (int)COLUMN.RANK_REWARD_GROUP_ID);
		rankStep = TableParserUtility.GetInt(node, (int)COLUMN.RANK_STEP);
		rankValueHigh = TableParserUtility.GetInt(node, (int)COLUMN.RANK_VALUE_HIGH);
		rankValueLow = TableParserUtility.GetInt(node, (int)COLUMN.RANK_VALUE_LOW);
		// rewardIconName comes from the REWARD_FILENAME cell, column 5.
		rewardIconName = TableParserUtility.GetString(node, (int)COLUMN.REWARD_FILENAME);
		rewardItemType = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_TYPE);
		rewardItemID = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_ID);
		rewardItemCount = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_COUNT);
		rankRewardMailPath = TableParserUtility.GetInt(node, (int)COLUMN.RANK_REWARD_MAILPATH);
		return this;
	}

	override public ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	#endregion ITableData implements
	
	private enum COLUMN
	{
		ID = 0,
		RANK_REWARD_GROUP_ID,
		RANK_STEP,
		RANK_VALUE_HIGH,
		RANK_VALUE_LOW,
		REWARD_FILENAME,
		REWARD_ITEM_TYPE,
		REWARD_ITEM_ID,
		REWARD_ITEM_COUNT,
		RANK_REWARD_MAILPATH,
		
	}
}
