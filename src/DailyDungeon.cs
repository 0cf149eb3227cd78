/*
 * Message pairs for the daily dungeon commands: a status query, a reset attempt, starting a run
 * and reporting its result. Each request's constructor fixes its WebCmd, so a caller only fills in
 * the payload properties. The info, reset and result responses all carry the same grade, stage and
 * count pairs for the Annihil and Defence modes, so that progress can be read from any of the
 * three. The reset and result responses also return the gold balance, and the reset response adds
 * crystal.
 */
using System;
using System.Collections.Generic;

public class REQ_DAILY_DUNGEON_INFO : REQ_BASE
{
    public REQ_DAILY_DUNGEON_INFO()
    {
        cmd = WebCmd.DAILY_DUNGEON_INFO;
    }
}

[System.Serializable]
public class RES_DAILY_DUNGEON_INFO : RES_BASE
{
    public RES_DAILY_DUNGEON_INFO()
    {
        // PlayTicket is set to zero, which is also the int default, so an unset ticket count reads
        // as 0.
        PlayTicket = 0;
    }

    public int AnnihilGrade { get; set; }       // 난이도
    public int DefenceGrade { get; set; }       // 난이도

    public int AnnihilStage { get; set; }       // 진행도
    public int DefenceStage { get; set; }       // 진행도

    public int AnnihilCnt { get; set; }       // 횟수
    public int DefenceCnt { get; set; }       // 횟수

    public int PlayTicket { get; set; }     // 소유 입장권

}
public class REQ_DAILY_DUNGEON_RESET_TRY : REQ_BASE
{
    public REQ_DAILY_DUNGEON_RESET_TRY()
    {
        cmd = WebCmd.DAILY_DUNGEON_RESET_TRY;
    }

    public int DailyType { get; set; }

}
[System.Serializable]
public class RES_DAILY_DUNGEON_RESET_TRY : RES_BASE
{
    public RES_DAILY_DUNGEON_RESET_TRY()
    {
    }

    /// <summary>
    /// Gold and Crystal are long balances returned with the reset attempt.
    /// </summary>
    public long Gold
    { get; set; }
    public long Crystal
    { get; set; }
    public int AnnihilGrade { get; set; }       // 난이도
    public int DefenceGrade { get; set; }       // 난이도

    public int AnnihilStage { get; set; }       // 진행도
    public int DefenceStage { get; set; }       // 진행도

    public int AnnihilCnt { get; set; }       // 횟수
    public int DefenceCnt { get; set; }       // 횟수

}
public class REQ_DAILY_DUNGEON_RESULT : REQ_BASE
{
    public REQ_DAILY_DUNGEON_RESULT()
    {
        cmd = WebCmd.DAILY_DUNGEON_RESULT;
    }

    public int DungeonID { get; set; }
    public int Score { get; set; }
    /// <summary>
    /// IsSuccess is typed as StageResult, not bool, so it can hold whatever outcomes that type
    /// defines.
    /// </summary>
    public StageResult IsSuccess { get; set; }
    /// <summary>
    /// ReqTime and PauserTime are sent with the score, so the server gets the request time and the
    /// presentation time along with the outcome.
    /// </summary>
    public DateTime ReqTime { get; set; }
    public int PauserTime { get; set; }     // 연출시간
}

[System.Serializable]
public class RES_DAILY_DUNGEON_RESULT : RES_BASE
{
    public RES_DAILY_DUNGEON_RESULT()
    {
    }

    /// <summary>
    /// Along with the refreshed progress pairs, the result returns gold, one updated character and
    /// a list of reward items.
    /// </summary>
    public long Gold
    { get; set; }
    public CharacterStatus Character
    { get; set; }

    public List<BaseItem> RewardItem
    { get; set; }


    public int AnnihilGrade { get; set; }       // 난이도
    public int DefenceGrade { get; set; }       // 난이도

    public int AnnihilStage { get; set; }       // 진행도
    public int DefenceStage { get; set; }       // 진행도

    public int AnnihilCnt { get; set; }       // 횟수
    public int DefenceCnt { get; set; }       // 횟수
}

public class REQ_DAILY_DUNGEON_START : REQ_BASE
{
    public REQ_DAILY_DUNGEON_START()
    {
        cmd = WebCmd.DAILY_DUNGEON_START;
    }

    /// <summary>
    /// All three are plain ints; DungeonType and DungeonID come back unchanged in the start
    /// response.
    /// </summary>
    public int EnterType { get; set; }
    public int DungeonType { get; set; }
    public int DungeonID { get; set; }

}
[System.Serializable]
public class RES_DAILY_DUNGEON_START : RES_BASE
{
    public RES_DAILY_DUNGEON_START()
    {
    }

    public int PlayCount { get; set; } //잔여횟수
    public int TicketCount { get; set; } //잔여입장권 횟수

    public int DungeonType { get; set; }
    public int DungeonID { get; set; }
}
