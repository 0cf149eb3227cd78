/// <summary>
/// BossRaidWave.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaidWave : ITableData
{
    /// <summary>
    /// Column positions of one BossRaidWave row.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        GROUP_ID = 1, // nDungeonID
        WAVE_ID = 2, // nWave
        MAP_RP_ID = 3, // nMapRp
        GEN_WAIT_TIME = 4, // wtWaitTime
        NEXT_GEN_WAIT_TIME = 5, // wtNextWaveWaitTime
    }
    /// <summary>
    /// Per its comment, links a wave row to a dungeon difficulty, with RandomDungeonID.xml equal to
    /// BossRaid.xml.
    /// </summary>
    public int group_id; // 던전 난이도 ( RandomDungeonID.xml == BossRaid.xml )
    public int wave_id; // 웨이브 정보
    public int map_rp_id; //몬스터 gen 위치
    /// <summary>
    /// Per its comment, this is always -1.
    /// </summary>
    public int gen_wait_time; //웨이브에 포함된 몬스터 전부 죽었을시 동작 시간 // 무조건 -1
    public int next_gen_wait_time; //웨이브에 포함된 몬스터 전부 죽었을시 동작 시간 // 먼저 지정된 시간 뒤에 생성된다.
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
        // reference_id is the row key in column 0; the dungeon link is group_id in column 1.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
        group_id = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ID);
        wave_id = TableParserUtility.GetInt(node, (int)COLUMN.WAVE_ID);
        map_rp_id = TableParserUtility.GetInt(node, (int)COLUMN.MAP_RP_ID);
        gen_wait_time = TableParserUtility.GetInt(node, (int)COLUMN.GEN_WAIT_TIME);
        next_gen_wait_time = TableParserUtility.GetInt(node, (int)COLUMN.NEXT_GEN_WAIT_TIME);
        return this;
    }
    /// <summary>
    /// The XML overload does nothing but return this.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
