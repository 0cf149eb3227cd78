
/// <summary>
/// Holds one row of the revival table: a wealth id and a value, read from columns 1 and 2.
/// </summary>
public class TableDataRevival : ITableData
{
    private enum COLUMN
    {
        INDEX = 0,
        WEALTHID,
        VALUE,
    };

    public TableDataRevival()
    {

    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int wealthID { get; set; }
    public int value { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 gives both the string code and the numeric id.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        wealthID = TableParserUtility.GetInt(node, (int)COLUMN.WEALTHID);
        value = TableParserUtility.GetInt(node, (int)COLUMN.VALUE);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
