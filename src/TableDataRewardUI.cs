
/// <summary>
/// Holds one row of the reward UI table: a type, Korean and English names, and two sprite names,
/// read from consecutive columns.
/// </summary>
public class TableDataRewardUI : ITableData
{
    public TableDataRewardUI()
    {
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int id { get; set; }
    public string type { get; set; }
    public string name_eng { get; set; }
    public string name_kor { get; set; }
    public string sprite_name { get; set; }
    public string bg_sprite_name { get; set; }

    /// <summary>
    /// ID and ID_CODE are both 0. NAME_KOR is column 2 and NAME_ENG column 3, the reverse of the
    /// property order above, because Parse goes by this enum, not by declaration order. MAX is 6.
    /// </summary>
    private enum COLUMN
    {
        ID,
        ID_CODE = 0,
        TYPE,
        NAME_KOR,
        NAME_ENG,
        SPRITE_NAME,
        BG_SPRITE_NAME,
        MAX
    };

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        type = TableParserUtility.GetString(node, (int)COLUMN.TYPE);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        name_eng = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
        sprite_name = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME);
        bg_sprite_name = TableParserUtility.GetString(node, (int)COLUMN.BG_SPRITE_NAME);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
