/*
 * Holds one row of a table keyed by a second struct key: three target id and value pairs plus an
 * attack value, each read from a string array by fixed column.
 */
using System.Collections.Generic;
using System.Xml;

public class TableDataStatusPoint<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public float atk_value;
    /// <summary>
    /// target_Id and target_value are parallel lists, so target_Id[i] pairs with target_value[i].
    /// Parse appends three entries to each, so a fresh instance ends up holding exactly three
    /// pairs.
    /// </summary>
    public List<int> target_Id = new List<int>();
    public List<float> target_value = new List<float>();

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        // Unboxing succeeds only when TWO_KEY is int; any other struct type throws
        // InvalidCastException.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 1);
        target_Id.Add(TableParserUtility.GetInt(node, 2));
        target_value.Add(TableParserUtility.GetFloat(node, 3));
        target_Id.Add(TableParserUtility.GetInt(node, 4));
        target_value.Add(TableParserUtility.GetFloat(node, 5));
        target_Id.Add(TableParserUtility.GetInt(node, 6));
        target_value.Add(TableParserUtility.GetFloat(node, 7));
        atk_value = TableParserUtility.GetFloat(node, 8);
        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }
}
