/*
 * Reads one gimmick placement row into a gimmick id, a world map id, a ground position, a rotation
 * and a respawn time.
 */
using System.Xml;
using UnityEngine;

public class TableDataWorldGimmickRP : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		GIMMICK_ID = 1,
		WORLDMAP_ID = 2,
		POSITION_X = 3, 
		POSITION_Y = 4, 
		ROTATION_X = 5,
		ROTATION_Y = 6,
		ROTATION_Z = 7,
		RESPWAN_TIME = 8,
	}
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public int gimmickID;
	public int worldMapID;
	public Vector3 position;
	public Vector3 rotation;
	public float respwanTime;
	
	public override ITableData Parse(string[] node)
	{
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		
		gimmickID = TableParserUtility.GetInt(node, (int)COLUMN.GIMMICK_ID);
		worldMapID = TableParserUtility.GetInt(node, (int)COLUMN.WORLDMAP_ID);

		// The table stores a 2D point, so its Y column becomes the vector's z component and the
		// height y is fixed at 0; a row with X 10 and Y 25 gives (10, 0, 25).
		position = new Vector3(
			TableParserUtility.GetFloat(node, (int)COLUMN.POSITION_X),
			0,
			TableParserUtility.GetFloat(node, (int)COLUMN.POSITION_Y));
		
		// Rotation keeps all three columns in order as x, y and z.
		rotation = new Vector3(
			TableParserUtility.GetFloat(node, (int)COLUMN.ROTATION_X),
			TableParserUtility.GetFloat(node, (int)COLUMN.ROTATION_Y),
			TableParserUtility.GetFloat(node, (int)COLUMN.ROTATION_Z));
		
		respwanTime = TableParserUtility.GetFloat(node, (int)COLUMN.RESPWAN_TIME);
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
