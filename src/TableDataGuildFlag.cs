/*
 * Reads a guild flag row: the id in column 0 as string and number, the sprite name in 1, the limit
 * type and value in 2 and 3, and the use level in 4.
 */
using Newtonsoft.Json;

public class TableDataGuildFlag : ITableData
{
    public string sprite_name;
    public int limit_type;
    public int limit_value;
    public int use_level;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        sprite_name = TableParserUtility.GetString(node, 1);
        limit_type = TableParserUtility.GetInt(node, 2);
        limit_value = TableParserUtility.GetInt(node, 3);
        use_level = TableParserUtility.GetInt(node, 4);

        return this;
    }
}
