using System.Collections.Generic;
using System;

/// <summary>
/// Duel standing, rivals, point totals, reward flags and reset counts.
/// </summary>
[System.Serializable]
public class RES_HERO_COMBAT_INFO : RES_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public RES_HERO_COMBAT_INFO()
    {
        // All rival dictionaries start empty; the same nickname is the key in all four.
        CombatRivals = new Dictionary<string, int[]>();
        CombatRialsInfo = new Dictionary<string, CharacterStatus>();
        CombatRivalMemInfo = new Dictionary<string, Dictionary<int, KeyValuePair<int, int[]>>>();
        CombatRivalMemLvInfo = new Dictionary<string, Dictionary<int, int>>();
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 최근 콤뱃 등급
    /// </summary>
    public int CombatGrade { get; set; }

    /// <summary>
    /// 프로퍼티 - 최근 콤뱃 점수
    /// </summary>
    public int CombatScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 최근 콤뱃 승리의수
    /// </summary>
    public int WinCount { get; set; }

    /// <summary>
    /// 프로퍼티 - 해당 등급의 콤뱃 성공 등급
    /// </summary>
    public int CombatSucc { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 등수
    /// </summary>
    public int CombatRank { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 라이벌 정보, Key 는 닉네임, Value 는 [계급번호, 계급점수, 전투력]
    /// </summary>
    public Dictionary<string, int[]> CombatRivals { get; set; }

    /// <summary>
    /// 프로퍼티 - 각 콤뱃 라이벌의 대련용 용병 정보
    /// </summary>
    public Dictionary<string, CharacterStatus> CombatRialsInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 라이벌 용병카드 정보, Key 는 라이벌 닉네임, Value 는 [Key 착용장소, Value(캐릭터 아이디, [계급번호, 용병번호, 전투력])]
    /// 파티별 전투력 기준 정렬 되어서 옴
    /// </summary>
    public Dictionary<string, Dictionary<int, KeyValuePair<int, int[]>>> CombatRivalMemInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 라이벌의 용병 카드 레벨정보, Key 는 라이벌 닉네임, Value 는 [라이벌의 용병 캐릭터 ID, 용병 레벨]
    /// </summary>
    public Dictionary<string, Dictionary<int, int>> CombatRivalMemLvInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 데일리 콤뱃 포인트
    /// </summary>
    public int DailyCombatScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 시즌 콤뱃 포인트
    /// </summary>
    public int SeasonCombatScore { get; set; }

    /// <summary>
    /// 프로퍼티 - 데일리 콤뱃 보상 받을 수 있음(true)
    /// </summary>
    public bool DailyCombatReward { get; set; }

    /// <summary>
    /// 프로퍼티 - 시즌 콤뱃 보상 받을 수 있음(true)
    /// </summary>
    public bool SeasonCombatReward { get; set; }

    /// <summary>
    /// 프로퍼티 - 일반 대련 리셋 횟수
    /// </summary>
    public int CombatResetCnt { get; set; }

    /// <summary>
    /// 프로퍼티 - 챌린지 대련 리셋 횟수
    /// </summary>
    public int GradeUpResetCnt { get; set; }
    #endregion
}
