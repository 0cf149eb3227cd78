/*
 * Maps a two-column row, key then word, to one prohibited-word entry. Parse(string[]) fills the
 * entry and returns the same instance, while the XmlNode overload leaves it untouched.
 */
using System.Xml;

public class TableDataProhibitedWords : ITableData
{
    public string word;


    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public override ITableData Parse(string[] node)
    {
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

        this.word = TableParserUtility.GetString(node, (int)COLUMN.WORD);


        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        ID = 0,
        WORD,
    }
}
