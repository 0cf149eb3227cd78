using System;

/// <summary>
/// Duel result: the new grade and score, counters, and flags for rewards that can be claimed.
/// </summary>
[System.Serializable]
public class RES_HERO_COMBAT_RESULT : RES_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public RES_HERO_COMBAT_RESULT()
    {
        // Defaults to no grade up, so a reply that omits the flag reads as false.
        IsGradeUp = false;
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 콤뱃 결과후의 등급
    /// </summary>
    public int GradeID { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 결과후의 점수
    /// </summary>
    public int GradeScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 추가 점수값
    /// </summary>
    public int AddScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 승리의수
    /// </summary>
    public int WinCount { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 성공 횟수
    /// </summary>
    public int SuccScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 데일리 콤뱃 포인트
    /// </summary>
    public int DailyScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 시즌 콤뱃 포인트
    /// </summary>
    public int SeasonScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 데일리 콤뱃 보상 받을 수 있음(true)
    /// </summary>
    public bool DailyCombatReward { get; set; }

    /// <summary>
    /// 프로퍼티 - 시즌 콤뱃 보상 받을 수 있음(true)
    /// </summary>
    public bool SeasonCombatReward { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 결과 등급업이 되었는지(true)
    /// </summary>
    public bool IsGradeUp { get; set; }

    /// <summary>
    /// 프로퍼티 - 특수던전 스테미나
    /// </summary>
    public int Stamina { get; set; }

    /// <summary>
    /// 프로퍼티 - 특수던전 스테미나 사용 시간
    /// </summary>
    public DateTime UseStamina { get; set; }
    #endregion
}
