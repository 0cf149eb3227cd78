/// <summary>
/// Holds one row of the region map table: world group, name, node number, level limits, images, ten
/// base map ids, a prefab, region type and code, a pivot and collectoin_view. Parse reads them from
/// consecutive columns.
/// </summary>
public class TableDataRegionMap : ITableData
{
    public int world_group_id;
    public string name;
    public int node_no;
    public int limit_level;
    public string bg_image;
    public string icon;
    public string node_prefab;
    public int min_lv;
    public int max_lv;
    public int regionType;
    public int regionCode;
    public float pivot;
    public int collectoin_view;

    /// <summary>
    /// The size 10 must stay equal to the loop bound in Parse and to the span from BASEMAP_ID_1 to
    /// BASEMAP_ID_10 in COLUMN.
    /// </summary>
    public int[] basmap_id = new int[10];

    public TableDataRegionMap() { }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        world_group_id = TableParserUtility.GetInt(node, (int)COLUMN.WORLD_GROUP_ID);
        name = TableParserUtility.GetString(node, (int)COLUMN.NAME);
        node_no = TableParserUtility.GetInt(node, (int)COLUMN.NODE_NO);
        limit_level = TableParserUtility.GetInt(node, (int)COLUMN.LIMIT_LEVEL);
        bg_image = TableParserUtility.GetString(node, (int)COLUMN.BG_IMAGE);
        icon = TableParserUtility.GetString(node, (int)COLUMN.ICON);

        // The ten base map ids sit in consecutive columns starting at BASEMAP_ID_1, which is 7.
        // For example, i = 0 reads column 7 and i = 9 reads column 16, which is BASEMAP_ID_10.
        for (int i = 0; i < 10; ++i)
        {
            basmap_id[i] = TableParserUtility.GetInt(node, (int)COLUMN.BASEMAP_ID_1 + i);
        }

        node_prefab = TableParserUtility.GetString(node, (int)COLUMN.NODE_PREFAB);
        min_lv = TableParserUtility.GetInt(node, (int)COLUMN.MIN_LV);
        max_lv = TableParserUtility.GetInt(node, (int)COLUMN.MAX_LV);
        regionType = TableParserUtility.GetInt(node, (int)COLUMN.REGION_TYPE);
        regionCode = TableParserUtility.GetInt(node, (int)COLUMN.REGION_CODE);
        // pivot is the only value parsed as a float.
        pivot = TableParserUtility.GetFloat(node, (int)COLUMN.PIVOT);
        collectoin_view = TableParserUtility.GetInt(node, (int)COLUMN.COLLECTION_VIEW);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }


    /// <summary>
    /// Values are implicit and consecutive, so NODE_PREFAB lands at 17 and COLLECTION_VIEW at 23.
    /// Inserting or removing a member shifts every later column.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,
        WORLD_GROUP_ID,
        NAME,
        NODE_NO,
        LIMIT_LEVEL,
        BG_IMAGE,
        ICON,
        BASEMAP_ID_1,
        BASEMAP_ID_2,
        BASEMAP_ID_3,
        BASEMAP_ID_4,
        BASEMAP_ID_5,
        BASEMAP_ID_6,
        BASEMAP_ID_7,
        BASEMAP_ID_8,
        BASEMAP_ID_9,
        BASEMAP_ID_10,
        NODE_PREFAB,
        MIN_LV,
        MAX_LV,
        REGION_TYPE,
        REGION_CODE,
        PIVOT,
        COLLECTION_VIEW,
    };

}
