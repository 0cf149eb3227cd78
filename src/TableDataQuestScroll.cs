/*
 * Describes one scroll quest row: quest and repeat type, icon, localize keys, level, condition
 * values, a path link, a direct-move ticket, flat gold and experience rewards, three item rewards,
 * a HUD type and a portal id. Parse(string[]) reads each field from its COLUMN position and
 * returns the same instance. Every field is read as int except the four localize keys. The XmlNode
 * overload reads nothing and returns the object unchanged.
 */
using System.Xml;

public class TableDataQuestScroll : ITableData
{
    public int questID;

    public int repeatType;

    public int questType;

    public int iconID;

    public string localize_questtitle;

    public string localize_title;

    public string localize_description;

    public string localize_description_detail;

    public int quest_level;

    public int exception_condition;

    public int npcid_condition;

    public int count_condition;

    public int condition_1;

    public int condition_2;

    public int pathfind_link_id;

    public int directMoveTicketID;

    public int directMoveTicketFee;

    public int rewardGold;

    public int rewardExp;

    public int reward1_type;

    public int reward1_id;

    public int reward1_conunt;

    public int reward2_type;

    public int reward2_id;

    public int reward2_conunt;

    public int reward3_type;

    public int reward3_id;

    public int reward3_conunt;

    public int hudType;

    public int progress_npc_portalID;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds reference_id, reference_code and questID alike.
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.QUESTID);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.QUESTID);

        this.questID = TableParserUtility.GetInt(node, (int)COLUMN.QUESTID);
        this.repeatType = TableParserUtility.GetInt(node, (int)COLUMN.REPEAT_TYPE);
        this.questType = TableParserUtility.GetInt(node, (int)COLUMN.QUEST_TYPE);
        this.iconID = TableParserUtility.GetInt(node, (int)COLUMN.ICON_ID);
        this.localize_questtitle = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_QUESTTITLE);
        this.localize_title = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_TITLE);
        this.localize_description = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_DESCRIPTION);
        this.localize_description_detail = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_DESCRIPTION_DETAIL);
        this.quest_level = TableParserUtility.GetInt(node, (int)COLUMN.QUEST_LEVEL);
        this.exception_condition = TableParserUtility.GetInt(node, (int)COLUMN.EXCEPTION_CONDITION);
        // Lookups go by COLUMN name, so count_condition reads column 11 and npcid_condition reads
        // column 10, even though they are filled in the other order.
        this.count_condition = TableParserUtility.GetInt(node, (int)COLUMN.COUNT_CONDITION);
        this.npcid_condition = TableParserUtility.GetInt(node, (int)COLUMN.NPCID_CONDITION);

        this.condition_1 = TableParserUtility.GetInt(node, (int)COLUMN.CONDITION_1);
        this.condition_2 = TableParserUtility.GetInt(node, (int)COLUMN.CONDITION_2);
        // pathfind_link_id comes from column 14, right after the two condition values at 12 and
        // 13.
        this.pathfind_link_id = TableParserUtility.GetInt(node, (int)COLUMN.PATHFIND_LINK_ID);

        // The ticket id and fee are at columns 15 and 16, followed by the flat gold and experience
        // rewards at 17 and 18.
        this.directMoveTicketID = TableParserUtility.GetInt(node, (int)COLUMN.DIRECTMOVE_TICKET_ID);
        this.directMoveTicketFee = TableParserUtility.GetInt(node, (int)COLUMN.DIRECTMOVE_TICKET_FEE);
        this.rewardGold = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GOLD);
        this.rewardExp = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_EXP);

        // Each reward takes three consecutive columns: type, id and count. Reward N starts at 19 +
        // 3 × (N − 1), which gives 19, 22 and 25.
        this.reward1_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_PRODUCTTABLE_TYPE);
        this.reward1_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_PRODUCTTABLE_ID);
        this.reward1_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_COUNT);
        this.reward2_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_PRODUCTTABLE_TYPE);
        this.reward2_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_PRODUCTTABLE_ID);
        this.reward2_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_COUNT);
        this.reward3_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_PRODUCTTABLE_TYPE);
        this.reward3_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_PRODUCTTABLE_ID);
        this.reward3_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_COUNT);
        // hudType (28) and progress_npc_portalID (29) are the last two columns of the row.
        this.hudType = TableParserUtility.GetInt(node, (int)COLUMN.HUD_TYPE);
        this.progress_npc_portalID = TableParserUtility.GetInt(node, (int)COLUMN.PROGRESS_NPC_PORTALID);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }


    /// <summary>
    /// Values are column positions from QUESTID at 0 to PROGRESS_NPC_PORTALID at 29, 30 cells in
    /// all. Inserting, removing or moving a member shifts every later field. This layout has single
    /// REWARD_GOLD and REWARD_EXP columns and no start or end NPC columns, so its positions differ
    /// from the graded-reward quest table's even where member names match.
    /// </summary>
    private enum COLUMN
    {
        // 인덱스
        QUESTID = 0,
        REPEAT_TYPE,
        QUEST_TYPE,
        ICON_ID,
        LOCALIZE_QUESTTITLE,
        LOCALIZE_TITLE,
        LOCALIZE_DESCRIPTION,
        LOCALIZE_DESCRIPTION_DETAIL,
        QUEST_LEVEL,
        EXCEPTION_CONDITION,
        NPCID_CONDITION,
        COUNT_CONDITION,
        CONDITION_1,
        CONDITION_2,
        PATHFIND_LINK_ID,

        DIRECTMOVE_TICKET_ID,
        DIRECTMOVE_TICKET_FEE,

        REWARD_GOLD,
        REWARD_EXP,

        REWARD1_PRODUCTTABLE_TYPE,
        REWARD1_PRODUCTTABLE_ID,
        REWARD1_COUNT,
        REWARD2_PRODUCTTABLE_TYPE,
        REWARD2_PRODUCTTABLE_ID,
        REWARD2_COUNT,
        REWARD3_PRODUCTTABLE_TYPE,
        REWARD3_PRODUCTTABLE_ID,
        REWARD3_COUNT,
        HUD_TYPE,
        PROGRESS_NPC_PORTALID
    }
}
