using System.Xml;

/// <summary>
/// One minimap icon: its kind, an image path with a fallback path, and its position relative to the
/// centre point.
/// </summary>
public class TableDataWorldMiniMap_Icon : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		WORLDMAPID = 1, 
		ZONEID = 2, 
		ICON_TYPE = 3,
		FILEPATH = 4,
		FILEPATH_ALT = 5,
		POSITION_X = 6,
		POSITION_Y = 7,
	}
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public int worldmapID;			//해당 월드맨이 속한 [SCENE_ZONE_TOTAL.xml] 아이디
	public int zoneID;				//해당 월드맨이 속한 [WORLDMAP.xml] 아이디
	
	public string iconType;		//유저,포탈,퀘스트맨 등등(종류)	ex) UserIcon, Quest_Main, Quest_Sub, Portal, N_Mapbooks, etc...
	public string filePath;		//이미지의 Resource.Load 기준경로.	ex) UI/Textures/Map/ICON_mapPointer
	public string filePath_alt;	//외부서버에서 Resource.Load 불가시 로컬로 접근하기 위한 경로. ex) UI/Textures/Map/ICON_mapPointer
	
	public float position_x;		//중심점에 대한 위치 x. When centerOffset is true, the top-left corner of the widget will be considered to be 50% of its size units in each direction.(NGUI, http://www.tasharen.com/?page_id=187)
	public float position_y;		//중심점에 대한 위치 y. When centerOffset is true, the top-left corner of the widget will be considered to be 50% of its size units in each direction.(NGUI, http://www.tasharen.com/?page_id=187)

	public override ITableData Parse(string[] node)
	{
		// The INDEX cell gives both the numeric ID and its raw string form.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

		worldmapID = TableParserUtility.GetInt(node, (int)COLUMN.WORLDMAPID);
		zoneID = TableParserUtility.GetInt(node, (int)COLUMN.ZONEID);
 		// Both paths are stored as given. Choosing between filePath and filePath_alt happens
 		// outside Parse.
 		iconType = TableParserUtility.GetString(node, (int)COLUMN.ICON_TYPE);
 		filePath = TableParserUtility.GetString(node, (int)COLUMN.FILEPATH);
 		filePath_alt = TableParserUtility.GetString(node, (int)COLUMN.FILEPATH_ALT);
 		position_x = TableParserUtility.GetFloat(node, (int)COLUMN.POSITION_X);
 		position_y = TableParserUtility.GetFloat(node, (int)COLUMN.POSITION_Y);
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
