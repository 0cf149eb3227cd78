/*
 * Turns one field-area row into two corner points and two offset points on the XZ plane, three
 * step sound names, two flags and a ground type. Parse reads the columns through their COLUMN
 * positions, and the XML overload returns the object unchanged.
 */
using System.Xml;
using UnityEngine;

public class TableDataFieldArea : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public int regionCode;
    public int sceneNumber;
    public int areaNumber;
    public Vector3 minPos;
    public Vector3 maxPos;
    public int basemap_id;
    public Vector3 minOffSet;
    public Vector3 maxOffSet;
    public bool use_minimap;
    public bool isLand_check;
    public int groundType;

    /// <summary>
    /// The length of 3 sets how many step sound columns Parse reads, and it must match the three
    /// positions reserved after STEP_SOUND in COLUMN.
    /// </summary>
    public string[] stepSound = new string[3];

    enum COLUMN
    {
        INDEX = 0,
        REGIONNUMBER = 1,
        SCENENUMBER = 2,
        AREANUMBER,
        MINX,
        MINZ,
        MAXX,
        MAXZ,
        BASEMAP_ID,
        MIN_OFFSET_X,       // area 밖의 캐릭터가 해당 area로 이동했을때 캐릭터 바라보는 위치
        MIN_OFFSET_Z,
        MAX_OFFSET_X,
        MAX_OFFSET_Z,
        STEP_SOUND,
        /// <summary>
        /// Implicit numbering puts STEP_SOUND at 13, so the sound columns are 13–15, USE_MINIMAP
        /// lands at 16, ISLAND_CHECK at 17 and GROUNT_TYPE at 18.
        /// </summary>
        USE_MINIMAP = STEP_SOUND + 3,
        ISLAND_CHECK,
        GROUNT_TYPE,
    }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        regionCode = TableParserUtility.GetInt(node, (int)COLUMN.REGIONNUMBER);
        sceneNumber = TableParserUtility.GetInt(node, (int)COLUMN.SCENENUMBER);
        areaNumber = TableParserUtility.GetInt(node, (int)COLUMN.AREANUMBER);
        // Only X and Z come from the sheet; Y is fixed at 0.
        minPos = new Vector3(TableParserUtility.GetFloat(node, (int)COLUMN.MINX), 0.0f, TableParserUtility.GetFloat(node, (int)COLUMN.MINZ));
        maxPos = new Vector3(TableParserUtility.GetFloat(node, (int)COLUMN.MAXX), 0.0f, TableParserUtility.GetFloat(node, (int)COLUMN.MAXZ));
        basemap_id = TableParserUtility.GetInt(node, (int)COLUMN.BASEMAP_ID);
        minOffSet = new Vector3(TableParserUtility.GetFloat(node, (int)COLUMN.MIN_OFFSET_X), 0.0f, TableParserUtility.GetFloat(node, (int)COLUMN.MIN_OFFSET_Z));
        maxOffSet = new Vector3(TableParserUtility.GetFloat(node, (int)COLUMN.MAX_OFFSET_X), 0.0f, TableParserUtility.GetFloat(node, (int)COLUMN.MAX_OFFSET_Z));
        for(int i = 0; i < stepSound.Length; i++)
        {
            stepSound[i] = TableParserUtility.GetString(node, (int)COLUMN.STEP_SOUND + i);
        }

        // Any value above 0 counts as true; 0 and negative values give false.
        use_minimap = TableParserUtility.GetInt(node, (int)COLUMN.USE_MINIMAP) > 0 ? true : false;
        isLand_check = TableParserUtility.GetInt(node, (int)COLUMN.ISLAND_CHECK) > 0 ? true : false;
        groundType = TableParserUtility.GetInt(node, (int)COLUMN.GROUNT_TYPE);

        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
