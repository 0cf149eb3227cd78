/// <summary>
/// Holds one row of the random boss region table: a boss_id, a wp_id and a noticetime, read by
/// Parse from fixed column positions.
/// </summary>
public class TableDataRandomBossRegion : ITableData
{
    public int boss_id;
    public int wp_id;
    public int noticetime;

    public TableDataRandomBossRegion() { }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    /// <summary>
    /// Column 0 supplies both the numeric id and the string code. Columns 1 to 4, 6 and 7 are never
    /// read, so the COLUMN values must match the sheet's absolute positions.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        boss_id = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_ID);
        wp_id = TableParserUtility.GetInt(node, (int)COLUMN.WP_ID);
        noticetime = TableParserUtility.GetInt(node, (int)COLUMN.NOTICETIME);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }


    private enum COLUMN
    {
        INDEX = 0,
        BOSS_ID = 5,
        WP_ID = 8,
        NOTICETIME = 9,
    };

}
