/*
 * Parses one wealth cost row into a wealth type, a cost value and a count.
 */
using System.Xml;

public class TableDataWealthCost<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public int wealth_type;
    public int cost_value;
    public int cost_count;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        // Column 3 feeds both two_key and cost_count, so the second key always equals the count.
        // Unboxing succeeds only when TWO_KEY is int.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 3);
        wealth_type = TableParserUtility.GetInt(node, 1);
        cost_value = TableParserUtility.GetInt(node, 2);
        cost_count = TableParserUtility.GetInt(node, 3);
        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }
}
