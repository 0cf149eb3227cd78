/*
 * Reads a four-column row into word and text limits and a default input string, keyed by column 0
 * as both number and text.
 */
using System.Text;
using UnityEngine.UI;

public class TableDataChat : ITableData
{
    public int word_limit;
    public int text_limit;
    public string default_input_text;
    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        // The limits are read as integers from columns 1 and 2, in that order.
        word_limit = TableParserUtility.GetInt(node, 1);
        text_limit = TableParserUtility.GetInt(node, 2);
        default_input_text = TableParserUtility.GetString(node, 3) ;
        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

}
