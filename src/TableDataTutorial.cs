/*
 * Parses one row of a tutorial table into a second key from column 1 and nine step fields from
 * columns 2 to 10; the last of these is the string path.
 */
using System.Xml;

public class TableDataTutorial<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public int tuto_next { get; set; }
    public int tuto_skip { get; set; }
    public int skip_next { get; set; }
    public int tuto_type { get; set; }
    public int cutscene_group_id { get; set; }
    public int tuto_all_skip { get; set; }
    public int quest_tutorial { get; set; }
    public int quest { get; set; }
    public string path { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        // The boxed int unboxes only when TWO_KEY is int; any other struct type throws
        // InvalidCastException.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 1);
        tuto_next = TableParserUtility.GetInt(node, 2);
        tuto_skip = TableParserUtility.GetInt(node, 3);
        skip_next = TableParserUtility.GetInt(node, 4);
        tuto_type = TableParserUtility.GetInt(node, 5);
        cutscene_group_id = TableParserUtility.GetInt(node, 6);
        tuto_all_skip = TableParserUtility.GetInt(node, 7);
        quest_tutorial = TableParserUtility.GetInt(node, 8);
        quest = TableParserUtility.GetInt(node, 9);
        path = TableParserUtility.GetString(node, 10);
        return this;
    }

    /// <summary>
    /// Returns the instance unchanged, because only the string array overload fills fields.
    /// </summary>
    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }
}
