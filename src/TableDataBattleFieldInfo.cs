/*
 * Reads a five-column row into a two-key record. Column 0 gives reference_id and reference_code,
 * and column 1 gives two_key through a cast that throws for TWO_KEY types such as long. Columns 2
 * to 4 give zonegroup, stargroup and end_condition, and two_key_start and two_key_end are left as
 * they are.
 */
using System.Text;

public class TableDataBattleFieldInfo<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{

    public int zonegroup { get; set; }
    public int stargroup { get; set; }
    public int end_condition { get; set; }

    #region Interface

    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    // two key
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }
    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.CLASS_ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.CLASS_ID);
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.LEVEL_UP_GROUPID);
        zonegroup = TableParserUtility.GetInt(node, (int)COLUMN.ZONE_GROUP);
        // stargroup is read from the START_GROUP column, index 3.
        stargroup = TableParserUtility.GetInt(node, (int)COLUMN.START_GROUP);
        end_condition = TableParserUtility.GetInt(node, (int)COLUMN.END_CONDITION);

        return this;
    }
    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    enum COLUMN
    {
        CLASS_ID = 0,
        LEVEL_UP_GROUPID = 1,
        ZONE_GROUP = 2,
        START_GROUP = 3,
        END_CONDITION = 4,
    }

    #endregion // Interface
}
