/*
 * Maps one row of a waypoint table, given as an array of column strings, onto public fields: an
 * id, a map id, start and end points that each have an area and X/Y values, a field type, a name
 * tag and a three-axis offset.
 */
using System.Xml;

public class TableDataWP : ITableData
{
	/// <summary>
	/// Column positions in the row array. Parse reads each field by casting its member to an index,
	/// so if the table's columns are reordered, these numbers must change.
	/// </summary>
	private enum COLUMN
	{
		WP_ID = 0, 
		MAP_ID = 1, 
		START_WP_AREA = 2,
		START_WP_X = 3, 
		START_WP_Y = 4, 
		END_WP_AREA = 5,
		END_WP_X = 6,
		END_WP_Y = 7,
		FIELDTYPE = 8,
		NAMETAG = 9,
		OFFSET_X = 10, 
		OFFSET_Y = 11, 
		OFFSET_Z = 12, 
	}
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public int WP_ID;
	public int Map_ID;
	public float Start_WP_Area;
	public float Start_WP_X;
	public float Start_WP_Y;
	public float End_WP_Area;
	public float End_WP_X;
	public float End_WP_Y;
	public int fieldtype;
	public string nametag;
	public float Offset_x;
	public float Offset_y;
	public float Offset_z;
	
	public override ITableData Parse(string[] node)
	{
		// The first column supplies both the numeric reference_id and its raw text as
		// reference_code.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.WP_ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.WP_ID);
		
		Map_ID = TableParserUtility.GetInt(node, (int)COLUMN.MAP_ID);
		Start_WP_Area = TableParserUtility.GetFloat(node, (int)COLUMN.START_WP_AREA);
		Start_WP_X = TableParserUtility.GetFloat(node, (int)COLUMN.START_WP_X);
		Start_WP_Y = TableParserUtility.GetFloat(node, (int)COLUMN.START_WP_Y);
		End_WP_Area = TableParserUtility.GetFloat(node, (int)COLUMN.END_WP_AREA);
		End_WP_X = TableParserUtility.GetFloat(node, (int)COLUMN.END_WP_X);
		End_WP_Y = TableParserUtility.GetFloat(node, (int)COLUMN.END_WP_Y);
		fieldtype = TableParserUtility.GetInt(node, (int)COLUMN.FIELDTYPE);
		nametag = TableParserUtility.GetString(node, (int)COLUMN.NAMETAG);
		Offset_x = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_X);
		Offset_y = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_Y);
		Offset_z = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_Z);
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
