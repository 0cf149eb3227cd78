/// <summary>
/// BossRaidOpenCondifion.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaidOpenCondition : ITableData
{
    /// <summary>
    /// Column 0 is the row key. Columns 2 to 5 hold four entry monster ids, which are kept in four
    /// separate fields rather than an array.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        REGION_CODE = 1, // nRegion
        ENTRYMON_1 = 2, // dwConditionMonsterID1
        ENTRYMON_2 = 3, // dwConditionMonsterID2
        ENTRYMON_3 = 4, // dwConditionMonsterID3
        ENTRYMON_4 = 5, // dwConditionMonsterID4
        DUNGEON_OPEN_TIME= 6, //tStartTime
    }
    public int region_code;
    public int entryMon_1;
    public int entryMon_2;
    public int entryMon_3;
    public int entryMon_4;
    public int openTime;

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
        // The key is read twice from column 0, once as an int and once as a string. No other field
        // stores it.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
        region_code = TableParserUtility.GetInt(node, (int)COLUMN.REGION_CODE);
        entryMon_1 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_1);
        entryMon_2 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_2);
        entryMon_3 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_3);
        entryMon_4 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_4);
        // openTime takes the int in column 6 as read, with no unit conversion.
        openTime = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_OPEN_TIME);
        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
