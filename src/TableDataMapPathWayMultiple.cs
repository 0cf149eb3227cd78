/// <summary>
/// mapPathmixWay.xlsx
/// </summary>
public class TableDataMapPathWayMultiple : ITableData
{
	public override string reference_code { get; set; }

	//KEY
	public override int reference_id { get; set; }

	// reference_value
	public System.Collections.Generic.List<int> pathWay;
	/// <summary>
	/// This is how many path cells Parse reads: columns 1 through 24.
	/// </summary>
	private int MAX_PATH = 24;

	public override ITableData Parse(string[] node)
	{
		reference_id		= TableParserUtility.GetInt(node,	(int)COLUMN.INDEX);
		reference_code		= TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		pathWay				= new System.Collections.Generic.List<int>();

		for (int i = 0; i < MAX_PATH; i++)
		{
			var pathIndex = TableParserUtility.GetInt(node, (int)COLUMN.PATH_INDEX + i);  
            
			// Only positive values are kept, so the list can be shorter than 24. For example,
			// cells 5, 0, 7 give [5, 7].
			if (0 < pathIndex)
				pathWay.Add(pathIndex);
		}

		return this;
	}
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
		PATH_INDEX = 1,
	}
}
