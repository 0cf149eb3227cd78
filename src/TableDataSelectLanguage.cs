/// <summary>
/// Holds one row of the language selection table: a language and a localTextID, both kept as
/// strings.
/// </summary>
public class TableDataSelectLanguage : ITableData
{

    public TableDataSelectLanguage() { }
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public string language { get; set; }
    public string localTextID { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 gives both the numeric id and the string code.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.Id);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.Id);
        language = TableParserUtility.GetString(node, (int)COLUMN.Language);
        localTextID = TableParserUtility.GetString(node, (int)COLUMN.LocalTextID);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Explicit values pin the three columns to 0, 1 and 2.
    /// </summary>
    private enum COLUMN
    {
        Id = 0,
        Language = 1,
        LocalTextID = 2,
    };
}
