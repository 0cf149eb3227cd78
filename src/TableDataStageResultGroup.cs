/*
 * Reads a four-column row: the id in column 0, then the icon sprite path and the small and big
 * background names in columns 1–3. The XML overload returns the instance unchanged.
 */
using System.Xml;

public class TableDataStageResultGroup : ITableData
{
	public TableDataStageResultGroup()
	{
	}

	public override string reference_code
	{
		get;
		set;
	}

	public override int reference_id
	{
		get;
		set;
	}

	public string sprite_path
	{
		get;
		set;
	}

	public string sprite_bg_small
	{
		get;
		set;
	}

	public string sprite_bg_big
	{
		get;
		set;
	}

	private enum COLUMN
	{
		INDEX = 0,
		ICON = 1,
		BG_SMALL = 2,
		BG_BIG = 3,
	}

	public override ITableData Parse (XmlNode node)
	{
		return this;
	}
	
	public override ITableData Parse (string[] node)
	{
		// Column 0 is read twice, as text for reference_code and as an int for reference_id.
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		sprite_path = TableParserUtility.GetString(node, (int)COLUMN.ICON);
		sprite_bg_small = TableParserUtility.GetString(node, (int)COLUMN.BG_SMALL);
		sprite_bg_big = TableParserUtility.GetString(node, (int)COLUMN.BG_BIG);
		return this;
	}
	
}
