/// <summary>
/// Reads the id from column 0 as both number and string, the name and sprite name from columns 2
/// and 3, the background sprite from column 70 and the description from column 73; every other
/// column is skipped.
/// </summary>
public class TableDataGachaItem : ITableData
{
    public string name;
    public string sprite_name;
    public string bg_sprite_name;
    public string desc;

    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        name = TableParserUtility.GetString(node, 2);
        sprite_name = TableParserUtility.GetString(node, 3);
        bg_sprite_name = TableParserUtility.GetString(node, 70);
        desc = TableParserUtility.GetString(node, 73);
        return this;
    }
}
