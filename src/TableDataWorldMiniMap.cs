/*
 * Reads one minimap row into the ids of the scene and zone it belongs to, an asset path, a
 * rectangle given by min and max X/Y, and two pairs of UI offsets, one for the map image and one
 * for its icons.
 */
using System.Xml;

public class TableDataWorldMiniMap : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		SCENETOTAL_ID = 1, 
		ZONEID = 2, 
		FILEPATH = 3,
		MIN_X = 4,
		MIN_Y = 5,
		MAX_X = 6,
		MAX_Y = 7,
		OFFSET_X = 8,
		OFFSET_Y = 9,
		OFFSETICON_X = 10,
		OFFSETICON_Y = 11,
	}
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public int scenetotalID;		//해당 월드맨이 속한 [SCENE_ZONE_TOTAL.xml] 아이디
	public int zoneID;				//해당 월드맨이 속한 [WORLDMAP.xml] 아이디
	public string filePath;		//에셋번들 루트경로. ex) ui/minimap/Village/stage_02_minimap.unity3d
	
	/// <summary>
	/// The bounds are copied as read from columns 4 to 7, in the order min_x, min_y, max_x, max_y.
	/// </summary>
	public float min_x;
	public float min_y;
	public float max_x;
	public float max_y;
	public float offset_x;			//미니맵을 가운데로 정렬하기위한 x 오프셋(UI좌표계)
	public float offset_y;			//미니맵을 가운데로 정렬하기위한 y 오프셋(UI좌표계)
	public float offseticon_x;		//아이콘 위치 x 오프셋(UI좌표계)
	public float offseticon_y;		//아이콘 위치 y 오프셋(UI좌표계)

	public override ITableData Parse(string[] node)
	{
		// The first column gives both reference_id and reference_code.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

		scenetotalID = TableParserUtility.GetInt(node, (int)COLUMN.SCENETOTAL_ID);
		zoneID = TableParserUtility.GetInt(node, (int)COLUMN.ZONEID);
		filePath = TableParserUtility.GetString(node, (int)COLUMN.FILEPATH);

		min_x = TableParserUtility.GetFloat(node, (int)COLUMN.MIN_X);
		min_y = TableParserUtility.GetFloat(node, (int)COLUMN.MIN_Y);
		max_x = TableParserUtility.GetFloat(node, (int)COLUMN.MAX_X);
		max_y = TableParserUtility.GetFloat(node, (int)COLUMN.MAX_Y);
		// The offsets in columns 8 to 11 are read after the bounds, and each pair is kept as
		// separate x and y floats rather than as a vector.
		offset_x = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_X);
		offset_y = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_Y);
		offseticon_x = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSETICON_X);
		offseticon_y = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSETICON_Y);
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
