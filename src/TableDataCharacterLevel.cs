/*
 * Reads a 17-column row into a character name and a level range stored in two_key_start and
 * two_key_end. Parse rejects any row of another length by returning null before touching any
 * field.
 */
using System.Text;

public class TableDataCharacterLevel<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public string cha_name { get; set; }

    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    public override TWO_KEY two_key { get; set; }

    public override int two_key_start { get; set; }

    public override int two_key_end { get; set; }
    private enum COLUMN
    {
        INDEX = 0,          //고유 id
        INDEX_CODE,          

        CHA_NAME,
        LEVEL_START,         
        LEVEL_END,              

        /// <summary>
        /// Only columns 0 to 4 are read, but the row must still have exactly 17 cells to pass the
        /// length check.
        /// </summary>
        MAX = 17,
    }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        if (node.Length != (int)COLUMN.MAX)
            return null;

        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        // INDEX_CODE is 1, so reference_code comes from a different column than reference_id.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX_CODE);

        cha_name = TableParserUtility.GetString(node, (int)COLUMN.CHA_NAME);       

        two_key_start = TableParserUtility.GetInt(node, (int)COLUMN.LEVEL_START);
        two_key_end = TableParserUtility.GetInt(node, (int)COLUMN.LEVEL_END);

        return this;
    }
    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    public static TableDataCharacterLevel<TWO_KEY> operator *(TableDataCharacterLevel<TWO_KEY> data, int level)
    {
        return null;
    }

}
