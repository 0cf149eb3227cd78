/*
 * Reads one day-dungeon result row into public fields. Every column except the two sprite names is
 * converted to an int. Column 0 supplies both the code and the numeric id. The XML overload
 * returns the instance unchanged.
 */
using System.Xml;

/// <summary>
/// 출력 결과 데이터 테이블 <para />
/// stage_ResultDayDungeon.xml <para />
/// </summary>
public class TableDataStageResultDayDungeon: ITableData
{
    public TableDataStageResultDayDungeon()
    {
    }

    public override string reference_code { get; set; }

    public override int reference_id { get; set; }

    public int DayChallengeType;        //던전 Title
    public int Difficulty;              //던전 시작 레벨
    public int StageID;                 //스테이지 ID 구분

    public int Cost;                    //초당 필요한 스테미나 소모
    public int LimitTime;               //제한 시간

    public int ClearExp;                //클리어 경험치
    public int ClearGold;               //클리어 골드

    public int RewardType;              //보상 타입
    public int RewardID;                //보상 Id

    public int NextStageID;             //다음 훈련장
 
    public string reward_icon;          //출력 보상 아이콘
    public string reward_bg;            //출력 보상 뒷배경

    /// <summary>
    /// Returns the instance unchanged; no field is read from the XML node.
    /// </summary>
    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    public override ITableData Parse(string[] node)
    {
        // Both reads use column 0, one as text and one as a number.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);

        DayChallengeType = TableParserUtility.GetInt(node, (int)COLUMN.DayChallengeType);
        Difficulty = TableParserUtility.GetInt(node, (int)COLUMN.Difficulty);
        StageID = TableParserUtility.GetInt(node, (int)COLUMN.StageID);

        Cost = TableParserUtility.GetInt(node, (int)COLUMN.Cost);
        LimitTime = TableParserUtility.GetInt(node, (int)COLUMN.LimitTime);

        ClearExp = TableParserUtility.GetInt(node, (int)COLUMN.ClearExp);
        ClearGold = TableParserUtility.GetInt(node, (int)COLUMN.ClearGold);

        RewardType = TableParserUtility.GetInt(node, (int)COLUMN.RewardType);
        RewardID = TableParserUtility.GetInt(node, (int)COLUMN.RewardID);

        NextStageID = TableParserUtility.GetInt(node, (int)COLUMN.NextStageID);

        // The two display names come from columns 17 and 18; columns 11 to 16 are not read.
        reward_icon = TableParserUtility.GetString(node, (int)COLUMN.reward_icon);
        reward_bg = TableParserUtility.GetString(node, (int)COLUMN.reward_bg);

        return this;
    }

    /// <summary>
    /// The members after INDEX take implicit values: DayChallengeType is 1, and the count rises by
    /// one up to NextStageID at 10. reward_icon and reward_bg are pinned to 17 and 18, and MAX then
    /// becomes 19. Inserting a member before NextStageID renumbers every implicit value after it,
    /// which would shift those reads.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,

        DayChallengeType,
        Difficulty,
        StageID,
        Cost,
        LimitTime,
        ClearExp,
        ClearGold,
        RewardType,
        RewardID,
        NextStageID,

        reward_icon = 17,
        reward_bg = 18,

        MAX
    }
}
