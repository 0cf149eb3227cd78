/// <summary>
/// Maps one mail path row into fields using COLUMN, which numbers columns 0 to 6 in declaration
/// order. Column 0 supplies both reference_id and reference_code. Parse does not assign the public
/// Index field, so the row index is reached through reference_id. The XML overload assigns nothing.
/// </summary>
public class TableDataMailPath : ITableData
{
	public override string reference_code { get; set; }

	//KEY
	public override int reference_id { get; set; }

	// reference_value
	public int Index;
	public string Description;
	public string Content_icon;
	public int Category_id;
	public string Mail_title;
	public string Mail_sub;
	public int Revert_Position;

	public override ITableData Parse(string[] node)
	{
		reference_id		 = TableParserUtility.GetInt(node,	(int)COLUMN.INDEX);
		reference_code		 = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		Description			 = TableParserUtility.GetString(node, (int)COLUMN.DESCRIPTION);
		Content_icon		 = TableParserUtility.GetString(node, (int)COLUMN.CONTENT_ICON);
		Category_id			 = TableParserUtility.GetInt(node,    (int)COLUMN.CATEGORY_ID);
		Mail_title			 = TableParserUtility.GetString(node, (int)COLUMN.MAIL_TITLE);
		Mail_sub			 = TableParserUtility.GetString(node, (int)COLUMN.MAIL_SUB);
		Revert_Position		 = TableParserUtility.GetInt(node,    (int)COLUMN.REVERT_POSITION);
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
		DESCRIPTION,
		CONTENT_ICON,
		CATEGORY_ID,
		MAIL_TITLE,
		MAIL_SUB,
		REVERT_POSITION,
	}
}
