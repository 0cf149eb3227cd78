/// <summary>
/// mineSuccess.xlsx
/// </summary>
public class TableDataMine : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    // reference_value
    public int level { get; set; }
    public int exp { get; set; }
    public int success { get; set; }
    public int speed { get; set; }

    /// <summary>
    /// The XML overload assigns nothing and returns the instance unchanged.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    public override ITableData Parse(string[] node)
    {
        // Column 0 supplies reference_id, reference_code and level, so each level value also
        // serves as the row's key.
        reference_id = TableParserUtility.GetInt(node, 0);
		reference_code = TableParserUtility.GetString(node, 0);
        level = TableParserUtility.GetInt(node, 0);
		// exp, success and speed come from columns 1 to 3, in that order.
		exp = TableParserUtility.GetInt(node, 1);
		success = TableParserUtility.GetInt(node, 2);
		speed = TableParserUtility.GetInt(node, 3);

        return this;
    }
}
