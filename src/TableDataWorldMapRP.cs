/*
 * Parses one monster respawn row into a monster id, a spawn point, a respawn time, group values,
 * field, zone, scene and region numbers, and an alliance value, keyed by the first column.
 */
using System.Xml;
using UnityEngine;

public class TableDataWorldMapRP : ITableData
{
	/// <summary>
	/// The column list is sparse: only the listed indices are read, and columns 8 to 12, 14, 16, 17
	/// and 20 to 26 are skipped.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0, 
		MONSTERID = 1, 
		RESPAWNX = 2,
		RESPAWNY = 3, 
		RESPAWNTIME = 4, 
		RESPAWN_GROUP_ID = 5,
		RESPAWN_GROUP_VALUE = 6,
		WORLDMAP_FIELD_ID = 7,
		
		WORLDMAP_ZONE_ID = 13,
		
		REGION_CODE = 15,
		
		WORLDMAP_SCENENUMBER = 18,
		WORLDMAP_ZONENUMBER = 19,
		
		ALLIANCE = 27,
	}
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public int monsterID;
	/// <summary>
	/// Both spawn coordinates are parsed as ints, so the spawn point has whole-unit precision.
	/// </summary>
	public int respawnX;
	public int respawnZ;
	public int respawnTime;
	public int respawnGroupID;
	public int respawnGroupValue;
	public int worldMap_FieldID;
	public int worldMap_ZoneID;
	public int regionCode;
	public int worldMap_SceneNumber;
	public int worldMap_ZoneNumber;
	public int alliance;
	
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		
		monsterID = TableParserUtility.GetInt(node, (int)COLUMN.MONSTERID);
		respawnX = TableParserUtility.GetInt(node, (int)COLUMN.RESPAWNX);
		// The table's Y column is stored in respawnZ, so the spawn point is read as X and Z on the
		// ground plane.
		respawnZ = TableParserUtility.GetInt(node, (int)COLUMN.RESPAWNY);
		respawnTime = TableParserUtility.GetInt(node, (int)COLUMN.RESPAWNTIME);
		respawnGroupID = TableParserUtility.GetInt(node, (int)COLUMN.RESPAWN_GROUP_ID);
		respawnGroupValue = TableParserUtility.GetInt(node, (int)COLUMN.RESPAWN_GROUP_VALUE);
		worldMap_FieldID = TableParserUtility.GetInt(node, (int)COLUMN.WORLDMAP_FIELD_ID);
		worldMap_ZoneID = TableParserUtility.GetInt(node, (int)COLUMN.WORLDMAP_ZONE_ID);
		regionCode = TableParserUtility.GetInt(node, (int)COLUMN.REGION_CODE);
		worldMap_SceneNumber = TableParserUtility.GetInt(node, (int)COLUMN.WORLDMAP_SCENENUMBER);
		worldMap_ZoneNumber = TableParserUtility.GetInt(node, (int)COLUMN.WORLDMAP_ZONENUMBER);
		alliance = TableParserUtility.GetInt(node, (int)COLUMN.ALLIANCE);
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
