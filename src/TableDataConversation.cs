/// <summary>
/// Holds one conversation line from a 16-column row. Column 0 keys the record, column 1 gives
/// two_key, columns 2 to 4 give the three sprite names, 5 an index and 6 the text. Columns 7 to 15
/// hold three groups of animation name and x, y position, one group per sprite. Parse reads them by
/// literal index, not in column order, and returns the instance.
/// </summary>
public class TableDataConversation<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }
    public int spritePosition { get; set; }

    public string text { get; set; }
    public string spriteName_1 { get; set; }

    public string spriteAni_name_1;
    public float sprite1_x;
    public float sprite1_y;

    public string spriteName_2 { get; set; }
    public string spriteAni_name_2;
    public float sprite2_x;
    public float sprite2_y;

    public string spriteName_3 { get; set; }

    public string spriteAni_name_3;
    public float sprite3_x;
    public float sprite3_y;

    public int index { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        // base:index, conversation_index:two_key
        // index column
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        // The boxed int unboxes into TWO_KEY only for int-compatible types; types such as long
        // throw InvalidCastException.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 1);

        spriteName_1 = TableParserUtility.GetString(node, 2);
        spriteName_2 = TableParserUtility.GetString(node, 3);
        spriteName_3 = TableParserUtility.GetString(node, 4);

        index = TableParserUtility.GetInt(node, 5);

        // Each sprite n takes three columns starting at 7+3(n-1), so sprite 2 uses 10, 11 and 12.
        spriteAni_name_1 = TableParserUtility.GetString(node, 7);
        sprite1_x = TableParserUtility.GetFloat(node, 8);
        sprite1_y = TableParserUtility.GetFloat(node, 9);

        spriteAni_name_2 = TableParserUtility.GetString(node, 10);
        sprite2_x = TableParserUtility.GetFloat(node, 11);
        sprite2_y = TableParserUtility.GetFloat(node, 12);

        spriteAni_name_3 = TableParserUtility.GetString(node, 13);
        sprite3_x = TableParserUtility.GetFloat(node, 14);
        sprite3_y = TableParserUtility.GetFloat(node, 15);

        // The text is read last but comes from column 6, between the index and the first animation
        // group.
        text = TableParserUtility.GetString(node, 6);
        

        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
