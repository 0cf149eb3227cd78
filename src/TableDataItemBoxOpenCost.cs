/*
 * Reads an item box open cost row: the index from column 0 as both string and number, then a
 * purchase type from column 1 and a purchase value from column 2. XML Parse returns the object
 * unchanged.
 */
using System.Xml;

public class TableDataItemBoxOpenCost : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int purchase_Type { get; set; }
    public int purchase_Value { get; set; }

    private enum COLUMN
    {
        INDEX = 0,
        TYPE,
        VALUE,
    }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);

        purchase_Type = TableParserUtility.GetInt(node, (int)COLUMN.TYPE);
        purchase_Value = TableParserUtility.GetInt(node, (int)COLUMN.VALUE);

        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
