/*
 * Reads one seal-stage result row into public fields. Stage identity and text come from columns
 * 1–8; the cost, three clear grades, the first-clear reward and the next stage come from 9–16.
 * Three reward icon names come from 55–57, and columns 17 through 54 are not read. Parse returns
 * the same instance, and the XML overload returns it unchanged.
 */
using System.Xml;

/// <summary>
/// 출려 결과 데이터 테이블 <para />
/// stageResultSeal.xml <para />
/// </summary>
public class TableDataStageResultSeal : ITableData
{
	public TableDataStageResultSeal()
	{
	}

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

    public int theme_id;               //테마
    public int stage_type;             //스테이지 종류
    public string stage_main_title;    //스테이지 분류 대 타이틀
    public string stage_story;         //스테이지 스토리
    public string stage_category;      //스테이지 분류
    public string stage_mid_title;     //스테이지 분류 중 타이틀
    public string stage_title;         //스테이지 분류 소 타이틀
    public string stage_image;         //스테이지 일러

    public int cost_id;                //소모 아이템 id
    public int cost;                   //소모 아이템 가격

    public int clear_grade_01;         //평가 조건1
    public int clear_grade_02;         //평가 조건2
    public int clear_grade_03;         //평가 조건3

    public int first_reward_type;      //보상 타입
    public int first_reward_value;     //보상 Item id
    public int next_stage;             //다음 스테이지

    public string retry_reward_icon_01;//보상ui 1번째 아이콘
    public string retry_reward_icon_02;//보상ui 2번째 아이콘
    public string retry_reward_icon_03;//보상ui 3번째 아이콘

	/// <summary>
	/// The indices are contiguous up to NEXT_STAGE_ID at 16 and then jump to 55. A shift anywhere
	/// in the first block, or in the icon block, changes which value each affected field receives.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		THEME_ID = 1,
		TYPE = 2,
		STAGE_MAIN_TITLE = 3,
		STAGE_STORY = 4,
		STAGE_CATEGORY = 5,
		STAGE_MID_TITLE = 6,
		STAGE_TITLE = 7,
		STAGE_IMAGE = 8,
		COST_ID = 9,
		COST = 10,
		CLEAR_GRADE_01 = 11,
		CLEAR_GRADE_02 = 12,
		CLEAR_GRADE_03 = 13,
		FIRST_REWARD_TYPE = 14,
		FIRST_REWARD_VALUE = 15,
		NEXT_STAGE_ID = 16,
		REWARDICON_01 = 55,
		REWARDICON_02 = 56,
		REWARDICON_03 = 57,
	}

	public override ITableData Parse (XmlNode node)
	{
		return this;
	}
	
	public override ITableData Parse (string[] node)
	{
		// Column 0 is read twice, as text for reference_code and as an int for reference_id.
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		theme_id = TableParserUtility.GetInt(node, (int)COLUMN.THEME_ID);
		// The TYPE column, 2, is stored as an int in stage_type.
		stage_type = TableParserUtility.GetInt(node, (int)COLUMN.TYPE);
		stage_main_title = TableParserUtility.GetString(node, (int)COLUMN.STAGE_MAIN_TITLE);
		stage_story = TableParserUtility.GetString(node, (int)COLUMN.STAGE_STORY);
		stage_category = TableParserUtility.GetString(node, (int)COLUMN.STAGE_CATEGORY);
		stage_mid_title = TableParserUtility.GetString(node, (int)COLUMN.STAGE_MID_TITLE);
		stage_title = TableParserUtility.GetString(node, (int)COLUMN.STAGE_TITLE);
		stage_image = TableParserUtility.GetString(node, (int)COLUMN.STAGE_IMAGE);
		cost_id = TableParserUtility.GetInt(node, (int)COLUMN.COST_ID);
		cost = TableParserUtility.GetInt(node, (int)COLUMN.COST);
		clear_grade_01 = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_GRADE_01);
		clear_grade_02 = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_GRADE_02);
		clear_grade_03 = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_GRADE_03);
		first_reward_type = TableParserUtility.GetInt(node, (int)COLUMN.FIRST_REWARD_TYPE);
		first_reward_value = TableParserUtility.GetInt(node, (int)COLUMN.FIRST_REWARD_VALUE);
		next_stage = TableParserUtility.GetInt(node, (int)COLUMN.NEXT_STAGE_ID);

		// The three retry icons come from consecutive columns 55, 56 and 57.
		retry_reward_icon_01 = TableParserUtility.GetString(node, (int)COLUMN.REWARDICON_01);
		retry_reward_icon_02 = TableParserUtility.GetString(node, (int)COLUMN.REWARDICON_02);
		retry_reward_icon_03 = TableParserUtility.GetString(node, (int)COLUMN.REWARDICON_03);
        return this;
    }
}
