/// <summary>
/// mappathway.xlsx
/// </summary>
public class TableDataMapPathWay : ITableData
{
	public override string reference_code { get; set; }
	
	//KEY
	public override int reference_id { get; set; }

	// reference_value
	public string sceneName;
	public int pre_point_index;
	public int next_point_index;

	public override ITableData Parse(string[] node)
	{
		// Column 0 supplies both keys, parsed once as an integer and once as text.
		reference_id		= TableParserUtility.GetInt(node,	(int)COLUMN.INDEX);
		reference_code		= TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		sceneName			= TableParserUtility.GetString(node, (int)COLUMN.SCENENAME);
		// The previous and next point indexes come from columns 2 and 3, since the members after
		// INDEX = 0 count up in declaration order.
		pre_point_index		= TableParserUtility.GetInt(node,	(int)COLUMN.PRE_POINT_INDEX);
		next_point_index	= TableParserUtility.GetInt(node,	(int)COLUMN.NEXT_POINT_INDEX);
		return this;
	}
	/// <summary>
	/// The XML overload assigns nothing and returns the instance unchanged.
	/// </summary>
	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

	/// <summary>
	/// Excel Column Depth
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		SCENENAME,
		PRE_POINT_INDEX,
		NEXT_POINT_INDEX,
	}
}
