/// <summary>
/// Holds one table row read from a string array. Parse(string[]) copies each cell into a public
/// field, taking the cell at the position that the private COLUMN enum gives, and returns the same
/// instance. reference_id, reference_code and index all come from cell 0, read once as a number and
/// once as text.
/// </summary>
public class TableDataAttendContinue : ITableData
{
	public int index;
	public int day;
	public int resultItemType;
	public int resultItemID;
	public int resultItemValue;
	public int nextAttend;
	public string spriteName;
	public string localize;

	public TableDataAttendContinue()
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
		day = TableParserUtility.GetInt(node, (int)COLUMN.DAY);
		resultItemType = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_ITEM_TYPE);
		resultItemID = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_ITEM_ID);
		resultItemValue = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_ITEM_VALUE);
		nextAttend = TableParserUtility.GetInt(node, (int)COLUMN.NEXT_ATTEND);
		spriteName = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME);
		localize = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE);

		return this;
	}

	/// <summary>
	/// Reads nothing from the XML node, so the fields stay at their defaults unless the
	/// string-array overload has run.
	/// </summary>
	override public ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	#endregion ITableData implements

	private enum COLUMN
	{
		INDEX,
		DAY,
		RESULT_ITEM_TYPE,
		RESULT_ITEM_ID,
		RESULT_ITEM_VALUE,
		NEXT_ATTEND,
		SPRITE_NAME,
		LOCALIZE,
	}
}
