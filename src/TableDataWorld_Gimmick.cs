/// <summary>
/// Gimmick.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_Gimmick : ITableData
{
    /// <summary>
    /// Columns 5 to 24 hold ten trigger and value pairs; 35 and 37 to 48 are not read.
    /// </summary>
    private enum COLUMN
    {
        GIMMICKID = 0, // 기믹ID
        GIMMICK_NAME = 1, // 기믹 이름
        GIMMICK_TYPE = 2, // 기믹 종류
        GIMMICK_GRADE = 3, // 기믹 등급
        PREFAB = 4, // 기믹 리소스 경로
        TRIGGER = 5,
        TRIGGERVALUE = 6,
        SWITCHACTIVE_TIME = 25, //스위치 동작 시간
        BUFFID = 26, //기믹이 주는 버프 ID
        BUFFRANGE = 27, // 기믹이 버프를 줄수 있는 범위
        BUFFVALUE = 28, // 기믹이 파티원에게 주는 버프 값
        BUFFATRGET = 29, //기믹이 파티원에게 줄 수 있는 수
        HOLDTIME = 30, // 기믹 조종시 버프 유지 시간
        INTERACT_TYPE = 31, // 기믹 인터렉트 타입 ( 홀딩 , 원터치 )
        INTERACT_TIME = 32, // 기믹 사용 시간
        ANI_NAME = 33, // 기믹 애니메이션
        TOTAL_COUNT = 34, // 횟수
        MINIMAP_ICON = 36, // 미니맵 검출 선택
        ACTION_SPRITE = 49, // 이미지
        GAUGE_SPRITE = 50, // 게이지
        OPEN_LOCALIZE = 51, // 설명
        CANCLE_LOCALIZE = 52, // 해제 설명
        EFFECT_PATH = 53,

    }

    public int gimmickid; // 기믹ID
    public string gimmick_name; // 기믹 이름
    /// <summary>
    /// The gimmick type is kept as text, not as a number.
    /// </summary>
    public string gimmick_type;
    public int gimmick_grade;
    public string prefab_path; // 프리팹 경로

    /// <summary>
    /// Ten slots each, filled in pairs by the loop in Parse; changing the count means moving every
    /// column from 25 on.
    /// </summary>
    public string[] trigger = new string[10];
    public int[] triggerValue = new int[10];


    public int switchactive_time; // 스위치 동작 시간
    public int buffid; // 기믹이 주는 버프 ID
    public int buffrange; // 기믹이 버프를 줄수 있는 범위
    public int buffvalue; // 기믹이 파티원에게 주는 버프 값
    public int buffatrget; // 기믹이 파티원에게 줄 수 있는 수
    public int holdtime; // 기믹 조종시 버프 유지 시간
    public int interactType;
    public string animationName;
    /// <summary>
    /// No column maps to executeTime or intervalTime, so Parse leaves them at 0.
    /// </summary>
    public float executeTime;
    public float intervalTime;
    public int totalCount;
    public int minimapIcon;
    public string actionSprite;
    public string gaugeSprite;
    public string openLocalize;
    public string cancleLocalize;
    public string effectPath;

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
        // gimmickid has no assignment in Parse and stays 0; the ID is found in reference_id and
        // reference_code.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.GIMMICKID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.GIMMICKID);
        gimmick_name = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_NAME);
        gimmick_type = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_TYPE);
        gimmick_grade = TableParserUtility.GetInt(node, (int)COLUMN.GIMMICK_GRADE);
        prefab_path = TableParserUtility.GetString(node, (int)COLUMN.PREFAB);

        // Pair n takes the trigger from column 5+2n and its value from 6+2n; for n = 9 that is
        // columns 23 and 24, just before SWITCHACTIVE_TIME at 25.
        for (int index = 0; index < 10; ++index)
        {
            trigger[index] = TableParserUtility.GetString(node, (int)COLUMN.TRIGGER + (index * 2));
            triggerValue[index] = TableParserUtility.GetInt(node, (int)COLUMN.TRIGGERVALUE + (index * 2));
        }

        switchactive_time = TableParserUtility.GetInt(node, (int)COLUMN.SWITCHACTIVE_TIME);
        buffid = TableParserUtility.GetInt(node, (int)COLUMN.BUFFID);
        buffrange = TableParserUtility.GetInt(node, (int)COLUMN.BUFFRANGE);
        buffvalue = TableParserUtility.GetInt(node, (int)COLUMN.BUFFVALUE);
        buffatrget = TableParserUtility.GetInt(node, (int)COLUMN.BUFFATRGET);
        holdtime = TableParserUtility.GetInt(node, (int)COLUMN.HOLDTIME);
        interactType = TableParserUtility.GetInt(node, (int)COLUMN.INTERACT_TYPE);
        // INTERACT_TIME in column 32 has no matching field and is skipped.
        animationName = TableParserUtility.GetString(node, (int)COLUMN.ANI_NAME);
        totalCount = TableParserUtility.GetInt(node, (int)COLUMN.TOTAL_COUNT);
        minimapIcon = TableParserUtility.GetInt(node, (int)COLUMN.MINIMAP_ICON);
        actionSprite = TableParserUtility.GetString(node, (int)COLUMN.ACTION_SPRITE);
        gaugeSprite = TableParserUtility.GetString(node, (int)COLUMN.GAUGE_SPRITE);
        openLocalize = TableParserUtility.GetString(node, (int)COLUMN.OPEN_LOCALIZE);
        cancleLocalize = TableParserUtility.GetString(node, (int)COLUMN.CANCLE_LOCALIZE);
        effectPath = TableParserUtility.GetString(node, (int)COLUMN.EFFECT_PATH);

        return this;
    }
    /// <summary>
    /// The XML overload returns this without reading anything.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
