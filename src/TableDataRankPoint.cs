
/// <summary>
/// Holds one row of the rank point table: point amounts for provide, win, draw and lose, plus a
/// winning_streak value, read by literal column index.
/// </summary>
public class TableDataRankPoint : ITableData
{
    public TableDataRankPoint()
    {
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int id { get; set; }
    public int provide_point { get; set; }
    public int win_point { get; set; }
    public int draw_point { get; set; }
    public int lose_point { get; set; }
    public int winning_streak { get; set; }

    /// <summary>
    /// Column 0 is read three times, as the string code, reference_id and id, so all three always
    /// describe the same cell. The other fields map in order to columns 1 to 5.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        id = TableParserUtility.GetInt(node, 0);
        provide_point = TableParserUtility.GetInt(node, 1);
        win_point = TableParserUtility.GetInt(node, 2);
        draw_point = TableParserUtility.GetInt(node, 3);
        lose_point = TableParserUtility.GetInt(node, 4);
        winning_streak = TableParserUtility.GetInt(node, 5);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
