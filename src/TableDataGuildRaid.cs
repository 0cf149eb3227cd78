/// <summary>
/// Reads one guild raid row of twelve columns, from the id through two pairs of opening value and
/// time. The properties stay at their defaults until Parse runs.
/// </summary>
public class TableDataGuildRaid : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public string raidName { get; set; }

    public string raidImage { get; set; }

    public int rankType { get; set; }

    public int entryLimit { get; set; }

    public int portalIndex { get; set; }

    public int unlockGuildLevel { get; set; }

    public int unlockWealthValue { get; set; }

    public int openWealthValue01 { get; set; }
    public int openWealthTime01 { get; set; }

    public int openWealthValue02 { get; set; }
    public int openWealthTime02 { get; set; }

    /// <summary>
    /// Parse uses literal indices rather than these members, but the literals follow the same
    /// order, 0 to 11. When columns move, both must change together.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        RAID_NAME,
        STAGE_IMAGE,
        GUILD_RAID_RANK_TYPE,
        ENTRY_LIMIT,
        WP_ID,
        UNLOCK_GUILD_LV,
        UNLOCK_GUILDWEALTH_VALUE,
        OPEN_GUILDWEALTH_VALUE,
        OPEN_GUILDWEALTH_TIME,
        OPEN_GUILDGOLD_VALUE,
        OPEN_GUILDGOLD_TIME,
    }



    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        raidName = TableParserUtility.GetString(node, 1);
        raidImage = TableParserUtility.GetString(node, 2);
        rankType = TableParserUtility.GetInt(node, 3);
        entryLimit = TableParserUtility.GetInt(node, 4);
        // portalIndex reads column 5, the position COLUMN names WP_ID.
        portalIndex = TableParserUtility.GetInt(node, 5);
        unlockGuildLevel = TableParserUtility.GetInt(node, 6);
        unlockWealthValue = TableParserUtility.GetInt(node, 7);
        openWealthValue01 = TableParserUtility.GetInt(node, 8);
        openWealthTime01 = TableParserUtility.GetInt(node, 9);
        // The second value/time pair reads columns 10 and 11, the positions COLUMN names
        // OPEN_GUILDGOLD_VALUE and OPEN_GUILDGOLD_TIME.
        openWealthValue02 = TableParserUtility.GetInt(node, 10);
        openWealthTime02 = TableParserUtility.GetInt(node, 11);

        return this;
    }
}
