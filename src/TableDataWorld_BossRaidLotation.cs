/// <summary>
/// BossRaidLotation.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaidLotation : ITableData
{
    /// <summary>
    /// Column 0 is the row key and LOTATION_ID is column 1. reference_id and lotation_id therefore
    /// come from different cells and may hold different values.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        LOTATION_ID = 1, // lDungeonID
        INDUN_GROUP_ID = 2, // dwGroupID
        INDUN_ID = 3, // dwRandomDungeonID
        OPEN_DAY = 4, // dwPeriodStartDay
        OPEN_TIME = 5, // dwPeriodStartTime
        CLOSE_DAY = 6, // dwPeriodEndDay
        CLOSE_TIME = 7, // dwPeriodEndTime
        NPC_ID = 8,
    }
    public int lotation_id;  // 로테이션 ID 0,1로 리셋됨
    public int indun_group_id; // 그룹아이디
    public int indun_id; // 난이도
    public int open_day; // 오픈요일
    public int open_time; // 오픈 시간
    public int close_day; // 마감 요일
    public int close_time; //마감시간
    public int npc_id; // npc_id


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
        // reference_id and reference_code both come from column 0. lotation_id is read separately,
        // from column 1.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
        lotation_id = TableParserUtility.GetInt(node, (int)COLUMN.LOTATION_ID);
        indun_group_id = TableParserUtility.GetInt(node, (int)COLUMN.INDUN_GROUP_ID);
        indun_id = TableParserUtility.GetInt(node, (int)COLUMN.INDUN_ID);
        // Open and close days and times are stored as the raw ints of columns 4 to 7. Nothing here
        // converts them to dates or checks that close comes after open.
        open_day = TableParserUtility.GetInt(node, (int)COLUMN.OPEN_DAY);
        open_time = TableParserUtility.GetInt(node, (int)COLUMN.OPEN_TIME);
        close_day = TableParserUtility.GetInt(node, (int)COLUMN.CLOSE_DAY);
        close_time = TableParserUtility.GetInt(node, (int)COLUMN.CLOSE_TIME);
        npc_id = TableParserUtility.GetInt(node, (int)COLUMN.NPC_ID);
        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
