/*
 * Reads one map-table row into public fields. Index 0 keys the record as number and text, and the
 * remaining eleven columns follow the implicit COLUMN numbering from 1 to 11. Parse returns the
 * instance it filled.
 */
using UnityEngine;

public class TableDataBaseMap : ITableData
{
    public int region_group_id;
    public string name;
    public int node_no;
    public int limit_level;
    public string scene_name;
    public string bg_image;
    public string icon;
    public string node_Prefab;
    public int map_type;
    /// <summary>
    /// min_lv and max_lv are stored as read; nothing here checks that min_lv is at most max_lv.
    /// </summary>
    public int min_lv;
    public int max_lv;

    /// <summary>
    /// Members after INDEX take consecutive values, so inserting a column shifts every later index:
    /// SCENE_NAME is 5, BG_IMAGE 6 and MAX_LV 11.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,          //고유 id
        REGION_GROUP_ID,
        NAME,
        NODE_NO,
        LIMIT_LEVEL,

        SCENE_NAME,


        BG_IMAGE,
        ICON,
        NODE_PREFAB,

        MAP_TYPE,
        MIN_LV,
        MAX_LV,

    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        region_group_id = TableParserUtility.GetInt(node, (int)COLUMN.REGION_GROUP_ID);
        name = TableParserUtility.GetString(node, (int)COLUMN.NAME);
        node_no = TableParserUtility.GetInt(node, (int)COLUMN.NODE_NO);
        limit_level = TableParserUtility.GetInt(node, (int)COLUMN.LIMIT_LEVEL);

        scene_name = TableParserUtility.GetString(node, (int)COLUMN.SCENE_NAME);
        bg_image = TableParserUtility.GetString(node, (int)COLUMN.BG_IMAGE);
        icon = TableParserUtility.GetString(node, (int)COLUMN.ICON);
        node_Prefab = TableParserUtility.GetString(node, (int)COLUMN.NODE_PREFAB);

        map_type = TableParserUtility.GetInt(node, (int)COLUMN.MAP_TYPE);
        min_lv = TableParserUtility.GetInt(node, (int)COLUMN.MIN_LV);
        max_lv = TableParserUtility.GetInt(node, (int)COLUMN.MAX_LV);
        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
