/// <summary>
/// Holds one row of the season rank result table: a red ruby id and amount, a reward file name,
/// min, max and etc rank values, item_localize and desc text, and a mail path id. These are read
/// from columns 0 to 9.
/// </summary>
public class TableDataResultRankSeason : ITableData
{
    public int redruby_id;
    public int redruby_value;
    public string reward_file_name;
    public int season_min_rank;
    public int season_max_rank;
    public int season_etc_rank;
    public string item_localize;
    public string desc;
    public int mail_path_id;

    public TableDataResultRankSeason() { }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds both reference_id and reference_code.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        redruby_id = TableParserUtility.GetInt(node, (int)COLUMN.REDRUBY_ID);
        redruby_value = TableParserUtility.GetInt(node, (int)COLUMN.REDRUBY_VALUE);
        reward_file_name = TableParserUtility.GetString(node, (int)COLUMN.REWARD_FILE_NAME);
        season_min_rank = TableParserUtility.GetInt(node, (int)COLUMN.SEASON_MIN_RANK);
        season_max_rank = TableParserUtility.GetInt(node, (int)COLUMN.SEASON_MAX_RANK);
        season_etc_rank = TableParserUtility.GetInt(node, (int)COLUMN.SEASON_ETC_RANK);
        item_localize = TableParserUtility.GetString(node, (int)COLUMN.ITEM_LOCALIZE);
        desc = TableParserUtility.GetString(node, (int)COLUMN.DESC);
        mail_path_id = TableParserUtility.GetInt(node, (int)COLUMN.MAIL_PATH_ID);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Values are implicit and consecutive, so MAIL_PATH_ID is column 9. Adding a member in the
    /// middle moves every later field to a different cell.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,
        REDRUBY_ID,
        REDRUBY_VALUE,
        REWARD_FILE_NAME,
        SEASON_MIN_RANK,
        SEASON_MAX_RANK,
        SEASON_ETC_RANK,
        ITEM_LOCALIZE,
        DESC,
        MAIL_PATH_ID,
    };
}
