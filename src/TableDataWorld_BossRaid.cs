/// <summary>
/// BossRaid.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaid : ITableData
{
    /// <summary>
    /// Gives each column of a BossRaid row its zero-based position in the string array passed to
    /// Parse. The numeric values decide which cell is read, not the order of the declarations.
    /// Renumbering one entry changes where its field comes from.
    /// </summary>
    private enum COLUMN
    {
        DUNGEONID = 0, // nDungeonID
        DUNGEON_GROUP = 1, // nDungeon_Group
        DUNGEON_TYPE = 2, // nDungeon_Type
        DUNGEON_RANK = 3, // nDungeon_Rank
        DUNGEON_INGAME_TIME = 4, // wtDungeonIngameTime
        LOGIN_WAIT_TIME = 5, // wtLeaveWaitTime
        LOADMAPID = 6, // nLoadMapID
        SWITCHID_1 = 7, // nSwitchID_1
        SWITCH_X1 = 8, // fSwitchXLoc_1
        SWITCH_Y1 = 9, // fSwitchYLoc_1
        SWITCHID_2 = 10, // nSwitchID_2
        SWITCH_X2 = 11, // fSwitchXLoc_2
        SWITCH_Y2 = 12, // fSwitchYLoc_2
        SWITCHID_3 = 13, // nSwitchID_3 
        SWITCH_X3 = 14, // fSwitchXLoc_3
        SWITCH_Y3 = 15, // fSwitchYLoc_3
        SWITCHID_4 = 16, // nSwitchID_4
        SWITCH_X4 = 17, // fSwitchXLoc_4
        SWITCH_Y4 = 18, // fSwitchYLoc_4
        BOSSID = 19, // nBossID
        BOSS_APPEAR_TYPE = 20, // nBossAppearCondition
        BOSS_APPEAR_VALUE = 21, // nBossAppearConditionValue
        BOSS_ANGRY_CONDITION = 22, // nBossAngryCondition
        BOSS_ANGRY_CONDITION_VALUE = 23, // nBossAngryConditionValue
        BOSS_ANGRY_LIFETIME = 24, // wtBossAngryTime
        BOSS_ANGRY_BUFF_ID = 25, // nBossAngryBuff
        BOSS_ANGRY_TYPE_VALUE = 26, // nBossAngryConditionType
        /// <summary>
        /// The five additional-condition ids sit in consecutive columns 27 to 31. Parse copies them
        /// in that order into addCondition_id slots 0 to 4.
        /// </summary>
        ADDCONDITION_ID_1 = 27, // nRND_leftConditionID
        ADDCONDITION_ID_2 = 28, // nRND_leftConditionID
        ADDCONDITION_ID_3 = 29, // nRND_leftConditionID
        ADDCONDITION_ID_4 = 30, // nRND_leftConditionID
        ADDCONDITION_ID_5 = 31, // nRND_leftConditionID
        BOSS_GRROGY_LIFE_TIME = 32, // wtBossGrrottyTime
        AWAKEID = 33, // nAwake_ID
        AWAKETIME = 34, // wtBossDestroyTime
        REWARD_GROUP_ID_1 = 35, // nBossRewardGroupID
        REWARD_GROUP_ID_2 = 36, // nBossRewardGroupID
        REWARD_GROUP_ID_3 = 37, // nBossRewardGroupID
        REWARD_GROUP_ID_4 = 38, // nBossRewardGroupID
        REWARD_GROUP_ID_5 = 39, // nBossRewardGroupID
        ADD_REWARD_GROUP_ID_1 = 40, // nAdditionalRewardGroupID
        ADD_REWARD_GROUP_ID_2 = 41, // nAdditionalRewardGroupID
        ADD_REWARD_GROUP_ID_3 = 42, // nAdditionalRewardGroupID
        ADD_REWARD_GROUP_ID_4 = 43, // nAdditionalRewardGroupID
        ADD_REWARD_GROUP_ID_5 = 44, // nAdditionalRewardGroupID
        /// <summary>
        /// Six clear rank time columns, 45 to 50, fill clear_rank_time slots 0 to 5. That is one
        /// more slot than the reward group arrays have.
        /// </summary>
        CLEAR_RANK_TIME_1 = 45, // wtBossDestroyTime
        CLEAR_RANK_TIME_2 = 46, // wtBossDestroyTime
        CLEAR_RANK_TIME_3 = 47, // wtBossDestroyTime
        CLEAR_RANK_TIME_4 = 48, // wtBossDestroyTime
        CLEAR_RANK_TIME_5 = 49, // wtBossDestroyTime
        CLEAR_RANK_TIME_6 = 50, // wtBossDestroyTime
        DUNGEON_TIMEOUT_WARNING = 51, // wtAlarmTime
        LEAVE_WAIT_TIME = 52,
        /// <summary>
        /// Numbering jumps from 52 to 55 here, so Parse reads nothing from columns 53 and 54 of the
        /// row.
        /// </summary>
        NEED_ITEM_ID = 55,
        RANK_BUTTON_USE = 56,
    }
    public int degeonID; // 던전 ID
    public int dungeon_group; // 던전 난이도
    public int dungeon_type; // 던전 타입 ( 보스레이드, 등등 )
    public int dungeon_rank; // 별 갯수
    public int ingameTime; // 인게임 시간
    public int login_wait_time; // 로그인 대기 시간
    public int loadmapID; // LoadMap.xml
    public int switchID_1; // 스위치 ID 1
    public float switch_X1;
    public float switch_Y1;
    public int switchID_2; // 스위치 ID 2
    public float switch_X2;
    public float switch_Y2;
    public int switchID_3; // 스위치 ID 3
    public float switch_X3;
    public float switch_Y3;
    public int switchID_4; // 스위치 ID 4
    public float switch_X4;
    public float switch_Y4;

    public int bossID;
    public int boss_appear_type;
    public int boss_appear_value;
    public int boss_angry_condition;
    public int boss_angry_condition_value;
    public int boss_angry_life_time;
    public int boss_angry_buff_id;
    public int boss_angry_type_value;
    /// <summary>
    /// The arrays are allocated once, when the object is created, and Parse writes into those same
    /// instances. A caller holding one of these arrays therefore sees the values from the latest
    /// Parse. The length of 5 must match the number of columns assigned, because writing index 5
    /// would throw IndexOutOfRangeException.
    /// </summary>
    public int[] addCondition_id = new int[5];
    public int boss_grrogy_life_time;
    public int awakeID;
    public int awakeTime;
    public int[] clear_reward_group = new int[5];
    public int[] add_condition_reward_group = new int[5];
    /// <summary>
    /// Six entries, matching CLEAR_RANK_TIME_1 through CLEAR_RANK_TIME_6 read at slots 0 to 5.
    /// </summary>
    public int[] clear_rank_time = new int[6];
    public int time_out_warning;
    public int leave_wait_time;
    public int need_item_id;
    public int rank_btn_use;
    /// <summary>
    /// Parse sets this from column 0 as text, the same cell that supplies reference_id and
    /// degeonID.
    /// </summary>
    public override string reference_code
    {
        get;
        set;
    }

    public override int reference_id
    {
        get;
        set;
    }

    /// <summary>
    /// xml 테이블 데이타 매핑 
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        // Column 0 is read three times: as an int into reference_id and degeonID, and as a string
        // into reference_code. This keeps the row key in both numeric and text form. For a cell of
        // 1001, reference_id and degeonID become 1001 and reference_code holds the text read from
        // that cell.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEONID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.DUNGEONID);
        degeonID = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEONID);
        dungeon_group = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_GROUP);
        dungeon_type = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_TYPE);
        dungeon_rank = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_RANK);
        ingameTime = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_INGAME_TIME);
        login_wait_time = TableParserUtility.GetInt(node, (int)COLUMN.LOGIN_WAIT_TIME);
        loadmapID = TableParserUtility.GetInt(node, (int)COLUMN.LOADMAPID);
        switchID_1 = TableParserUtility.GetInt(node, (int)COLUMN.SWITCHID_1);
        // Switch positions are read with GetFloat and switch ids with GetInt. Each of the four
        // switches takes three consecutive columns, id then X then Y, starting at columns 7, 10,
        // 13 and 16.
        switch_X1 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_X1);
        switch_Y1 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_Y1);
        switchID_2 = TableParserUtility.GetInt(node, (int)COLUMN.SWITCHID_2);
        switch_X2 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_X2);
        switch_Y2 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_Y2);
        switchID_3 = TableParserUtility.GetInt(node, (int)COLUMN.SWITCHID_3);
        switch_X3 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_X3);
        switch_Y3 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_Y3);
        switchID_4 = TableParserUtility.GetInt(node, (int)COLUMN.SWITCHID_4);
        switch_X4 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_X4);
        switch_Y4 = TableParserUtility.GetFloat(node, (int)COLUMN.SWITCH_Y4);
        bossID = TableParserUtility.GetInt(node, (int)COLUMN.BOSSID);
        boss_appear_type = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_APPEAR_TYPE);
        boss_appear_value = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_APPEAR_VALUE);
        boss_angry_condition = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_ANGRY_CONDITION);
        boss_angry_condition_value = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_ANGRY_CONDITION_VALUE);
        boss_angry_life_time = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_ANGRY_LIFETIME);
        boss_angry_buff_id = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_ANGRY_BUFF_ID);
        boss_angry_type_value = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_ANGRY_TYPE_VALUE);

        // Slot k of addCondition_id comes from column 27 + k. For k = 3 that is column 30,
        // ADDCONDITION_ID_4.
        addCondition_id[0] = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_ID_1);
        addCondition_id[1] = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_ID_2);
        addCondition_id[2] = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_ID_3);
        addCondition_id[3] = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_ID_4);
        addCondition_id[4] = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_ID_5);

        boss_grrogy_life_time = TableParserUtility.GetInt(node, (int)COLUMN.BOSS_GRROGY_LIFE_TIME);
        awakeID = TableParserUtility.GetInt(node, (int)COLUMN.AWAKEID);
        awakeTime = TableParserUtility.GetInt(node, (int)COLUMN.AWAKETIME);

        // The reward groups follow the same pattern: clear_reward_group[k] is column 35 + k and
        // add_condition_reward_group[k] is column 40 + k. Slot 2, for example, reads columns 37
        // and 42.
        clear_reward_group[0] = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GROUP_ID_1);
        clear_reward_group[1] = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GROUP_ID_2);
        clear_reward_group[2] = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GROUP_ID_3);
        clear_reward_group[3] = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GROUP_ID_4);
        clear_reward_group[4] = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_GROUP_ID_5);

        add_condition_reward_group[0] = TableParserUtility.GetInt(node, (int)COLUMN.ADD_REWARD_GROUP_ID_1);
        add_condition_reward_group[1] = TableParserUtility.GetInt(node, (int)COLUMN.ADD_REWARD_GROUP_ID_2);
        add_condition_reward_group[2] = TableParserUtility.GetInt(node, (int)COLUMN.ADD_REWARD_GROUP_ID_3);
        add_condition_reward_group[3] = TableParserUtility.GetInt(node, (int)COLUMN.ADD_REWARD_GROUP_ID_4);
        add_condition_reward_group[4] = TableParserUtility.GetInt(node, (int)COLUMN.ADD_REWARD_GROUP_ID_5);

        // clear_rank_time[k] reads column 45 + k for k from 0 to 5, ending at column 50. Adding a
        // seventh rank time column would also need the array length of 6 raised.
        clear_rank_time[0] = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_RANK_TIME_1);
        clear_rank_time[1] = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_RANK_TIME_2);
        clear_rank_time[2] = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_RANK_TIME_3);
        clear_rank_time[3] = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_RANK_TIME_4);
        clear_rank_time[4] = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_RANK_TIME_5);
        clear_rank_time[5] = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_RANK_TIME_6);

        // time_out_warning and leave_wait_time come from columns 51 and 52, the last consecutive
        // columns before the gap to 55.
        time_out_warning = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_TIMEOUT_WARNING);
        leave_wait_time = TableParserUtility.GetInt(node, (int)COLUMN.LEAVE_WAIT_TIME);
        need_item_id = TableParserUtility.GetInt(node, (int)COLUMN.NEED_ITEM_ID);
        // rank_btn_use keeps the raw int of column 56. Nothing here turns it into a flag.
        rank_btn_use = TableParserUtility.GetInt(node, (int)COLUMN.RANK_BUTTON_USE);

        // Returns the same instance it filled rather than a new object. A second Parse on this
        // object overwrites each field assigned above, and the arrays keep their identity.
        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
