/// <summary>
/// Maps one row into an experience item record. Both keys come from column 0. needExp, giveExp,
/// addRate and add_make_rate come from columns 4 to 7, because NEED_EXP is set to 4 and the members
/// after it count up. Columns 1 to 3 are not read, and the XML overload assigns nothing.
/// </summary>
public class TableDataLevelUpExpItem : ITableData
{
	public override string reference_code { get; set; }


	//KEY
	public override int reference_id { get; set; }

	// reference_value
	public int		needExp { get; set; }
	public int		giveExp { get; set; }
	public int		addRate { get; set; }
	public int		add_make_rate { get; set; }


	public override ITableData Parse(string[] node)
	{
		reference_code			= TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
		reference_id			= TableParserUtility.GetInt(node, (int)COLUMN.ID);
		needExp					= TableParserUtility.GetInt(node, (int)COLUMN.NEED_EXP);
		giveExp					= TableParserUtility.GetInt(node, (int)COLUMN.GIVE_EXP);
		addRate					= TableParserUtility.GetInt(node, (int)COLUMN.ADD_RATE);
		add_make_rate			= TableParserUtility.GetInt(node, (int)COLUMN.ADD_MAKE_RATE);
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
		ID					= 0,
		ID_CODE				= 0,					//KEY
		NEED_EXP			= 4,
		GIVE_EXP,
		ADD_RATE,
		ADD_MAKE_RATE,
		MAX,
	}
}
