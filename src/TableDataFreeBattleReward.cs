/*
 * Maps one free battle reward row onto public fields in a single pass over fifteen columns, from
 * the index in column 0 to the maximum season rank in column 14. The XML overload returns the
 * object unchanged.
 */
using System.Xml;

public class TableDataFreeBattleReward : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int group_id;
    public int subgroup_id;
    public string item_name;
    public int group_array;
    public int goalpoint_value;
    public string reward_fildname;
    public int reward_item_type;
    public int reward_item_id;
    public int reward_item_cnt;
    public int reward_item_rate;
    public int result_type;
    public int season_etc_rank;
    public int season_min_rank;
    public int season_max_rank;

    /// <summary>
    /// Members after INDEX number themselves in order, so each position equals its column: GROUP_ID
    /// 1, ITEM_LOCALIZEID 3, REWARD_ITEM_TYPE 7, SEASON_MAX_RANK 14. Reordering members changes
    /// which column each field reads.
    /// </summary>
    enum COLUMN
    {
        INDEX = 0,
        GROUP_ID,
        SUBGROUP_ID,
        ITEM_LOCALIZEID,
        GROUP_ARRAY,
        GOAL_POINT_VALUE,
        REWARD_FILDNAME,
        REWARD_ITEM_TYPE,
        REWARD_ITEM_ID,
        REWARD_ITEM_COUNT,
        REWARD_ITEM_RATE,
        RESULT_TYPE,
        SEASON_ETC_RANK,
        SEASON_MIN_RANK,
        SEASON_MAX_RANK,
    }

    public override ITableData Parse(string[] node)
    {
        // Column 0 supplies both the numeric and the string id.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        group_id = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ID);
        subgroup_id = TableParserUtility.GetInt(node, (int)COLUMN.SUBGROUP_ID);
        // item_name is filled from the ITEM_LOCALIZEID column (3) and kept as the raw string.
        item_name = TableParserUtility.GetString(node, (int)COLUMN.ITEM_LOCALIZEID);
        group_array = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ARRAY);
        goalpoint_value = TableParserUtility.GetInt(node, (int)COLUMN.GOAL_POINT_VALUE);
        reward_fildname = TableParserUtility.GetString(node, (int)COLUMN.REWARD_FILDNAME);
        reward_item_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_TYPE);
        reward_item_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_ID);
        reward_item_cnt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_COUNT);
        reward_item_rate = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_RATE);
        result_type = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_TYPE);
        season_etc_rank = TableParserUtility.GetInt(node, (int)COLUMN.SEASON_ETC_RANK);
        season_min_rank = TableParserUtility.GetInt(node, (int)COLUMN.SEASON_MIN_RANK);
        season_max_rank = TableParserUtility.GetInt(node, (int)COLUMN.SEASON_MAX_RANK);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
