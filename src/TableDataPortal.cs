/*
 * Reads one portal row into region ids, start and end points, an arrival offset, scene and area
 * numbers, dungeon ids and a path-finding category. Parse reads through the COLUMN enum and builds
 * Vector3 values for the start, the end and the offset. Several columns named in the enum are not
 * read. The XML overload returns the instance unchanged.
 */
using System.Xml;
using UnityEngine;

public class TableDataPortal : ITableData
{
	private enum COLUMN
	{
		/// <summary>
		/// Values run from INDEX = 0 upward with no explicit numbers, so PATHFIND_CATEGORY is 24.
		/// SCENEMOVE, START_WP_AREA, END_WP_AREA, DESCRIPTION and TYPE_ETC are never read but must
		/// stay to hold the later positions.
		/// </summary>
		INDEX = 0,
		REGION_TRANS,
		SCENEMOVE,
		MAP_ID,
		DEPARTURE_REGION,
		START_WP_AREA, 
		START_POSX, 
		START_POSZ,
		ARRIVAL_REGION,
		END_WP_AREA, 
		END_POSX,
		END_POSZ, 
		FIELD_TYPE,
		NAME_TAG, 
		OFFSET_X,
		OFFSET_Y, 
		OFFSET_Z,
		SCENE_NUM,
		PORTAL_AREA,
		TARGET_AREA,
		DUNGEON_ID,
		DUNGEON_GROUPID,
		DESCRIPTION,
		TYPE_ETC,
		PATHFIND_CATEGORY,
	};

	public override string reference_code{get;set;}
	public int regionTrans { get; set;}

	public override int reference_id {get; set;}
	public int mapID { get; set;}
	public int departure_region {get; set; } // 먼 경로 이동용 출발지
	public Vector3 startPos { get; set; } // 시작 좌표
	public int arrival_region {get; set; } // 먼 경로 이동용 도착지
	public Vector3 endPos { get; set; } // 도착 좌표
	public string nameTag { get; set; } // 도착지 이름
	public Vector3 offset { get; set; } // 도착지 오프셋 

	public int sceneNum { get; set; } // 도착지 씬넘버
	public int portalArea { get; set; } // 현재 포탈의 영역을 확인하기 위한 필드
	public int targetPortalIndex { get; set; } // 타겟이 될 포탈의 영역을 확인하기 위한 필드

	public int dungeonID { get; set; } // 던전 인덱스 아이디
	public int dungeon_GroupID{ get; set; } // 던전 그룹단위의 ID

	public int fieldType { get; set; }

	public int pathfind_Category { get; set; } // 포탈 자동타기 타입 0은 goto 1은 event ,2는 상자획득

	public override ITableData Parse(string[] node)
	{
		reference_code = TableParserUtility.GetString(node, (int)TableDataPortal.COLUMN.INDEX);
		reference_id = TableParserUtility.GetInt(node, (int)TableDataPortal.COLUMN.INDEX);
		regionTrans = TableParserUtility.GetInt(node, (int)TableDataPortal.COLUMN.REGION_TRANS);
		mapID = TableParserUtility.GetInt(node, (int)TableDataPortal.COLUMN.MAP_ID);
		departure_region = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.DEPARTURE_REGION);
		// Only X and Z come from the table and Y is fixed at 0, so START_POSX 12.5 and START_POSZ
		// -3 give (12.5, 0, -3); endPos on the next line is built the same way.
		startPos = new Vector3(TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.START_POSX), 0,TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.START_POSZ));
		arrival_region = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.ARRIVAL_REGION);
		endPos = new Vector3(TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.END_POSX), 0, TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.END_POSZ));
		nameTag = TableParserUtility.GetString (node, (int)TableDataPortal.COLUMN.NAME_TAG);
		// Unlike the start and end points, the offset takes all three axes from columns 14 to 16.
		offset = new Vector3(TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.OFFSET_X), TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.OFFSET_Y), TableParserUtility.GetFloat (node, (int)TableDataPortal.COLUMN.OFFSET_Z));
		sceneNum = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.SCENE_NUM);
		fieldType = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.FIELD_TYPE);
		portalArea = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.PORTAL_AREA);
		// targetPortalIndex is filled from the TARGET_AREA column.
		targetPortalIndex = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.TARGET_AREA);
		dungeonID = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.DUNGEON_ID);
		dungeon_GroupID = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.DUNGEON_GROUPID);
		pathfind_Category = TableParserUtility.GetInt (node, (int)TableDataPortal.COLUMN.PATHFIND_CATEGORY);

		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
