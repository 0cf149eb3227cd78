/// <summary>
/// BossRaidNotice.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaidNotice : ITableData
{
    /// <summary>
    /// Six columns. Column 0 serves only as the row key behind reference_id and reference_code.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        NPC_ID = 1, // npc_id
        DAY_TYPE = 2, // day_type
        BOSS_TEXTURE = 3, // boss_texture
        BOSS_NAME_IDS = 4, // boss_name_ids
        ADMISSION_TIME_IDS = 5, // admission_time_ids
    }
    public int npc_id;
    public int day_type;
    public string boss_texture;
    public string boss_name_ids;
    public string admission_time_ids;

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
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
        npc_id = TableParserUtility.GetInt(node, (int)COLUMN.NPC_ID);
        day_type = TableParserUtility.GetInt(node, (int)COLUMN.DAY_TYPE);
        boss_texture = TableParserUtility.GetString(node, (int)COLUMN.BOSS_TEXTURE);
        // boss_name_ids and admission_time_ids keep the whole cell text as one string. Parse does
        // not split them into separate ids.
        boss_name_ids = TableParserUtility.GetString(node, (int)COLUMN.BOSS_NAME_IDS);
        admission_time_ids = TableParserUtility.GetString(node, (int)COLUMN.ADMISSION_TIME_IDS);

        // Returns this same instance, filled in place, so a later Parse on it overwrites all five
        // fields.
        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
