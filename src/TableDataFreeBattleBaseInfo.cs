/*
 * Reads a free battle base row but keeps only the id (column 0, as number and string) and the
 * maximum user count (column 2). The other COLUMN members just fix positions and are not read. XML
 * Parse returns the object unchanged.
 */
using System.Xml;

public class TableDataFreeBattleBaseInfo : ITableData
{
    enum COLUMN
    {
        ID,
        NAME,
        MAX_USER_CNT,
        MIN_TIME_HOUR,
        MIN_TIME_MINUTE,
        MAX_TIME_HOUR,
        MAX_TIME_MINUTE,
        RESPAWN_TIME,
        KILL_POINT,
        DEATE_POINT,
        HOLDING_TIME,
        HOLDING_POINT,
        START_POINT,
        RESET_POINT_HOUR,
        DESC,
        REWARD,
    }
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public int max_user_cnt;

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
        max_user_cnt = TableParserUtility.GetInt(node, (int)COLUMN.MAX_USER_CNT);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
