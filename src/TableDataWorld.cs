/*
 * Parses one world row into a name, a background image, ten region ids, a node prefab and a world
 * list group id.
 */
using System.Xml;

public class TableDataWorld : ITableData
{
    public string name;
    public string bgImage;
    public string node_prefab;
    public int worldList_Group_ID;
    /// <summary>
    /// Allocated once with the instance. Parse overwrites all ten slots in place rather than
    /// reallocating the array.
    /// </summary>
    public int[] region_id = new int[10];

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        name = TableParserUtility.GetString(node, 1);
        bgImage = TableParserUtility.GetString(node, 2);
        // Region i comes from column i + 3, so region_id[0] is column 3 and region_id[9] is column
        // 12. node_prefab follows at column 13.
        for (int i = 0; i < 10; i++)
        {
            region_id[i] = TableParserUtility.GetInt(node, i + 3);
        }
        node_prefab = TableParserUtility.GetString(node, 13);
        worldList_Group_ID = TableParserUtility.GetInt(node, 14);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        INDEX = 0,
        NAME = 1,
        BG_IMAGE = 2,
        REGION_ID_1 = 3,
        REGION_ID_2 = 4,
        REGION_ID_3 = 5,
        REGION_ID_4 = 6,
        REGION_ID_5 = 7,
        REGION_ID_6 = 8,
        REGION_ID_7 = 9,
        REGION_ID_8 = 10,
        REGION_ID_9 = 11,
        REGION_ID_10 = 12,
        NODE_PREFAB = 13,
        WORLDLIST_GROUP_ID = 14,
    }
}
