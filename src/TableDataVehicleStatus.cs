/*
 * Parses one vehicle level row into the level-up item cost, move speed and six status id and value
 * pairs. The level column also serves as the second key.
 */
using System.Xml;

public class TableDataVehicleStatus<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public int[] statusID;
    public int[] statusValue;
    /// <summary>
    /// Fixes the number of status pairs, which sets both the length of the two arrays and the loop
    /// count in Parse.
    /// </summary>
    private const int MAX_STATUS_COUNT = 6;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public int id { get; set; }
    public int level { get; set; }
    public int levelupItemID { get; set; }
    public int levelupItemCount { get; set; }
    public float moveSpeed { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node[0]);
        reference_id = TableParserUtility.GetInt(node[0]);
        // Column 1 is read as both two_key and level. Unboxing succeeds only when TWO_KEY is int.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node[1]);
        id = TableParserUtility.GetInt(node[0]);
        level = TableParserUtility.GetInt(node[1]);
        levelupItemID = TableParserUtility.GetInt(node[2]);
        levelupItemCount = TableParserUtility.GetInt(node[3]);
        moveSpeed = TableParserUtility.GetFloat(node[4]);
        statusID = new int[MAX_STATUS_COUNT];
        statusValue = new int[MAX_STATUS_COUNT];
        // The pairs sit in adjacent columns starting at 5: i = 0 reads columns 5 and 6, and i = 5
        // reads 15 and 16. The row therefore needs at least 17 columns, or node[...] throws
        // IndexOutOfRangeException.
        for (int i = 0; i < MAX_STATUS_COUNT; i++)
        {
            statusID[i] = TableParserUtility.GetInt(node[5 + i * 2]);
            statusValue[i] = TableParserUtility.GetInt(node[6 + i * 2]);
        }
        return this;
    }

    private enum COLUMN
    {
        ID = 0,
        LEVEL = 1,
        LEVELUP_ITEM_ID = 2,
        LEVELUP_ITEM_COUNT = 3,
        MOVE_SPEED = 4,
        STATUS_ID = 5,
        STATUS_ID_VALUE = 6,
    }
}
