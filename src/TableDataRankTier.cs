using System.Collections.Generic;

/// <summary>
/// Holds one row of the rank tier table: tier names, an icon, a type, point values, two related
/// tier ids with their points, a reset percentage, two buffs, a cost and rank text. Parse reads
/// each field from its COLUMN position and returns the same instance.
/// </summary>
public class TableDataRankTier : ITableData
{
    /// <summary>
    /// ID and ID_CODE are both 0. Values after RANK_TIER_ICON continue from 3, so RANK_TIER_TYPE is
    /// 4, RANK_POINT is 5, and so on up to RANK_DESC at 17. Column 2 is never read, and MAX is 18.
    /// </summary>
    private enum COLUMN
    {
        ID,
        ID_CODE = 0,
        NAME_KOR,
        RANK_TIER_ICON = 3,
        RANK_TIER_TYPE,
        RANK_POINT,
        H_RANK_TIER_ID,
        H_RANK_POINT,
        R_RANK_TIER_ID,
        R_RANK_POINT,
        RESET_RANK_PER,
        RANK_BUFF_ID_1,
        RANK_BUFF_VALUE_1,
        RANK_BUFF_ID_2,
        RANK_BUFF_VALUE_2,
        COST,
        RANK_NAME,
        RANK_DESC,
        MAX
    };

    public TableDataRankTier()
    {

    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int id { get; set; }
    public string name_kor { get; set; }
    public string rank_tier_icon { get; set; }
    public int rank_tier_type { get; set; }
    public int rank_point { get; set; }
    public int h_rank_tier_id { get; set; }
    public int h_rank_point { get; set; }
    public int r_rank_tier_id { get; set; }
    public int r_rank_point { get; set; }
    public int reset_rank_per { get; set; }
    /// <summary>
    /// rank_buff_id and rank_buff_value are parallel lists: entry 0 holds the first buff and entry
    /// 1 the second. The sheet, by contrast, interleaves them as id 1, value 1, id 2, value 2 in
    /// columns 11 to 14.
    /// </summary>
    public List<int> rank_buff_id = new List<int>();
    public List<int> rank_buff_value = new List<int>();
    public int cost { get; set; }
    public string rank_name { get; set; }
    public string rank_desc { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        rank_tier_icon = TableParserUtility.GetString(node, (int)COLUMN.RANK_TIER_ICON);
        rank_tier_type = TableParserUtility.GetInt(node, (int)COLUMN.RANK_TIER_TYPE);
        rank_point = TableParserUtility.GetInt(node, (int)COLUMN.RANK_POINT);
        h_rank_tier_id = TableParserUtility.GetInt(node, (int)COLUMN.H_RANK_TIER_ID);
        h_rank_point = TableParserUtility.GetInt(node, (int)COLUMN.H_RANK_POINT);
        r_rank_tier_id = TableParserUtility.GetInt(node, (int)COLUMN.R_RANK_TIER_ID);
        r_rank_point = TableParserUtility.GetInt(node, (int)COLUMN.R_RANK_POINT);
        reset_rank_per = TableParserUtility.GetInt(node, (int)COLUMN.RESET_RANK_PER);
        // Parse appends rather than assigns, so each call adds two entries to each list. A row
        // parsed once on a new instance holds exactly two.
        rank_buff_id.Add(TableParserUtility.GetInt(node, (int)COLUMN.RANK_BUFF_ID_1));
        rank_buff_id.Add(TableParserUtility.GetInt(node, (int)COLUMN.RANK_BUFF_ID_2));
        rank_buff_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.RANK_BUFF_VALUE_1));
        rank_buff_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.RANK_BUFF_VALUE_2));
        cost = TableParserUtility.GetInt(node, (int)COLUMN.COST);
        rank_name = TableParserUtility.GetString(node, (int)COLUMN.RANK_NAME);
        rank_desc = TableParserUtility.GetString(node, (int)COLUMN.RANK_DESC);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
