/// <summary>
/// Reads one guild daily reward row into a level, a max level, four point thresholds, a 4×4 reward
/// grid split across three parallel arrays, and an exp value. The first grid index is the tier that
/// matches need_point and the second is the reward slot in that tier. So reward_type[t,r],
/// reward_id[t,r] and reward_value[t,r] together describe one reward.
/// </summary>
public class TableDataGuildDailyReward : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    public int guild_level { get; set; }

    public int guild_maxlevel { get; set; }
    public int[] need_point { get; set; }

    public int[,] reward_type { get; set; }

    public int[,] reward_id { get; set; }

    public int[,] reward_value { get; set; }

    public int reward_exp { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        // Column 1 is skipped; the level and max level come from columns 2 and 3.
        guild_level = TableParserUtility.GetInt(node, 2);
        guild_maxlevel = TableParserUtility.GetInt(node, 3);
        // Parse allocates new arrays on every call, so a repeated Parse replaces the earlier
        // values rather than merging with them.
        need_point = new int[4];

        reward_type = new int[4,4];
        reward_id = new int[4, 4];
        reward_value = new int[4, 4];

        // Each tier takes 13 columns, starting at 4 + 13·t: a need point followed by four
        // type/id/value triples. Reward r of tier t has its type at 5 + 13·t + 3·r. For tier 2,
        // slot 1 that is 5 + 26 + 3 = 34, with the id at 35 and the value at 36.
        need_point[0] = TableParserUtility.GetInt(node, 4);
        reward_type[0,0] = TableParserUtility.GetInt(node, 5);
        reward_id[0, 0] = TableParserUtility.GetInt(node, 6);
        reward_value[0, 0] = TableParserUtility.GetInt(node, 7);

        reward_type[0, 1] = TableParserUtility.GetInt(node, 8);
        reward_id[0, 1] = TableParserUtility.GetInt(node, 9);
        reward_value[0, 1] = TableParserUtility.GetInt(node, 10);

        reward_type[0, 2] = TableParserUtility.GetInt(node, 11);
        reward_id[0, 2] = TableParserUtility.GetInt(node, 12);
        reward_value[0, 2] = TableParserUtility.GetInt(node, 13);

        reward_type[0, 3] = TableParserUtility.GetInt(node, 14);
        reward_id[0, 3] = TableParserUtility.GetInt(node, 15);
        reward_value[0, 3] = TableParserUtility.GetInt(node, 16);

        need_point[1] = TableParserUtility.GetInt(node, 17);
        reward_type[1, 0] = TableParserUtility.GetInt(node, 18);
        reward_id[1, 0] = TableParserUtility.GetInt(node, 19);
        reward_value[1, 0] = TableParserUtility.GetInt(node, 20);

        reward_type[1, 1] = TableParserUtility.GetInt(node, 21);
        reward_id[1, 1] = TableParserUtility.GetInt(node, 22);
        reward_value[1, 1] = TableParserUtility.GetInt(node, 23);

        reward_type[1, 2] = TableParserUtility.GetInt(node, 24);
        reward_id[1, 2] = TableParserUtility.GetInt(node, 25);
        reward_value[1, 2] = TableParserUtility.GetInt(node, 26);

        reward_type[1, 3] = TableParserUtility.GetInt(node, 27);
        reward_id[1, 3] = TableParserUtility.GetInt(node, 28);
        reward_value[1, 3] = TableParserUtility.GetInt(node, 29);

        need_point[2] = TableParserUtility.GetInt(node, 30);

        reward_type[2, 0] = TableParserUtility.GetInt(node, 31);
        reward_id[2, 0] = TableParserUtility.GetInt(node, 32);
        reward_value[2, 0] = TableParserUtility.GetInt(node, 33);

        reward_type[2, 1] = TableParserUtility.GetInt(node, 34);
        reward_id[2, 1] = TableParserUtility.GetInt(node, 35);
        reward_value[2, 1] = TableParserUtility.GetInt(node, 36);

        reward_type[2, 2] = TableParserUtility.GetInt(node, 37);
        reward_id[2, 2] = TableParserUtility.GetInt(node, 38);
        reward_value[2, 2] = TableParserUtility.GetInt(node, 39);

        reward_type[2, 3] = TableParserUtility.GetInt(node, 40);
        reward_id[2, 3] = TableParserUtility.GetInt(node, 41);
        reward_value[2, 3] = TableParserUtility.GetInt(node, 42);

        need_point[3] = TableParserUtility.GetInt(node, 43);

        reward_type[3, 0] = TableParserUtility.GetInt(node, 44);
        reward_id[3, 0] = TableParserUtility.GetInt(node, 45);
        reward_value[3, 0] = TableParserUtility.GetInt(node, 46);

        reward_type[3, 1] = TableParserUtility.GetInt(node, 47);
        reward_id[3, 1] = TableParserUtility.GetInt(node, 48);
        reward_value[3, 1] = TableParserUtility.GetInt(node, 49);

        reward_type[3, 2] = TableParserUtility.GetInt(node, 50);
        reward_id[3, 2] = TableParserUtility.GetInt(node, 51);
        reward_value[3, 2] = TableParserUtility.GetInt(node, 52);

        reward_type[3, 3] = TableParserUtility.GetInt(node, 53);
        reward_id[3, 3] = TableParserUtility.GetInt(node, 54);
        reward_value[3, 3] = TableParserUtility.GetInt(node, 55);

        // The exp column comes right after the last tier block: 43 + 13 = 56.
        reward_exp = TableParserUtility.GetInt(node, 56);

        return this;
    }
}
