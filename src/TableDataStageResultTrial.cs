/*
 * Reads one floor of the trial tower result table: the floor, the entry cost, the clear condition,
 * the unlock data, and the first and repeat rewards. The clear condition column is an int that
 * ParsingIntToStageType maps to TowerOfOrdearStageType. The rewards are split across two column
 * ranges: ids and values at 8–11, and the reward types plus the repeat exp reward at 32–36. The
 * XML overload returns the instance unchanged.
 */
using System;
using System.Xml;

/// <summary>
/// 출력 결과 데이터 테이블 <para />
/// stageResultTrial.xml <para />
/// </summary>
public class TableDataStageResultTrial: ITableData
{
	/// <summary>
	/// 층 수. 
	/// </summary>
	public int Floor;

	/// <summary>
	/// 입장비용 (스테미나)
	/// </summary>
	public int Cost;

	/// <summary>
	/// 클리어 방식(1: 시간, 2: 킬수)
	/// </summary>
	public TowerOfOrdearStageType ClearType;

	/// <summary>
	/// 클리어 방식에 따른 값.
	/// </summary>
	public int TypeValue;

	/// <summary>
	/// 다음 스테이지.
	/// </summary>
	public int NextStage;

	/// <summary>
	/// 해당 층에 들어가기 위해 요구되는 캐릭터 레벨.
	/// </summary>
	public int NeedLevel;

	/// <summary>
	/// 층별 해제 비용.
	/// </summary>
	public int UnlockCost;

	public int FirstRewardID;
	public int RepeatRewardID;

	public int FirstRewardValue;
	public int RepeatRewardValue;

	public int FirstRewardType;
	public int RepeatRewardType;
	public int RepeatRewardExpType;
	public int RepeatRewardExpID;
	public int RepeatRewardExpValue;

    public TableDataStageResultTrial()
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

	/// <summary>
	/// Columns 12 through 31 are skipped. In 8–11 the order is first id, first value, repeat id,
	/// repeat value, which differs from the order the fields are declared in, so each read pairs by
	/// name, not by position.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		FLOOR = 1,
		COST = 2,
		CLEARTYPE = 3,
		TYPE_VALUE = 4,
		NEXTSTAGE = 5,
		NEED_LEVEL = 6,
		UNLOCK_COST = 7,
		FIRST_REWARD_ID = 8,
		FIRST_REWARD_VALUE = 9,
		RPEAT_REWARD_ID = 10,
		REPEAT_REWARD_VALUE = 11,
		FIRST_REWARD_TYPE = 32,
		REPEAT_TYPE = 33,
		REPEAT_REWARD_EXP_TYPE = 34,
		REPEAT_REWARD_EXP_ID = 35,
		REPEAT_REWARD_EXP_VALUE = 36,
	}

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);

		Floor = TableParserUtility.GetInt (node, (int)COLUMN.FLOOR);
		Cost = TableParserUtility.GetInt (node, (int)COLUMN.COST);
		// The clear type is mapped rather than cast, so any integer in the column still yields a
		// defined enum value.
		ClearType = ParsingIntToStageType(TableParserUtility.GetInt (node, (int)COLUMN.CLEARTYPE));
		TypeValue = TableParserUtility.GetInt (node, (int)COLUMN.TYPE_VALUE);
		NextStage =  TableParserUtility.GetInt (node, (int)COLUMN.NEXTSTAGE);
		NeedLevel =  TableParserUtility.GetInt (node, (int)COLUMN.NEED_LEVEL);
		UnlockCost =  TableParserUtility.GetInt (node, (int)COLUMN.UNLOCK_COST);

		FirstRewardID = TableParserUtility.GetInt (node, (int)COLUMN.FIRST_REWARD_ID);
		RepeatRewardID = TableParserUtility.GetInt (node, (int)COLUMN.RPEAT_REWARD_ID);

		FirstRewardValue = TableParserUtility.GetInt (node, (int)COLUMN.FIRST_REWARD_VALUE);
		RepeatRewardValue = TableParserUtility.GetInt (node, (int)COLUMN.REPEAT_REWARD_VALUE);

		FirstRewardType = TableParserUtility.GetInt (node, (int)COLUMN.FIRST_REWARD_TYPE);
		RepeatRewardType = TableParserUtility.GetInt (node, (int)COLUMN.REPEAT_TYPE);
		RepeatRewardExpType = TableParserUtility.GetInt (node, (int)COLUMN.REPEAT_REWARD_EXP_TYPE);
		RepeatRewardExpID = TableParserUtility.GetInt (node, (int)COLUMN.REPEAT_REWARD_EXP_ID);
		RepeatRewardExpValue = TableParserUtility.GetInt (node, (int)COLUMN.REPEAT_REWARD_EXP_VALUE);

		return this;
	}

	/// <summary>
	/// 스테이지 타입을 파싱합니다.
	/// </summary>
	/// <returns>The int to stage type.</returns>
	/// <param name="type_">Type.</param>
	private TowerOfOrdearStageType ParsingIntToStageType(int type_)
	{
		// 1 gives TimeAttack and 2 gives KillMonster. Any other number, such as 0 or 3, also falls
		// back to TimeAttack.
		if( type_ == 1 ) {
			return TowerOfOrdearStageType.TimeAttack;
		} else if( type_ == 2 ) {
			return TowerOfOrdearStageType.KillMonster;
		}

		return TowerOfOrdearStageType.TimeAttack;
	}
}
