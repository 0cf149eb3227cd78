/*
 * Maps a row holding a text key and its text into one localized quest string.
 */
using System.Xml;

public class TableDataQuestLocalize : ITableData
{
    public TableDataQuestLocalize()
    {

    }

    public override string reference_code { get; set; }

    public override int reference_id { get; set; }

    public string text { get; set; }

    public override ITableData Parse(string[] node)
    {
        // reference_id is set to 0 for every row, so entries can be told apart only by
        // reference_code.
        this.reference_id = 0;
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_STRING);

        this.text = TableParserUtility.GetString(node, (int)COLUMN.TEXT);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        ID_STRING = 0,
        TEXT,
        MAX
    }
}
