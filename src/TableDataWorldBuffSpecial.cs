/*
 * Turns one special buff row into a type, a group, a name, an icon and a description, keyed by the
 * id in the first column.
 */
using System.Xml;

public class TableDataWorldBuffSpecial : ITableData
{
	private enum COLUMN
	{
		ID = 0, 
		BUFF_TYPE = 1, 
		BUFF_GROUP = 2, 
		BUFF_NAME = 3, 
		BUFF_ICON = 4, 
		BUFF_DESC = 5, 
	}

	public override string reference_code { get; set; }
	public override int reference_id { get; set; }

	public int buffType { get; set; }
	public int buffGroup { get; set; }
	public string buffName { get; set; }
	public string buffIcon { get; set; }
	public string buffDesc { get; set; }
	
	public override ITableData Parse(string[] node)
	{
		// reference_id and reference_code come from the same column 0 cell, one as a number and
		// one as the raw text.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

		buffType = TableParserUtility.GetInt(node, (int)COLUMN.BUFF_TYPE);
		buffGroup = TableParserUtility.GetInt(node, (int)COLUMN.BUFF_GROUP);
		buffName = TableParserUtility.GetString(node, (int)COLUMN.BUFF_NAME);
		buffIcon = TableParserUtility.GetString(node, (int)COLUMN.BUFF_ICON);
		buffDesc = TableParserUtility.GetString(node, (int)COLUMN.BUFF_DESC);
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		// The XML overload reads nothing and returns this instance unchanged.
		return this;
	}
}
