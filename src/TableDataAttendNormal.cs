/// <summary>
/// Holds one table row read from a string array: Parse(string[]) fills every field from the cell at
/// the position the private COLUMN enum gives, then returns this instance. reference_id,
/// reference_code and index all come from cell 0.
/// </summary>
public class TableDataAttendNormal : ITableData
{
	public int index;
	public int attendType;
	public int day;
	public int productType;
	public int rewardId;
	public int rewardCount;
	public int nextAttend;

	public TableDataAttendNormal()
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

	override public ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

		index = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		attendType = TableParserUtility.GetInt(node, (int)COLUMN.ATTEND_TYPE);
		day = TableParserUtility.GetInt(node, (int)COLUMN.DAY);
		productType = TableParserUtility.GetInt(node, (int)COLUMN.PRODUCT_TYPE);
		rewardId = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ID);
		rewardCount = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_COUNT);
		nextAttend = TableParserUtility.GetInt(node, (int)COLUMN.NEXT_ATTEND);

		return this;
	}

	override public ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	#endregion ITableData implements

	/// <summary>
	/// Member order is the column order, starting at 0, so inserting a member moves every later
	/// field to the next cell.
	/// </summary>
	private enum COLUMN
	{
		INDEX,
		ATTEND_TYPE,
		DAY,
		PRODUCT_TYPE,
		REWARD_ID,
		REWARD_COUNT,
		NEXT_ATTEND,
	}
}
