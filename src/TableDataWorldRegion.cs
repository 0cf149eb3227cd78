/*
 * Reads a region row into a default X and Z position, keyed by the region code in column 0.
 */
using System.Xml;

public class TableDataWorldRegion : ITableData
{
	/// <summary>
	/// Only columns 0, 5 and 6 are read; columns 1 to 4 are skipped.
	/// </summary>
	private enum COLUMN
	{
		REGION_CODE = 0, 
		DEFAULT_POS_X = 5, 
		DEFAULT_POS_Z = 6,
	}

	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public float defaultPosX;
	public float defaultPosZ;
	
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.REGION_CODE);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.REGION_CODE);

		defaultPosX = TableParserUtility.GetFloat(node, (int)COLUMN.DEFAULT_POS_X);
		defaultPosZ = TableParserUtility.GetFloat(node, (int)COLUMN.DEFAULT_POS_Z);
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
