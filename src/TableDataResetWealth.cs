
/// <summary>
/// Holds one row of the reset wealth table, keyed twice: by reference_id from column 1 and by
/// two_key from column 2, with a wealth type and value in columns 3 and 4.
/// </summary>
public class TableDataResetWealth<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public TableDataResetWealth() { }
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }
    public int wealth_type { get; set; }
    public int wealth_value { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 1);
        reference_code = TableParserUtility.GetString(node, 1);
        // The boxed int is unboxed to TWO_KEY, which succeeds only when TWO_KEY is int; any other
        // struct throws InvalidCastException. Column 0 is not read.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 2);
        wealth_type = TableParserUtility.GetInt(node, 3);
        wealth_value = TableParserUtility.GetInt(node, 4);

        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
