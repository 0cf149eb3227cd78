/*
 * Holds one error-message row: Parse reads the numeric id from column 0, the code from column 1
 * and the text from column 2, and the XML overload returns the object unchanged.
 */
using System.Xml;


public class TableDataErrorMsgPacket : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public string text { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 1);
        text = TableParserUtility.GetString(node, 2);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
