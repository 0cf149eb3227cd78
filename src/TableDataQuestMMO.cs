/*
 * Describes one main quest row of 65 columns. The row holds quest type and level, localize keys,
 * start and end NPCs, a prerequisite, conditions, three rewards, conversations, path and map
 * links, four graded gold and experience rewards, a direct-move ticket, five gacha fees, and many
 * UI and world-map links. Parse(string[]) reads every field from the column fixed by COLUMN,
 * building three lists along the way, and returns the same instance. The XmlNode overload reads
 * nothing and returns the object unchanged.
 */
using System.Collections.Generic;

public class TableDataQuestMMO : ITableData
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

    public int npc_start_id;

    public int npc_end_id;

    public int questid_prequest;

    public int exception_condition;

    public int count_condition;

    public int npcid_condition;

    public int condition_1;

    public int condition_2;

    public int reward1_type;

    public int reward1_id;

    public int reward1_conunt;

    public int reward2_type;

    public int reward2_id;

    public int reward2_conunt;

    public int reward3_type;

    public int reward3_id;

    public int reward3_conunt;

    public int start_conversation_id;

    public int end_conversation_id;

    public int pathfind_link_id;

    public int mapTableReferenceID;

    /// <summary>
    /// gradeRewardGold and gradeRewardExp run in parallel: indexes 0 to 3 of each hold grades 1 to
    /// 4. Parse always gives each list exactly four entries.
    /// </summary>
    public List<int> gradeRewardGold;
    public List<int> gradeRewardExp;

    public int directMoveTicketID;

    public int directMoveTicketFee;

    /// <summary>
    /// Holds five fees in column order, with GACHA_COST_GOLD_FEE_1 at index 0 through _5 at index
    /// 4.
    /// </summary>
    public List<int> gachaCostGoldFee;

    public int OverRefID;

    public int episode_refID;

    public int category_GroupID;

    public int category_Group_SubID;

    public int hudType;

    public int ready_npc_portalID;

    public int progress_npc_portalID;

    public int complete_npc_portalID;

    public int show_epilogue_index;

    public int WorldMapTargetID;

    public int WorldMapCompleteID;

    public int force_info_visible;

    public int helper_id;

    public int next_quest_id;

    public int tutorial;

    public int makeItem;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds reference_id, reference_code and questID, so the key and questID come
        // from one cell.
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
        this.npc_start_id = TableParserUtility.GetInt(node, (int)COLUMN.NPC_START_ID);
        this.npc_end_id = TableParserUtility.GetInt(node, (int)COLUMN.NPC_END_ID);
        this.questid_prequest = TableParserUtility.GetInt(node, (int)COLUMN.QUESTID_PREQUEST);
        this.exception_condition = TableParserUtility.GetInt(node, (int)COLUMN.EXCEPTION_CONDITION);
        // Fields are looked up by COLUMN name, so the order of these assignments need not match
        // the table. count_condition is read from column 14 and npcid_condition from column 13,
        // the reverse of the order in which they are filled here.
        this.count_condition = TableParserUtility.GetInt(node, (int)COLUMN.COUNT_CONDITION);
        this.npcid_condition = TableParserUtility.GetInt(node, (int)COLUMN.NPCID_CONDITION);

        this.condition_1 = TableParserUtility.GetInt(node, (int)COLUMN.CONDITION_1);
        this.condition_2 = TableParserUtility.GetInt(node, (int)COLUMN.CONDITION_2);
        // Each reward takes three consecutive columns: type, id and count. They start at 17, so
        // reward 2 begins at 20 and reward 3 at 23.
        this.reward1_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_PRODUCTTABLE_TYPE);
        this.reward1_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_PRODUCTTABLE_ID);
        this.reward1_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_COUNT);
        this.reward2_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_PRODUCTTABLE_TYPE);
        this.reward2_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_PRODUCTTABLE_ID);
        this.reward2_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_COUNT);
        this.reward3_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_PRODUCTTABLE_TYPE);
        this.reward3_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_PRODUCTTABLE_ID);
        this.reward3_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_COUNT);
        this.start_conversation_id = TableParserUtility.GetInt(node, (int)COLUMN.START_CONVERSATION_ID);
        this.end_conversation_id = TableParserUtility.GetInt(node, (int)COLUMN.END_CONVERSATION_ID);
        this.pathfind_link_id = TableParserUtility.GetInt(node, (int)COLUMN.PATHFIND_LINK_ID);
        this.mapTableReferenceID = TableParserUtility.GetInt(node, (int)COLUMN.MAP_TABLE_REFERENCEID);

        // New lists are built on every call, so parsing into a reused instance replaces earlier
        // grade values instead of adding to them. Any list a caller kept from before stays as it
        // was.
        gradeRewardGold = new List<int>();
        gradeRewardExp = new List<int>();
        // Gold for grade N sits at column 30 + 3 × (N − 1), with experience right after it. So
        // grade 2 reads columns 33 and 34, and grade 4 reads 39 and 40.
        gradeRewardGold.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_GOLD_1));
        gradeRewardExp.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_EXP_1));
        gradeRewardGold.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_GOLD_2));
        gradeRewardExp.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_EXP_2));
        gradeRewardGold.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_GOLD_3));
        gradeRewardExp.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_EXP_3));
        gradeRewardGold.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_GOLD_4));
        gradeRewardExp.Add(TableParserUtility.GetInt(node, (int)COLUMN.GRADE_REWARD_EXP_4));

        // The ticket id and fee sit at columns 42 and 43, right after the last grade group.
        this.directMoveTicketID = TableParserUtility.GetInt(node, (int)COLUMN.DIRECTMOVE_TICKET_ID);
        this.directMoveTicketFee = TableParserUtility.GetInt(node, (int)COLUMN.DIRECTMOVE_TICKET_FEE);

        gachaCostGoldFee = new List<int>();
        // Fees 1 to 5 come from columns 44 to 48 and are added in that order.
        gachaCostGoldFee.Add(TableParserUtility.GetInt(node, (int)COLUMN.GACHA_COST_GOLD_FEE_1));
        gachaCostGoldFee.Add(TableParserUtility.GetInt(node, (int)COLUMN.GACHA_COST_GOLD_FEE_2));
        gachaCostGoldFee.Add(TableParserUtility.GetInt(node, (int)COLUMN.GACHA_COST_GOLD_FEE_3));
        gachaCostGoldFee.Add(TableParserUtility.GetInt(node, (int)COLUMN.GACHA_COST_GOLD_FEE_4));
        gachaCostGoldFee.Add(TableParserUtility.GetInt(node, (int)COLUMN.GACHA_COST_GOLD_FEE_5));

        // OverRefID comes from the OVERTYPE_REFERENCEID column (49), and episode_refID comes from
        // column 50.
        this.OverRefID = TableParserUtility.GetInt(node, (int)COLUMN.OVERTYPE_REFERENCEID);
        this.episode_refID = TableParserUtility.GetInt(node, (int)COLUMN.EPISODE_REFERENCEID);
        this.category_GroupID = TableParserUtility.GetInt(node, (int)COLUMN.CATEGORY_GROUPID);
        this.category_Group_SubID = TableParserUtility.GetInt(node, (int)COLUMN.CATEGORY_GROUP_SUBID);
        this.hudType = TableParserUtility.GetInt(node, (int)COLUMN.HUD_TYPE);
        this.ready_npc_portalID = TableParserUtility.GetInt(node, (int)COLUMN.READY_NPC_PORTALID);
        this.progress_npc_portalID = TableParserUtility.GetInt(node, (int)COLUMN.PROGRESS_NPC_PORTALID);
        this.complete_npc_portalID = TableParserUtility.GetInt(node, (int)COLUMN.COMPLETE_NPC_PORTALID);
        // show_epilogue_index comes from the SHOW_EPILOGUE column (57).
        this.show_epilogue_index = TableParserUtility.GetInt(node, (int)COLUMN.SHOW_EPILOGUE);
        // WorldMapTargetID and WorldMapCompleteID come from the START_BASEMAPOBJECT_ID and
        // END_BASEMAPOBJECT_ID columns, 58 and 59.
        this.WorldMapTargetID = TableParserUtility.GetInt(node, (int)COLUMN.START_BASEMAPOBJECT_ID);
        this.WorldMapCompleteID = TableParserUtility.GetInt(node, (int)COLUMN.END_BASEMAPOBJECT_ID);
        // force_info_visible is read from the HELPER_VISIBLE column (60) and kept as the raw
        // integer; no bool conversion is done.
        this.force_info_visible = TableParserUtility.GetInt(node, (int)COLUMN.HELPER_VISIBLE);
        this.helper_id = TableParserUtility.GetInt(node, (int)COLUMN.HELPER_ID);
        this.next_quest_id = TableParserUtility.GetInt(node, (int)COLUMN.NEXT_QUEST_ID);
        this.tutorial = TableParserUtility.GetInt(node, (int)COLUMN.TUTORIAL);
        this.makeItem = TableParserUtility.GetInt(node, (int)COLUMN.MAKE_ITEM);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }


    /// <summary>
    /// Each member's value is its column position, from QUESTID at 0 to MAKE_ITEM at 64. Adding,
    /// removing or moving a member, including any in the grade groups, shifts every later column
    /// and changes the cell each following lookup reads.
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
        NPC_START_ID,
        NPC_END_ID,
        QUESTID_PREQUEST,
        EXCEPTION_CONDITION,
        /// <summary>
        /// NPCID_CONDITION (13) comes before COUNT_CONDITION (14) here, and that is the order the
        /// table's cells must follow.
        /// </summary>
        NPCID_CONDITION,
        COUNT_CONDITION,
        CONDITION_1,
        CONDITION_2,
        REWARD1_PRODUCTTABLE_TYPE,
        REWARD1_PRODUCTTABLE_ID,
        REWARD1_COUNT,
        REWARD2_PRODUCTTABLE_TYPE,
        REWARD2_PRODUCTTABLE_ID,
        REWARD2_COUNT,
        REWARD3_PRODUCTTABLE_TYPE,
        REWARD3_PRODUCTTABLE_ID,
        REWARD3_COUNT,
        START_CONVERSATION_ID,
        END_CONVERSATION_ID,
        PATHFIND_LINK_ID,
        MAP_TABLE_REFERENCEID,

        /// <summary>
        /// Every member of each grade group takes a position, including the RATE one, which is why
        /// the next group starts three columns later.
        /// </summary>
        GRADE_REWARD_GOLD_1,
        GRADE_REWARD_EXP_1,
        GRADE_REWARD_RATE_1,

        GRADE_REWARD_GOLD_2,
        GRADE_REWARD_EXP_2,
        GRADE_REWARD_RATE_2,

        GRADE_REWARD_GOLD_3,
        GRADE_REWARD_EXP_3,
        GRADE_REWARD_RATE_3,

        GRADE_REWARD_GOLD_4,
        GRADE_REWARD_EXP_4,
        GRADE_REWARD_RATE_4,

        DIRECTMOVE_TICKET_ID,
        DIRECTMOVE_TICKET_FEE,

        GACHA_COST_GOLD_FEE_1,
        GACHA_COST_GOLD_FEE_2,
        GACHA_COST_GOLD_FEE_3,
        GACHA_COST_GOLD_FEE_4,
        GACHA_COST_GOLD_FEE_5,

        OVERTYPE_REFERENCEID,
        EPISODE_REFERENCEID,

        CATEGORY_GROUPID,
        CATEGORY_GROUP_SUBID,

        HUD_TYPE,
        READY_NPC_PORTALID,
        PROGRESS_NPC_PORTALID,
        COMPLETE_NPC_PORTALID,
        SHOW_EPILOGUE,
        START_BASEMAPOBJECT_ID,
        END_BASEMAPOBJECT_ID,
        HELPER_VISIBLE,
        HELPER_ID,
        NEXT_QUEST_ID,
        TUTORIAL,
        MAKE_ITEM,
    }
}
