/// <summary>
/// Reads a guild level row: the id from column 0, the per-level exp as an int from column 1, and
/// the cumulative total from column 2 as a 64-bit value.
/// </summary>
public class TableDataGuildLevel : ITableData
{
    public int exp;
    public long total_exp;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        exp = TableParserUtility.GetInt(node, 1);
        total_exp = TableParserUtility.GetInt64(node, 2);

        return this;
    }
}
