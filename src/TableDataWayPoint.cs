/*
 * Parses one row of a waypoint table into a name, a scene name, a world portal id, and a wealth
 * type with its count. Each field comes from the column that its COLUMN enum value gives.
 */
using System.Xml;

public class TableDataWayPoint : ITableData
{
    public string name;
    public string scene_name;
    public int world_potal_id;
    public int wealth_type;
    public int wealth_type_count;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        name = TableParserUtility.GetString(node, 1);
        scene_name = TableParserUtility.GetString(node, 2);
        world_potal_id = TableParserUtility.GetInt(node, 3);
        wealth_type = TableParserUtility.GetInt(node, 4);
        wealth_type_count = TableParserUtility.GetInt(node, 5);
        return this;
    }

    /// <summary>
    /// Returns the instance unchanged, because only the string array overload fills fields.
    /// </summary>
    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        INDEX = 0,
        NAME = 1,
        SCENE_NAME = 2,
        WORLD_POTAL_ID = 3,
        WEALTH_TYPE = 4,
        WEALTH_TYPE_COUNT = 5,
    }
}
