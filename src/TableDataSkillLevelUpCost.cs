/*
 * Parses one skill cost row into names, a second key, and gold and stone costs, then returns
 * itself. Column 0 feeds both reference keys.
 */
using System.Xml;

public class TableDataSkillLevelUpCost<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public string name_eng { get; set; }
    public string name_kor { get; set; }
    public int skillLevel { get; set; }
    public int goldCost { get; set; }
    public int stoneCost { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt( node, 0);
        reference_code = TableParserUtility.GetString(node, 0);

        name_eng = TableParserUtility.GetString(node, 1);
        name_kor = TableParserUtility.GetString(node, 2);
        // Column 3 becomes two_key through a box-and-unbox cast. TWO_KEY must therefore be int or
        // an int-backed enum, or the cast throws InvalidCastException.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 3);
        goldCost = TableParserUtility.GetInt(node, 4);
        stoneCost = TableParserUtility.GetInt(node, 5);

        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }
}
