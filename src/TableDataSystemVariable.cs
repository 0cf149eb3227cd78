/*
 * Parses one row of a system variable table into an id, a code and an integer value.
 */
using System.Xml;

public class TableDataSystemVariable : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public int value { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Unlike most tables here, the code comes from column 1 while the id comes from column 0.
        reference_code = TableParserUtility.GetString(node, 1);
        reference_id = TableParserUtility.GetInt(node, 0);
        value = TableParserUtility.GetInt(node, 2);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
