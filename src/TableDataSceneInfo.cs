
/// <summary>
/// Holds one row of the scene info table: scene name, group, scene type, localized name, region
/// code, BGM name, server node index, and five further int values up to vehicleFunction. These are
/// read from columns 0 to 13.
/// </summary>
public class TableDataSceneInfo : ITableData
{
    public TableDataSceneInfo() { }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public string sceneName { get; set; }
    public int groupID { get; set; }
    public int sceneType { get; set; }
    public string localizeName { get; set; }
    public int regionCode { get; set; }
    public string BgmName { get; set; }
    public int serverNodeIndex { get; set; }
    public int pk_area { get; set; }
    public int fieldType_icon { get; set; }
    public int scene_info_id { get; set; }
    public int subSceneType { get; set; } //서브 씬을 포함한 sceneType
    public int vehicleFunction { get; set; }

    #region enum class COLUMN
    /// <summary>
    /// DESC, column 6, is not read, but it must stay so that BGMNAME keeps column 7 and the members
    /// after it keep their positions. VEHICLE_FUNCTION is last, at 13.
    /// </summary>
    enum COLUMN
    {
        INDEX = 0,
        SCENE_NAME,
        GROUP_ID,
        SCENE_TYPE,
        LOCALIZENAME,
        REGIONCODE,
        DESC,
        BGMNAME,
        SERVER_NODE_INDEX,
        PK_AREA,
        FIELD_TYPE_ICON,
        SCENE_INFO_ID,
        SUB_SCENE_TYPE,
        VEHICLE_FUNCTION, 
    };
    #endregion

    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds both reference_code and reference_id.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        sceneName = TableParserUtility.GetString(node, (int)COLUMN.SCENE_NAME);
        groupID = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ID);
        sceneType = TableParserUtility.GetInt(node, (int)COLUMN.SCENE_TYPE);
        localizeName = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZENAME);
        regionCode = TableParserUtility.GetInt(node, (int)COLUMN.REGIONCODE);
        BgmName = TableParserUtility.GetString(node, (int)COLUMN.BGMNAME);
        serverNodeIndex = TableParserUtility.GetInt(node, (int)COLUMN.SERVER_NODE_INDEX);
        pk_area = TableParserUtility.GetInt(node, (int)COLUMN.PK_AREA);
        fieldType_icon = TableParserUtility.GetInt(node, (int)COLUMN.FIELD_TYPE_ICON);
        scene_info_id = TableParserUtility.GetInt(node, (int)COLUMN.SCENE_INFO_ID);
        subSceneType = TableParserUtility.GetInt(node, (int)COLUMN.SUB_SCENE_TYPE);
        vehicleFunction = TableParserUtility.GetInt(node, (int)COLUMN.VEHICLE_FUNCTION);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
