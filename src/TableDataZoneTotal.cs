/*
 * Reads one zone row into a scene name, a zone number, a zone name and a localized name, keyed by
 * the index in column 0.
 */
using System.Xml;

public class TableDataZoneTotal : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		SCENENAME = 1, 
		ZONE_NUMBER = 2, 
		ZONE_NAME = 3,
		LOCALIZE_NAME = 4,
	}
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public string sceneName;
	public int zoneNumber;
	public string zoneName;
	public string localizeName;
	
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		sceneName = TableParserUtility.GetString(node, (int)COLUMN.SCENENAME);
		// Only the zone number is parsed as an int; the other three fields keep the column text as
		// it is.
		zoneNumber = TableParserUtility.GetInt(node, (int)COLUMN.ZONE_NUMBER);
		zoneName = TableParserUtility.GetString(node, (int)COLUMN.ZONE_NAME);
		localizeName = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_NAME);
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
