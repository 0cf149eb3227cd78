/// <summary>
/// Dungeon.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_Dungeon : ITableData
{
    /// <summary>
    /// Column positions of one Dungeon row; unlike BossRaid, the open time and entry monsters come
    /// before the load map ID, so every switch column sits one place further right.
    /// </summary>
    private enum COLUMN
    {
        DUNGEONID = 0, // 던전 ID                 
        OPENTIME = 1, // 오픈 시간                          
        INGAMETIME = 2, // 인게임 시간                           
        ENTRYMON_1 = 3, // 입장 조건 1                             
        ENTRYMON_2 = 4, // 입장 조건 2                             
        ENTRYMON_3 = 5, // 입장 조건 3                             
        ENTRYMON_4 = 6, // 입장 조건 4                               
        LOADMAPID = 7, // LoadMap.xml             
        SWITCHID_1 = 8, // 스위치 ID               
        SWITCH_X1 = 9, // 스위치 X Locaion         
        SWITCH_Y1 = 10, // 스위치 Y Location         
        SWITCHID_2 = 11, // 스위치 ID                
        SWITCH_X2 = 12, // 스위치 X Locaion         
        SWITCH_Y2 = 13, // 스위치 Y Location        
        SWITCHID_3 = 14, // 스위치 ID                
        SWITCH_X3 = 15, // 스위치 X Locaion        
        SWITCH_Y3 = 16, // 스위치 Y Location        
        SWITCHID_4 = 17, // 스위치 ID              
        SWITCH_X4 = 18, // 스위치 X Locaion      
        SWITCH_Y4 = 19, // 스위치 Y Location       
        BOSSID = 20, // 보스 ID                       
        BOSS_X = 21, // 보스 생성 X Location     
        BOSS_Y = 22, // 보스 생성 Y Location      
        AWAKEID = 23, // 수호신 ID                    
        AWAKE_X = 24, // 수호신 생성 X location 
        AWAKE_Y = 25, // 수호신 생성 Y Location
        AWAKETIME = 26, // 수호신 사라질때 까지 시간
        RESURRECTION_X = 27, //부활 X Location
        RESURRECTION_Y = 28, //부활 y Location
    }

    public int degeonID; // 던전 ID
    public int openTime; // 오픈 시간
    public int ingameTime; // 인게임 시간
    public int entryMon_1; // 입장 조건 1 
    public int entryMon_2; // 입장 조건 2
    public int entryMon_3; // 입장 조건 3
    public int entryMon_4; // 입장 조건 4 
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
    /// <summary>
    /// Spawn coordinates are read as floats, while all IDs and times in this table are ints.
    /// </summary>
    public float boss_X;
    public float boss_Y;
    public int awakeID;
    public float awake_X;
    public float awake_Y;
    public int awakeTime;
    public float resurrection_X;
    public float resurrection_Y;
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
        // The dungeon ID column fills reference_id, reference_code and degeonID.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEONID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.DUNGEONID);
        degeonID = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEONID);
        openTime = TableParserUtility.GetInt(node, (int)COLUMN.OPENTIME);
        ingameTime = TableParserUtility.GetInt(node, (int)COLUMN.INGAMETIME);
        entryMon_1 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_1);
        entryMon_2 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_2);
        entryMon_3 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_3);
        entryMon_4 = TableParserUtility.GetInt(node, (int)COLUMN.ENTRYMON_4);
        loadmapID = TableParserUtility.GetInt(node, (int)COLUMN.LOADMAPID);
        switchID_1 = TableParserUtility.GetInt(node, (int)COLUMN.SWITCHID_1);   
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
        boss_X = TableParserUtility.GetFloat(node, (int)COLUMN.BOSS_X);   
        boss_Y = TableParserUtility.GetFloat(node, (int)COLUMN.BOSS_Y);   
        awakeID = TableParserUtility.GetInt(node, (int)COLUMN.AWAKEID);
        awake_X = TableParserUtility.GetFloat(node, (int)COLUMN.AWAKE_X);
        awake_Y = TableParserUtility.GetFloat(node, (int)COLUMN.AWAKE_Y);
        awakeTime = TableParserUtility.GetInt(node, (int)COLUMN.AWAKETIME);
        // The resurrection point in columns 27 and 28 is the last data this row reads.
        resurrection_X = TableParserUtility.GetFloat(node, (int)COLUMN.RESURRECTION_X);
        resurrection_Y = TableParserUtility.GetFloat(node, (int)COLUMN.RESURRECTION_Y);
        return this;
    }
    /// <summary>
    /// Returns this without reading the XML node.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
